/*
 * Trigger zone that, once both LoverC and LoverD are inside, makes them bob and keeps them near
 * each other. Enter and exit events set and clear a presence flag for each lover, matched by name,
 * the NPC tag and the Player layer. Update applies forces only while both flags hold.
 */
using UnityEngine;

public class NPCHappyLovers : MonoBehaviour {

    public GameObject loverC;
    public GameObject loverD;

    private bool isLoverCIn = false;
    private bool isLoverDIn = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (isLoverCIn && isLoverDIn)
        {
            // A grounded lover below local y 0.5 gets an upward push, and one above 0.6 gets a
            // downward push, so each hops within a band measured relative to its parent.
            if (loverC.GetComponentInChildren<CheckCollideGroundScript>().getCollideWithGround())
            {
                if (loverC.transform.localPosition.y < 0.5f)
                {
                    loverC.rigidbody.AddForce(new Vector3(0.0f, 20000.0f * Time.deltaTime, 0.0f));
                }
            }

            if (loverC.transform.localPosition.y > 0.6f)
            {
                loverC.rigidbody.AddForce(new Vector3(0.0f, -10000.0f * Time.deltaTime, 0.0f));
            }

            if (loverD.transform.localPosition.y > 0.6f)
            {
                loverD.rigidbody.AddForce(new Vector3(0.0f, -10000.0f * Time.deltaTime, 0.0f));
            }

            if (loverD.GetComponentInChildren<CheckCollideGroundScript>().getCollideWithGround())
            {
                if (loverD.transform.localPosition.y < 0.5f)
                {
                    loverD.rigidbody.AddForce(new Vector3(0.0f, 20000.0f * Time.deltaTime, 0.0f));
                }
            }

            // When more than 16 units apart, both are pulled toward their midpoint with a force 50
            // times their offset: C at 0 and D at 20 give a midpoint of 10 and forces of +500 and
            // -500.
            if (Mathf.Abs(loverC.transform.position.x - loverD.transform.position.x) > 16f)
            {
                Vector3 midPoint = (loverC.transform.position + loverD.transform.position) / 2;

                loverC.rigidbody.AddForce(new Vector3(50.0f * (midPoint.x - loverC.transform.position.x), 0.0f, 0.0f));
                loverD.rigidbody.AddForce(new Vector3(50.0f * (midPoint.x - loverD.transform.position.x), 0.0f, 0.0f));
            }
        }
	}

    void OnTriggerEnter(Collider collider)
    {
        if (collider.tag == "NPC")
        {
            if (collider.gameObject.layer == LayerMask.NameToLayer("Player"))
            {
                if (collider.name == "LoverC")
                {
                    isLoverCIn = true;
                }

                if (collider.name == "LoverD")
                {
                    isLoverDIn = true;
                }
            }
        }
    }

    /// <summary>
    /// Leaving the zone stops the effects until that lover re-enters.
    /// </summary>
    void OnTriggerExit(Collider collider)
    {
        if (collider.tag == "NPC")
        {
            if (collider.gameObject.layer == LayerMask.NameToLayer("Player"))
            {
                if (collider.name == "LoverC")
                {
                    isLoverCIn = false;
                }

                if (collider.name == "LoverD")
                {
                    isLoverDIn = false;
                }
            }
        }
    }

    /// <summary>
    /// Clears LoverC's flag without a trigger exit; resetPlayerDOut does the same for LoverD.
    /// </summary>
    void resetPlayerCOut()
    {
        isLoverCIn = false;
    }

    void resetPlayerDOut()
    {
        isLoverDIn = false;
    }
}
