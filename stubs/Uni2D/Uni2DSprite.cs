// Stand-in for Uni2D: sprites (a frame is its name) with frame-rate clip animation and its clip-end and frame events.
using System;
using UnityEngine;

[Serializable]
public class Uni2DAnimationFrameInfos
{
	public string stringInfo;
}

[Serializable]
public class Uni2DAnimationFrame
{
	public string name;
	public Uni2DAnimationFrameInfos frameInfos = new Uni2DAnimationFrameInfos();
}

[Serializable]
public class Uni2DAnimationClip
{
	public string name;
	public float frameRate = 12f;
	public bool loop = true;
	public Uni2DAnimationFrame[] frames = new Uni2DAnimationFrame[0];

	public int FrameCount { get { return frames.Length; } }
}

public class Uni2DAnimationEvent
{
	public Uni2DSpriteAnimation spriteAnimation;
	public int clipIndex;
}

public class Uni2DAnimationFrameEvent : Uni2DAnimationEvent
{
	public Uni2DAnimationFrame frame;
}

/// <summary>Plays one clip of its sprite at the clip's frame rate; raises the end event when a clip runs out
/// (a looping clip then starts over) and the frame event on each shown frame that has info.</summary>
[Serializable]
public class Uni2DSpriteAnimation
{
	public Uni2DAnimationClip[] Clips = new Uni2DAnimationClip[0];
	public bool playAutomatically = true;
	public int startClipIndex;
	[NonSerialized] public Action<Uni2DAnimationEvent> onAnimationEndEvent;
	[NonSerialized] public Action<Uni2DAnimationFrameEvent> onAnimationFrameEvent;
	[NonSerialized] int mClip = -1, mFrame;
	[NonSerialized] float mTime;
	[NonSerialized] bool mPlaying;

	public Uni2DSprite Sprite { get; internal set; }
	public int ClipCount { get { return Clips.Length; } }
	public int CurrentClipIndex { get { return mClip; } }
	Uni2DAnimationClip Current { get { return mClip >= 0 && mClip < Clips.Length ? Clips[mClip] : null; } }

	public Uni2DAnimationClip GetClipByIndex(int index) { return Clips[index]; }

	public void Play(int clipIndex)
	{
		if (clipIndex < 0 || clipIndex >= Clips.Length) throw new IndexOutOfRangeException("no clip " + clipIndex);
		mClip = clipIndex;
		mTime = 0f;
		mPlaying = true;
		ShowFrame(0, true);
	}

	public void Pause() { mPlaying = false; }

	public int FrameIndex { get { return mFrame; } set { mTime = 0f; ShowFrame(value, false); } }

	internal void Update(float deltaTime)
	{
		Uni2DAnimationClip clip = Current;
		if (!mPlaying || clip == null || clip.FrameCount == 0 || clip.frameRate <= 0f) return;
		mTime += deltaTime * clip.frameRate;
		while (mPlaying && mTime >= 1f && Current == clip)
		{
			mTime -= 1f;
			if (mFrame + 1 < clip.FrameCount) { ShowFrame(mFrame + 1, true); continue; }
			mPlaying = clip.loop;
			int index = mClip;
			if (onAnimationEndEvent != null) onAnimationEndEvent(new Uni2DAnimationEvent { spriteAnimation = this, clipIndex = index });
			if (clip.loop && mPlaying && mClip == index) ShowFrame(0, true);
		}
	}

	void ShowFrame(int index, bool raise)
	{
		Uni2DAnimationClip clip = Current;
		if (clip == null || index < 0 || index >= clip.FrameCount) return;
		mFrame = index;
		Uni2DAnimationFrame frame = clip.frames[index];
		if (Sprite != null) Sprite.SetFrame(frame);
		if (raise && onAnimationFrameEvent != null && frame.frameInfos != null && !string.IsNullOrEmpty(frame.frameInfos.stringInfo))
			onAnimationFrameEvent(new Uni2DAnimationFrameEvent { spriteAnimation = this, clipIndex = mClip, frame = frame });
	}
}

[Serializable]
public class Uni2DSpriteData
{
	public Material renderMeshMaterial = new Material();
}

public class Uni2DSprite : MonoBehaviour
{
	[SerializeField] Uni2DSpriteAnimation m_rSpriteAnimation = new Uni2DSpriteAnimation();
	public Uni2DSpriteData SpriteData = new Uni2DSpriteData();

	/// <summary>The frame shown now (its name is the sprite).</summary>
	public Uni2DAnimationFrame frame { get; private set; }

	public Uni2DSpriteAnimation spriteAnimation { get { m_rSpriteAnimation.Sprite = this; return m_rSpriteAnimation; } }

	/// <summary>
	/// In this stub, setting a frame only records it and nothing on screen changes; Uni2D shows the
	/// frame's texture on the sprite.
	/// </summary>
	public void SetFrame(Uni2DAnimationFrame frame) { this.frame = frame; }

	void Start()
	{
		Uni2DSpriteAnimation anim = spriteAnimation;
		if (anim.playAutomatically && anim.CurrentClipIndex < 0 && anim.startClipIndex < anim.ClipCount) anim.Play(anim.startClipIndex);
	}

	void Update() { spriteAnimation.Update(Time.deltaTime); }
}
