using UnityEngine;
using System.Collections;

/// <summary>
/// Sits on the platform that two combined buttons move: it moves by platformMoveDist along
/// (deltaOnX, deltaOnY) from its start only while both buttons are pressed.
/// </summary>
public class TwoButtonManager : MonoBehaviour {

	public float deltaOnX;
	public float deltaOnY;
	public float platformMoveDist = 5.0f;
	public float platformMoveTime = 1.0f;

	private bool button1Pressed;
	private bool button2Pressed;
	private Vector3 startPos;
	private Hashtable tweenOptions = new Hashtable();

	void Start () {
		startPos = transform.position;
	}

	public void setButtonPressed(int buttonID, bool pressed) {
		bool wasMoved = button1Pressed && button2Pressed;
		if (buttonID == 1) {
			button1Pressed = pressed;
		}
		else if (buttonID == 2) {
			button2Pressed = pressed;
		}
		bool moved = button1Pressed && button2Pressed;
		if (moved == wasMoved) {
			return;
		}
		float dist = moved ? platformMoveDist : 0f;
		tweenOptions["x"] = startPos.x + dist*deltaOnX;
		tweenOptions["y"] = startPos.y + dist*deltaOnY;
		tweenOptions["time"] = platformMoveTime;
		iTween.MoveTo(gameObject, tweenOptions);
	}

	/// <summary>
	/// Puts the platform back at its start at once.
	/// </summary>
	public void ResetPlatform() {
		iTween.Stop(gameObject);
		transform.position = startPos;
	}
}
