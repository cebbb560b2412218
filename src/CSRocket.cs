/*
 * Drives a mount that thrusts upward while a touch is held. The fire sprite switches between clip
 * 0 while thrusting and clip 1 when idle. Update applies the thrust, then flips the rider's pose
 * by vertical speed before running the shared mount update. SetSkill selects a look by freezing a
 * sprite on a chosen frame.
 */
using UnityEngine;

public class CSRocket : CSMount {

    private bool        _IsUp;
    public bool mIsUp
    {
        get { return _IsUp;}
    }

    public Uni2DSprite  mFire;
    public Uni2DSprite  _sprite;
    private bool        _currentIsUp;
    public float        mUpForce = 1;

    void Start () {
    }

    public void SetSkill(int index)
    {
		// Clip 0 is paused on frame index, so the frame number acts as the skin choice. A sprite
		// with no clips is left as it is.
		if (_sprite.spriteAnimation.ClipCount > 0) {
			_sprite.spriteAnimation.Play(0);
			_sprite.spriteAnimation.Pause();

			_sprite.spriteAnimation.FrameIndex = index;
		}
    }

    private void SetIsUp(bool isup)
    {
        _IsUp = isup;

        if (_IsUp) {
            mFire.spriteAnimation.Play(0);
        }
        else {
            mFire.spriteAnimation.Play(1);
        }
    }

    public void Up()
    {
        // This runs every frame while thrust is on, and each push is scaled by that frame's
        // deltaTime.
        rigidbody.AddForce(0,
            mUpForce * Time.deltaTime,
            0);
    }

    void Update()
    {
        if (mIsUp) {
            Up();
        }

        // The pose changes only once vertical speed passes ±0.08. Speeds between keep the current
        // pose, so small wobbles around zero do not flip it back and forth.
        if (_currentIsUp == false)  {
            if (rigidbody.velocity.y > 0.08) {
                mRoleSprite.ChangePos(CSRole.ERolePos.Crazy);
                _currentIsUp = true;
            }
        }
        if (_currentIsUp == true) {
            if (rigidbody.velocity.y < -0.08) {
                mRoleSprite.ChangePos(CSRole.ERolePos.Normal);
                _currentIsUp = false;
            }
        }
    
        UpdateMount();
    }

    public override void InputTouchBegin(float x, float y)
    {
        base.InputTouchBegin(x, y);
        SetIsUp(true);
    }

    public override void InputTouchEnd(float x, float y)
    {
        SetIsUp(false);
    }

    void OnCollisionStay(Collision other)
    {
        if (other.collider.name == "bianjie_bottom") {
        }
    }
}
