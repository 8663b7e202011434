using UnityEngine;
using System;
using System.Collections.Generic;

public class StarManager : MonoBehaviour {

	public GUIText player1ScoreBoard;
	public GUIText player2ScoreBoard;

	public int player1Score;
	public int player2Score;

	public int numOfStars;

	public AudioClip ding;
	public AudioClip wrongStar;

	/// <summary>
	/// Stars collected since the last checkpoint, kept so a respawn can take back their score and
	/// show them again.
	/// </summary>
	private List<StarScript> starsSinceLastCheckpoint = new List<StarScript>();
	/// <summary>
	/// Who each star in that list was credited to by the per-player AddStar.
	/// </summary>
	private Dictionary<StarScript, OuyaPlayer> creditedPlayers = new Dictionary<StarScript, OuyaPlayer>();

	// Use this for initialization
	void Start () {
		if (player1ScoreBoard != null) {
			player1ScoreBoard.text = player1Score + "";
		}
		if (player2ScoreBoard != null) {
			player2ScoreBoard.text = player2Score + "";
		}
	}
	
	void OnDestroy() {
	}

	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Credits every star to the given player and refreshes that scoreboard. The other overload
	/// scores by star type and does not touch the GUI text.
	/// </summary>
	public void AddStar(OuyaPlayer player, StarScript script) {
		starsSinceLastCheckpoint.Add(script);
		creditedPlayers[script] = player;
		// Both sounds share one AudioSource, so a new sound cuts off the one playing.
		audio.clip = ding;
		audio.Play();
		if (player == OuyaPlayer.player1) {
			player1Score++;
			player1ScoreBoard.text = player1Score + "";
		}
		else if (player == OuyaPlayer.player2) {
			player2Score++;
			player2ScoreBoard.text = player2Score + "";
		}
	}

	public void AddStar(StarScript script) {
		audio.clip = ding;
		audio.Play();
		starsSinceLastCheckpoint.Add(script);
		if (script.starType == StarTypes.Star) {
			numOfStars++;
		}
		else if (script.starType == StarTypes.Player1Star) {
			player1Score++;
		}
		else if (script.starType == StarTypes.Player2Star) {
			player2Score++;
		}
		else if (script.starType == StarTypes.CombinedStar) {
			// Goes to whichever player GetCombinedPlayer returns; any other value scores nothing.
			OuyaPlayer scriptsPlayer = script.GetCombinedPlayer();
			if (scriptsPlayer == OuyaPlayer.player1) {
				player1Score++;
			}
			else if (scriptsPlayer == OuyaPlayer.player2) {
				player2Score++;
			}
		}
	}

	public void ResetTempStarList() {
		// Clearing keeps the listed stars for good, since a later respawn can no longer undo them.
		starsSinceLastCheckpoint.Clear();
		creditedPlayers.Clear();
	}

	/// <summary>
	/// Subtracts each star from the player it was credited to, else by type, re-enables it, then
	/// clears the list. Combined stars scored by type are neither subtracted nor re-enabled.
	/// Scoreboard texts are not refreshed here.
	/// </summary>
	public void ResetStarsAfterRespawn() {
		if (starsSinceLastCheckpoint.Count <= 0) {
			return;
		}
		foreach (StarScript script in starsSinceLastCheckpoint) {
			OuyaPlayer creditedPlayer;
			if (creditedPlayers.TryGetValue(script, out creditedPlayer)) {
				if (creditedPlayer == OuyaPlayer.player1) {
					player1Score--;
				}
				else if (creditedPlayer == OuyaPlayer.player2) {
					player2Score--;
				}
			}
			else if (script.starType == StarTypes.Star) {
				numOfStars--;
			}
			else if (script.starType == StarTypes.Player1Star) {
				player1Score--;
			}
			else if (script.starType == StarTypes.Player2Star) {
				player2Score--;
			}
			else if (script.starType == StarTypes.CombinedStar) {
				continue; //i don't think it's necessary to minus a combined star because its already counted
			}
			script.Enable();
		}
		starsSinceLastCheckpoint.Clear();
		creditedPlayers.Clear();
	}
	
	public void PlayWrongStarSound() {
		audio.clip = wrongStar;
		audio.Play();
	}
}
