// Stand-in for NGUI 2's real-time base and tweens: IgnoreTimeScale, UITweener, TweenPosition, TweenTransform (position and scale).
using UnityEngine;

public class IgnoreTimeScale : MonoBehaviour
{
	float mLastTime, mDelta;

	public float realTimeDelta { get { return mDelta; } }

	protected virtual void OnEnable() { mDelta = 0f; mLastTime = Time.realtimeSinceStartup; }

	/// <summary>Real (unscaled) seconds since the previous call or since enabling.</summary>
	protected float UpdateRealTimeDelta()
	{
		float now = Time.realtimeSinceStartup;
		mDelta = Mathf.Max(0f, now - mLastTime);
		mLastTime = now;
		return mDelta;
	}
}

public abstract class UITweener : IgnoreTimeScale
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
	public enum Style { Once, Loop, PingPong }

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public bool ignoreTimeScale = true;
	public float delay;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;

	bool mStarted;
	float mWait, mFactor;
	int mDir = 1;

	protected void Update()
	{
		float dt = ignoreTimeScale ? UpdateRealTimeDelta() : Time.deltaTime;
		if (!mStarted) { mStarted = true; mWait = delay; }
		if (mWait > 0f) { mWait -= dt; return; }
		mFactor += (duration > 0f ? dt / duration : 1f) * mDir;
		if (style == Style.Loop) mFactor -= Mathf.FloorToInt(mFactor);
		else if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f)) { mFactor = mFactor > 1f ? 2f - mFactor : -mFactor; mDir = -mDir; }
		bool finished = style == Style.Once && (mDir > 0 ? mFactor >= 1f : mFactor <= 0f);
		mFactor = Mathf.Clamp01(mFactor);
		Sample(mFactor, finished);
		if (!finished) return;
		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
	}

	void Sample(float factor, bool finished)
	{
		float half = Mathf.PI * 0.5f;
		if (method == Method.EaseIn) factor = 1f - Mathf.Cos(factor * half);
		else if (method == Method.EaseOut) factor = Mathf.Sin(factor * half);
		else if (method == Method.EaseInOut) factor = 0.5f - 0.5f * Mathf.Cos(factor * Mathf.PI);
		OnUpdate(factor, finished);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	/// <summary>Enables the tween, running towards 'to' (forward) or back towards 'from'.</summary>
	public void Play(bool forward) { mDir = forward ? 1 : -1; enabled = true; }

	/// <summary>Rewinds to the start of the current direction and shows that state.</summary>
	public void Reset()
	{
		mStarted = false;
		mFactor = mDir > 0 ? 0f : 1f;
		Sample(mFactor, false);
	}

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tw = go.GetComponent<T>();
		if (tw == null) tw = go.AddComponent<T>();
		tw.duration = duration;
		tw.mStarted = false;
		tw.mFactor = 0f;
		tw.mDir = 1;
		tw.enabled = true;
		return tw;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void OnUpdate(float factor, bool isFinished) { transform.localPosition = from * (1f - factor) + to * factor; }

	/// <summary>Tweens go's local position from where it is to pos over duration seconds.</summary>
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tw = Begin<TweenPosition>(go, duration);
		tw.from = go.transform.localPosition;
		tw.to = pos;
		return tw;
	}
}

public class TweenTransform : UITweener
{
	public Transform from, to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		if (from == null || to == null) return;
		// This stub blends only position and scale; NGUI's TweenTransform also blends the rotation
		// between from and to.
		transform.position = from.position * (1f - factor) + to.position * factor;
		transform.localScale = from.localScale * (1f - factor) + to.localScale * factor;
	}
}
