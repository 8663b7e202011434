/*
 * Shows or hides a pause menu's items and sets whether they can be used.
 */
using UnityEngine;

public class SubMenuGroup : MonoBehaviour
{
    public GameObject[] groupItems;

    private bool isGroupEnable = false;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetGroupEnable(bool enable)
    {
        isGroupEnable = enable;

        // Walks direct children only; each child is expected to carry a MeshRenderer.
        foreach (Transform t in transform)
        {
            t.gameObject.GetComponent<MeshRenderer>().enabled = enable;

            // Set MenuObject's ineractability
            if (t.gameObject.GetComponent<MenuObject>() != null)
            {
                // An item is usable only if the group is shown and its own CheckIfEnabled agrees;
                // unusable items are greyed.
                t.gameObject.GetComponent<MenuObject>().isEnabled = enable && 
                        t.gameObject.GetComponent<MenuObject>().CheckIfEnabled();

                if (!t.gameObject.GetComponent<MenuObject>().isEnabled)
                {
                    t.gameObject.GetComponent<MenuObject>().OnDisable();
                }
            }
        }
    }
}
