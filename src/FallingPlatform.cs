/*
 * When a Player-tagged collider enters the trigger, the camera shakes, the platform sinks and the
 * camera fades, and the fade's completion loads level 2 after raising the saved level to at least
 * 1.
 */
using UnityEngine;
using System.Collections;

public class FallingPlatform : MonoBehaviour {
	
	public Transform fallingPlatform;
	public Vector3 shakeAmount;
	public float waitBeforePlatformFalls = 0.1f;
	public float waitBeforeCameraFades = 3;
	public float shakeTime = 3;
	
	private Hashtable tweenOptions;
	private bool isPlatformFalling;	

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
					
	}
	
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.CompareTag("Player") && !isPlatformFalling) {
			// Never cleared, so later entries are ignored until the scene reloads.
			isPlatformFalling = true;
			Invoke("CoolFX", waitBeforePlatformFalls);
		}
	}
	
	public void Reload() {
		// Only raises the stored progress; a saved value of 1 or more is left as is.
		if (PlayerPrefs.GetInt("PlayerLevel") < 1) {
			PlayerPrefs.SetInt("PlayerLevel", 1);	
		}
		Application.LoadLevel("level 2");
	}
	
	private void CoolFX() {
		iTween.ShakePosition(Camera.main.gameObject, shakeAmount, shakeTime);
		Vector3 finalPos = fallingPlatform.transform.position - new Vector3(0, 15, 0);
		iTween.MoveTo(fallingPlatform.gameObject, finalPos, 5.0f);
		audio.Play();
		Camera.main.audio.Stop();
		Debug.Log("finished cool fx");
		FadeCameraToBlack();
	}
	
	private void FadeCameraToBlack() {
		iTween.CameraFadeAdd();
		iTween.CameraFadeTo(iTween.Hash("amount", 0.5f, "delay", waitBeforeCameraFades, "onComplete", "Reload", "onCompleteTarget", this.gameObject));
	}
}
