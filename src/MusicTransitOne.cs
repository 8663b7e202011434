using UnityEngine;

public class MusicTransitOne : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        // Reacts to any collider tagged "Player"; the manager ignores calls after the first.
        if (other.gameObject.CompareTag("Player"))
        {
            MusicFadeManager.GetInstance().StageOneMusicSwitch();
        }
    }
}
