using UnityEngine;

/// <summary>
/// Linearly interpolates a color based upon where another object on the screen (with a different layer, i.e. Player)
/// is and interpolates the color of the gameobject.
/// </summary>
public class ColorChangeLinear : MonoBehaviour {
	public Transform followObject; // The player's position, for example
	public Color startColor; 
	public Color endColor;
	public GameObject startTransform;
	public GameObject endTransform;
	
	private float startX;
	private float endX;
	private float totalDistance;
	
	// Use this for initialization
	void Start () {
		startX = startTransform.transform.position.x;
		endX = endTransform.transform.position.x;
		// Negative when endTransform is left of startTransform; the fraction still runs 0 at start
		// to 1 at end.
		totalDistance = endX - startX;
	}
	
	// Update is called once per frame
	void Update () {
		// Lerps and sets the color of the game object.
		float fraction = (followObject.transform.position.x - startX)/totalDistance;
		// Color.Lerp clamps to 0..1. Example: start x 0, end x 10, follower at 2.5 gives 0.25;
		// past either end the colour holds at that end's colour.
		renderer.material.color = Color.Lerp(startColor, endColor, fraction);
	}
}
