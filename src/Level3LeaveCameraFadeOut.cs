using UnityEngine;

public class Level3LeaveCameraFadeOut : MonoBehaviour {

	public Level3CameraControlScript controlScript;
	public GameObject toTrack;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Entering starts both the credits and the wash-out; BeginShowCredits ignores any call after
	/// the first.
	/// </summary>
	void OnTriggerEnter(Collider collider){
		if (collider.gameObject == toTrack) {
			GameFinish.GetInstance().BeginShowCredits();
			EndingWashOutManager.GetInstance().StartWashingOut();
		}
	}
}
