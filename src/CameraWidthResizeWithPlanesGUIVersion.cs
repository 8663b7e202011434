using UnityEngine;
using System.Collections;

public class CameraWidthResizeWithPlanesGUIVersion : MonoBehaviour {
	
	private const float initialScreenSize = 0.4f;
	
	public StarManager starManager;
	
	public GUITexture planeLeft;
	public GUITexture planeRight;
	
	public GUITexture slowPlaneLeft;
	public GUITexture slowPlaneRight;
	
	public Color frontPlaneColor;
	public Color backPlaneColor;

	private int prevCollectedStars;

	private float targetPlaneLeftX, targetPlaneRightX;
	private float targetSlowLeftX, targetSlowRightX;
	
	
	/// <summary>
	/// Viewport fraction per star on each side.
	/// </summary>
	private float increaseAmountPerStar = 		0.015f;
	
	private float waitTimeForSecondPlane = 		1.0f;

	private float lerpConst1 = 0.1f;
	private float lerpConst2 = 0.02f;
	// Use this for initialization
	void Start () {
		
		
		planeLeft.color = frontPlaneColor;
		planeRight.color = frontPlaneColor;
		
		slowPlaneLeft.color = backPlaneColor;
		slowPlaneRight.color = backPlaneColor;
		
		float leftX = 0.3f;
		float rightX = 	leftX + CameraWidthResizeWithPlanesGUIVersion.initialScreenSize;
		
        // initally we need these two objects to be on top of everything, otherwise it will look wrong.
		// ( actually magic number [z=10f] depends on camera settings, if camera is modified z value will be different )
		planeLeft.transform.position = new Vector3(leftX, 0.0f, 0.0f);
		// Back planes start where the front ones do.
		slowPlaneLeft.transform.position = planeLeft.transform.position;
		
		planeRight.transform.position = new Vector3(rightX, 0.0f, 0.0f);
		slowPlaneRight.transform.position = planeRight.transform.position;
		
		// after getting the desicion where object will be placed, then it would proper to make them go back
		planeLeft.transform.position += new Vector3(0.0f, 0.0f, 10.0f);
		planeRight.transform.position += new Vector3(0.0f, 0.0f, 10.0f);
		
		
        // left width = right width = half screen ( 50% viewport)
		Rect rightInset = new Rect(0, 0, Screen.width * 0.5f, Screen.height);
		
		planeRight.pixelInset = rightInset;
		slowPlaneRight.pixelInset = rightInset;
		
		Rect leftInset = rightInset;
		// The left inset extends left from its anchor, covering everything left of the window.
		leftInset.x = -leftInset.width;
		
		planeLeft.pixelInset = leftInset;
		slowPlaneLeft.pixelInset = leftInset;
		

		// Targets start at the placed positions, so nothing moves before the first star.
		targetPlaneLeftX = planeLeft.transform.position.x;
		targetPlaneRightX = planeRight.transform.position.x;
		targetSlowLeftX = slowPlaneLeft.transform.position.x;
		targetSlowRightX = slowPlaneRight.transform.position.x;
	}
	
	// Update is called once per frame
	void Update () {

		// A jump of several stars in one frame counts once.
		if(starManager.numOfStars > prevCollectedStars) {
			prevCollectedStars = starManager.numOfStars;
			
			
			targetPlaneLeftX -= increaseAmountPerStar;
			targetPlaneRightX += increaseAmountPerStar;
			
			StartCoroutine("slowPlaneIncrease");
		}
		
		lerpObjectXPosition(planeLeft.gameObject, targetPlaneLeftX, lerpConst1);
		lerpObjectXPosition(planeRight.gameObject, targetPlaneRightX, lerpConst1);
		
		lerpObjectXPosition(slowPlaneLeft.gameObject, targetSlowLeftX, lerpConst2);
		lerpObjectXPosition(slowPlaneRight.gameObject, targetSlowRightX, lerpConst2);
	}
	
	IEnumerator slowPlaneIncrease() {
		
		yield return new WaitForSeconds(waitTimeForSecondPlane);
		targetSlowLeftX -= increaseAmountPerStar;
		targetSlowRightX += increaseAmountPerStar;
	}

	private void lerpObjectXPosition(GameObject obj, float targetXPos, float lerpConst) {
		Vector3 pos = obj.transform.localPosition;
		// localPosition x is a viewport fraction for a GUITexture.
		pos.x = Mathf.Lerp(pos.x, targetXPos, lerpConst);
		obj.transform.localPosition = pos;
	}		
}
