using UnityEngine;

public class MI_Credits : MenuObject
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
    /// Only writes a log line.
    /// </summary>
    public override void OnEnter()
    {
        Debug.Log("Credits Scene");
    }
}
