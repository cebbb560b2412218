/*
 * Drives a mount that vanishes on touch and reappears further ahead. A touch spawns a fade effect
 * and moves the mount 1000 units back in z, out of the play plane. When the fade timer ends, it
 * returns to z = 0, shifted forward in x. A cooldown then blocks further touches. Between uses it
 * sizes an arrow that previews the jump length and plays random idle clips.
 */
using UnityEngine;

public class CMSliver : CSMount 
{
    /// <summary>
    /// Touch adds this to z. The checks in Update (990) and InputTouchBegin (local z 500) tell the
    /// hidden state from the visible one.
    /// </summary>
    private const float ZDepth = 1000.0f;

    public Uni2DSprite fadeFffectTmp;
    private Uni2DSprite fadeFffect;
    
    [SerializeField]
    private float _fadeTime;
    [SerializeField]
    private float _cdTime;
    private float _cdCurrentTime;
    private float currentFadeTime;
    private float _animSpaceTime = 0.0f;
    public float forwardDistance;
    public CLionArrow arrow;
    void Start () {
    }

    void Update()
    {
        // UpdateMount rewrites z every frame, so it is skipped while hidden. Otherwise it would
        // pull the mount back into the play plane.
        if (Mathf.Abs(transform.position.z) < ZDepth - 10f) {
            UpdateMount();
        }

        // 消失时间
        if (currentFadeTime > 0.0f) {
            currentFadeTime -= Time.deltaTime;

            if (currentFadeTime <= 0.0f) {
                // 消失后，位置远离
                currentFadeTime = 0.0f;
                // The mount reappears forwardDistance + 0.7 ahead of where it vanished. Setting z
                // to 0 brings it back into view.
                transform.position = new Vector3(forwardDistance + transform.position.x + 0.7f, transform.position.y, 0);
            }

            return;
        }


        // Example: fadeTime 0.5 and cdTime 1. The cooldown is set at touch but counts only after
        // the fade, so the next touch works about 1.5 s after the last one.
        if (_cdCurrentTime > 0.0f) {
            _cdCurrentTime -= Time.deltaTime;
            if (_cdCurrentTime <= 0.0f) {
                _cdCurrentTime = 0.0f;
            }

            return;
        }

        // The arrow length is the distance the role covers during the fade plus the forward jump.
        // Example: fade 0.5 s, role speed 10, forwardDistance 2 gives width 7.
        arrow.width = _fadeTime * mRoleSprite.GetVelocity() + forwardDistance;
        

        // 动画
        if (_animSpaceTime <= 0.0f)
        {
            // The integer Random.Range excludes its upper bound, so the next line picks clip 0 or
            // clip 2 with even odds. The next idle clip starts 1 to 5 seconds later.
            _animSpaceTime = Random.Range(1f, 5f);

            _animalSprite.spriteAnimation.Play(Random.Range(0, 2) == 0 ? 0 : 2);
        }
        else
        {
            _animSpaceTime -= Time.deltaTime;
        }
    }

    public override void InputTouchBegin (float x, float y)
    {
        // Touches are ignored while disabled, while still hidden (local z past 500) or during
        // cooldown.
        if (!enabled || transform.localPosition.z > 500.0f || _cdCurrentTime > 0.0f) {
            return;
        }

        base.InputTouchBegin (x, y);

        currentFadeTime = _fadeTime;
        _cdCurrentTime = _cdTime;

        // The effect is placed at the current position before the move below, so it plays where
        // the mount vanished.
        Fade_out_Effect();

        // The y offset comes from the arrow's vector. The z push hides the mount until the fade
        // timer runs out.
        transform.Translate(0, arrow.arrowVector.y, ZDepth);
    }

    void Fade_out_Effect()
    {
        // Each touch makes a new copy of the effect template. Nothing here destroys earlier
        // copies.
        fadeFffect = Instantiate(fadeFffectTmp) as Uni2DSprite;
        fadeFffect.animation.Rewind();
        fadeFffect.animation.Play();
        fadeFffect.transform.position = transform.position;
    }
}
