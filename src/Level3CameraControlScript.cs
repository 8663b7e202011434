/*
 * Manages the two split-screen cameras of level 3: fading each camera in or out together with its
 * player's input, widening each viewport as that player collects stars, and in the final scene
 * steering camera 2 to an ending point while enlarging its view. Start caches each camera's
 * SinglePlayerCamera and the PlatformController it follows, begins with camera 1 on and camera 2
 * switching off, and records the original widths and camera 2's x.
 */
using UnityEngine;
using System.Collections;

public class Level3CameraControlScript : MonoBehaviour {

	/* 
	 * controls the camera zooming and resizing for level 3 
	 * 
	 */

	private const float cameraWidthRatio = 0.05f;
	
	public Camera player1Camera;
	public Camera player2Camera;

	// star managers
	public StarManager player1StarManager;
	public StarManager player2StarManager;

	// script for cameras
	private SinglePlayerCamera player1CameraScript;
	private SinglePlayerCamera player2CameraScript;

	// the platform controller for the two players
	private PlatformController player1Script;
	private PlatformController player2Script;


	// the size of the camera as time goes on
	private float orgCamera1Width;
	private float orgCamera2Width;
	public float targetCamera1Width;
	public float targetCamera2Width;

	// original camera2 position
	private float orgCamera2X;

	// the waiting time before the unused camera object turns off
	private const float waitTimeBeforeTurnOffCamera = 3.0f;

	// used in the end scene
	public GameObject endingCenter;
	/// <summary>
	/// Camera 2's orthographic size grows toward this in the ending scene; player 1's input returns
	/// once it passes 80% of it, i.e. 32.
	/// </summary>
	private float maxOrthoSize = 40.0f;
	private float sizeDampTime = 4.0f;
	private bool triggerSizeChange;
	private float sizeVelocity;

	// use star counts to change the width of the cameras
	public bool widthChangesWithStars = true;

	void Start(){
		player1CameraScript = player1Camera.GetComponent<SinglePlayerCamera>();
		player2CameraScript = player2Camera.GetComponent<SinglePlayerCamera>();

		player1Script = player1CameraScript.objectToFollow.GetComponent<PlatformController>();
		player2Script = player2CameraScript.objectToFollow.GetComponent<PlatformController>();

		// disable the starting of camera2
		TurnOffCamera2();
		TurnOnCamera1();

        orgCamera1Width = player1Camera.rect.width;
        orgCamera2Width = player2Camera.rect.width;
		orgCamera2X = player2Camera.rect.x;

		targetCamera1Width = orgCamera1Width;
		targetCamera2Width = orgCamera2Width;

	}
	
	void Update(){
		ChangeCameraRect();

		// checking for size change in last screen
		if(triggerSizeChange){
			player2Camera.orthographicSize = Mathf.SmoothDamp(player2Camera.orthographicSize, maxOrthoSize, ref sizeVelocity, sizeDampTime);
			if(player2Camera.orthographicSize > maxOrthoSize * 0.8){
				player1Script.isInputAllowed = true;
			}
		}
	
	}

	// Helper functions =========================
	public void TurnOnCamera1(){
		player1Camera.enabled = true;
		player1CameraScript.FadeIn();
		player1Script.isInputAllowed = true;
	}
	
	public void TurnOffCamera1(){
		player1CameraScript.FadeOut();
		player1Script.isInputAllowed = false;
		// Camera is disabled 3 seconds later by WaitAndTurnOffCamera, which is started by name
		// with the camera as its single argument, so FadeOut runs while the camera still renders.
		StartCoroutine("WaitAndTurnOffCamera",player1Camera);
	}
	
	public void TurnOnCamera2(){
		player2Camera.enabled = true;
		player2CameraScript.FadeIn();
		player2Script.isInputAllowed = true;
	}

	public void TurnOffCamera2(){
		player2CameraScript.FadeOut();
		player2Script.isInputAllowed = false;
		StartCoroutine("WaitAndTurnOffCamera",player2Camera);
	}

	public void Camera1HorizontalClose(){
		widthChangesWithStars = false;
		player1Script.isInputAllowed = false;
	}

	IEnumerator WaitAndTurnOffCamera(Camera cam){
		yield return new WaitForSeconds(waitTimeBeforeTurnOffCamera);
		cam.enabled = false;
	}

	void ChangeCameraRect(){
		if (widthChangesWithStars) {
			// Each star adds 0.05 of the screen width: an original width of 0.5 with 4 stars gives
			// a target of 0.7.
			targetCamera1Width = orgCamera1Width + cameraWidthRatio * player1StarManager.numOfStars;
			targetCamera2Width = orgCamera2Width + cameraWidthRatio * player2StarManager.numOfStars;
		}
		
		Rect tmp = player1Camera.rect;
		// Lerp with 0.1 closes a tenth of the remaining gap each frame, so the width approaches
		// the target without reaching it exactly, at a rate tied to frame rate.
		tmp.width = Mathf.Lerp (tmp.width, targetCamera1Width, 0.1f);
		player1Camera.rect = tmp;
		
		tmp = player2Camera.rect;
		tmp.width = Mathf.Lerp (tmp.width, targetCamera2Width, 0.1f);
        // Camera 2's left edge moves left by as much as its width grows, keeping its right edge
        // fixed; x 0.5, width 0.5 and target 0.7 give a target x of 0.3.
        tmp.x = Mathf.Lerp(tmp.x, orgCamera2X - targetCamera2Width + orgCamera2Width, 0.1f);
		player2Camera.rect = tmp;
	}

	public void SwitchCameraToEndingScene(){
		// Camera 2 now follows the ending point with a dampTime of 4, and the flag makes Update
		// grow its orthographic size.
		player2CameraScript.objectToFollow = endingCenter;
		player2CameraScript.dampTime = 4.0f;
		triggerSizeChange = true;
	}
}
