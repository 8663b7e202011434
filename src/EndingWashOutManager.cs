/*
 * Fades a set of objects to transparent at the end of the game and switches colliders that block
 * the player. Start disables every blocker collider and primes the countdown; StartWashingOut sets
 * a flag that makes Update lower each object's material alpha toward 0 over fadingTime seconds,
 * and EnablePlayerBlockers turns the colliders back on.
 */
using UnityEngine;

public class EndingWashOutManager : MonoBehaviour {

    static EndingWashOutManager _sharedInstance;
    /// <summary>
    /// Finds the scene's instance on the first request and caches it in the static field.
    /// </summary>
    public static EndingWashOutManager GetInstance()
    {
        if (!_sharedInstance)
        {
			_sharedInstance =  FindObjectOfType(typeof(EndingWashOutManager)) as EndingWashOutManager;
        }
        return _sharedInstance;
    }

    public GameObject[] objectsToWashOut;

    public GameObject[] playerBlocker;

    bool fading = false;
    public float fadingTime = 5;
    float curFadingTime ;

    void Start()
    {
        curFadingTime = fadingTime;
        for (int i = 0; i < playerBlocker.Length; i ++)
        {
            playerBlocker[i].transform.collider.enabled = false;
        }
    }

	// Update is called once per frame
	void Update () {

        if (fading)
        {
            // Alpha is remaining time over fadingTime: with fadingTime 5 and 2 seconds elapsed it
            // is 0.6; the final step can leave it just below zero.
            if (curFadingTime >= 0)
            {
                curFadingTime -= Time.deltaTime;
                float t = curFadingTime / fadingTime;
                for (int i = 0; i < objectsToWashOut.Length; i++)
                {
                    Color c = objectsToWashOut[i].renderer.material.color;
                    objectsToWashOut[i].renderer.material.color 
                        = new Color(c.r, c.g, c.b, t);
                }
            }

        }
	}

    public void StartWashingOut()
    {
        fading = true;
    }

    public void EnablePlayerBlockers()
    {
        for(int i = 0; i < playerBlocker.Length; i ++)
        {
            playerBlocker[i].transform.collider.enabled = true;
        }
    }
}
