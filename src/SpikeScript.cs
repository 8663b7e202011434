/*
 * When a Player-layer collider enters this trigger, it sets a flag shared by all spikes. An Update
 * then counts down and calls CheckPointManager.PreRespawn.
 */
using UnityEngine;

public class SpikeScript : MonoBehaviour {

	private const float maxTimeUntilRespawn = 0f;

	private static int playerLayer = -1;

	private float curTimeUntilRespawn = -1;
	/// <summary>
	/// Static, so contact with several spikes at once leads to a single PreRespawn before the flag
	/// clears.
	/// </summary>
	private static bool readyToDie = false;

	// Use this for initialization
	void Start () {
		if (playerLayer < 0) {
			playerLayer = LayerMask.NameToLayer("Player");
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (readyToDie) {
			curTimeUntilRespawn -= Time.deltaTime;
			if (curTimeUntilRespawn < 0) {
				Debug.Log("spike script");
				CheckPointManager.GetInstance().PreRespawn();
				readyToDie = false;
			}
		}
	}

	void OnTriggerEnter(Collider collider) {
		if (collider.gameObject.layer == playerLayer) {
			if (!readyToDie) {
				curTimeUntilRespawn = maxTimeUntilRespawn;
			}
			readyToDie = true;
		}
	}
}
