using UnityEngine;
using System.Collections;

/// <summary>
/// Plays groups of Animations one after another: each group's animations start together and the
/// next group starts when all of them have stopped. onGroupComplete is called after each group
/// with currentIndex on that group, then onSequenceComplete.
/// </summary>
public class CCAnimationSequence : MonoBehaviour
{
    [System.Serializable]
    public class CCAnimationGroup
    {
        public Animation[] animations;
    }

    public delegate void OnSequenceEvent(CCAnimationSequence sequence);

    public CCAnimationGroup[] groups;
    public int currentIndex = -1;
    public OnSequenceEvent onGroupComplete;
    public OnSequenceEvent onSequenceComplete;

    public void StartPlay()
    {
        StopAllCoroutines();
        StartCoroutine(PlayGroups());
    }

    IEnumerator PlayGroups()
    {
        // Callers set the callbacks right after StartPlay, so none is called before a frame passes.
        yield return null;
        for (currentIndex = 0; currentIndex < groups.Length; currentIndex++)
        {
            Animation[] animations = groups[currentIndex].animations;
            foreach (Animation anim in animations)
            {
                anim.Play();
            }
            while (System.Array.Exists(animations, anim => anim.isPlaying))
            {
                yield return null;
            }
            if (onGroupComplete != null)
            {
                onGroupComplete(this);
            }
        }
        if (onSequenceComplete != null)
        {
            onSequenceComplete(this);
        }
    }
}
