using UnityEngine;

/// <summary>
/// Follows the midpoint of the players with a size-scaled offset; size and offset ease toward
/// targets set by triggers.
/// </summary>
public class CameraFollow : MonoBehaviour {
	
	private Vector3 dampVelocity = Vector3.zero;

	// smooth time does not work because the sensitivity in y should be increased compared to x
	public float dampTime = 0.15f;
	
	public PlayerContainer playerContainer;
	
	public Transform minYTransform;
	
	private float sizeDampVelocity = 0.0f;
    private float cameraSizeDampTime = 0.0f;
    private float targetCameraSize;

    public Vector2 screenRatioOffset = new Vector2(0f, 0.3f);
    private Vector3 cameraOffsetDampVelocity = Vector3.zero;
    private Vector2 targetScreenRatioOffset;


	// Use this for initialization
	void Start () {
		
		iTween.CameraFadeAdd();
        
        // Starts partly dark and fades to clear over three seconds.
        iTween.CameraFadeFrom(0.5f, 3.0f);
        
		targetCameraSize = camera.orthographicSize;
        targetScreenRatioOffset = screenRatioOffset;

	}
	
	
	
	void FixedUpdate() {
		
		Vector3 cameraTargetPosition = playerContainer.getPlayerMidPoint();

        // points are offset so we can have more screen in front of the player than back
        cameraTargetPosition += new Vector3(screenRatioOffset.x,
            screenRatioOffset.y, 0f) * camera.orthographicSize;

        Vector3 screenPos = camera.WorldToViewportPoint(cameraTargetPosition);
        // World point at the viewport centre, at the target's depth.
        Vector3 currentScreenPos = camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, screenPos.z));

        Vector3 destination = cameraTargetPosition - currentScreenPos;
		// Vertical error is cut to a tenth, so the camera follows height ten times slower than
		// width.
		destination.y = destination.y / 10.0f;

		if(minYTransform != null) {
            if(transform.position.y < minYTransform.position.y) {
				// Below minYTransform the camera may only rise, never drop further.
				destination.y = destination.y < 0 ? 0 : destination.y;
			}
		}
		
		Vector3 destinationPosition = transform.position + destination;
		
		transform.position = Vector3.SmoothDamp(transform.position, destinationPosition, ref dampVelocity, dampTime);
		
		// change the size gradually with the same approach, smooth damp
        camera.orthographicSize = Mathf.SmoothDamp(camera.orthographicSize, targetCameraSize, ref sizeDampVelocity, cameraSizeDampTime);


        // The offset eases with the same damp time as the size.
        if (targetScreenRatioOffset != screenRatioOffset)
        {
            Vector3 currentRatioOffsetVec = new Vector3(screenRatioOffset.x, screenRatioOffset.y, 0f);
            Vector3 targetRatioOffsetVec = new Vector3(targetScreenRatioOffset.x, targetScreenRatioOffset.y, 0f);
            currentRatioOffsetVec = Vector3.SmoothDamp(currentRatioOffsetVec, targetRatioOffsetVec,
                ref cameraOffsetDampVelocity, cameraSizeDampTime);
            screenRatioOffset.x = currentRatioOffsetVec.x;
            screenRatioOffset.y = currentRatioOffsetVec.y;
        }
	}
	
	public void setPlayerContainer(GameObject obj) {
		playerContainer = obj.GetComponent<PlayerContainer>();
	}
	
	/**
     * This functions allows to magnify / zoom on the area camera is viewing by targetSize.
     *
     * While resizing, camera resizes gradually ( new cameraSize is a little bigger or smaller
     * than the previous camera size per frame ), speed of the resizing depends on given dampTime.
     * If this dampTime is small, then resizing will be faster while bigger dampTime means resizing
     * gradually.
     */
    public void SetCameraOffsetAndSize(float targetSize, float dampTime)
    {
        // Takes effect gradually in FixedUpdate, not at once.
        targetCameraSize = targetSize;
        cameraSizeDampTime = dampTime;
    }

    /**
     * Additionally, this method sets offset position of camera which is calculated with respect to player's position.
     * The offset is scaled by the camera size and changes gradually with the same dampTime.
     */
    public void SetCameraOffsetAndSize(float targetSize, float dampTime, Vector2 offset)
    {
        SetCameraOffsetAndSize(targetSize, dampTime);
        targetScreenRatioOffset = offset;
    }

	/**
		Sets a dampTime which represents how fast or slow dampening will be applied to camera. 
		The smaller the time, the faster the camera will be, in terms of damping.
	*/
	public void SetCameraDampTime(float dampTime) {
		this.dampTime = dampTime;	
	}
	
	public static void FadeOutFadeIn() {
	}
	
	/// <summary>
	/// Fades to half opacity, not full black; the onComplete callback is sent only when a target is
	/// given.
	/// </summary>
	public static void FadeCameraToBlack(float timeTofade, float waitBeforeCameraFades, string onComplete, GameObject onCompleteTarget) {
		
		iTween.CameraFadeAdd();
		
		if(onCompleteTarget != null) {
			iTween.CameraFadeTo(iTween.Hash(
					"amount", 0.5,
					"time", timeTofade, 
					"delay", waitBeforeCameraFades, 
					"onComplete", onComplete, 
					"onCompleteTarget", onCompleteTarget));
		}
		else {
			iTween.CameraFadeTo(iTween.Hash(
					"amount", 0.5,
					"time", timeTofade, 
					"delay", waitBeforeCameraFades));
		}
	}
	
	public static void FadeInCameraFromBlack(float timeTofade, float waitBeforeCameraFadesIn) {
		
		iTween.CameraFadeAdd();
		// Fades the overlay amount back to zero after the delay.
		iTween.CameraFadeTo(iTween.Hash("amount", 0, "time", timeTofade, "delay", waitBeforeCameraFadesIn));		
	}
}
