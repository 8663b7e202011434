/*
 * Stops the camera following once it enters this collider's bounds, and starts the cut-rope fade
 * after two player-layer exits.
 */
using UnityEngine;

public class Level2EndingTrigger : MonoBehaviour {
	
	public GameObject cameraObject;
	private int playerLayer;
	private int exitedPlayer = 0;
	public CutTheRope cutTheRopeScript;

	// Use this for initialization
	void Start () {
		playerLayer = LayerMask.NameToLayer("Player");
	}
	
	// Update is called once per frame
	void Update () {
		if (cameraObject.GetComponent<CameraFollow>().enabled) {
			if (collider.bounds.Contains(cameraObject.transform.position)) {
					cameraObject.GetComponent<CameraFollow>().enabled = false;		
			}
		}
		// The count never goes down, so once two exits occur this holds on every later frame.
		if (exitedPlayer >= 2) {
			cutTheRopeScript.FadeCameraToBlack();
		}
	}

    void OnTriggerExit(Collider collider) {
		if (collider.gameObject.layer == playerLayer) {
			exitedPlayer++;
		}
		// Runs for any exiting collider.
		if (PlayerPrefs.GetInt("PlayerLevel") < 2) {
			PlayerPrefs.SetInt("PlayerLevel", 2);	
		}
	}
}
