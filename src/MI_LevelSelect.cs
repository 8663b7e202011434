using UnityEngine;

public class MI_LevelSelect : MenuObject
{
    public GameObject _MainMenuGroup;
    public GameObject _LevelSelectMenuGroup;


    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Swaps the visible group from the main menu to level select, then moves the selection to
    /// index 3.
    /// </summary>
    public override void OnEnter()
    {
        Debug.Log("Level Select Scene");
        _MainMenuGroup.GetComponent<SubMenuGroup>().SetGroupEnable(false);
        _LevelSelectMenuGroup.GetComponent<SubMenuGroup>().SetGroupEnable(true);
		//set the selection to the first one in level select
		MainMenuController.GetInstance().ChangeMenuItemSelectStatus(3);
    }

    /// <summary>
    /// Always selectable.
    /// </summary>
    public override bool CheckIfEnabled()
    {
        return true;
    }
}
