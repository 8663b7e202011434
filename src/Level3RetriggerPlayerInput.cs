using UnityEngine;

public class Level3RetriggerPlayerInput : MonoBehaviour {

	public PlatformController targetPlayerScript;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Gives input back to the target player while it stays in the trigger; the log runs for every
	/// collider only while input is off.
	/// </summary>
	void OnTriggerStay(Collider collider){
		if (targetPlayerScript.isInputAllowed) {
			return;
		}
		Debug.Log (collider.gameObject.name);
		if (collider.gameObject.GetInstanceID() == targetPlayerScript.gameObject.GetInstanceID()) {
			targetPlayerScript.isInputAllowed = true;
		}
	}

}
