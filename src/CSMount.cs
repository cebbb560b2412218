/*
 * Base behaviour for every rideable mount. It covers animation chaining, the sleeping and waking
 * of physics, per-frame vertical speed clamping, a shadow that shrinks with height, a small z
 * jitter, and the hit and move sounds. Awake leaves the mount inactive. PlayFlyAnimation, or the
 * end of an even-numbered transform clip, wakes it and moves to the next clip. UpdateMount holds
 * the shared per-frame work. Subclasses that define their own Update call it themselves. Touch
 * input enters through the virtual InputTouchBegin and InputTouchEnd, and the rider is linked
 * through mRoleSprite.
 */
using UnityEngine;

public class CSMount : MonoBehaviour {
    public EMountType  mountType;

    public Transform    roleLinkPoint;

    public Uni2DSprite shadow; 

    [HideInInspector]
    public CSRole       mRoleSprite;
    
    public GameObject   trailer;
    
    public bool         isLevel;
    public Transform[]  levelPoints;

    public AudioClip    soundHit;
    public AudioClip    soundMove;

    [SerializeField]
    protected Uni2DSprite _animalSprite;
    protected Uni2DSprite _mountSprite;

    public float        rigVelocityMaxUp = 5;
    /// <summary>
    /// Each upward speed is clamped first to Max and then raised to at least Min, so Min wins if it
    /// exceeds Max. With all four left at 5, any upward speed becomes exactly 5 and any downward
    /// speed exactly -5.
    /// </summary>
    public float        rigVelocityMinUp = 5;
    public float        rigVelocityMaxDown = 5;
    public float        rigVelocityMinDown = 5;

    public bool IsTransform
    {
        get {
            if (_mountSprite == null) {
                return false;
            }
            // Even clips are transform clips, so this reports whether the mount is still
            // transforming.
            return _mountSprite.spriteAnimation.CurrentClipIndex % 2 == 0;
        }
    }

    private float       _sh_initWidth;
    private float       _sh_bottom = -3.3f;
    /// <summary>
    /// The heights where the shadow has full width (-3.3) and zero width (3.6).
    /// </summary>
    private float       _sh_top = 3.6f;

    /// <summary>
    /// Signed z offset whose sign flips every frame in UpdateMount.
    /// </summary>
    private float       doudong = 0.01f;

    void Awake()
    {
        _mountSprite = GetComponent<Uni2DSprite>();
        _mountSprite.spriteAnimation.onAnimationEndEvent = AnimationEndEventHandler;

        // Only an animal sprite with exactly four clips gets the 0→1 and 2→3 chaining.
        if (_animalSprite != null && _animalSprite.spriteAnimation.ClipCount == 4) {
            _animalSprite.spriteAnimation.onAnimationEndEvent = AnimalSpriteEndEventHandler;
        }

        if (trailer != null && _animalSprite != null) {
            trailer.SetActive(false);
        }

        if (isLevel) {
            if (_mountSprite.spriteAnimation.ClipCount >= 4) {
                _mountSprite.spriteAnimation.Play(2);
            }

            // With at least three level points, the animal, the rider link and the trailer are
            // moved to points 0, 1 and 2. This runs only when isLevel is set.
            if (levelPoints.Length >= 3) {
                _animalSprite.transform.parent.position = levelPoints[0].position;
                roleLinkPoint .position         = levelPoints[1].position;
                trailer.transform.position      = levelPoints[2].position;
            }
        }

        // Every mount starts inactive. For rockets this call changes neither the sleep state nor
        // the enabled flag.
        EnableMount(false);


        // This looping source plays the move sound for the mount's whole lifetime. InputTouchBegin
        // later reuses it for one-shot hits.
        AudioSource s = gameObject.AddComponent<AudioSource>();
        s.clip = soundMove;
        s.loop = true;
        s.Play();

        if (shadow != null) {
            _sh_initWidth = shadow.transform.localScale.x;
        }
    }

    public void EnableMount(bool isEnable)
    {
        // A Rigidbody is added if missing, so the calls below always have a body to act on.
        if (rigidbody == null) {
            gameObject.AddComponent<Rigidbody>();
        }

        if (isEnable) {
            rigidbody.WakeUp();
        }
        else if (mountType != EMountType.EMT_Rocket) {
            rigidbody.Sleep();
        }

        if (mountType != EMountType.EMT_Rocket) {
            enabled = isEnable;
        }
    }

