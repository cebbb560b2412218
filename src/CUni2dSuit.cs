/*
 * Treats every child Uni2DSprite as one suit: each is frozen on clip 0, and setting index moves
 * all of them to the same frame.
 */
using UnityEngine;

public class CUni2dSuit : MonoBehaviour
{
    private Uni2DSprite[] _units;
    private int _index = 0;

    public int index
    {
        get { return _index; }
        set
        {
            _index = value;
            // _units is filled in Awake, so the setter depends on Awake having already run.
            foreach (Uni2DSprite u in _units)
            {
                u.spriteAnimation.Pause();
                u.spriteAnimation.FrameIndex = _index;
            }
        }
    }

    private void Awake()
    {
        _units = GetComponentsInChildren<Uni2DSprite>();
        foreach (Uni2DSprite u in _units)
        {
            u.spriteAnimation.Play(0);
            u.spriteAnimation.Pause();
            u.spriteAnimation.FrameIndex = _index;
        }
    }

    private void Start()
    {
        Debug.Log(_units.Length);
    }

    private void Update()
    {
    }
}
