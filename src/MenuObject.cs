/*
 * Base menu item that highlights itself with iTween colour and scale tweens and tracks selected
 * and enabled flags. Subclasses override OnEnter to act and CheckIfEnabled to decide availability.
 */
using UnityEngine;

public class MenuObject : MonoBehaviour
{
    public int MenuItemId;

    public bool isSelected = false;
    public bool isEnabled = true;
    public bool isVisible = true;

    private Vector3 oriSize = Vector3.zero;

    public virtual void OnSelect()
    {
        // Captures the resting scale lazily, since subclasses that declare their own Start skip
        // the one below.
        if (oriSize == Vector3.zero)
            oriSize = gameObject.transform.localScale;

        Color highlight = Color.white;

        isSelected = true;
        iTween.ColorTo(this.gameObject, highlight, 0.5f);
        // Grows to 1.35 times the resting scale over half a second, so a scale of 1 becomes 1.35.
        iTween.ScaleTo(this.gameObject, oriSize * 1.35f, 0.5f);
    }

    public virtual void OnUnselect()
    {
        if (oriSize == Vector3.zero)
            oriSize = gameObject.transform.localScale;

        Color notHighlight = new Color(1, 1, 1, 0.5f);

        isSelected = false;
        iTween.ColorTo(this.gameObject, notHighlight, 0.5f);
        iTween.ScaleTo(this.gameObject, oriSize, 0.5f);
    }

    public virtual void OnEnter()
    {
        // The base item only warns when disabled; overrides supply the action.
        if (!isEnabled)
        {
            Debug.LogWarning("Not Enabled");
            return;
        }
    }

    public virtual bool CheckIfEnabled()
    {
        return true;
    }

    public virtual void OnDisable()
    {
        // Greys the item instantly; Unity also calls this method when the component or its object
        // is disabled.
        isEnabled = false;
        iTween.ColorTo(this.gameObject, Color.grey, 0f);
    }

    public virtual void OnEnable()
    {
        isEnabled = true;
        iTween.ColorTo(this.gameObject, Color.white, 0f);
    }

    public virtual void SetVisible(bool visible)
    {
        
    }

	// Use this for initialization
	void Start ()
	{
        oriSize = gameObject.transform.localScale;
	}
	
	// Update is called once per frame
	void Update ()
	{
	    
	}
}
