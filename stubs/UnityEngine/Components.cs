// Stand-in for the Unity engine: the built-in components the scripts use, with only the members
// they call.

namespace UnityEngine {

	public class Rigidbody : Component {
		public Vector3 velocity;
		public float mass = 1f;
		public float drag;
		public bool useGravity = true;
		public bool isKinematic;

		/// <summary>
		/// The force acts for one physics step: velocity changes by force x fixedDeltaTime / mass.
		/// </summary>
		public void AddForce(Vector3 force) {
			if (!isKinematic) {
				velocity += force * (Time.fixedDeltaTime / mass);
			}
		}
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;

		public virtual Bounds bounds {
			get { return new Bounds(transform.position, transform.lossyScale); }
		}
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public override Bounds bounds {
			get {
				Vector3 scale = transform.lossyScale;
				Vector3 worldSize = Vector3.Scale(scale, size);
				worldSize = new Vector3(Mathf.Abs(worldSize.x), Mathf.Abs(worldSize.y), Mathf.Abs(worldSize.z));
				return new Bounds(transform.position + Vector3.Scale(scale, center), worldSize);
			}
		}
	}

	public class Collision {
		public GameObject gameObject { get; }

		public Collision(GameObject other) {
			gameObject = other;
		}
	}

	public class Material : Object {
		public Color color = Color.white;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer {
	}

	/// <summary>
	/// An orthographic camera looking down +z: its view is 2 x orthographicSize high and aspect
	/// times that wide.
	/// </summary>
	public class Camera : Behaviour {
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0, 0, 1, 1);

		public static Camera main {
			get {
				foreach (GameObject go in Engine.objects) {
					Camera cam = go.GetComponent<Camera>();
					if (cam != null && cam.enabled && go.activeInHierarchy && go.CompareTag("MainCamera")) {
						return cam;
					}
				}
				return null;
			}
		}

		public float aspect {
			get { return Screen.width * rect.width / (Screen.height * rect.height); }
		}

		public Vector3 WorldToViewportPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / (2f * orthographicSize * aspect) + 0.5f,
				(p.y - c.y) / (2f * orthographicSize) + 0.5f, p.z - c.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 v) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (v.x - 0.5f) * 2f * orthographicSize * aspect,
				c.y + (v.y - 0.5f) * 2f * orthographicSize, c.z + v.z);
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		/// <summary>
		/// This stub only sets a flag and plays nothing. isPlaying stays true until Stop, whereas
		/// in Unity it turns false once the clip ends.
		/// </summary>
		public void Play() {
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}
	}

	public class HingeJoint : Component {
		/// <summary>
		/// This stub only stores the body and adds no constraint between the two bodies, unlike
		/// Unity's hinge joint.
		/// </summary>
		public Rigidbody connectedBody;
	}

	public class GUIText : Behaviour {
		public string text = "";
	}

	public class GUITexture : Behaviour {
		public Color color = Color.white;
		public Rect pixelInset;
	}

	public class LensFlare : Behaviour {
		public float brightness;
	}
}
