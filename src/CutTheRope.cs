using UnityEngine;
using System.IO;

/// <summary>
/// Cuts the rope - instantiates two new rope objects (left and right) and sets the layers correctly.
/// </summary>
public class CutTheRope : MonoBehaviour {
	
	/// <summary>
	/// The rope is cut.
	/// 
	/// Wait time before fades - in level 2, basically waits till the players go off screen and checks for that apparently.
	/// </summary>
	public static bool isRopeCut = false;
	public float waitBeforeCameraFades;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	void OnCollisionEnter(Collision col) {
		// Check if rope not already cut and is colliding with the "Rope Cutter" game object which is on the cutter.
		int ropeLayer = LayerMask.NameToLayer("Rope");
		// isRopeCut is static, so the first cut on any joint blocks cutting from every other
		// joint until CheckPointManager starts with the next level load.
		if (!isRopeCut && col.gameObject.name.CompareTo("Rope Cutter") == 0) {
			Debug.Log("cutting rope");
			isRopeCut = true;
			Vector3 cutPosition = transform.position;
			
			//we need to create two new ropes to replace the single original one
			//disable, But don't destroy old rope just yet 
			// (because we want to get all the original parameters from it)
			GameObject leftRope = GameObject.Find("Rope");
			GameObject rightRope = GameObject.Find("Rope_End");
			leftRope.SetActive(false);
			rightRope.SetActive(false);
			
			CheckPointManager cpManager = GameObject.Find("CheckPointManager").GetComponent<CheckPointManager>();
			cpManager.PlayRopeCutSound();
			
			// Copy and paste all the settings over - cut function in QuickRope pluginn taken out because it doesnt work
			// correctly when there is a lot of weight on the rope
			QuickRope2 leftScript = leftRope.GetComponent<QuickRope2>();
			QuickRope2Mesh leftMeshScript = leftRope.GetComponent<QuickRope2Mesh>();

			// The left piece runs from the old rope's start to the joint that was hit.
			QuickRope2 newL1 = QuickRope2.Create(leftRope.transform.position, cutPosition, BasicRopeTypes.Mesh);
			cpManager.CopyRopeSettings(leftScript, newL1.GetComponent<QuickRope2>());
			cpManager.CopyRopeMeshSettings(leftMeshScript, newL1.GetComponent<QuickRope2Mesh>());
			newL1.ApplyRopeSettings();

			// Delayed calls run in order: tag at 0.5 s, rename at 0.8 s, tag again at 1.2 s
			// (below).
			cpManager.CallUpdateAllRopeJoints(0.5f);
			// updating and renaming needed because it doesnt attach rope cutting script if it is already there.
			cpManager.CallRenameAllRopeJoints(0.8f);

			newL1.gameObject.renderer.material = cpManager.ropeMaterial;
			newL1.layer = ropeLayer;
			
			//set player chain to endpoint holds the player1's chainJoint
			GameObject leftRopeEnd = GameObject.Find("Rope_End");				
			// Renamed so the Find for "Rope_End" after the right rope is built returns that rope's
			// end, not this one.
			leftRopeEnd.name = "RopeEnd1"; // Renamed for the same reason yall

			GameObject player1 = GameObject.Find("Player 1");
			player1.hingeJoint.connectedBody = newL1.rigidbody;


			QuickRope2 newR1 = QuickRope2.Create(cutPosition, rightRope.transform.position, BasicRopeTypes.Mesh);
			// Both pieces take their settings from the old "Rope" object.
			cpManager.CopyRopeSettings(leftScript, newR1.GetComponent<QuickRope2>());
			cpManager.CopyRopeMeshSettings(leftMeshScript, newR1.GetComponent<QuickRope2Mesh>());
			newR1.ApplyRopeSettings();

			newR1.gameObject.renderer.material = cpManager.ropeMaterial;
			newR1.layer = ropeLayer;
			
			// attach player 2
			GameObject rightRopeEnd = GameObject.Find("Rope_End");
			
			GameObject player2 = GameObject.Find("Player 2");
			player2.hingeJoint.connectedBody = rightRopeEnd.rigidbody;
			
			cpManager.CallUpdateAllRopeJoints(1.2f);

			// Destroyed only after all settings have been copied from them.
			Destroy(leftRope);
			Destroy(rightRope);

			player1.GetComponent<PlatformController>().SetJumpForce(7000);
			player2.GetComponent<PlatformController>().SetJumpForce(7000);

		}
	}

	public void LoadNextLevel() {
		Application.LoadLevel("Level 3");
	}

	public void FadeCameraToBlack() {
		iTween.CameraFadeAdd();
		// Half fade after waitBeforeCameraFades, then LoadNextLevel loads "Level 3".
		iTween.CameraFadeTo(iTween.Hash("amount", 0.5f, "delay", waitBeforeCameraFades, "onComplete", "LoadNextLevel", "onCompleteTarget", this.gameObject));
	}
}
