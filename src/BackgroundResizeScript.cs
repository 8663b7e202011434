/*
 * Scales this background with its parent camera's orthographic size, but only once the size has
 * drifted more than camResizeLimit from the size last applied.
 */
using UnityEngine;

public class BackgroundResizeScript : MonoBehaviour {
	
	private float camResizeLimit = 0.2f;
	
	private float prevCameraSize;
	private Camera cam;
	private bool isLevel2;

	// Use this for initialization
	void Start () {
		
		cam = transform.parent.GetComponent<Camera>();
		
		prevCameraSize = cam.orthographicSize;
		isLevel2 = Application.loadedLevelName == "Level 2";
		
		// Level 2 uses a finer threshold of 0.05, so the background follows smaller zoom steps.
		if(isLevel2) {
			camResizeLimit = 0.05f;	
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if ( cam.orthographicSize != prevCameraSize && 
			Mathf.Abs(cam.orthographicSize - prevCameraSize) > camResizeLimit) {
		
			// Example: prev 10, camera now 10.3 and limit 0.2, so the difference 0.3 passes, the
			// scale is multiplied by 1.03 and prev becomes 10.3.
			transform.localScale *= (cam.orthographicSize / prevCameraSize);
			prevCameraSize = cam.orthographicSize;
		}
		
	}
}
