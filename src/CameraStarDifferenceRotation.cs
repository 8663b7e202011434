using UnityEngine;

public class CameraStarDifferenceRotation : MonoBehaviour {

	/// <summary>
	/// Tilt grows geometrically with the score gap: a gap of 1 gives 2.5 degrees, 2 gives 3.25, 3
	/// gives 4.225.
	/// </summary>
	const float powerBaseConst = 1.3f;
	const float angleRatio = 2.5f;
	const float dampTime = 0.3f;
	
	public StarManager starManager;
	public float moddedGravityMultiplier = 5.0f;
	
	public float targetZAngle;
	
	public int testStarDiff;
	
	public Vector3 normalGravity;
	
	private float smoothVelocity;
	
	// Use this for initialization
	void Start () {
		normalGravity = new Vector3(0.0f, -9.81f, 0.0f);
	}
	
	// Update is called once per frame
	void Update () {
		
		// Positive when player 2 leads, which tilts the opposite way to a player 1 lead.
		int diff = starManager.player2Score - starManager.player1Score;
		
		if(diff == 0) {
			targetZAngle = 0.0f;
			Physics.gravity = normalGravity;
		}
		
		else {
			
			// base ^ diff
			float power = Mathf.Pow(powerBaseConst, Mathf.Abs(diff) - 1);
			
			// for opposite directions
			int sign = diff < 0 ? -1 : 1;
			
			targetZAngle = sign * (power)*angleRatio;
			
			// Gravity is turned five times the camera tilt; a tie puts it back to normal.
			Physics.gravity = Quaternion.Euler(0, 0, targetZAngle*moddedGravityMultiplier ) * normalGravity;
		}
		
		Vector3 newEulerAngle = transform.eulerAngles;
		float curZAngle = transform.eulerAngles.z;
		
		// since euler angles give [0, 360], we need a convertion to [-180, 180]
		if(curZAngle > 180.0f)
			curZAngle -= 360.0f;
		
		
		float newZAngle = Mathf.SmoothDamp(
			curZAngle,
			targetZAngle,
			ref smoothVelocity,
			dampTime
		);
		
		
		
		newEulerAngle.z = newZAngle;
		transform.eulerAngles = newEulerAngle;
	}
	
	
}
