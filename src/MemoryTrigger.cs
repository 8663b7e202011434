/*
 * Shows the memory held by this object's first child when something on the Player layer enters; a
 * one-shot trigger does so only the first time, otherwise on every entry.
 */
using UnityEngine;

public class MemoryTrigger : MonoBehaviour {

    bool isShown = false;
    public bool isOneShot = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
		if (other.gameObject.layer == LayerMask.NameToLayer("Player")) {
			if(isOneShot){
				if(!isShown){
					transform.GetChild(0).GetComponent<FlashMemory>().ShowMemory();
					isShown = true;
				}
			}else{
				transform.GetChild(0).GetComponent<FlashMemory>().ShowMemory();				
			}
		}

    }
}
