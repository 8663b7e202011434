using UnityEngine;

/// <summary>
/// Springs its trap once when a player enters: the trap moves by trapOffset over trapTime.
/// CheckPointForTrap arms it again.
/// </summary>
public class TrapTriggerScript : MonoBehaviour {

	public Transform trap;
	public Vector3 trapOffset;
	public float trapTime = 1.0f;

	private Vector3 trapStartPos;
	private bool isSprung;

	void Start () {
		trapStartPos = trap.position;
	}

	void OnTriggerEnter(Collider collision) {
		if (collision.gameObject.CompareTag("Player") && !isSprung) {
			isSprung = true;
			iTween.MoveTo(trap.gameObject, trapStartPos + trapOffset, trapTime);
		}
	}

	/// <summary>
	/// Puts the trap back where it started and arms the trigger again.
	/// </summary>
	public void TrapReset() {
		iTween.Stop(trap.gameObject);
		trap.position = trapStartPos;
		isSprung = false;
	}
}
