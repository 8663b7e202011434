using UnityEngine;

public class Level3CameraTrigger : MonoBehaviour {
	// camera trigger
	public GameObject toFollow;
	public OuyaPlayer nextCameraPlayer;

	// camera control script, found on the parent
	private static Level3CameraControlScript controlScript = null;

	// has the trigger already triggered?
	private bool hasTrigger = false;

	// when to Switch the camera
	public float xPositionRatio = 0.3f;

	// Use this for initialization
	void Start () {
		if (controlScript == null) {
			controlScript = transform.parent.GetComponent(typeof(Level3CameraControlScript)) as Level3CameraControlScript;		
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter(Collider collider){
		if (hasTrigger) {
			return;
		}

		// Switches only once, the first time toFollow enters; the camera named by nextCameraPlayer
		// turns on and the other fades out.
		if (collider.gameObject == toFollow) {
			hasTrigger = true;
			if(nextCameraPlayer == OuyaPlayer.player1){
				controlScript.TurnOffCamera2();
				controlScript.TurnOnCamera1();					
			}else{
				controlScript.TurnOffCamera1();
				controlScript.TurnOnCamera2();
			}

		}
	}
}
