using UnityEngine;

public class MI_SelectLevelReturn : MenuObject
{
    public GameObject _MainMenuGroup;
    public GameObject _LevelSelectMenuGroup;


    // Use this for initialization
    void Start()
    {
        // Level select starts hidden, so only the main menu group shows at first.
        _LevelSelectMenuGroup.GetComponent<SubMenuGroup>().SetGroupEnable(false);
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Returns to the main menu group and selects index 0.
    /// </summary>
    public override void OnEnter()
    {
        _MainMenuGroup.GetComponent<SubMenuGroup>().SetGroupEnable(true);
        _LevelSelectMenuGroup.GetComponent<SubMenuGroup>().SetGroupEnable(false);
		//set the selection to the first one in the main menu
		MainMenuController.GetInstance().ChangeMenuItemSelectStatus(0);
    }
}
