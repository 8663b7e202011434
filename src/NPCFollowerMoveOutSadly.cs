/*
 * Sends a following NPC away to the right once heartbroken, which is triggered here by releasing
 * the O key.
 */
using UnityEngine;

public class NPCFollowerMoveOutSadly : NPCBehavior {

    private bool heartBroken = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyUp(KeyCode.O))
        {
            MovesOutSadly();
        }

        if (heartBroken)
        {
            if (gameObject.GetComponentInChildren<NPCFollow>() != null)
            {
                // Switches off following and pushes right while the x speed is under maxHorzSpeed
                // + 2, e.g. 7; with no NPCFollow present, nothing is pushed.
                gameObject.GetComponentInChildren<NPCFollow>().enabled = false;

                if (rigidbody.velocity.x < maxHorzSpeed + 2)
                {
                    gameObject.rigidbody.AddForce(new Vector3(30000f * Time.deltaTime, 0.0f, 0.0f));
                }
            }
        }
	}

    public void MovesOutSadly()
    {
        Debug.Log("WAAHT");
        heartBroken = true;
        gameObject.layer = LayerMask.NameToLayer("IgnorePlayers");
    }
}
