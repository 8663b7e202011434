/*
 * Pause item that returns players to their last checkpoint and closes the pause menu.
 */
using UnityEngine;

public class PMI_LastCheckPoint : MenuObject
{
    public bool isSeperate;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public override void OnEnter()
    {
        GameObject go = GameObject.Find("CheckPointManager");

        // Split-screen scenes reset both players and toggle the menu on this item's parent;
        // otherwise the CheckPointManager and MainMenuController singletons are used.
        if (go.GetComponent<SplitScreenCheckPointManager>() != null)
        {
            go.GetComponent<SplitScreenCheckPointManager>().ResetPlayersPos(OuyaPlayer.player1);
            go.GetComponent<SplitScreenCheckPointManager>().ResetPlayersPos(OuyaPlayer.player2);
            transform.parent.gameObject.GetComponent<MainMenuController>().OnPauseMenuCalled();
        }
        else
        {
            CheckPointManager.GetInstance().ResetPlayersPos();
            MainMenuController.GetInstance().OnPauseMenuCalled();
        }
    }
}
