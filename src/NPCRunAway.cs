/*
 * Makes an NPC run away from a target that comes within startRunDistance along x.
 */
using UnityEngine;

public class NPCRunAway : NPCBehavior {

    public GameObject toFollow;
    public float startRunDistance = 15;
    public float stopFollowDistance = 5;
    private bool isSpooked = false;
    private bool isRunningLeft = false;
    private int spookedChances = 2;

	// Update is called once per frame
	void Update () {
        if (isSpooked)
        {
            if (isRunningLeft)
            {
                moveLeft();
            }
            else
            {
                moveRight();
            }
            
            // Each of the first two scares gives one frame of push and then clears isSpooked. On
            // the third scare spookedChances is 0, so from then on the NPC keeps running the same
            // way every frame.
            if (spookedChances > 0)
            {
                isSpooked = false;
                spookedChances--;
            }

            return;
        }
        
        float dist = Mathf.Abs(toFollow.transform.position.x - transform.position.x);

        if (dist < startRunDistance)
        {
            isSpooked = true;
            if (toFollow.transform.position.x < transform.position.x)
            {
                isRunningLeft = false;
            }
            else
            {
                isRunningLeft = true;
            }
        }

	}
}
