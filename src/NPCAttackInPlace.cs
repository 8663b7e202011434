/*
 * Makes an NPC lunge once at a target that comes close, then drift back to its starting x and
 * re-arm. Update cycles through Armed, PostAttack and Walking. A lunge is a single frame of force
 * from NPCBehavior, followed by a one-second wait and a two-second walk home. FixedUpdate
 * separately keeps x within maxMovementDistance of the start.
 */
using UnityEngine;




public class NPCAttackInPlace : NPCBehavior
{
    public GameObject targetObj;
    public float attackDistance = 10.0f;
    public float allowedYDiff = 1.0f;
    public float maxMovementDistance = 5.0f;
    public float moveBackSpeed = 5.0f;
 
    private const float maxPostAttackWait = 1.0f;
    private const float maxWalkingWait = 2.0f;    
    
    enum State { Armed, PostAttack, Walking };
    /// <summary>
    /// Starts as Armed, the enum's first value.
    /// </summary>
    State state;

    private float originalXPos;

    private float curPostAttackWait = 0.0f;
    private float curWalkingWait = 0.0f;
    
	// Use this for initialization
	new void Start () {
        // Builds the force vectors that moveLeft and moveRight use.
        base.Start();
        originalXPos = transform.position.x;
	}
	
	// Update is called once per frame
	void Update () {

        if (state == State.Armed)
        {
            float distToPlayer = Mathf.Abs(targetObj.transform.position.x - transform.position.x);
            if (distToPlayer < attackDistance)
            {
                float yDist = Mathf.Abs(targetObj.transform.position.y - transform.position.y);
                // If the target is too high or too low, the NPC stays Armed and checks again next
                // frame.
                if (yDist > allowedYDiff) return;

                state = State.PostAttack;
                if (targetObj.transform.position.x < transform.position.x) 
                {
                    // Called for this frame only, so the lunge is a single push toward the target.
                    moveLeft();
                } 
                else 
                {
                    moveRight();
                }
                curPostAttackWait = maxPostAttackWait;
            }
        }
        else if (state == State.PostAttack)
        {
            curPostAttackWait -= Time.deltaTime;
            if (curPostAttackWait < 0)
            {
                state = State.Walking;
                curWalkingWait = maxWalkingWait;
                Debug.Log(Time.time);
            }
        }
        else if (state == State.Walking)
        {
            Vector3 pos = transform.position;
            float maxStep = moveBackSpeed * Time.deltaTime;
            // Moves toward home by at most moveBackSpeed * deltaTime this frame, e.g. 5 * 0.02 =
            // 0.1 units.
            pos.x = Mathf.Clamp(originalXPos, pos.x - maxStep, pos.x + maxStep);
            transform.position = pos;

            // The walk lasts a fixed two seconds whether or not home is reached.
            curWalkingWait -= Time.deltaTime;
            if (curWalkingWait < 0)
            {
                state = State.Armed;
            }
        }
	}

    void FixedUpdate()
    {
        // Hard clamp on x: with a start of 0 and a distance of 5, x stays in [-5, 5] whatever
        // forces act.
        if (transform.position.x > originalXPos + maxMovementDistance)
        {
            Vector3 pos = transform.position;
            pos.x = originalXPos + maxMovementDistance;
            transform.position = pos;
        }
        else if (transform.position.x < originalXPos - maxMovementDistance)
        {
            Vector3 pos = transform.position;
            pos.x = originalXPos - maxMovementDistance;
            transform.position = pos;
        }
    }
}
