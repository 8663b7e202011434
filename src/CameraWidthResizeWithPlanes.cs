/*
 * Widens the gap between two pairs of planes as stars are collected. Each new star pushes the
 * front planes' target local x outward by increaseAmountPerStar, and a coroutine moves the slow
 * planes' targets the same amount waitTimeForSecondPlane seconds later. Every frame each plane
 * eases toward its target.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class CameraWidthResizeWithPlanes : MonoBehaviour {
	
	public StarManager starManager;
	public GameObject planeLeft;
	public GameObject planeRight;
	public GameObject slowPlaneLeft;
	public GameObject slowPlaneRight;

	private int prevCollectedStars;
	private float targetPlaneLeftX, targetPlaneRightX;
	private float targetSlowLeftX, targetSlowRightX;
	private float curPlaneLeftX, curPlaneRightX;
	private float curSlowleftX, curSlowRightX;

	// percentages ( 0.01 = 1% )
	private float increaseAmountPerStar = 		0.0003f;
	private float waitTimeForSecondPlane = 		1.0f;

	private float lerpConst1 = 0.1f;
	private float lerpConst2 = 0.1f;
	
	
	// Use this for initialization
	void Start () {
		// The planes start where they were placed and widen from there.
		targetPlaneLeftX = planeLeft.transform.localPosition.x;
		targetPlaneRightX = planeRight.transform.localPosition.x;
		targetSlowLeftX = slowPlaneLeft.transform.localPosition.x;
		targetSlowRightX = slowPlaneRight.transform.localPosition.x;
	}
	
	// Update is called once per frame
	void Update () {
		
		// This compares against the count seen last, so several stars gained between two frames
		// still move the targets by only one step.
		if(starManager.numOfStars > prevCollectedStars) {
			prevCollectedStars = starManager.numOfStars;
			
			
			targetPlaneLeftX -= increaseAmountPerStar;
			targetPlaneRightX += increaseAmountPerStar;
			
			// Each star starts its own delayed coroutine, so stars within one second queue
			// separate slow-plane steps.
			StartCoroutine("slowPlaneIncrease");

		}
		
		lerpObjectXPosition(planeLeft, targetPlaneLeftX, lerpConst1);
		lerpObjectXPosition(planeRight, targetPlaneRightX, lerpConst1);
		
		lerpObjectXPosition(slowPlaneLeft, targetSlowLeftX, lerpConst2);
		lerpObjectXPosition(slowPlaneRight, targetSlowRightX, lerpConst2);

	}

	IEnumerator slowPlaneIncrease() {
		
		yield return new WaitForSeconds(waitTimeForSecondPlane);
		targetSlowLeftX -= increaseAmountPerStar;
		targetSlowRightX += increaseAmountPerStar;
	}

	/// <summary>
	/// Moves a tenth of the remaining distance per frame, for example 0 toward 1 gives 0.1, then
	/// 0.19, then 0.271.
	/// </summary>
	private void lerpObjectXPosition(GameObject obj, float targetXPos, float lerpConst) {
		Vector3 pos = obj.transform.localPosition;
		pos.x = Mathf.Lerp(pos.x, targetXPos, lerpConst);
		obj.transform.localPosition = pos;
	}	
}
