/*
 * Shared movement for NPC scripts: Start turns the public magnitudes into force vectors, and
 * moveLeft and moveRight push the rigidbody horizontally.
 */
using UnityEngine;

public class NPCBehavior : MonoBehaviour {
    public int moveMagOnGround = 30000;
    public int moveMagInAir = 15000;
    public int jumpMag = 10000;
    public float maxHorzSpeed = 5;
    
    /// <summary>
    /// Only the ground vector is used by the movement methods.
    /// </summary>
    Vector3 moveForceOnGround;
    Vector3 moveForceInAir;
    Vector3 jumpForce;
    
    public void Start() {
        moveForceOnGround = new Vector3(moveMagOnGround, 0.0f, 0.0f);
        moveForceInAir = new Vector3(moveMagInAir, 0.0f, 0.0f);
        jumpForce = new Vector3(0.0f, jumpMag, 0.0f);    
    }

    // Update is called once per frame
    void Update () {
	
	}
    public void FixedUpdate() {}

    public void moveLeft() {
        // Adds the ground force scaled by frame time (e.g. 30000 × 0.02 = 600), and only while the
        // leftward speed is under maxHorzSpeed.
        if (rigidbody.velocity.x > -maxHorzSpeed)
            rigidbody.AddForce(-Time.deltaTime * moveForceOnGround);
    }

    public void moveRight() {
        if (rigidbody.velocity.x < maxHorzSpeed)
            rigidbody.AddForce(Time.deltaTime * moveForceOnGround);
    }

    public void jump() {
    }

    public void charge() {
    }

    /// <summary>
    /// Replaces the vectors; passing zeros stops all further pushing.
    /// </summary>
    public void SetForces(Vector3 newForceOnGround, Vector3 newForceInAir, Vector3 newJumpForce)
    {
        moveForceOnGround = newForceOnGround;
        moveForceInAir = newForceInAir;
        jumpForce = newJumpForce;
    }
}
