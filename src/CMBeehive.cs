/*
 * Drives a vertically moving mount that gets an upward push on each touch. Physics is locked so
 * the body moves only up and down. A spark shows only while the mount rests on the bottom boundary
 * object, and a landing sound plays each time it lands.
 */
using UnityEngine;

public class CMBeehive : CSMount
{
    public AudioClip soundHitfloor;

    public float     mJumpFoce;

    public Uni2DSprite mSpark;

	void Start () {
        // Freezing X and Z movement and all rotation leaves gravity and the touch force to act on
        // Y alone.
        rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
        rigidbody.freezeRotation = true;
        // The spark starts hidden and is switched on only by the collision handler below.
        mSpark.gameObject.SetActive(false);
    }

    
    public override void InputTouchBegin(float x, float y)
    {
        base.InputTouchBegin(x, y);


        // The force is scaled by one frame's deltaTime but applied only once per touch, so each
        // tap is a short kick rather than a steady thrust.
        rigidbody.AddForce(0,
            mJumpFoce * Time.deltaTime,
            0
        );
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.name == "bianjie_bottom")
        {
            // Drag is cleared on landing, so the next tap is not slowed by any drag set in the
            // inspector.
            rigidbody.drag = 0;
            mSpark.gameObject.SetActive(true);
            // 落地
            CMusicManage.PlayOneShot(soundHitfloor);
            
            
        }
    }

    void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.name == "bianjie_bottom")
        {       
            mSpark.gameObject.SetActive(false);
        }
    }
}
