/*
 * Keeps an NPC at a distance from a target: it flees when the target is within startRunDistance
 * and follows when the target is between that and startFollowDistance.
 */
using UnityEngine;

public class NPCMaintain : NPCBehavior {

	public GameObject toFollow;
    public float startFollowDistance = 25;
    public float stopFollowDistance = 6;
    public float startRunDistance = 5;
    public float countDownUntilStopRunning = 15;
	
	// Update is called once per frame
	void Update () {
        float dist = Mathf.Abs(toFollow.transform.position.x - transform.position.x);

        if (dist < startFollowDistance) 
        {
            // The flee budget drains only while the target is in range. At 0 or below, a close
            // target gets no response, since the follow branch needs dist above startRunDistance.
            countDownUntilStopRunning -= Time.deltaTime;
        }

        if (dist < startRunDistance && countDownUntilStopRunning > 0f)
        {
            if (toFollow.transform.position.x < transform.position.x)
            {
                moveRight();
            }
            else
            {
                moveLeft();
            }
        }
        else if (dist < startFollowDistance && dist > startRunDistance) 
        {
            if (toFollow.transform.position.x < transform.position.x)
            {
                moveLeft();
            }
            else
            {
                moveRight();
            }
        }
	}
}
