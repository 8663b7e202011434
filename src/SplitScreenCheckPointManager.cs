using UnityEngine;

/// <summary>
/// Split-screen variant that keeps a separate checkpoint, z depth and StarManager for each player.
/// </summary>
public class SplitScreenCheckPointManager : MonoBehaviour {

	public StarManager starManager1;
	public StarManager starManager2;
	private static SplitScreenCheckPointManager _sharedInstance;
	
	public Transform player1;
	public Transform player2;
	
	private Vector3 p1CheckpointPos;
	private Vector3 p2CheckpointPos;
	
	private float p1origZPos;
	private float p2origZPos;
	
	/// <summary>
	/// Gets the single instance.
	/// </summary>
	/// <returns>The instance.</returns>
	public static SplitScreenCheckPointManager GetInstance() {
		if (_sharedInstance == null) {
			_sharedInstance = FindObjectOfType(typeof(SplitScreenCheckPointManager)) as SplitScreenCheckPointManager;
		}
		
		return _sharedInstance;
	}
	
	// Use this for initialization
	void Start () {
		// Read before setCheckpoint, which pins the checkpoint's z to it.
		p1origZPos = player1.transform.position.z; 
		setCheckpoint(OuyaPlayer.player1, player1.transform.position);
		
		p2origZPos = player2.transform.position.z;
		setCheckpoint(OuyaPlayer.player2, player2.transform.position);
	}
	
	/// <summary>
	/// Sets the checkpoint and resets the list of stars collected (temp stars) so that the player can recollect them after respawn if he died.
	/// </summary>
	/// <param name="pos">Position of the checkpoint.</param>
	public void setCheckpoint(OuyaPlayer player, Vector3 pos) {
		// Any OuyaPlayer value other than player1 and player2 is ignored.
		if (player == OuyaPlayer.player1) {
			p1CheckpointPos = pos;
			p1CheckpointPos.z = p1origZPos;
			starManager1.ResetTempStarList();
		}
		else if (player == OuyaPlayer.player2) {
			p2CheckpointPos = pos;
			p2CheckpointPos.z = p2origZPos;
			starManager2.ResetTempStarList();
		}
	}
	
	
	void OnTriggerEnter(Collider collision) {
		string playerName = collision.gameObject.name;
		if ("Player 1".CompareTo(playerName) == 0) {
			ResetPlayersPos(OuyaPlayer.player1);
		}
		else if ("Player 2".CompareTo(playerName) == 0){
			ResetPlayersPos(OuyaPlayer.player2);
		}
	}

	public void ResetPlayersPos(OuyaPlayer player){
		// The callback is passed by method name, so renaming ResetPlayer1Pos or ResetPlayer2Pos
		// means changing these strings too. Only the dying player's position and stars are reset.
		if (player == OuyaPlayer.player1)
			CameraFollow.FadeCameraToBlack(0.1f, 0.0f, "ResetPlayer1Pos", gameObject);
		else if (player == OuyaPlayer.player2)
			CameraFollow.FadeCameraToBlack(0.1f, 0.0f, "ResetPlayer2Pos", gameObject);
	}
	
	/// <summary>
	/// Moves the player back to its checkpoint, resets its stars and fades the camera back in.
	/// </summary>
	public void ResetPlayer1Pos(){
		// Velocity is cleared so the player does not keep falling after the move.
		player1.rigidbody.velocity = Vector3.zero;
		player1.transform.position = p1CheckpointPos;
		starManager1.ResetStarsAfterRespawn();
		CameraFollow.FadeInCameraFromBlack(1f, 0.2f);
	}

	public void ResetPlayer2Pos(){
		player2.rigidbody.velocity = Vector3.zero;
		player2.transform.position = p2CheckpointPos;
		starManager2.ResetStarsAfterRespawn();
		CameraFollow.FadeInCameraFromBlack(1f, 0.2f);
	}
}
