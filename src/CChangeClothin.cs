/*
 * Shows one costume on every child Uni2DSprite by freezing clip 0 on the frame given by the index.
 */
using UnityEngine;

public class CChangeClothin : MonoBehaviour
{
    private Uni2DSprite[] _units;
    private int _index = 0;

    private void Start()
    {
        _units = GetComponentsInChildren<Uni2DSprite>();
        SetClothin(_index);
    }

    public void SetClothin(int index)
    { 
        _index = index;
        // Before Start runs, only the index is stored, and Start then applies it.
        if (_units == null)
            return;

        foreach (Uni2DSprite u in _units)
        {
            if (u.spriteAnimation.ClipCount > 0)
            {
                u.spriteAnimation.Play(0);
                u.spriteAnimation.FrameIndex = index;
                u.spriteAnimation.Pause();
            }
        }
    }
}
