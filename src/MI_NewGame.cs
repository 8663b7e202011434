using UnityEngine;

public class MI_NewGame : MenuObject
{

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Always loads the scene named "Level 1".
    /// </summary>
    public override void OnEnter()
    {
        Debug.Log("GOT IT");
        Application.LoadLevel("Level 1");
    }
}
