/*
 * Drops the object onto a target with an ease-in tween. When it lands, it plays a sound, runs its
 * animation and spawns an effect.
 */
using UnityEngine;

public class CUTombstone : MonoBehaviour
{
    public GameObject effectTmp;
    public float fallDuration;
	public AudioClip downGroundAudio;
    public void Fall(Vector3 targetPoint)
    {
        // Reuses an existing tween so that repeated falls do not stack components.
        TweenPosition tp = GetComponent<TweenPosition>();
        if (tp == null)
        {
            tp = gameObject.AddComponent<TweenPosition>();
        }

        tp.method = UITweener.Method.EaseIn;
        tp.duration = fallDuration;
        tp.from = this.transform.localPosition;
        tp.to = targetPoint;
        tp.eventReceiver = gameObject;
        // The tween calls fallToTheGround by name, so renaming that method breaks the landing.
        tp.callWhenFinished = "fallToTheGround";
        tp.Reset();
        tp.Play(true);
    }

	public void fallToTheGround()
    {
		CMusicManage.PlayOneShot(downGroundAudio);
        animation.Play();
        GameObject go = Instantiate(effectTmp) as GameObject;
        go.transform.parent = transform;
        // The effect becomes a child, so it follows the tombstone.
        go.transform.localPosition = Vector3.zero;
    }
}
