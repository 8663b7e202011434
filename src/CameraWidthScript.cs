/*
 * Grows the camera's viewport width by 0.03 for each newly collected star while keeping it
 * centred, since x = 0.5 − width/2. For example, width 0.4 gives x 0.3.
 */
using UnityEngine;

public class CameraWidthScript : MonoBehaviour {
	
	public StarManager starManager;
	
	private float widthRatio;
	private float startX;
	
	private int prevCollectedStars;
	
	private float targetWidthRatio;
	
	private Rect orgRect;
	
	private float increaseAmountPerStar = 0.03f;
	
	// Use this for initialization
	void Start () {
		
		orgRect = camera.rect;
		
		widthRatio = orgRect.width;
		
		startX = orgRect.x;
		
		targetWidthRatio = widthRatio;
		
		// Recentres horizontally and keeps the original y and height.
		startX = 0.5f - widthRatio/2;

		camera.rect = new Rect(
				startX,
				orgRect.y,
				widthRatio,
				orgRect.height
		); 
	}
	
	// Update is called once per frame
	void Update () {
		
		// Once the width reaches full screen, all updates stop.
		if(widthRatio >= 1.0f) { return; }
		
		
		if(starManager.numOfStars > prevCollectedStars) {
			prevCollectedStars = starManager.numOfStars;
			
			targetWidthRatio += increaseAmountPerStar;
		}
		
		widthRatio = Mathf.Lerp(widthRatio, targetWidthRatio, 0.1f);
		
		startX = 0.5f - widthRatio/2;

		camera.rect = new Rect(
				startX,
				orgRect.y,
				widthRatio,
				orgRect.height
		); 
		
	}
}
