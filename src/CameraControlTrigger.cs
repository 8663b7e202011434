using UnityEngine;

public class CameraControlTrigger : MonoBehaviour {

	public float cameraSize = 13.7f;
	public float dampTime = 0.15f;
	
	/**
		directDampTime is usually zero, but when is set a value (bigger than zero), it will be applied
			to damp time.
	*/
	public float directDampTime;

    public Vector2 cameraOffset = new Vector2(0.0f,0.3f);


	/// <summary>
	/// Static, so all instances share the first CameraFollow found in the scene.
	/// </summary>
	private static CameraFollow cameraFollowScript = null;
	
	// Use this for initialization
	void Start () {
	
		if(cameraFollowScript == null) {
			cameraFollowScript = (CameraFollow)GameObject.FindObjectOfType(typeof(CameraFollow));
		}
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 cameraPos = cameraFollowScript.transform.position;
		// Depth is ignored; only the camera's x and y are tested against the collider bounds.
		cameraPos.z = transform.position.z;
		
		if(collider.bounds.Contains(cameraPos)) {
			// Sent every frame while the camera stays inside; leaving keeps the last values set.
			cameraFollowScript.SetCameraOffsetAndSize(cameraSize, dampTime, cameraOffset);
			
			if(directDampTime > 0.0f) {
				cameraFollowScript.SetCameraDampTime(directDampTime);	
			}
		}
	}
}
