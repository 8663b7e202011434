/*
 * Ground sensor on a child trigger. FixedUpdate clears collideWithGround, and OnTriggerStay sets
 * it again for any overlapping collider that is neither the parent nor on the Rope or Trigger
 * layers, so getCollideWithGround reflects the latest physics step. Entering and leaving
 * Slope-layer colliders toggles onASlope.
 */
using UnityEngine;

public class CheckCollideGroundScript : MonoBehaviour {
	
	/// <summary>
	/// Layer indices are cached in statics shared by all instances, where -1 means not yet looked
	/// up.
	/// </summary>
	static int ropeLayer = -1;
	static int triggerLayer = -1;
    static int slopeLayer = -1;
	
	private bool collideWithGround = false;
    private bool onASlope = false;
	
	// Use this for initialization
	void Start () {
	}
	
	void FixedUpdate () {
		
		// The flag is cleared before the physics step's trigger callbacks, so it stays true only
		// while contact continues.
		collideWithGround = false;
		
		if(ropeLayer < 0) {
			ropeLayer = LayerMask.NameToLayer("Rope");
		}
		
		if(triggerLayer < 0) {
			triggerLayer = LayerMask.NameToLayer("Trigger");
		}

        if(slopeLayer < 0)
        {
            slopeLayer = LayerMask.NameToLayer("Slope");
        }
	}
	
	
	void Update() {
		
	}
	
	void OnTriggerStay(Collider collider) {
		
		if(collider.gameObject.layer == ropeLayer)
			return;
		
		if(collider.gameObject == transform.parent.gameObject)
			return;
		
		if(collider.gameObject.layer == triggerLayer)
			return;
		
		collideWithGround = true;
	}
	
	void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.layer == slopeLayer)
        {
            Debug.Log("on a slope");
            onASlope = true;
        }
    }

    /// <summary>
    /// There is no count of overlapping slopes, so leaving any slope clears the flag.
    /// </summary>
    void OnTriggerExit(Collider collider)
    {
        if (collider.gameObject.layer == slopeLayer)
        {
            Debug.Log("not on a slope");
            onASlope = false;
        }
    }

    public bool GetOnASlope()
    {
        return onASlope;
    }

	public bool getCollideWithGround() {
		return collideWithGround;
	}
}
