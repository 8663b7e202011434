/*
 * Runs a menu of selectable items driven by the keyboard and two OUYA controllers, either as the
 * main menu or as a pause menu. Each frame Update reads button, d-pad and left-stick input and
 * moves a selected index through SelectPrev and SelectNext, which skip disabled items and wrap
 * around. It then re-applies the highlight to every item. Navigation and entering work only on the
 * main menu or while paused. Outside the main menu, the MENU button toggles isPaused and shows or
 * hides the SubMenuGroup on the same object.
 */
using UnityEngine;

public class MainMenuController : MonoBehaviour
{

    /// <summary>
    /// Left-stick X magnitude past which a push counts as one menu step, and below which that
    /// player's stick is re-armed.
    /// </summary>
    private const float cMenuJoyStickThreshhold = 0.3f;

    /// <summary>
    /// Cached by GetInstance on the first lookup.
    /// </summary>
    private static MainMenuController _sharedInstance;
    public static bool allowKeyboard = true;

    public GameObject[] MenuItems;

    public bool isMainMenu;
    public bool isPaused;
    public bool isMenuDisabled;
    /// <summary>
    /// Index into MenuItems of the highlighted item.
    /// </summary>
    private int selectStatus = 0;

    public OuyaPlayer p1 = OuyaPlayer.player1;
    public OuyaPlayer p2 = OuyaPlayer.player2;

    /// <summary>
    /// Per-player latch so that a held stick moves the selection only once; it is cleared on a step
    /// and set again when the stick returns near centre.
    /// </summary>
    private bool menuChangableP1 = true;
    private bool menuChangableP2 = true;

    /// <summary>
    /// Lazily finds the first MainMenuController in the scene and caches it, so later calls skip
    /// the search.
    /// </summary>
    public static MainMenuController GetInstance()
    {
        if (_sharedInstance == null)
            _sharedInstance = FindObjectOfType(typeof (MainMenuController)) as MainMenuController;

        return _sharedInstance;
    }

    void Start()
    {
        // Returns at once for a pause menu that starts unpaused, so index 0 is highlighted only on
        // the main menu or on a menu that starts paused.
        ChangeMenuItemSelectStatus(0);

        if (!isMainMenu)
        {
            // Shows or hides the pause items to match the starting value of isPaused.
            gameObject.GetComponent<SubMenuGroup>().SetGroupEnable(isPaused);
        }
    }
	
	// Update is called once per frame
	void Update ()
	{
	    GeneralInputControls();

	    OUYAInputDirectionalPadControls();

	    OUYAInputMenuJoyStickControls();

	    // Runs after all input so the highlight and greying reflect any step made this frame; it
	    // repeats every frame even without input.
	    ChangeMenuItemSelectStatus(selectStatus);
	}

    public void ChangeMenuItemSelectStatus(int status)
    {
        // While a pause menu is closed, highlighting is frozen and selectStatus is left unchanged.
        if (!isMainMenu && !isPaused)
            return;

        selectStatus = status;

        for (int i = 0; i < MenuItems.Length; ++i)
        {
            if (i == selectStatus)
            {
                MenuItems[i].GetComponent<MenuObject>().OnSelect();
            }
            else
            {
                MenuItems[i].GetComponent<MenuObject>().OnUnselect();
            }

            // Runs after OnSelect or OnUnselect, so an item that fails CheckIfEnabled ends up
            // greyed and marked disabled even when selected.
            if (!MenuItems[i].GetComponent<MenuObject>().CheckIfEnabled())
            {
                MenuItems[i].GetComponent<MenuObject>().OnDisable();
            }
        }
    }

    void GeneralInputControls()
    {
        OuyaInput.UpdateControllers();

        // Keyboard for debug: keys count only while allowKeyboard is set, controller buttons always
        {
            // Menu Select
            if (isMainMenu || (!isMainMenu && isPaused))
            {
                // Player 1
                if (allowKeyboard && Input.GetKeyDown(KeyCode.UpArrow))
                    SelectPrev();
                if (allowKeyboard && Input.GetKeyDown(KeyCode.DownArrow))
                    SelectNext();
                // Keyboard Z or player 1's O button activates the highlighted item; X or player
                // 2's O does the same below.
                if ((allowKeyboard && Input.GetKeyDown(KeyCode.Z)) || OuyaInput.GetButtonDown(OuyaButton.O, p1))
                    MenuItems[selectStatus].GetComponent<MenuObject>().OnEnter();

                // Player 2
                if (allowKeyboard && Input.GetKeyDown(KeyCode.W))
                    SelectPrev();
                if (allowKeyboard && Input.GetKeyDown(KeyCode.S))
                    SelectNext();
                if ((allowKeyboard && Input.GetKeyDown(KeyCode.X)) || OuyaInput.GetButtonDown(OuyaButton.O, p2))
                    MenuItems[selectStatus].GetComponent<MenuObject>().OnEnter();
            }

            // main menu pause
            // Player 2
            if ( (allowKeyboard && Input.GetKeyDown(KeyCode.Space)) || OuyaInput.GetButtonDown(OuyaButton.MENU, p2))
            {
                // Pause toggling is ignored on the main menu.
                if (!isMainMenu)
                    OnPauseMenuCalled();
            }
            // Player 1
            if ((allowKeyboard && Input.GetKeyDown(KeyCode.KeypadEnter)) || OuyaInput.GetButtonDown(OuyaButton.MENU, p1))
            {
                if (!isMainMenu)
                    OnPauseMenuCalled();
            }
        }
    }

