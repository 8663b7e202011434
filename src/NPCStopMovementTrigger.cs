using UnityEngine;

/// <summary>
/// Stops targetNPC's movement when it enters this trigger by zeroing its forces.
/// </summary>
public class NPCStopMovementTrigger : MonoBehaviour
{
    public NPCBehavior targetNPC;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject == targetNPC.gameObject)
        {
            targetNPC.SetForces(Vector3.zero, Vector3.zero, Vector3.zero);
        }
    }
}
