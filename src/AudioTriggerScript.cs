using UnityEngine;

public class AudioTriggerScript : MonoBehaviour {

	private bool hasTriggered;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider collider)
    {
        // Plays the clip only once per scene load; later entries on the Player layer are ignored.
        if (hasTriggered)
            return;

        if (collider.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
			hasTriggered = true;
            audio.Play();
        }
    }
}