    public void PlayFlyAnimation()
    {
        EnableMount(true);

        // Moves on to the next clip only if one exists. Example: with 4 clips, 0 goes to 1 and 2
        // goes to 3, but 3 stays.
        if (_mountSprite.spriteAnimation.ClipCount > _mountSprite.spriteAnimation.CurrentClipIndex + 1) {
            _mountSprite.spriteAnimation.Play(_mountSprite.spriteAnimation.CurrentClipIndex + 1);
        }

        if (trailer != null) {
            trailer.SetActive(true);
        }
    }

    protected void AnimationEndEventHandler(Uni2DAnimationEvent a_rAnimationEvent)
    {
        // Only even clips trigger the switch to flight, so an odd fly clip ending does not advance
        // again.
        if (a_rAnimationEvent.clipIndex % 2 == 0) {
            Debug.Log("mount transform over !" + a_rAnimationEvent.clipIndex);
            PlayFlyAnimation();
        }
    }

    public float TransformTime
    {
        get {
            if (_mountSprite.spriteAnimation.ClipCount == 0) {
                return 0.0f;
            }
            // Length in seconds of clip 0. Example: 12 frames at 24 frames per second gives 0.5.
            return _mountSprite.spriteAnimation.Clips[0].FrameCount / _mountSprite.spriteAnimation.Clips[0].frameRate;
        }
    }

    void Update()
    {
        UpdateMount();
    }

    protected void UpdateMount()
    {
        // The line below pins z to doudong, then Translate adds doudong again along the local z
        // axis. For an unrotated mount, z ends at ±0.02 and flips sign each frame.
        transform.position = new Vector3(transform.position.x, transform.position.y, doudong);
        transform.Translate(0, 0, doudong);

        doudong = -doudong;


        // A vertical speed of exactly zero is left alone, so a body at rest is not pushed to the
        // minimum speed.
        if (rigidbody.velocity.y > 0) {
            if (rigidbody.velocity.y > rigVelocityMaxUp) {
                rigidbody.velocity = new Vector3(rigidbody.velocity.x, rigVelocityMaxUp, rigidbody.velocity.z);
            }

            if (rigidbody.velocity.y < rigVelocityMinUp) {
                rigidbody.velocity = new Vector3(rigidbody.velocity.x, rigVelocityMinUp, rigidbody.velocity.z);
            }
        }

        if (rigidbody.velocity.y < 0) {
            if (-rigidbody.velocity.y > rigVelocityMaxDown) {
                rigidbody.velocity = new Vector3(rigidbody.velocity.x, -rigVelocityMaxDown, rigidbody.velocity.z);
            }

            if (-rigidbody.velocity.y < rigVelocityMinDown) {
                rigidbody.velocity = new Vector3(rigidbody.velocity.x, -rigVelocityMinDown, rigidbody.velocity.z);
            }
        }

        if (shadow != null) {
            float t = transform.position.y - _sh_bottom;
            // The width factor falls linearly from 1 at y = -3.3 to 0 at y = 3.6. Example: at y =
            // 0, t = 3.3 and the scale is 1 - 3.3/6.9 ≈ 0.52.
            float scale = 1 - t / (_sh_top - _sh_bottom);
            shadow.transform.localScale = new Vector3(scale * _sh_initWidth, shadow.transform.localScale.y, shadow.transform.localScale.z);
            // The shadow stays pinned at the bottom height whatever the mount's y.
            shadow.transform.position = new Vector3(shadow.transform.position.x, _sh_bottom, shadow.transform.position.z);
        }
    }

    public virtual void DestroyMount()
    {
        // 主角脱离坐骑
        if (mRoleSprite.transform.parent == transform) {
            // Destroy also removes children, so the rider is moved up to the mount's parent first
            // to survive it.
            mRoleSprite.transform.parent = transform.parent;
        }

        Destroy(gameObject);
    }

    public virtual void InputTouchBegin(float x, float y)
    {

        AudioSource s = gameObject.GetComponent<AudioSource>();
        if (s == null) {
            s = gameObject.AddComponent<AudioSource>();
        }
        // The hit sound plays at the global listener volume through the mount's single
        // AudioSource.
        s.PlayOneShot(soundHit, AudioListener.volume);
    }

    public virtual void InputTouchEnd(float x, float y)
    {
    }

    void AnimalSpriteEndEventHandler(Uni2DAnimationEvent a_rAnimationEvent)
    {
        if (a_rAnimationEvent.clipIndex == 0) {
            _animalSprite.spriteAnimation.Play(1);
        }
        else if (a_rAnimationEvent.clipIndex == 2) {
            _animalSprite.spriteAnimation.Play(3);
        }
    }
}
