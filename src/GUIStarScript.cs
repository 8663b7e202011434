/*
 * Places this GUI texture beside a score text at start, then shows both only while the text reads
 * anything but "0".
 */
using UnityEngine;

public class GUIStarScript : MonoBehaviour {
	
	private const float yOffset = 6;
	public GameObject guiScoreObject;
	
	// Use this for initialization
	void Start () {
	    Vector3 guiScoreSp = guiScoreObject.transform.position;
		float width = guiTexture.pixelInset.width;
		float height = guiTexture.pixelInset.height;
		// Turns the score object's viewport position into a centred pixel inset, raised by
		// yOffset.
		Rect r = new Rect(
		guiScoreSp.x*Screen.width - width/2 - Screen.width/2f, guiScoreSp.y*Screen.height - height/2 -  Screen.height/2f + yOffset, width, height);
		guiTexture.pixelInset = r;
		
	}
	
	// Update is called once per frame
	void Update () {
		if (guiScoreObject.guiText.text != "0") {
			guiScoreObject.guiText.enabled = true;
			guiTexture.enabled = true;
			
		}
		else {
			guiScoreObject.guiText.enabled = false;
			guiTexture.enabled = false;
		}
	}
}
