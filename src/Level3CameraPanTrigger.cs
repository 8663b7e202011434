using UnityEngine;

public class Level3CameraPanTrigger : MonoBehaviour {

	public GameObject player;
	public Level3CameraControlScript cameraControlScript;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Only the assigned player starts the ending camera pan; any other collider is ignored.
	/// </summary>
	void OnTriggerEnter(Collider collider){
		if (collider.gameObject == player) {
			cameraControlScript.SwitchCameraToEndingScene();
		}
	}
}
