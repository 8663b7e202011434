/*
 * Briefly shows a memory image by fading its material alpha up to maxAlpha and back down to zero.
 * Start hides it and sets delta to infinity so Update does nothing; ShowMemory resets delta to 0,
 * after which alpha rises over totalTime seconds and falls over the next totalTime.
 */
using UnityEngine;

public class FlashMemory : MonoBehaviour {

    private Color originalColor;

	public float totalTime = 2.0f;
    public float maxAlpha = 0.8f;

	private float delta = float.PositiveInfinity;
	
	// Use this for initialization
	void Start () {
		delta = float.PositiveInfinity;
        originalColor = renderer.material.color;

		renderer.material.color = new Color (originalColor.r,
                                             originalColor.g,
                                             originalColor.b,
                                             0);
	}
	
	// Update is called once per frame
	void Update () {
		if (delta < totalTime) {
            delta += Time.deltaTime;
            // Rising phase: with totalTime 2 and maxAlpha 0.8, delta 1 gives alpha 0.4.
            float alpha = Mathf.Abs(delta) / totalTime;
            alpha *= this.maxAlpha;
            renderer.material.color = new Color (originalColor.r, 
                                                 originalColor.g,
                                                 originalColor.b, alpha );   
        } else if (delta <= 2f * totalTime) {
            delta += Time.deltaTime;
            // Falling phase mirrors the rise, e.g. delta 3 gives |4 - 3| / 2 * 0.8 = 0.4; once
            // delta passes 2 * totalTime no branch runs, so the last written alpha stays.
            float alpha = Mathf.Abs(2 * totalTime - delta) / totalTime;
            alpha *= this.maxAlpha;
            renderer.material.color = new Color (originalColor.r, 
                                                 originalColor.g,
                                                 originalColor.b, 
                                                 alpha);
        }
	}

    public void ShowMemory()
    {
        resetFlash();
    }
	
	void resetFlash ()
	{
		delta = 0.0f;
	}
}
