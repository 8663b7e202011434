/*
 * When the given player enters, stops one camera script, tweens the other to full height, blocks
 * the player's input, teleports the player to a set spot with zero velocity and enables
 * LinkPlayers on the player's parent.
 */
using UnityEngine;

public class Level3TwoScreentoOneTrigger : MonoBehaviour {

	public GameObject player;
	public SinglePlayerCamera cameraToStop;
	public SinglePlayerCamera cameraToMaximize;
	public GameObject placeToTeleportPlayer;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider collider){
		if (collider.gameObject.GetInstanceID() == player.GetInstanceID()) {
			cameraToStop.enabled = false;
			cameraToMaximize.TweenToCameraHeight (1.0f);
			player.GetComponent<PlatformController>().isInputAllowed = false;

			player.transform.position = placeToTeleportPlayer.transform.position;
			player.transform.rigidbody.velocity = Vector3.zero;
			player.transform.parent.GetComponent<LinkPlayers>().enabled = true;
		}
	}
}
