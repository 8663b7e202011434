using UnityEngine;

public class CheckPointForSplitScreen : MonoBehaviour {

    /**
     * Players are identified by their object names, "Player 1" and "Player 2"; the checkpoint
     * is stored for the matching player.
     */
    void OnTriggerEnter(Collider collision)
    {
        // Goes by object name, not tag; any other name is ignored.
        string playerName = collision.gameObject.name;

        // The match is exact and case sensitive.
        if ("Player 1".CompareTo(playerName) == 0)
        {
            SplitScreenCheckPointManager.GetInstance().setCheckpoint(OuyaPlayer.player1, transform.position);
        }
        else if("Player 2".CompareTo(playerName) == 0)
        {
            SplitScreenCheckPointManager.GetInstance().setCheckpoint(OuyaPlayer.player2, transform.position);
        }
    }
}
