using UnityEngine;
using System.IO;

/// <summary>
/// Singleton.
/// Resets the position of the player.
/// Resets the position of the stars that were collected
/// (stars that were collected before the latest checkpoint will remain collected).
/// Fades the camera out and in as well.
///
/// Also resizes rope and resets rope positions.
/// 
/// Can resset platforms and buttons - 
/// Buttons are  not part of the checkpoints (i.e. - button stays at the same place when respawned if it was pulled)
/// </summary>
public class CheckPointManager : MonoBehaviour {
	/// <summary>
	/// Cached lazily by GetInstance; the class itself never assigns it.
	/// </summary>
	private static CheckPointManager _sharedInstance;
	
	public Transform ropeStart;
	public Transform ropeEnd;
	public Transform player1;
	public Transform player2;
	// Usually because we need to create a new rope (copy rope button is currently not visible)
	public Material ropeMaterial;
	public AudioClip spikeDeath;
	public AudioClip ropeCut;
	public TwoButtonManager platform1;
	public TwoButtonManager platform2;
	public Button resetButton1;
	public Button resetButton2;

	/// <summary>
	/// If true, the players' resize information is stored at each checkpoint and restored on respawn.
	/// </summary>
	public bool keepPhysicsProperties;
	

	/// <summary>
	/// The last checkpoint position.
	/// </summary>
	private Vector3 lastCheckpointPos;
	private QuickRope2 qr2Script;
	private QuickRope2Mesh qr2MeshScript;
	/// <summary>
	/// The separation between player1 and player2, set at the beginning of the game.
	/// </summary>
	private Vector3 p1p2Separation;
	private Vector3 p1RopeStartSep;
	private Vector3 p1RopeEndSep;

	private float origZPos;

	// To detect if the player has died
	private StarManager starManager;
	private PlatformController player1Script;
	private PlatformController player2Script;

	// So that sound isn't played more than once in a short time
	private float lastDieSoundPlayed;

	private ResizeInfo player1ResizeInfo = new ResizeInfo();
	private ResizeInfo player2ResizeInfo = new ResizeInfo();

	/// <summary>
	/// Snapshot of one player's size and physics values, taken at a checkpoint and put back on
	/// respawn when keepPhysicsProperties is set.
	/// </summary>
	public class ResizeInfo {
		public Vector3 localScale;
		public Vector3 moveForceOnGround, moveForceInAir;
		public Vector3 jumpForce;
		public float mass;
	}

	
	/// <summary>
	/// Gets the single instance.
	/// </summary>
	/// <returns>The instance.</returns>
	public static CheckPointManager GetInstance() {
		// A destroyed instance compares equal to null in Unity, so the scene is searched again
		// instead of returning the dead object.
		if (_sharedInstance == null) {
			_sharedInstance = FindObjectOfType(typeof(CheckPointManager)) as CheckPointManager;
		}
		
		return _sharedInstance;
	}

	void Start() {
		// Must be found before setCheckpoint below, which calls starManager.ResetTempStarList.
		starManager = FindObjectOfType(typeof(StarManager)) as StarManager;
		
		if (starManager == null) {
			Debug.LogError("WHHYHY");	
		}
		
		player1Script = player1.GetComponent<PlatformController>();
		player2Script = player2.GetComponent<PlatformController>();

		// Read before setCheckpoint, because setCheckpoint pins the checkpoint's z to this value.
		origZPos = player1.transform.position.z; 
		
		setCheckpoint(player1.transform.position);
		qr2Script = ropeStart.GetComponent<QuickRope2>();
		qr2MeshScript = ropeStart.GetComponent<QuickRope2Mesh>();
		// These offsets are taken once and reused on every respawn. Example: player1 at (0,0,0)
		// and player2 at (3,0,0) give (3,0,0), so a respawn at (10,2,z) puts player2 at (13,2,z).
		p1p2Separation = player2.transform.position - player1.transform.position;
		p1RopeStartSep = ropeStart.position - player1.transform.position;
		p1RopeEndSep = ropeEnd.position - player1.transform.position;

		// Rope joints are tagged after a delay rather than here.
		Invoke("UpdateAllRopeJoints", 1.0f);
		// A cut from an earlier load of a level does not carry over to this one.
		CutTheRope.isRopeCut = false;
	}

