// Replacement for the OUYA controller input plugin. The controllers are a device, so this is a
// plain stand-in: the host sets each player's stick axes and buttons with SetAxis and SetButton.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum OuyaPlayer {
	player1 = 1,
	player2 = 2
}

public enum OuyaAxis {
	LS_X
}

public enum OuyaButton {
	O,
	A,
	MENU,
	DPAD_UP,
	DPAD_DOWN
}

public enum DeadzoneType {
	CircularClip
}

public static class OuyaInput {
	private static readonly Dictionary<(OuyaAxis, OuyaPlayer), float> axes = new Dictionary<(OuyaAxis, OuyaPlayer), float>();
	private static readonly Dictionary<(OuyaButton, OuyaPlayer), int> heldSince = new Dictionary<(OuyaButton, OuyaPlayer), int>();
	private static float deadzone;

	public static void SetAxis(OuyaAxis axis, OuyaPlayer player, float value) {
		axes[(axis, player)] = value;
	}

	public static void SetButton(OuyaButton button, OuyaPlayer player, bool held) {
		if (!held) {
			heldSince.Remove((button, player));
		}
		else if (!heldSince.ContainsKey((button, player))) {
			heldSince[(button, player)] = Time.frameCount;
		}
	}

	public static void SetContinuousScanning(bool scan) {
	}

	public static void SetDeadzone(DeadzoneType type, float radius) {
		deadzone = radius;
	}

	public static void SetTriggerThreshold(float threshold) {
	}

	public static void UpdateControllers() {
	}

	public static float GetAxis(OuyaAxis axis, OuyaPlayer player) {
		axes.TryGetValue((axis, player), out float value);
		return Math.Abs(value) < deadzone ? 0f : value;
	}

	/// <summary>
	/// True only in the first frame the button is held, however often it is asked.
	/// </summary>
	public static bool GetButtonDown(OuyaButton button, OuyaPlayer player) {
		return heldSince.TryGetValue((button, player), out int frame) && frame == Time.frameCount;
	}
}
