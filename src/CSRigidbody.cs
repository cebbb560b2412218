/*
 * Copies inspector values onto the object's Rigidbody in Awake. This includes per-axis position
 * and rotation locks and, if isCustomGravity is set, the scene-wide gravity. Update adds a
 * Rigidbody if the object has none.
 */
using UnityEngine;

public class CSRigidbody : MonoBehaviour {
    public float    mass;
    public float    drag;
    public float    angularDrag;
    public bool     useGravity;
    public bool     isKinematic;
    public bool[]   freezePosition;
    public bool[]   freezeRotation;

    public bool     isCustomGravity = true;
    public Vector3  gravity;

    void Awake()
    {
        rigidbody.mass = mass;
        rigidbody.drag = drag;
        rigidbody.angularDrag = angularDrag;
        rigidbody.useGravity = useGravity;
        rigidbody.isKinematic = isKinematic;

        // Constraints are cleared first so only the flags chosen below apply. Any set before Awake
        // are dropped.
        rigidbody.constraints = 0;

        // Each freeze array needs at least three entries, for the X, Y and Z axes at indices 0, 1
        // and 2.
        if (freezePosition[0]) {
            rigidbody.constraints |= RigidbodyConstraints.FreezePositionX;
        }

        if (freezePosition[1]) {
            rigidbody.constraints |= RigidbodyConstraints.FreezePositionY;
        }

        if (freezePosition[2]) {
            rigidbody.constraints |= RigidbodyConstraints.FreezePositionZ;
        }

        if (freezeRotation[0]) {
            rigidbody.constraints |= RigidbodyConstraints.FreezeRotationX;
        }

        if (freezeRotation[1]) {
            rigidbody.constraints |= RigidbodyConstraints.FreezeRotationY;
        }

        if (freezeRotation[2]) {
            rigidbody.constraints |= RigidbodyConstraints.FreezeRotationZ;
        }

        if (isCustomGravity) {
            // Physics.gravity is global, so this changes gravity for every body in the scene, not
            // just this one.
            Physics.gravity = gravity;
        }
    }

	void Update () {
        if (rigidbody == null) {
            gameObject.AddComponent<Rigidbody>();
        }
	}
}