	void Update() {
		// ropeEnd becomes null once its object is destroyed, so it is looked up again by the name
		// "Rope_End".
		if (ropeEnd == null) {
			ropeEnd = GameObject.Find("Rope_End").transform;
			ropeEnd.gameObject.layer = LayerMask.NameToLayer("Plot");	
		}
		// Reattaches player2 to the rope end on any frame where the hinge has lost its body.
		if (!player2.hingeJoint.connectedBody) {
			Debug.Log("Check");
			player2.hingeJoint.connectedBody = ropeEnd.GetComponent<Rigidbody>();
		}
	}

	/// <summary>
	/// Sets the checkpoint and resets the list of stars collected (temp stars) so that the player can recollect them after respawn if he died.
	/// </summary>
	/// <param name="pos">Position of the checkpoint.</param>
	public void setCheckpoint(Vector3 pos) {
		lastCheckpointPos = pos;
		// Keeps every checkpoint on the players' starting depth, wherever the trigger sits in z.
		lastCheckpointPos.z = origZPos;
		starManager.ResetTempStarList();
		if (keepPhysicsProperties)
			SetResizeInfos();
	}
	
	
	void OnTriggerEnter(Collider collision) {
		if (collision.gameObject.CompareTag("Player")) {
			Debug.Log("check poitn manager");
			PreRespawn();
		}
	}
	
	/// <summary>
	/// Called right before reset - locks the platform controllers (so that the players can't move right before the reset),
	/// stop the tweens - so that the players, buttons and rope do not stay suspended in mid air (it was stuck there).
	/// </summary>
	public void PreRespawn(){
		// The death sound plays at most once per 0.3 s and is skipped if there is no AudioSource.
		if (Time.time - lastDieSoundPlayed > 0.3f && audio) {
			lastDieSoundPlayed = Time.time;
			audio.clip = spikeDeath;
			audio.Play ();
		}
		// The same delay drives the fade and the Invoke, so Respawn runs once the screen is black.
		const float waitTime = 0.1f;
		CameraFollow.FadeCameraToBlack(waitTime, 0.0f, string.Empty, null);
		player1.gameObject.GetComponent<PlatformController>().DisablePlayerControl();
		player2.gameObject.GetComponent<PlatformController>().DisablePlayerControl();
		
		iTween.Stop(player1.gameObject);
		iTween.Stop(player2.gameObject);
		
		Invoke("Respawn", waitTime);
	}
	
	/// <summary>
	/// Resets players pos, resets stars after respawn, copies all the settings over to the new player cloned prefabs.
	/// </summary>
	public void Respawn(){
		// ResetPlayersPos resets scale first; when keepPhysicsProperties is set, the stored scale
		// and forces are applied afterwards and win.
		ResetPlayersPos();
		starManager.ResetStarsAfterRespawn();
		if (keepPhysicsProperties) {
			ResetToResizeInfos();
		}

		//resets platform if exists
		if (null != platform1 && null!=platform2) {
			ResetPlatforms();
		}

		if (null != resetButton1 && null!=resetButton2) {
			ResetButtons();
		}
		
		//enables player control after respawn, so that in case the player is mid-air, they fall to the ground, slowly.
		player1.gameObject.GetComponent<PlatformController>().DelaySetCanControl();
		player2.gameObject.GetComponent<PlatformController>().DelaySetCanControl();
		CameraFollow.FadeInCameraFromBlack(0.5f, 0.2f);
	}

