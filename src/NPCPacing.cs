/*
 * Walks an NPC back and forth around its starting x.
 */
using UnityEngine;

public class NPCPacing : NPCBehavior {
    float orgXPos;
    public float pacingXDist = 10.0f;    
    bool isGoingRight = true;
    
	// Use this for initialization
	new void Start () {
        base.Start();
        orgXPos = transform.position.x;
	}
	
	// Update is called once per frame
	void Update () {
        // Direction flips only once the NPC is past the bounds: with a start of 0 and a distance
        // of 10, it goes right until x exceeds 10, then left until x drops below -10.
        if (transform.position.x < orgXPos - pacingXDist) 
        {
            isGoingRight = true;
        } 
        else if (transform.position.x > orgXPos + pacingXDist) 
        {
            isGoingRight = false;
        }
        
        if (isGoingRight) {
            moveRight();
        } else {
            moveLeft();
        }
	}
}
