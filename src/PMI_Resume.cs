using UnityEngine;

public class PMI_Resume : MenuObject
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    static private float unpauseTime = 0;

    /// <summary>
    /// Toggling pause on the parent controller closes the pause menu, since this entry can only be
    /// entered while paused.
    /// </summary>
    public override void OnEnter()
    {
        transform.parent.gameObject.GetComponent<MainMenuController>().OnPauseMenuCalled();
    }
}