	/// <summary>
	/// Calls the two platforms' reset functions.
	/// </summary>
	public void ResetPlatforms() {
		platform1.ResetPlatform();
		platform2.ResetPlatform();
	}

	/// <summary>
	/// Calls the two button's reset functions.
	/// </summary>
	public void ResetButtons() {
		resetButton1.ResetButton();
		resetButton2.ResetButton();
	}

	/// <summary>
	/// Resets the players pos, and also resets the rope so the rope doesn't look hideous.
	/// Also copies all the settings over to the new player cloned prefabs.
	/// </summary>
	public void ResetPlayersPos(){
		// Cleared so the players carry no momentum into the respawn.
		player1.rigidbody.velocity = Vector3.zero;
		player2.rigidbody.velocity = Vector3.zero;
		player1.GetComponent<PlatformController>().ResetPlayerScale();
		player2.GetComponent<PlatformController>().ResetPlayerScale();

		player1.transform.position = lastCheckpointPos;
		player2.transform.position = player1.transform.position + p1p2Separation;
		
		//rope logic 
		Vector3 start = player1.transform.position + p1RopeStartSep;
		Vector3 end = player1.transform.position + p1RopeEndSep;
		// Deactivated before Destroy, which is deferred to the end of the frame. GameObject.Find
		// only sees active objects, so the Find for "Rope_End" below returns the new rope's end.
		ropeStart.gameObject.SetActive(false);
		ropeEnd.gameObject.SetActive(false);
		Destroy(ropeEnd.gameObject);
		QuickRope2 qr2 = QuickRope2.Create(start, end, BasicRopeTypes.Mesh);
		// ApplyRopeSettings is called only after both setting copies.
		RopeUtilities.CopyRopeSettings(qr2Script, qr2);
		RopeUtilities.CopyRopeMeshSettings(qr2MeshScript, qr2.gameObject.GetComponent<QuickRope2Mesh>());
		qr2.ApplyRopeSettings();
		Destroy(ropeStart.gameObject);
		qr2.gameObject.layer = LayerMask.NameToLayer("Rope");
		// player1 hangs from the new rope object itself and player2 from its end object.
		player1.hingeJoint.connectedBody = qr2.gameObject.GetComponent<Rigidbody>();
		ropeEnd = GameObject.Find("Rope_End").transform;
		ropeEnd.gameObject.layer = LayerMask.NameToLayer("Rope");
		player2.hingeJoint.connectedBody = ropeEnd.GetComponent<Rigidbody>();
		// Points at the new rope so the next respawn destroys and rebuilds this one.
		ropeStart = qr2.gameObject.transform;
		qr2.gameObject.renderer.material = ropeMaterial;

		Invoke("UpdateAllRopeJoints", 0.5f);
	}

	/// <summary>
	/// Copies a's fields onto b. The mesh settings always come from qr2MeshScript, not from a's
	/// mesh.
	/// </summary>
	public void CopyRopeSettings(QuickRope2 a, QuickRope2 b) {
		b.jointSpacing = a.jointSpacing;
		b.showJoints = a.showJoints;

		CopyRopeMeshSettings(qr2MeshScript, b.gameObject.GetComponent<QuickRope2Mesh>());
		
		b.enablePhysics = a.enablePhysics;
		b.constraint = a.constraint;
		b.solverOverride = a.solverOverride;
		
		// Joint constraints
		b.mass = a.mass;
		b.drag = a.drag;
		b.angDrag = a.angDrag;
		b.useGravity = a.useGravity;
		// Low Twist Limit
		b.LowAngXLimit= a.LowAngXLimit;
		// Y Angular Limit
		b.AngYLimit = a.AngYLimit;
		// High Twist Limit
		b.HighAngXLimit = a.HighAngXLimit;
		b.LTLDamper = a.LTLDamper;
		b.LTLSpring = a.LTLSpring;
		b.LTLBounce = a.LTLBounce;
		// Z Angular Limit
		b.AngZLimit = a.AngZLimit;
		// Soft Joint Metrics
		b.S1LDamper = a.S1LDamper;
		b.S1LSpring = a.S1LSpring;
		b.S1LBounce = a.S1LBounce;
		b.breakForce = a.breakForce;
		b.breakTorque = a.breakTorque;
		
		// Roller Collider
		b.colliderType = a.colliderType;
		b.colliderRadius = a.colliderRadius;
		b.physicsMaterial = a.physicsMaterial;
		
		// Roller Controller
		b.enableRopeController = a.enableRopeController;
		b.extendRopeKey = a.extendRopeKey;
		b.maxRopeLength = a.maxRopeLength;
		b.minRopeLength = a.minRopeLength;
		b.acceleration = a.acceleration;
		b.dampening = a.dampening;
		// Hard limit for the rope.
		b.maxVelocity = a.maxVelocity;
		// Ignore small rope extensions, bouncy effects on the hinge/ball if too small
		b.sleepVelocity = a.sleepVelocity;
	}

