/*
 * A pressure plate that sinks when the first Player-tagged collider enters and rises when the last
 * one leaves, tracked by playersOnButton. Depending on ButtonType, it tweens a platform along
 * (deltaOnX, deltaOnY) by platformMoveDist and back, or moves the platform once with no return, or
 * reports its pressed state under buttonID to a TwoButtonManager. All motion goes through iTween,
 * using two option tables that are reused.
 */
using UnityEngine;
using System.Collections;

public class Button : MonoBehaviour {

	public enum ButtonType {
		StandAloneButton = 0,
		OnePress = 1,
		TwoButtonsCombined = 2
	}
	
	public ButtonType buttonType;
	
	public int buttonID = 1;	// when it is combined, this will be used
	public Transform twoButtonManager;

	public Transform platform;

	public float buttonPressedDist = 0.25f;
	public float deltaOnX;
	public float deltaOnY;
	public float platformMoveDist = 5.0f;
	public float platformMoveTime = 1.0f;
	
	// For some sound effects
	public AudioClip buttonDown;
	public AudioClip buttonUp;
	
	
	private Hashtable buttonTweenOption;
	private Hashtable tweenOptions;
	
	
	/// <summary>
	/// Counts players on the plate so overlapping players count as one press. With two players on
	/// it, one leaving brings this to 1 and nothing is released.
	/// </summary>
	private int playersOnButton = 0;
	
	private float yPos;
	
	private float platformXPos;
	private float platformYpos;
	
	
	
	private TwoButtonManager twoButtonManagerScript;
	 
	void Start () {

		buttonTweenOption = new Hashtable();

		tweenOptions = new Hashtable();
		// The rest positions taken here are the points every tween aims from, so targets are start
		// plus offset, never current position plus offset.
		yPos = transform.position.y;
		
		
		if(platform != null) {
			platformXPos = platform.position.x;
			platformYpos = platform.position.y;
		}
		
		// For a twoButtonCombined, a reference to manager exists
		if(buttonType == ButtonType.TwoButtonsCombined) {
			// For combined buttons twoButtonManager must be assigned and carry a TwoButtonManager;
			// platform is not touched in that case.
			twoButtonManagerScript = twoButtonManager.GetComponent<TwoButtonManager>();
		}
	}
	
	bool disableSound = false;
	
	void OnTriggerEnter(Collider collision) {
		
		if(collision.gameObject.CompareTag("Player")) {
			playersOnButton++;
			
			if(playersOnButton == 1) {

				// Move the button first
				buttonTweenOption["y"]= yPos - buttonPressedDist;
				// Without a time key the button tween uses iTween's default duration, while
				// platform tweens always set platformMoveTime.
				buttonTweenOption.Remove("time");
				iTween.MoveTo(gameObject, buttonTweenOption);
				
				if(!disableSound) {
					
					// Button down sound
					audio.clip = buttonDown;
					audio.Play();	
				}
				
				
				
				// Than Move the platform
				switch(buttonType) {
					
					case ButtonType.StandAloneButton: {
						// Example: with platformMoveDist 5, deltaOnX 1 and deltaOnY 0, the
						// platform goes to start x + 5 at its start y.
						tweenOptions["x"] = platformXPos + platformMoveDist*deltaOnX;
						tweenOptions["y"] = platformYpos + platformMoveDist*deltaOnY;
						tweenOptions["time"] = platformMoveTime;
						iTween.MoveTo(platform.gameObject, tweenOptions);
						
						break;
					}
					case ButtonType.OnePress:
					{
						tweenOptions["x"] = platformXPos + platformMoveDist*deltaOnX;
						tweenOptions["y"] = platformYpos + platformMoveDist*deltaOnY;
						tweenOptions["time"] = platformMoveTime;
						iTween.MoveTo(platform.gameObject, tweenOptions);
						
						break;
					}
					
					
					
					case ButtonType.TwoButtonsCombined: {
						
						twoButtonManagerScript.setButtonPressed(buttonID, true);
						
						break;
					}
					
				}

				
			}

		}
		
	}
	
	void OnTriggerExit(Collider other) {
		
		if(other.gameObject.CompareTag("Player")) {
			
			
			playersOnButton--;
			
			if(playersOnButton == 0) {
				
				if(buttonType == ButtonType.OnePress) {
					// A one-press button stays down and its platform stays moved. Leaving only
					// mutes the down sound for later presses until ResetButton is called.
					disableSound = true;
				}
				else {
					
					buttonTweenOption["y"]= yPos;
					buttonTweenOption.Remove("time");
					iTween.MoveTo(gameObject, buttonTweenOption);
					
					
					
					// Button up sound
					audio.clip = buttonUp;
					audio.Play();
					
					// Move platform
					
					switch(buttonType) {
					
						case ButtonType.StandAloneButton: {
							tweenOptions["x"] = platformXPos;
							tweenOptions["y"] = platformYpos;
							tweenOptions["time"] = platformMoveTime;
							iTween.MoveTo(platform.gameObject, tweenOptions);

							break;
						}
						case ButtonType.OnePress:
						{
							// Do nothing, no going back
							break;
						}

						case ButtonType.TwoButtonsCombined: {
							
							twoButtonManagerScript.setButtonPressed(buttonID, false);
							
							break;
						}
					
					}
					
				}

				
			}
		}
		
	}
	
	/// <summary>
	/// Raises the button to rest and turns the down sound back on. The platform and playersOnButton
	/// are left as they are.
	/// </summary>
	public void ResetButton() {
		
		buttonTweenOption["y"]= yPos;
		buttonTweenOption.Remove("time");
		iTween.MoveTo(gameObject, buttonTweenOption);
		
		disableSound = false;
	}

}
