/*
 * Pushes an NPC toward a target along x while the horizontal gap lies strictly between
 * stopFollowDistance and startFollowDistance; a gap of 10 moves it, while a gap of 3 or 30 does
 * not.
 */
using UnityEngine;

public class NPCFollow : NPCBehavior {

    public GameObject toFollow;
    public float startFollowDistance = 25;
    public float stopFollowDistance = 5;
    public bool returnsToPreviousPosition = false;

	// Update is called once per frame
	void Update () {
        float dist = Mathf.Abs(toFollow.transform.position.x - transform.position.x);
        if (dist < startFollowDistance && dist > stopFollowDistance) {
            // With a ground checker on this object or its children, the NPC pushes only while
            // grounded; without one, it pushes every frame while in range.
            if (gameObject.GetComponentInChildren<CheckCollideGroundScript>() != null)
            {
                bool collideWithGround = gameObject.GetComponentInChildren<CheckCollideGroundScript>().getCollideWithGround();
                if (collideWithGround) {
                    // Picks the direction of the target.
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
            else 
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
}
