/*
 * Keeps a camera smoothly following objectToFollow plus yOffset, with slower vertical tracking.
 * The first instance to start adds a camera fade through iTween. The class also fades a renderer's
 * alpha and can tween the viewport height and orthographic size.
 */
using UnityEngine;

public class SinglePlayerCamera : MonoBehaviour {
	private const float fadeOutTime = 1;
	
	private enum FadeState {
		FadeIn,
		FadeOut,
		None
	}

	/// <summary>
	/// Static, so every instance shares it. The first Start stores its instance ID, and only that
	/// camera adds the iTween fade.
	/// </summary>
	private static int mainCameraID = 0;

	//camera settings
	public bool followsYAxis = true;	
	public float dampTime = 0.15f;
	public float yOffset = 1;
	private Vector3 velocity = Vector3.zero;

	//screen fade
	public GameObject objectToFollow;
	public GameObject otherPlayer;
	public GameObject otherCamera;
	private float fadeOutVelocity;
	private FadeState fadeState;
	public Renderer FadeOutRenderer;
	
	// Use this for initialization
	void Start () {
		if (mainCameraID == 0) {
			mainCameraID = this.GetInstanceID();
		}

		if (mainCameraID == this.GetInstanceID()) {		
			iTween.CameraFadeAdd();
			iTween.CameraFadeFrom(iTween.Hash("amount", 0.5, "time", 2.0f));
		}
	}
	
	// Update is called once per frame
	void Update () {
		//smooth camera
		//set values within y range to keep target within our viewPort
		Vector3 point = objectToFollow.transform.position; // your target position
		point.y += yOffset;
		
		// Finds the world point at the viewport centre at the target's depth. delta is how far the
		// target sits from the screen centre.
		Vector3 viewportPoint = camera.WorldToViewportPoint(point);
		Vector3 viewPointPos = camera.ViewportToWorldPoint (new Vector3(0.5f, 0.5f, viewportPoint.z));
		Vector3 delta = point - viewPointPos;
		// Vertical offset is cut to a thirtieth: a target 3 units above centre shifts the
		// destination by 0.1.
		delta.y /= 30;
		
		if (!followsYAxis) {
			delta.y = 0;
		}
		
		
		// The destination is rebuilt from the current position every frame, so the camera keeps
		// chasing until delta reaches zero.
		Vector3 destination = transform.position + delta;
		transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
		
		UpdateFadeValues();
	}
	
	private void UpdateFadeValues() {
		if (fadeState == FadeState.FadeIn) {
			Color col = FadeOutRenderer.material.color;
			// fadeState defaults to FadeIn, the first enum member, so alpha heads toward 0 from
			// the start. Both directions share fadeOutVelocity, and None leaves alpha unchanged.
			col.a = Mathf.SmoothDamp (col.a, 0, ref fadeOutVelocity, fadeOutTime);
			FadeOutRenderer.material.color = col;			
		} else if (fadeState == FadeState.FadeOut) {
			Color col = FadeOutRenderer.material.color;
			col.a = Mathf.SmoothDamp (col.a, 1, ref fadeOutVelocity, fadeOutTime);
			FadeOutRenderer.material.color = col;
		}
		
	}
	
	/// <summary>
	/// One ValueTo drives rect height through SetCameraHeight. The other drives orthographicSize to
	/// 20 through SetCameraSize. Both take 2 s and name DisableOtherPlayerAndCam as their
	/// completion callback.
	/// </summary>
	public void TweenToCameraHeight(float targetHeight) {
		float startHeight = camera.rect.height;
		iTween.ValueTo(gameObject, iTween.Hash("from", startHeight, "to", targetHeight, "time", 2.0f, "onupdatetarget", gameObject, 
			"onupdate", "SetCameraHeight",
			"oncomplete", "DisableOtherPlayerAndCam",
			"oncompletetarget", gameObject,
			"easetype", iTween.EaseType.easeOutQuad));

		iTween.ValueTo(gameObject, iTween.Hash("from", camera.orthographicSize, "to", 20, "time", 2.0f, "onupdatetarget", gameObject,
			"onupdate", "SetCameraSize",
			"oncomplete", "DisableOtherPlayerAndCam",
			"oncompletetarget", gameObject,
			"easetype", iTween.EaseType.easeOutQuad));
	}
	
	private void DisableOtherPlayerAndCam() {
	}
	
	private void SetCameraHeight(float newCamHeight) {
		// Rect is a struct, so it is copied, changed and assigned back.
		Rect oldRect = camera.rect;
		oldRect.height = newCamHeight;
		camera.rect = oldRect;
	}
	
	private void SetCameraSize(float newCamSize) {
		camera.orthographicSize = newCamSize;
	}
	
	public void FadeIn() {
		fadeState = FadeState.FadeIn;
	}
	
	public void FadeOut() {
		fadeState = FadeState.FadeOut;
	}
}
