/*
 * Plays stage music and switches between three clips on one AudioSource. Start plays the first
 * clip; each stage switch call starts its timer only once, and Update then drives the volume down
 * and back up over the transit time, swapping in the next clip near the lowest point.
 */
using UnityEngine;

public class MusicFadeManager : MonoBehaviour {
	
	// audio clips
	public AudioClip stg1;
	public AudioClip stg2;
	public AudioClip stg3;
	
	// control booleans
	private bool isStage1Played = false;
	private bool isStage2Played = false;
	
	// control magic numbers and states
	public float transitCoefficient = 0.9f;
	
	private float stg1TimeAcc = -1;
	public float stg1TotalTransitTime = 4;
	
	private float stg2TimeAcc = -1;
	public float stg2TotalTransitTime = 4;

    // singleton stuff

    private static MusicFadeManager _sharedInstance;
    public static MusicFadeManager GetInstance()
    {
        if (!_sharedInstance)
        {
            _sharedInstance = FindObjectOfType(typeof(MusicFadeManager)) as MusicFadeManager;
        }
        return _sharedInstance;
    }

    // Use this for initialization
	void Start () {
		audio.clip = stg1;
		audio.Play ();
	}
	
	// Update is called once per frame
	void Update () {
		if (stg1TimeAcc >= 0 &&
		    stg1TimeAcc < stg1TotalTransitTime) {
			stg1TimeAcc += Time.deltaTime;
			// Volume follows a V over the transit time: with time 4 and coefficient 0.9, elapsed 0
			// gives 1.8 and elapsed 2 gives 0, and the clip is swapped once the volume drops to
			// 0.1 or below.
			float volume = Mathf.Abs(stg1TotalTransitTime / 2 - stg1TimeAcc);
			volume *= transitCoefficient;
			if(volume <= 0.1f && audio.clip != stg2){
				Debug.Log("Stg1");
				audio.clip = stg2;
				audio.Play();
			}
			audio.volume = volume;
		}
		
		if (stg2TimeAcc >= 0 &&
		    stg2TimeAcc < stg2TotalTransitTime) {
			stg2TimeAcc += Time.deltaTime;
			float volume = Mathf.Abs(stg2TotalTransitTime / 2 - stg2TimeAcc);
			volume *= transitCoefficient;
			if(volume <= 0.1f && audio.clip != stg3){
				Debug.Log("Stg2");
				audio.clip = stg3;
				audio.Play();
			}
			audio.volume = volume;
		}
	}
	
	public void StageOneMusicSwitch() {
		if (!isStage1Played) {
			isStage1Played = true;
			stg1TimeAcc = 0.0f;
		}
	}
	
	public void StageTwoMusicSwitch() {
		if (!isStage2Played) {
			isStage2Played = true;
			stg2TimeAcc = 0.0f;
		}
	}
}
