/*
 * Joins the two players with a rope once they come close, with a lens-flare flash, and then starts
 * the ending. Update checks their horizontal gap each frame and keeps the flare midway between
 * them; when the gap falls below p1p2MinDist, PlayEffectAndLinkPlayers sets the linked flag and
 * FadeInFlash tweens brightness up, and its completion calls LinkPlayersByRope, which builds the
 * rope, hinges both players to it, fades the flash out and starts the ending sequence and
 * wash-out.
 */
using UnityEngine;
using System.Collections;

public class LinkPlayers : MonoBehaviour {
	public LensFlare lensFlare;
	public Transform player1;
	public Transform player2;

	// level 1 player and rope
	public Transform level1Player1;
	public Transform level1Player2;
	public Transform level1RopeStart;
	public Transform level1RopeEnd;

	// rope algorithm script
	public QuickRope2 level1QuickRope2;
	public QuickRope2Mesh level1QuickRope2Mesh;

	// the material of the rope
	public Material ropeMaterial;

	// pointer to the transform of the lensflare
	Transform lensFlareTransform;
	
	// flags =====================
	
	// are the players linked
	bool arePlayersLinked = false;

	// rope instance
	QuickRope2 qr;

	// ===========================
	// magic number ==============
	// ===========================
	public float maxLensFlareBrightness = 10.0f;
	public float flashFadeInTime = 1.0f;
	public float flashFadeOutTime = 3.0f;
	public float waitBeforeCameraFades = 3.0f;
	public float p1p2MinDist = 2.2f;
	public float ropeExtendVelocity = 10.0f;

	// Use this for initialization
	void Start () {
		lensFlareTransform = lensFlare.transform;
	}
	
	// Update is called once per frame
	void Update () {
		if(!arePlayersLinked){
			// Only the x distance counts; with the default 2.2, players 2 units apart link even at
			// different heights.
			if(Mathf.Abs(player1.position.x - player2.position.x) < p1p2MinDist){
                audio.Play();
				PlayEffectAndLinkPlayers();
			}
		}
		lensFlareTransform.position = (player1.position + player2.position)/2.0f;
	}

	public void LinkPlayersByRope(){
        // Player 2 and both rope ends are placed by their offsets from player 1 in the level 1
        // setup, so the rope matches that layout wherever player 1 now stands.
        player2.position = player1.position + (level1Player2.position - level1Player1.position);
		Vector3 p1 = player1.position + (level1RopeStart.position - level1Player1.position);
		Vector3 p2 = player1.position + (level1RopeEnd.position - level1Player1.position);

		qr = QuickRope2.Create(p1, p2,BasicRopeTypes.Mesh);

		RopeUtilities.CopyRopeSettings(level1QuickRope2,qr);
		RopeUtilities.CopyRopeMeshSettings(level1QuickRope2Mesh,qr.gameObject.GetComponent<QuickRope2Mesh>());
		qr.ApplyRopeSettings();
		qr.gameObject.layer = LayerMask.NameToLayer("Rope");

		player1.gameObject.AddComponent<HingeJoint>();
		player1.hingeJoint.connectedBody = qr.gameObject.GetComponent<Rigidbody>();

		// Rope end is looked up by the name Rope_End across the whole scene, so the object found
		// by that name receives player 2's hinge.
		Transform ropeEnd = GameObject.Find("Rope_End").transform;
		ropeEnd.gameObject.layer = LayerMask.NameToLayer("Rope");
		player2.gameObject.AddComponent<HingeJoint>();
		player2.hingeJoint.connectedBody = ropeEnd.GetComponent<Rigidbody>();

		qr.renderer.material = ropeMaterial;

		StartCoroutine(CallUpdateAllRopeJoints(0.5f));

		FadeOutFlash();
		FadeCameraToBlack();
	}

	IEnumerator CallUpdateAllRopeJoints(float delay){
		yield return new WaitForSeconds(delay);
		RopeUtilities.UpdateAllRopeJoints();
	}

	// called when the pairs of players collide, this effect links them with a rope
	public void PlayEffectAndLinkPlayers(){
		if (arePlayersLinked) {
			return;		
		}
		arePlayersLinked = true;
		Debug.Log ("calling bright flash");
		FadeInFlash ();
	}

	// Things related to iTween ====================	

	// fade in the lens flare effect ===========

	public void FadeInFlash(){
		// iTween calls SetLensFlareBrightness with each tweened value and LinkPlayersByRope by
		// name when the tween ends, so those method names must match these strings.
		iTween.ValueTo(this.gameObject,
			iTween.Hash("from", lensFlare.brightness, "to",maxLensFlareBrightness, "time",flashFadeInTime,
				"onupdatetarget",this.gameObject,"onupdate","SetLensFlareBrightness",
				"oncompletetarget", this.gameObject, "oncomplete", "LinkPlayersByRope"));
	}

	// fade out the effect upon complete
	public void FadeOutFlash(){
		Debug.Log ("in fade out flash");
		iTween.ValueTo(this.gameObject,iTween.Hash("from",lensFlare.brightness ,"to",0.0f, "time", flashFadeOutTime,
			"onupdatetarget", this.gameObject, "onupdate", "SetLensFlareBrightness",
			"easetype", iTween.EaseType.easeInQuad));		
	}

	private void SetLensFlareBrightness(float brightness){
		lensFlare.brightness = brightness;
	}

	public void FadeCameraToBlack(){
		iTween.CameraFadeAdd();
		GameFinish.GetInstance().BeginShowCredits();
		EndingWashOutManager.GetInstance().StartWashingOut ();
	}
}
