/*
 * Stores this object's position with CheckPointManager whenever a Player-tagged collider enters
 * the trigger.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour {
    
	void Start () {
	
	}

	void Update () {
	
	}

    void OnTriggerEnter(Collider collision)
    {
        if(collision.gameObject.CompareTag("Player")) {
            CheckPointManager.GetInstance().setCheckpoint(transform.position);
        }
    }

}
