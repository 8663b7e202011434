using UnityEngine;

public class PlayerContainer : MonoBehaviour {
	//Default List of Players
	public GameObject Player1;
	public GameObject Player2;
	
	private Vector3 playerPosition;
	

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Refreshed once per frame, so a reader that updates earlier in the same frame gets last
		// frame's midpoint.
		playerPosition = (Player1.transform.position + Player2.transform.position) / 2f;
	}
	
	public Vector3 getPlayerMidPoint(){
		return playerPosition;
	}
	
	/// <summary>
	/// Shifts both players by the same 10 units on x, keeping the rope distance between them.
	/// </summary>
	public void movePlayers(){
		Player1.transform.position += new Vector3(10,0,0);
		Player2.transform.position += new Vector3(10,0,0);
	}
}
