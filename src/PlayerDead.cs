/*
 * Respawns whichever player enters this trigger, matched by object name: control is disabled and
 * tweens stopped at once, then half a second later the split-screen manager resets that player and
 * control is restored.
 */
using UnityEngine;

public class PlayerDead : MonoBehaviour {

	/// <summary>
	/// Static, so every instance shares the manager found by the first Start.
	/// </summary>
	private static SplitScreenCheckPointManager checkPointManager = null;

	// Use this for initialization
	void Start () {
		if (checkPointManager == null) {
			checkPointManager = SplitScreenCheckPointManager.GetInstance();
		}
	}

	void OnTriggerEnter(Collider collision) {
		string playerName = collision.gameObject.name;
		if ("Player 1".CompareTo(playerName) == 0) {
			SplitScreenCheckPointManager.GetInstance().player1.gameObject.GetComponent<PlatformController>().DisablePlayerControl();
			iTween.Stop(SplitScreenCheckPointManager.GetInstance().player1.gameObject);
			Invoke("ResetPlayerOne", 0.5f);
		}
		else if ("Player 2".CompareTo(playerName) == 0){
			SplitScreenCheckPointManager.GetInstance().player2.gameObject.GetComponent<PlatformController>().DisablePlayerControl();
			iTween.Stop(SplitScreenCheckPointManager.GetInstance().player2.gameObject);
			Invoke("ResetPlayerTwo", 0.5f);
		}
	}

	private void ResetPlayerOne() {
		// ResetPlayersPos only starts a camera fade naming the manager's ResetPlayer1Pos as its
		// callback; the move happens there.
		checkPointManager.ResetPlayersPos(OuyaPlayer.player1);
		SplitScreenCheckPointManager.GetInstance().player1.gameObject.GetComponent<PlatformController>().EnablePlayerControl();
	}

	private void ResetPlayerTwo() {
		checkPointManager.ResetPlayersPos(OuyaPlayer.player2);
		SplitScreenCheckPointManager.GetInstance().player2.gameObject.GetComponent<PlatformController>().EnablePlayerControl();
	}
}
