/*
 * Handles the final trigger of level 3, moving player and companion to a shared spot and handing
 * the view to camera 2. On the player's first entry it teleports and stops the player, enables
 * LinkPlayers on its parent, fades out camera 1 and disables the menu; 3 seconds later
 * WaitAndSetCamera2 hides camera 1's object and widens camera 2.
 */
using UnityEngine;
using System.Collections;

public class Level3LastCameraTrigger : MonoBehaviour {

	public GameObject player;
	public GameObject NPCCompanion;
	public GameObject placeToTeleportPlayer;
	public Level3CameraControlScript cameraControlScript;

	// has the player already triggered
	private bool hasTriggered = false;
	private bool hasTriggeredCamera2 = false;

	// the waiting time before camera2 is set up
	private float countDown = 3.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider collider){
		if (collider.gameObject.GetInstanceID() == player.GetInstanceID()) {
			if (hasTriggered) {
				return;
			}
			player.transform.position = placeToTeleportPlayer.transform.position;
			player.transform.rigidbody.velocity = Vector3.zero;
			player.transform.parent.GetComponent<LinkPlayers>().enabled = true;
			cameraControlScript.TurnOffCamera1();
			MainMenuController.GetInstance().isMenuDisabled = true;
			StartCoroutine("WaitAndSetCamera2");
			hasTriggered = true;
		}

		if (collider.gameObject.GetInstanceID() == NPCCompanion.GetInstanceID()) {
			// Companion lands 4 units right of the teleport spot, on every entry rather than only
			// the first.
			NPCCompanion.transform.position = placeToTeleportPlayer.transform.position + new Vector3(4.0f, 0.0f, 0.0f);
			NPCCompanion.transform.rigidbody.velocity = Vector3.zero;
		}
	}

	IEnumerator WaitAndSetCamera2(){
		yield return new WaitForSeconds(countDown);
		cameraControlScript.player1Camera.gameObject.SetActive(false);
		cameraControlScript.TurnOnCamera2();
		cameraControlScript.widthChangesWithStars = false;
		cameraControlScript.targetCamera2Width = 1.0f;
		// Viewport spans the full width and the middle 80% of the height; with star-based widths
		// off and a target width of 1, ChangeCameraRect keeps the width at 1.
		cameraControlScript.player2Camera.rect = new Rect(0.0f, 0.1f, 1.0f, 0.8f);
	}
}
