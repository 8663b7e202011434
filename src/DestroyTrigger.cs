using UnityEngine;

/// <summary>
/// Destroys the trigger and target when trigger comes in contact with game objects of target instance id. 
/// </summary>
public class DestroyTrigger : MonoBehaviour {

	public GameObject target;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void OnTriggerEnter(Collider collider) {
		// Only that exact object matches. Both it and this trigger are destroyed, so this fires
		// once.
		if (collider.gameObject.GetInstanceID() == target.GetInstanceID()) {
			Destroy(target);
			Destroy(this.gameObject);
		}
	}
}
