using UnityEngine;

/// <summary>
/// A star a player collects once: it hides and reports to its StarManager, which can show it
/// again after a respawn.
/// </summary>
public class StarScript : MonoBehaviour {

	public StarTypes starType = StarTypes.Star;
	// Set in the scene; a split-screen level has one manager per player.
	public StarManager starManager;

	private OuyaPlayer combinedPlayer;

	void OnTriggerEnter(Collider other) {
		if (!other.gameObject.CompareTag("Player")) {
			return;
		}
		OuyaPlayer player = other.gameObject.GetComponent<PlatformController>().player;
		// A star meant for the other player stays where it is.
		if ((starType == StarTypes.Player1Star && player == OuyaPlayer.player2) ||
			(starType == StarTypes.Player2Star && player == OuyaPlayer.player1)) {
			starManager.PlayWrongStarSound();
			return;
		}
		combinedPlayer = player;
		renderer.enabled = false;
		collider.enabled = false;
		starManager.AddStar(this);
	}

	/// <summary>
	/// The player who collected this star.
	/// </summary>
	public OuyaPlayer GetCombinedPlayer() {
		return combinedPlayer;
	}

	public void Enable() {
		renderer.enabled = true;
		collider.enabled = true;
	}
}
