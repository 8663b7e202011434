/*
 * Static helpers for ropes. Two copy a fixed set of settings from one QuickRope2, or
 * QuickRope2Mesh, onto another. The other two walk scene objects named Jnt_1, Jnt_2 and so on, to
 * set their layer and add CutTheRope, or to rename them.
 */
using UnityEngine;

//used for copying the previous rope settings when the currently instanciated rope is destroyed.
public class RopeUtilities {

    //rope2
    public static void CopyRopeSettings(QuickRope2 a, QuickRope2 b) {
        // Copies from a onto b. Only the fields listed here change; nothing is checked or reset.
        b.jointSpacing = a.jointSpacing;
        b.showJoints = a.showJoints;
        b.enablePhysics = a.enablePhysics;
        b.constraint = a.constraint;
        b.solverOverride = a.solverOverride;
        b.mass = a.mass;
        b.drag = a.drag;
        b.angDrag = a.angDrag;
        b.useGravity = a.useGravity;
        b.LowAngXLimit = a.LowAngXLimit;
        b.AngYLimit = a.AngYLimit;
        b.HighAngXLimit = a.HighAngXLimit;
        b.LTLDamper = a.LTLDamper;
        b.LTLSpring = a.LTLSpring;
        b.LTLBounce = a.LTLBounce;
        b.AngZLimit = a.AngZLimit;
        b.S1LDamper = a.S1LDamper;
        b.S1LSpring = a.S1LSpring;
        b.S1LBounce = a.S1LBounce;
        b.breakForce = a.breakForce;
        b.breakTorque = a.breakTorque;
        b.colliderType = a.colliderType;
        b.colliderRadius = a.colliderRadius;
        b.physicsMaterial = a.physicsMaterial;
        b.enableRopeController = a.enableRopeController;
        b.extendRopeKey = a.extendRopeKey;
        b.maxRopeLength = a.maxRopeLength;
        b.minRopeLength = a.minRopeLength;
        b.acceleration = a.acceleration;
        b.dampening = a.dampening;
        b.maxVelocity = a.maxVelocity;
        b.sleepVelocity = a.sleepVelocity;
    }
    public static void CopyRopeMeshSettings(QuickRope2Mesh a, QuickRope2Mesh b) {
        b.meshStatic = a.meshStatic;
        b.crossSegments = a.crossSegments;
        b.maxRadius = a.maxRadius;
        b.curve = a.curve;
        b.textureTiling = a.textureTiling;
    }

    public static void UpdateAllRopeJoints() {
        Debug.Log("updating all rope joints");
        GameObject curJoint;
        // Holds a layer index, not a bitmask. It is used as the value for GameObject.layer.
        LayerMask layer = LayerMask.NameToLayer("Rope");
        int i = 1;

        // The do-while stops after the first index that GameObject.Find doesn't return, so a gap
        // in the numbering ends the pass early.
        do {
            curJoint = GameObject.Find("Jnt_" + i);
            if (curJoint != null) {
                curJoint.layer = layer;
                // Each run adds another CutTheRope to every joint it finds.
                curJoint.AddComponent<CutTheRope>();
            }
            i++;
        } while (curJoint != null);
    }

    public static void RenameAllRopeJoints() {
        Debug.Log("renaming all rope joints");
        GameObject curJoint;
        int i = 1;

        do {
            curJoint = GameObject.Find("Jnt_" + i);
            if (curJoint != null) {
                // After the rename the names no longer match "Jnt_" + i. Later lookups by that
                // name, such as UpdateAllRopeJoints or PlatformController.findJoints, then skip
                // these joints.
                curJoint.name += "rope1";
            }
            i++;
        } while (curJoint != null);
    }
}
