using UnityEngine;

public class MI_SelectLevel : MenuObject
{
    public int level;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public override bool CheckIfEnabled()
    {
        return true;
    }

    public override void OnEnter()
    {
        // The scene name is built as "Level " plus the number, so a scene with that exact name
        // must exist.
        Application.LoadLevel("Level " + level);
    }
}
