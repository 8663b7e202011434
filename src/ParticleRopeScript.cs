/*
 * Collects the rope joint transforms once, on the first Update.
 */
using UnityEngine;

public class ParticleRopeScript : MonoBehaviour {
	
    public bool jointsFound = false;
    public Transform[] joints = new Transform[50];
    private int numJoints;


    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        if (!jointsFound) findJoints();
	}


    void findJoints() {
        jointsFound = true;
        GameObject newJoint;
        string baseName = "/Jnt_";
        int i = 1;
        string lookingFor = baseName + i;
        // The leading slash limits the search to root objects, named Jnt_1, Jnt_2 and so on, until
        // one is absent; if three are found, numJoints is 3.
        while((newJoint = GameObject.Find(lookingFor)) != null) {
            joints[i-1] = newJoint.transform;
            i++;
            lookingFor = baseName + i;
        }
        numJoints = i - 1;
    }
}
