using UnityEngine;

/**
 * This class is attached to a GUIText that acts as a scoreboard for the number of stars left in the level.
 *
 * storedNumOfStars is the remaining number of stars in the level.
 */

public class ScoreBoardScript : MonoBehaviour {

    /// <summary>
    /// Shared by all scoreboards. Unity's null check also matches a destroyed manager, so Start in
    /// a new scene looks it up again.
    /// </summary>
    private static StarManager starManager;
	
	public OuyaPlayer player;

    void Start() {
        if (starManager == null) {
            starManager = (StarManager) FindObjectOfType(typeof(StarManager));
        }
    }

    /// <summary>
    /// Rewritten every frame. A player value other than player1 or player2 leaves the text
    /// unchanged.
    /// </summary>
    void Update () {
		if (player == OuyaPlayer.player1) {
			guiText.text = starManager.player1Score + "";
		}
		else if (player == OuyaPlayer.player2) {
	        guiText.text = starManager.player2Score + "";
		}

    }
}
