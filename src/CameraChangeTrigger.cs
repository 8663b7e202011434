using UnityEngine;

public class CameraChangeTrigger : MonoBehaviour {

    public float cameraSize = 13.7f;
    public float dampTime = 0.15f;
	
	/**
		directDampTime is usually zero, but when is set a value (bigger than zero), it will be applied
			to damp time.
	*/
	public float directDampTime;

    public Vector2 cameraOffset = new Vector2(0.0f,0.3f);


    /// <summary>
    /// Shared by every trigger of this type, so the scene lookup runs once and expects a single
    /// CameraFollow.
    /// </summary>
    private static CameraFollow cameraFollowScript = null;


    // Use this for initialization
    void Start()
    {
        if (cameraFollowScript == null)
        {
            cameraFollowScript = (CameraFollow)GameObject.FindObjectOfType(typeof(CameraFollow));
        }
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 cameraPos = cameraFollowScript.transform.position;
        // Takes the trigger's own z so that only the camera's x and y decide whether it is inside
        // the bounds.
        cameraPos.z = transform.position.z;

        if (collider.bounds.Contains(cameraPos))
        {
            // Applied every frame while inside; when several triggers contain the camera, the last
            // one updated that frame wins.
            cameraFollowScript.SetCameraOffsetAndSize(cameraSize, dampTime, cameraOffset);
			
			if(directDampTime > 0.0f) {
				cameraFollowScript.SetCameraDampTime(directDampTime);	
			}
        }
    }
}
