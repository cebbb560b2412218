/*
 * Drives a mount that jumps only from the ground and keeps pushing upward for as long as a timer
 * runs. A touch starts the timer at durationTimeMax. Releasing the touch cuts it so the push lasts
 * between durationTimeMin and durationTimeMax. Update applies force each frame while time remains,
 * and the ground collision handlers re-arm the jump.
 */
using UnityEngine;

public class CMMonkey : CSMount
{
    public AudioClip soundHitfloor;

    public Vector3 mJumpFoce;

    public float            durationTimeMax = 0.3f;
    public float            durationTimeMin;
    private float           _DurationTime;     // 持续跳跃时间
    /// <summary>
    /// This starts true, so touches are ignored until the first landing clears it.
    /// </summary>
    public bool             _isJump = true;


    void Start()
    {
        // Frame events on the mount's sprite animation spawn objects from the trailer's jet
        // component.
        _mountSprite.spriteAnimation.onAnimationFrameEvent = OnAnimationFrameEvent;
    }

    void OnAnimationFrameEvent(Uni2DAnimationFrameEvent a_rAnimationFrameEvent)
    {
        trailer.GetComponent<CJetObject>().CreateObject();
    }

    public override void InputTouchBegin(float x, float y)
    {
        // A touch only counts while grounded, so a press in mid-air neither restarts the timer nor
        // replays the jump clip.
        if (!_isJump)
        {
            base.InputTouchBegin(x, y);
            _DurationTime = durationTimeMax;
            // With a four-clip animal sprite, the base class chains clip 2 into clip 3 when it
            // ends.
            _animalSprite.spriteAnimation.Play(2);
        }
    }

    public override void InputTouchEnd(float x, float y)
    {
        // Release takes (max - min) off the remaining time and never goes below zero. Example: max
        // 0.3 and min 0.1. Releasing after 0.05 s leaves 0.25 > 0.2, so 0.05 s remain and the push
        // totals 0.1. Releasing after 0.15 s leaves 0.15, which drops to 0.
        if (_DurationTime > durationTimeMax - durationTimeMin)
        {
            _DurationTime -= (durationTimeMax - durationTimeMin);
        }
        else
        {
            _DurationTime = 0;
        }
        
    }

    void Jump()
    {
        // Unlike the single kick of a tap, this runs every frame while the timer is positive, so
        // total thrust grows with hold time.
        rigidbody.AddForce(mJumpFoce * Time.deltaTime);
    }

    void Update()
    {
        if (_DurationTime > 0)
        {
            Jump();
            _DurationTime -= Time.deltaTime;
            // 防止跳出加速模式
            if (_DurationTime < 0)
            {
                _DurationTime = 0;
            }
        }

        // The base per-frame work still runs: z jitter, vertical speed clamping and shadow
        // scaling.
        UpdateMount();
    }
             

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.name == "bianjie_bottom")
        {
            rigidbody.drag = 0;
            // 落地
            _animalSprite.spriteAnimation.Play(0);
            // Clearing the flag here is the only way a new jump becomes possible.
            _isJump = false;
            
            CMusicManage.PlayOneShot(soundHitfloor);
        }
    }

    void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.name == "bianjie_bottom")
        {
            _isJump = true;
        }
    }


}
