using UnityEngine;

public class MI_Quit : MenuObject
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Application.Quit does nothing inside the editor.
    /// </summary>
    public override void OnEnter()
    {
        Application.Quit();
    }
}
