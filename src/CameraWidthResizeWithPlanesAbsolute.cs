/*
 * Runs the same star-driven widening in viewport ratios. The planes start at x 0.3 and 0.7, that
 * is 0.3 plus initialScreenSize 0.4. Each new star moves the front targets outward by 0.015 and,
 * one second later through a coroutine, the slow targets too. Each frame the current ratios lerp
 * toward the targets and are converted through mainCamera to world x.
 */
using UnityEngine;
using System.Collections;

public class CameraWidthResizeWithPlanesAbsolute : MonoBehaviour {
	
	private const float initialScreenSize = 0.4f;
	
	public StarManager starManager;

	public GameObject planeLeft;
	public GameObject planeRight;
	public GameObject slowPlaneLeft;
	public GameObject slowPlaneRight;
	public Camera mainCamera;

	private int prevCollectedStars;
	private float targetPlaneLeftX, targetPlaneRightX;
	private float targetSlowLeftX, targetSlowRightX;
	private float curPlaneLeftX, curPlaneRightX;
	private float curSlowLeftX, curSlowRightX;

	
	private float increaseAmountPerStar = 		0.015f;
	
	private float waitTimeForSecondPlane = 		1.0f;

	private float lerpConst1 = 0.1f;
	/// <summary>
	/// Slow planes close only 2% of their gap per frame against 10% for the front ones, so they
	/// trail behind visibly.
	/// </summary>
	private float lerpConst2 = 0.02f;
	// Use this for initialization
	void Start () {
		
		float leftX = 0.3f;
		float rightX = 	leftX + CameraWidthResizeWithPlanesAbsolute.initialScreenSize;
		
		curPlaneLeftX = leftX;
		curPlaneRightX = rightX;
		curSlowLeftX = leftX;
		curSlowRightX = rightX;
		
		targetPlaneLeftX = curPlaneLeftX;
		targetPlaneRightX = curPlaneRightX;
		targetSlowLeftX = curSlowLeftX;
		targetSlowRightX = curSlowRightX;
	}
	
	// Update is called once per frame
	void Update () {

		// Several stars gained within a single frame count as one step.
		if(starManager.numOfStars > prevCollectedStars) {
			prevCollectedStars = starManager.numOfStars;
			
			
			targetPlaneLeftX -= increaseAmountPerStar;
			targetPlaneRightX += increaseAmountPerStar;
			
			StartCoroutine("slowPlaneIncrease");

		}
		
		curPlaneLeftX = Mathf.Lerp(curPlaneLeftX, targetPlaneLeftX, lerpConst1);
		curPlaneRightX = Mathf.Lerp(curPlaneRightX, targetPlaneRightX, lerpConst1);
		
		
		curSlowLeftX = Mathf.Lerp(curSlowLeftX, targetSlowLeftX, lerpConst2);
		curSlowRightX = Mathf.Lerp(curSlowRightX, targetSlowRightX, lerpConst2);
		
		SetXPosition(planeLeft.transform, curPlaneLeftX);
		SetXPosition(planeRight.transform, curPlaneRightX);
		
		SetXPosition(slowPlaneLeft.transform, curSlowLeftX);
		SetXPosition(slowPlaneRight.transform, curSlowRightX);
	}
	
	IEnumerator slowPlaneIncrease() {
		
		yield return new WaitForSeconds(waitTimeForSecondPlane);
		targetSlowLeftX -= increaseAmountPerStar;
		targetSlowRightX += increaseAmountPerStar;
	}

	/// <summary>
	/// Converts a viewport x ratio on the y 0 edge to world x, for example 0.5 gives the camera's
	/// horizontal centre. y is pinned to the camera's y, and z keeps its value.
	/// </summary>
	private void SetXPosition(Transform t, float xPositionRatio) {
		
		
		Vector3 p = new Vector3(xPositionRatio, 0.0f, 0.0f);
		Vector3 worldPoint = mainCamera.ViewportToWorldPoint(p);
		
		Vector3 pos = t.position;
		
		pos.x = worldPoint.x;
		pos.y = mainCamera.transform.position.y;
		
		t.position = pos;
		
	}	
	
}