	public void CopyRopeMeshSettings(QuickRope2Mesh a, QuickRope2Mesh b) {
		b.meshStatic = a.meshStatic;
		b.crossSegments = a.crossSegments;
		b.maxRadius = a.maxRadius;
		b.curve = a.curve;
		b.textureTiling= a.textureTiling;
	}

	/// <summary>
	/// Updates the joints - puts the rope joints on the rope layer and adds scripts for rope cutting to detect collision
	/// so players can cut the rope (rough logic - cut anywhere on the rope)
	/// </summary>
	public void UpdateAllRopeJoints() {
		Debug.Log("updating all rope joints");
		GameObject joint;
		LayerMask ropeLayer = LayerMask.NameToLayer("Rope");
		// Walks Jnt_1, Jnt_2, … and stops at the first name not found, so only a numbering that
		// runs unbroken from 1 is covered. Each pass adds another CutTheRope to every joint it
		// finds.
		for (int i = 1; ; i++) {
			joint = GameObject.Find("Jnt_" + i);
			if (joint != null) {
				joint.layer = ropeLayer;
				joint.AddComponent<CutTheRope>();
			}
			else
				break;
		}
	}

	/// <summary>
	/// Renames the rope joints.
	/// </summary>
	public void RenameAllRopeJoints() {
		Debug.Log("renaming all rope joints");
		GameObject joint;
		// renaming needed because it doesnt attach rope cutting script if it is already there.
		for (int i = 1;;i++) {
			joint = GameObject.Find("Jnt_" + i);
			if (joint != null) {
				joint.name += "rope1";
			}
			else
				break;
		}
	}

	/// <summary>
	/// Hacky way to get around the issue that renaming and creating of new scripts need a lil bit of time to recognize.
	/// </summary>
	/// <param name="delay">Delay.</param>
	public void CallRenameAllRopeJoints(float delay) {
		Invoke("RenameAllRopeJoints", delay);
	}

	/// <summary>
	/// Hacky way to get around the issue that renaming and creating of new scripts need a lil bit of time to recognize.
	/// </summary>
	/// <param name="delay">Delay.</param>
	public void CallUpdateAllRopeJoints(float delay) {
		Invoke("UpdateAllRopeJoints", delay);
	}

	/// <summary>
	/// Needs an AudioSource on this object.
	/// </summary>
	public void PlayRopeCutSound() {
		audio.clip = ropeCut;
		audio.Play();
	}

	private void SetResizeInfos() {
		player1Script.CopyToResizeInfo(ref player1ResizeInfo);
		player2Script.CopyToResizeInfo(ref player2ResizeInfo);
	}

	private void ResetToResizeInfos() {
		player1Script.CopyFromResizeInfo(player1ResizeInfo);
		player2Script.CopyFromResizeInfo(player2ResizeInfo);
	}
}
