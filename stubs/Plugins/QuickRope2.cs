// Replacement for the QuickRope2 plugin, written from the game's calls: a rope is the object
// "Rope" at its start and a separate object "Rope_End" at its end, both kinematic bodies the
// players hang from, with joints Jnt_1..Jnt_n between them. No rope physics and no mesh.
using System;
using UnityEngine;

public enum BasicRopeTypes {
	Mesh
}

public class QuickRope2 : MonoBehaviour {

	// The settings the game copies from rope to rope; only jointSpacing, mass, drag, useGravity
	// and colliderRadius shape the joints here.
	public float jointSpacing = 0.5f;
	public bool showJoints;
	public bool enablePhysics = true;
	public int constraint;
	public int solverOverride;
	public float mass = 1f;
	public float drag = 0.1f;
	public float angDrag = 0.05f;
	public bool useGravity = true;
	public float LowAngXLimit, AngYLimit, HighAngXLimit;
	public float LTLDamper, LTLSpring, LTLBounce;
	public float AngZLimit;
	public float S1LDamper, S1LSpring, S1LBounce;
	public float breakForce = float.PositiveInfinity;
	public float breakTorque = float.PositiveInfinity;
	public int colliderType;
	public float colliderRadius = 0.2f;
	public object physicsMaterial;
	public bool enableRopeController;
	public KeyCode extendRopeKey;
	public float maxRopeLength = 20f, minRopeLength = 1f;
	public float acceleration = 1f, dampening = 1f;
	public float maxVelocity = 10f, sleepVelocity = 0.1f;

	private GameObject ropeEnd;

	public int layer {
		get { return gameObject.layer; }
		set { gameObject.layer = value; }
	}

	public static QuickRope2 Create(Vector3 start, Vector3 end, BasicRopeTypes type) {
		GameObject rope = new GameObject("Rope");
		rope.transform.position = start;
		rope.AddComponent<Rigidbody>().isKinematic = true;
		rope.AddComponent<MeshRenderer>();
		QuickRope2 script = rope.AddComponent<QuickRope2>();
		rope.AddComponent<QuickRope2Mesh>();
		script.ropeEnd = new GameObject("Rope_End");
		script.ropeEnd.transform.position = end;
		script.ropeEnd.AddComponent<Rigidbody>().isKinematic = true;
		return script;
	}

	/// <summary>
	/// (Re)builds the joints, evenly spaced from start to end about jointSpacing apart.
	/// </summary>
	public void ApplyRopeSettings() {
		foreach (Transform old in transform) {
			old.gameObject.SetActive(false);
			Destroy(old.gameObject);
		}
		Vector3 start = transform.position;
		Vector3 end = ropeEnd.transform.position;
		int count = Math.Max(1, (int)Math.Round(Vector3.Distance(start, end) / jointSpacing) - 1);
		for (int i = 1; i <= count; i++) {
			GameObject joint = new GameObject("Jnt_" + i);
			joint.transform.parent = transform;
			joint.transform.position = Vector3.Lerp(start, end, i / (float)(count + 1));
			Rigidbody body = joint.AddComponent<Rigidbody>();
			body.mass = mass;
			body.drag = drag;
			body.useGravity = useGravity;
			joint.AddComponent<BoxCollider>().size = Vector3.one * (colliderRadius * 2f);
		}
	}
}

public class QuickRope2Mesh : MonoBehaviour {
	public bool meshStatic;
	public int crossSegments = 6;
	public float maxRadius = 0.2f;
	public object curve;
	public float textureTiling = 1f;
}
