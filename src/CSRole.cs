/*
 * Represents the player character. It keeps the current mount and links it back to itself, tracks
 * speed as a base value times a scale, and selects a skin by freezing each child sprite on a
 * frame. It also handles death, revival with two seconds of invincibility, and reset. ChangeMount
 * and Death hand off to CSMount.DestroyMount. The rocket calls ChangePos to flip the pose as it
 * rises and falls.
 */
using UnityEngine;

public class CSRole : MonoBehaviour {

    [SerializeField]
    private CSMount _mount;

    public bool mIsInvincible;      // 是使用了道具进入无敌状态

    public bool mIsDeath;

    [SerializeField]
    private Uni2DSprite _roleSprite;

    public AudioSource  audioSource;

    public AudioClip    explodeSound;

    private bool _isRevival = false;

    private Uni2DSprite[] _roleUnits;

    private int _skinIndex;
    /// <summary>
    /// Base speed. GetVelocity multiplies it by mVelocityScale: 10 with a scale of 1.5 gives 15.
    /// </summary>
    [SerializeField]
    private float _velocity = 10;

    public enum ERolePos
    {
        Normal,
        Crazy
    }

    public float mVelocityScale = 1.0f;
    public float GetVelocity()
    {
        return _velocity * mVelocityScale;
    }

    public float basicVelocity
    {
        get { return _velocity; }
        set { _velocity = value; }
    }

    public CSMount Mount
    {
        get { return _mount; }
    }

    void Awake()
    {
        if (audioSource == null) {
            audioSource = gameObject.AddComponent<AudioSource>();
        }
    }

    void Start()
    {
        if (_roleSprite != null) {
            _roleSprite.spriteAnimation.onAnimationEndEvent = AnimationEndEventHandler;
        }        

        if (Mount != null) {
            // A mount assigned in the inspector is linked back to this role so it can reach the
            // role's speed.
            Mount.mRoleSprite = this;
        }

        // Child sprites are collected once in Start. Sprites added later are not covered by
        // SetSkin.
        _roleUnits = GetComponentsInChildren<Uni2DSprite>();
        SetSkin(_skinIndex);
    }

    public void SetSkin(int index)
    {
        // Before Start, the index is only stored, and Start then applies it.
        if (_roleUnits != null) {
            foreach (Uni2DSprite unit in _roleUnits) {
                if (unit.spriteAnimation.ClipCount > 0) {
                    unit.spriteAnimation.Play(0);
                    unit.spriteAnimation.Pause();

                    unit.spriteAnimation.FrameIndex = index;
                }
            }
        }

        _skinIndex = index;
    }

    void Update()
    {
    }

    public void ChangePos(ERolePos pos)
    {
        
        switch(pos)
        {
            case ERolePos.Normal:
                // Normal plays "up_down" forward from its start. Crazy plays the same clip
                // backward from its end.
                _roleSprite.animation["up_down"].time = 0;
                _roleSprite.animation["up_down"].speed = 1;
                _roleSprite.animation.Play("up_down");
                break;

            case ERolePos.Crazy:
                _roleSprite.animation["up_down"].time = _roleSprite.animation["up_down"].clip.length;
                _roleSprite.animation["up_down"].speed = -1;
                _roleSprite.animation.Play("up_down");
                break;
        }
        
    }

    void AnimationEndEventHandler(Uni2DAnimationEvent a_rAnimationEvent)
    {
        if (a_rAnimationEvent.clipIndex == 0) {
           _roleSprite.spriteAnimation.Play(1);
        }
        else if (a_rAnimationEvent.clipIndex == 2) {
            _roleSprite.spriteAnimation.Play(3);
        }
    }

    public bool CheckDestroy(RoleDeathType type)
    {
        // The death type is not used. The role can be destroyed unless it is invincible.
        return !mIsInvincible;
    }

    public void ChangeMount(CSMount sm)
    {
        // The new mount is moved so its link point lands on the role's current position.
        Vector3 offset = sm.roleLinkPoint.position -sm.transform.position;

        sm.transform.position = transform.position - offset;

        // The role is reparented before the old mount is destroyed, so the old mount's
        // DestroyMount finds the role already gone and Destroy does not take the role with it.
        transform.parent = sm.transform;

        if (_mount != null) {
            _mount.DestroyMount();
        }

        _mount = sm;

        _mount.mRoleSprite = this;
    }

    public void Death(RoleDeathType type, float speed=1)
    {
        mIsDeath = true;
        if (_mount != null) {
            _mount.audio.Pause();
        }

        CSSkill[] skills = GetComponents<CSSkill>();
        foreach (CSSkill s in skills)
        {
            s.DestrotyThis();
        }

        if (Mount != null) {
            // The touch is ended before the mount is destroyed, so touch-driven states such as
            // rocket thrust are cleared first.
            _mount.InputTouchEnd(0,0);
            _mount.DestroyMount();
            _mount = null;
        }

        gameObject.SetActive(false);
    }

    public void Revival()
    {
        gameObject.SetActive(true);
        _isRevival = true;
        mVelocityScale = 1;
        _isRevival = false;
        mIsDeath = false;

        // 添加无敌时间
        CSInvincible inv = gameObject.AddComponent<CSInvincible>();
        inv.SetDuration(2);
        CSceneObjManage.instance.GetSkill(EEffectType.Invincible, inv);
    }

    public void Init()
    {
        // Does the same cleanup as Death but keeps the role active and does not pause mount audio.
        CSSkill[] skills = GetComponents<CSSkill>();
        foreach (CSSkill s in skills)
        {
            s.DestrotyThis();
        }
        
        mVelocityScale = 1;
        
        _isRevival = false;
        
        mIsDeath = false;
        
        if (Mount != null) {
            _mount.DestroyMount();
            _mount = null;
        }
    }


}
