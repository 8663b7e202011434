/*
 * Trigger that reacts to the objects named LoverA and LoverB, tagged NPC and on the Player layer.
 * The first to enter launches the other toward this trigger, and any later entry by either
 * destroys both.
 */
using UnityEngine;

public class NPCDieForLove : MonoBehaviour {

    public GameObject loverA;
    public GameObject loverB;

    /// <summary>
    /// Set by the first launch; from then on, an entry destroys both lovers.
    /// </summary>
    private bool isDeadForLove = false;

    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider collider)
    {
        if (collider.tag == "NPC")
        {
            if (collider.gameObject.layer == LayerMask.NameToLayer("Player"))
            {
                if (collider.name == "LoverA")
                {
                    if (!isDeadForLove)
                    {
                        LoverJump(loverB);
                    }
                    else
                    {
                        Destroy(loverA);
                        Destroy(loverB);
                    }
                }
                else if (collider.name == "LoverB")
                {
                    if (!isDeadForLove)
                    {
                        LoverJump(loverA);
                    }
                    else
                    {
                        Destroy(loverA);
                        Destroy(loverB);
                    }
                }
                else
                {
                    // Other NPCs on that layer are ignored.
                    return;
                }
            }
        }
    }

    void LoverJump(GameObject jumper)
    {
        // The horizontal pull grows with distance: a trigger at x 10 and a jumper at x 4 give
        // (1800, 3000, 0).
        Vector3 jumpForce = new Vector3(300.0f * (this.collider.transform.position.x - jumper.transform.position.x), 3000, 0.0f);

        jumper.rigidbody.AddForce(jumpForce);

        isDeadForLove = true;
    }
}