    void OUYAInputDirectionalPadControls()
    {
        OuyaInput.UpdateControllers();
        // Menu Select
        if (isMainMenu || (!isMainMenu && isPaused))
        {
            // Player 1
            if (OuyaInput.GetButtonDown(OuyaButton.DPAD_UP, p1))
                SelectPrev();
            if (OuyaInput.GetButtonDown(OuyaButton.DPAD_DOWN, p1))
                SelectNext();

            // Player 2
            if (OuyaInput.GetButtonDown(OuyaButton.DPAD_UP, p2))
                SelectPrev();
            if (OuyaInput.GetButtonDown(OuyaButton.DPAD_DOWN, p2))
                SelectNext();
        }
    }

    void OUYAInputMenuJoyStickControls()
    {
        OuyaInput.UpdateControllers();
        // Menu Select
        if (isMainMenu || (!isMainMenu && isPaused))
        {
            float p1Axis = OuyaInput.GetAxis(OuyaAxis.LS_X, p1);
            float p2Axis = OuyaInput.GetAxis(OuyaAxis.LS_X, p2);
            // Pushing right steps to the previous item and pushing left steps to the next.
            // Example: an axis of 0.5 steps once and clears the latch; held at 0.5, nothing more
            // happens; once it drops to 0.1, the latch is set again.
            if (p1Axis > cMenuJoyStickThreshhold && menuChangableP1)
            {
                menuChangableP1 = false;
                SelectPrev();
            }
            if (p2Axis > cMenuJoyStickThreshhold && menuChangableP2)
            {
                menuChangableP2 = false;
                SelectPrev();
            }
            if (p1Axis < -cMenuJoyStickThreshhold && menuChangableP1)
            {
                menuChangableP1 = false;
                SelectNext();
            }
            if (p2Axis < -cMenuJoyStickThreshhold && menuChangableP2)
            {
                menuChangableP2 = false;
                SelectNext();
            }

            // Re-arming is checked after the steps, so a frame that steps never re-arms itself; a
            // value of exactly 0.3 neither steps nor re-arms.
            if (Mathf.Abs(p1Axis) < cMenuJoyStickThreshhold)
            {
                menuChangableP1 = true;
            }
            if (Mathf.Abs(p2Axis) < cMenuJoyStickThreshhold)
            {
                menuChangableP2 = true;
            }
        }
    }

    void SelectPrev()
    {
        int k = selectStatus;
        do
        {
            k--;
            // Adding the count before the modulo keeps k non-negative: from 0 with four items, -1
            // + 4 = 3 and 3 % 4 = 3, so it wraps to the last item. Items whose isEnabled is false
            // are skipped.
            k += GetMenuItemsCount();
            k %= GetMenuItemsCount();
        } while (!MenuItems[k].GetComponent<MenuObject>().isEnabled);

        ChangeMenuItemSelectStatus(k);
    }

    void SelectNext()
    {
        int k = selectStatus;
        do
        {
            k++;
            // Wraps past the end: from 3 with four items, 4 % 4 = 0.
            k %= GetMenuItemsCount();
        } while (!MenuItems[k].GetComponent<MenuObject>().isEnabled);

        ChangeMenuItemSelectStatus(k);
    }

    int GetMenuItemsCount()
    {
        return MenuItems.Length;
    }

    /// <summary>
    /// Does nothing while isMenuDisabled is set; otherwise flips isPaused and shows or hides the
    /// group items to match.
    /// </summary>
    public void OnPauseMenuCalled()
    {
        if (isMenuDisabled)
        {
            return;
        }
        isPaused = !isPaused;
        gameObject.GetComponent<SubMenuGroup>().SetGroupEnable(isPaused);
    }
}
