using UnityEngine;

public class PMI_MainMenu : MenuObject
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Leaves the level by loading the scene named "MainMenu".
    /// </summary>
    public override void OnEnter()
    {
        Application.LoadLevel("MainMenu");
    }
}
