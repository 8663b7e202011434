/*
 * Stores its position as the checkpoint on player entry, then resets the trap through the
 * TrapTriggerScript on trapTrigger.
 */
using UnityEngine;

public class CheckPointForTrap : MonoBehaviour {
    
	public GameObject trapTrigger;
	
	void Start () {
	
	}

	void Update () {
	
	}

    void OnTriggerEnter(Collider collision)
    {
        if(collision.gameObject.CompareTag("Player")) {
            CheckPointManager.GetInstance().setCheckpoint(transform.position);
			
			trapTrigger.GetComponent<TrapTriggerScript>().TrapReset();
			
			
        }
    }

}
