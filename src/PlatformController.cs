/*
 * Moves a rigidbody character for one of two players. Each frame, Update reads the ground flag
 * from a child CheckCollideGroundScript, then updates whether a jump is allowed, then turns
 * keyboard and OuyaInput stick and button input into forces, jumps and a rope pull. checkOnGround
 * must run first so the later steps see this frame's onGround. Start builds the force vectors from
 * the static magnitudes. The resize methods rescale those vectors, and CopyToResizeInfo and
 * CopyFromResizeInfo save and restore them through CheckPointManager.ResizeInfo. myScale is the
 * resting scale that the squish tweens return to.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlatformController : MonoBehaviour {
	/// <summary>
	/// Minimum seconds since the last jump before setCanJump allows another jump, even while
	/// onGround stays true.
	/// </summary>
	private const float jumpCoolDown = 0.1f;

	/// <summary>
	/// These statics are read only in Start, so changing them later does not affect an existing
	/// instance. The move methods scale them by deltaTime: 30000 * 0.016 gives about 480 per frame
	/// at 60 fps.
	/// </summary>
	public static int moveMagOnGround = 30000;
	public static int moveMagInAir = 15000;
	public static bool allowKeyboard = true;
	/// <summary>
	/// This is checked before force is added, so speed can pass the cap by one frame's push.
	/// </summary>
	public static float maxHorzSpeed = 5f;

	public GameObject ropeStart;
	public GameObject anotherPlayer;
	public bool isMovingLeftOrRight;
	private float pullingCoolDown;
	private Transform myTransform;
	/// <summary>
	/// Resting scale, captured in Start and updated by the resize methods. Squish targets are
	/// multiples of it.
	/// </summary>
	private Vector3 myScale;
	public bool onGround;
	private CheckCollideGroundScript groundScript;
	private bool canJump;
	private float timeSinceJump;
	/// <summary>
	/// Set by jump and cleared by checkOnGround on landing.
	/// </summary>
	private bool isJumping;
	/// <summary>
	/// Cache of rope joint objects, filled lazily by findJoints.
	/// </summary>
	private List<GameObject> joints;

	public OuyaPlayer player = OuyaPlayer.player1;
	public int jumpingForce = 10000;

	//jump squish animation
	public float jumpXScaleMultiplier = 0.8f;
	public float jumpYScaleMultiplier = 1.2f;
	public float jumpSquishTime = 0.2f;
	public float jumpSquishResetTime = 0.2f;

	//controller settings
	public bool continuousScan = true;
	public DeadzoneType deadzoneType = DeadzoneType.CircularClip;
	public float deadzone = 0.25f;
	public float triggerTreshold = 0.2f;

	private Vector3 moveForceOnGround = new Vector3(0, 0, 0);
	private Vector3 moveForceInAir = new Vector3(0, 0, 0);
	private Vector3 jumpForce = new Vector3(0, 0, 0);
	private Vector3 pullingPos = Vector3.zero;

	public bool isInputAllowed = true;
	/// <summary>
	/// A second gate, separate from isInputAllowed. SetIsCanControl and its wrappers toggle it,
	/// including the delayed re-enable.
	/// </summary>
	private bool isCanControl = true;

	// Use this for initialization
	void Start () {
		myTransform = transform;
		groundScript = GetComponentInChildren<CheckCollideGroundScript>();
		moveForceOnGround.x = moveMagOnGround;
		moveForceInAir.x = moveMagInAir;
		jumpForce.y = jumpingForce;
		joints = new List<GameObject>();
		myScale = myTransform.localScale;
		Physics.gravity = new Vector3(0, -9.8f, 0);

		OuyaInput.SetContinuousScanning(continuousScan);
		OuyaInput.SetDeadzone(deadzoneType, deadzone);
		OuyaInput.SetTriggerThreshold(triggerTreshold);
		OuyaInput.UpdateControllers();
	}

	// Update is called once per frame
	void Update () {
		checkOnGround();
		setCanJump();
		InputControls();
		if (pullingCoolDown > 0) {
			pullingCoolDown -= Time.deltaTime;
			pulling();
		}
	}

	private void checkOnGround() {
		onGround = groundScript.getCollideWithGround();
		// Because setCanJump runs after this, canJump here holds the previous frame's value.
		// Ground contact at takeoff therefore doesn't count as a landing until the cooldown has
		// re-armed jumping.
		if (onGround && isJumping && canJump) {
			PlayLandingAnimation();
			isJumping = false;
		}
	}

	private void setCanJump() {
		timeSinceJump += Time.deltaTime;
		// Example: after a jump at t=0, the player is still on the ground at 0.05 s and cannot
		// jump. From 0.1 s onward jumping is allowed again.
		if (onGround && timeSinceJump > jumpCoolDown) {
			canJump = true;
		}
		// Leaving the ground disables jumping at once, whatever the timer says.
		if (!onGround) {
			canJump = false;
		}
	}

	private bool CheckIfTouchingWall(Vector3 direction) {
		// Bitmask with only the Platform layer bit set.
		int layerMask = 1 << LayerMask.NameToLayer("Platform");
		Vector3 origin = myTransform.position;
		// The ray reaches half the object's width plus 0.2. With x scale 1 it reaches 0.7. A
		// second ray is cast from the top edge, and a hit on either ray counts.
		float distance = myTransform.localScale.x / 2f + 0.2f;
		if (Physics.Raycast(origin, direction, distance, layerMask)) {
			return true;
		}
		origin.y += myTransform.localScale.y / 2f;
		Debug.DrawRay(origin, direction * distance, Color.red);
		if (Physics.Raycast(origin, direction, distance, layerMask)) {
			return true;
		}
		return false;
	}

	private void InputControls() {
		if (!isCanControl) {
			return;
		}
		if (MainMenuController.GetInstance().isPaused) {
			return;
		}
		if (!isInputAllowed) {
			return;
		}
		// Cleared every frame, so friction applies only on frames with no horizontal input.
		isMovingLeftOrRight = false;
		OuyaInput.UpdateControllers();

		// Keys count only while allowKeyboard is set; controller reads always do.
		{
			// Player 1's stick force scales with how far the stick is pushed. Player 2 ORs the key
			// and stick tests, so any deflection gives full force. For player 1, a key and the
			// stick can each add force in the same frame.
			if (player == OuyaPlayer.player1) {
				if (allowKeyboard && Input.GetKey(KeyCode.RightArrow)) {
					isMovingLeftOrRight = true;
					// Pushing into a wall still marks the player as moving, which suppresses
					// friction, but adds no force.
					if (rigidbody.velocity.x <= maxHorzSpeed && !CheckIfTouchingWall(Vector3.right)) {
						moveRight();
					}
				}
				if (allowKeyboard && Input.GetKey(KeyCode.LeftArrow)) {
					isMovingLeftOrRight = true;
					if (rigidbody.velocity.x >= -maxHorzSpeed && !CheckIfTouchingWall(Vector3.left)) {
						moveLeft();
					}
				}

				float axis = OuyaInput.GetAxis(OuyaAxis.LS_X, player);
				if (axis > 0) {
					isMovingLeftOrRight = true;
					if (rigidbody.velocity.x <= maxHorzSpeed && !CheckIfTouchingWall(Vector3.right)) {
						OuyaMove(axis);
					}
				}
				if (axis < 0) {
					isMovingLeftOrRight = true;
					if (rigidbody.velocity.x >= -maxHorzSpeed && !CheckIfTouchingWall(Vector3.left)) {
						OuyaMove(axis);
					}
				}

				// GetKeyDown and GetButtonDown are true only on the frame of the press, so holding
				// the button does not repeat the jump.
				if ((allowKeyboard && Input.GetKeyDown(KeyCode.UpArrow)) || OuyaInput.GetButtonDown(OuyaButton.O, player)) {
					if (canJump) {
						jump();
					}
				}
				if ((allowKeyboard && Input.GetKeyDown(KeyCode.Z)) || OuyaInput.GetButtonDown(OuyaButton.A, player)) {
					instantPull();
				}
			}
			else if (player == OuyaPlayer.player2) {
				if ((allowKeyboard && Input.GetKey(KeyCode.D)) || OuyaInput.GetAxis(OuyaAxis.LS_X, player) > 0) {
					isMovingLeftOrRight = true;
					if (rigidbody.velocity.x <= maxHorzSpeed && !CheckIfTouchingWall(Vector3.right)) {
						moveRight();
					}
				}
				if ((allowKeyboard && Input.GetKey(KeyCode.A)) || OuyaInput.GetAxis(OuyaAxis.LS_X, player) < 0) {
					isMovingLeftOrRight = true;
					if (rigidbody.velocity.x >= -maxHorzSpeed && !CheckIfTouchingWall(Vector3.left)) {
						moveLeft();
					}
				}
				if ((allowKeyboard && Input.GetKeyDown(KeyCode.W)) || OuyaInput.GetButtonDown(OuyaButton.O, player)) {
					if (canJump) {
						jump();
					}
				}
				if ((allowKeyboard && Input.GetKeyDown(KeyCode.X)) || OuyaInput.GetButtonDown(OuyaButton.A, player)) {
					instantPull();
				}
			}
		}
		// Runs after input so it sees this frame's isMovingLeftOrRight.
		ApplySomeExtraFriction();
	}

	private void ApplySomeExtraFriction() {
		if (groundScript.GetOnASlope()) {
			return;
		}
		PlatformController otherController = anotherPlayer.GetComponent<PlatformController>();
		if (!isMovingLeftOrRight && onGround) {
			Vector3 velocity = rigidbody.velocity;
			// The braking force is 100 times the horizontal speed: at vx = 3 it pushes 300 the
			// other way. Below 0.2 it adds nothing.
			float frictionMag = 100f;
			Vector3 friction = new Vector3(frictionMag, 0, 0);
			if (velocity.x > 0.2f) {
				rigidbody.AddForce(friction * Mathf.Abs(velocity.x) * -1f);
			}
			if (velocity.x < -0.2f) {
				rigidbody.AddForce(friction * Mathf.Abs(velocity.x) * 1f);
			}
		}
	}

	private void jump() {
		if (canJump) {
			PlayJumpAnimation();
			rigidbody.AddForce(jumpForce);
			canJump = false;
			// Restarts the cooldown that setCanJump checks.
			timeSinceJump = 0;
			audio.Play();
			isJumping = true;
		}
	}

	private void PlayJumpAnimation() {
		Vector3 originalScale = myScale;
		// iTween squashes to the scaled size, for example scale 1 becomes x 0.8 and y 1.2 over 0.2
		// s. When it finishes it calls ResetScale by name with the resting scale.
		iTween.ScaleTo(gameObject, iTween.Hash("name", "squishDown",
			"x", originalScale.x * jumpXScaleMultiplier,
			"y", originalScale.y * jumpYScaleMultiplier,
			"time", jumpSquishTime,
			"easetype", "easeOutQuad",
			"oncomplete", "ResetScale",
			"oncompletetarget", gameObject,
			"oncompleteparams", originalScale));
	}

	private void PlayLandingAnimation() {
	}

	/// <summary>
	/// iTween calls this by name from the oncomplete callback, so renaming it breaks the rebound.
	/// </summary>
	private void ResetScale(Vector3 targetScale) {
		iTween.ScaleTo(gameObject, iTween.Hash("name", "squishBackUp",
			"x", targetScale.x,
			"y", targetScale.y,
			"time", jumpSquishResetTime,
			"easetype", "easeOutQuad"));
	}

	public void ResetPlayerScale() {
		ResetScale(myScale);
	}

	private void moveLeft() {
		if (onGround) {
			rigidbody.AddForce(-Time.deltaTime * moveForceOnGround);
		} else {
			rigidbody.AddForce(-Time.deltaTime * moveForceInAir);
		}
	}

	private void moveRight() {
		if (onGround) {
			rigidbody.AddForce(Time.deltaTime * moveForceOnGround);
		} else {
			rigidbody.AddForce(Time.deltaTime * moveForceInAir);
		}
	}

	private void OuyaMove(float amountToMove) {
		if (onGround) {
			// amountToMove is the signed stick value: its sign picks the direction and its size
			// scales the force.
			rigidbody.AddForce(Time.deltaTime * moveForceOnGround * amountToMove);
		} else {
			rigidbody.AddForce(Time.deltaTime * moveForceInAir * amountToMove);
		}
	}

	private void instantPull() {
		findJoints();
		if (joints.Count < 1) {
			Debug.LogError("Wrong Joints Number");
			return;
		}
		// Takes the middle index: 5 joints give index 2, and so do 4.
		GameObject middleJoint = joints[joints.Count / 2];
		// Points from the middle joint toward this player with y zeroed. The pull is horizontal
		// and grows with distance.
		Vector3 pullDirection = transform.position - middleJoint.transform.position;
		pullDirection.y = 0;
		middleJoint.rigidbody.AddForce(pullDirection * 1000f);
		pullingCoolDown = 2f;
		pullingPos = hingeJoint.transform.position;
		rigidbody.drag = 0;
	}

	private void pulling() {
	}

	private void findJoints() {
		// Searches only while the list is empty, so the joints found are kept for the object's
		// lifetime. The scan stops at the first missing Jnt_ number.
		if (joints.Count < 1) {
			for (int i = 1; GameObject.Find("Jnt_" + i) != null; i++) {
				joints.Add(GameObject.Find("Jnt_" + i));
				Debug.Log("Find");
			}
		}
	}

	public void ResizeCharacterAndForces(float scale) {
		// Example: scale 2 gives forceScale 3.8 and jumpScale 3.648. Mass grows by forceScale, so
		// move acceleration stays the same and jump acceleration becomes 0.96 times. The factors
		// multiply current values, so repeated calls compound.
		float forceScale = scale * scale * 0.95f;
		float jumpScale = forceScale * 0.96f;
		// Stops running squish tweens so they do not overwrite the new scale.
		iTween.Stop(gameObject);
		transform.localScale = myScale * scale;
		myScale = transform.localScale;
		moveForceOnGround *= forceScale;
		moveForceInAir *= forceScale;
		jumpForce *= jumpScale;
		rigidbody.mass *= forceScale;
	}

	/// <summary>
	/// Changes only the scale. Forces and mass are left as they are.
	/// </summary>
	public void ResizeCharacterAbsolute(float absoluteScale) {
		iTween.Stop(gameObject);
		Vector3 newScale = new Vector3(absoluteScale, absoluteScale, absoluteScale);
		transform.localScale = newScale;
		myScale = transform.localScale;
	}

	public void CopyToResizeInfo(ref CheckPointManager.ResizeInfo resizeInfo) {
		resizeInfo.localScale = myScale;
		resizeInfo.moveForceOnGround = moveForceOnGround;
		resizeInfo.moveForceInAir = moveForceInAir;
		resizeInfo.jumpForce = jumpForce;
		resizeInfo.mass = rigidbody.mass;
	}

	public void CopyFromResizeInfo(CheckPointManager.ResizeInfo resizeInfo) {
		iTween.Stop(gameObject);
		transform.localScale = resizeInfo.localScale;
		// A scale of (1, 1.2, 1) becomes (1.1, 1.1, 1): x and y are averaged and z is kept.
		if (transform.localScale.x != transform.localScale.y) {
			Debug.LogError("Resize Wrong!");
			float averageScale = (transform.localScale.x + transform.localScale.y) / 2f;
			Vector3 fixedScale = new Vector3(averageScale, averageScale, transform.localScale.z);
			transform.localScale = fixedScale;
		}
		myScale = transform.localScale;
		moveForceOnGround = resizeInfo.moveForceOnGround;
		moveForceInAir = resizeInfo.moveForceInAir;
		jumpForce = resizeInfo.jumpForce;
		rigidbody.mass = resizeInfo.mass;
	}

	public void SetIsCanControl(bool iscan) {
		isCanControl = iscan;
	}

	public void DisablePlayerControl() {
		SetIsCanControl(false);
	}

	public void EnablePlayerControl() {
		SetIsCanControl(true);
	}

	public void DelaySetCanControl() {
		// Calls EnablePlayerControl by name after 0.5 s.
		Invoke("EnablePlayerControl", 0.5f);
	}

	public void SetJumpForce(int jumpForceY) {
		jumpingForce = jumpForceY;
		// Updates jumpForce at once, replacing any y scaling a resize applied.
		jumpForce.y = jumpForceY;
	}

	public Vector3 GetMyScale() {
		return myScale;
	}
}
