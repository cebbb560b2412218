// Stand-in for NGUI 2's input, buttons and scrolling: UICamera, UIButtonMessage, UIButtonPlayAnimation, ActiveAnimation, UIGrid, UIDraggablePanel, UICenterOnChild, SpringPanel, NGUITools.
using AnimationOrTween;
using UnityEngine;

/// <summary>The UI event camera; the host fills the statics while it delivers a touch.</summary>
public class UICamera : MonoBehaviour
{
	public enum ClickNotification { None, Always, BasedOnDelta }

	public class MouseOrTouch
	{
		public Vector2 pos, delta;
		public ClickNotification clickNotification = ClickNotification.Always;
	}

	public static Camera currentCamera;
	public static MouseOrTouch currentTouch = new MouseOrTouch();
	public static RaycastHit lastHit;
	public static UICamera eventHandler;

	void Awake()
	{
		eventHandler = this;
		if (currentCamera == null) currentCamera = camera;
	}
}

/// <summary>On its trigger, sends functionName to target (or its own object).</summary>
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;

	void OnClick() { if (trigger == Trigger.OnClick) Send(); }
	void OnPress(bool down) { if (trigger == Trigger.OnPress || trigger == (down ? Trigger.OnPressTrue : Trigger.OnPressFalse)) Send(); }

	void Send()
	{
		if (enabled && !string.IsNullOrEmpty(functionName))
			(target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>On click plays target's clip and sends callWhenFinished to eventReceiver when it ends.</summary>
public class UIButtonPlayAnimation : MonoBehaviour
{
	public Animation target;
	public string clipName;
	public Trigger trigger = Trigger.OnClick;
	public Direction playDirection = Direction.Forward;
	public GameObject eventReceiver;
	public string callWhenFinished;

	void OnClick() { if (enabled && trigger == Trigger.OnClick) Play(true); }

	public virtual void Play(bool forward)
	{
		Animation anim = target != null ? target : GetComponentInChildren<Animation>();
		if (anim == null) return;
		ActiveAnimation aa = ActiveAnimation.Play(anim, clipName, forward ? playDirection : (Direction)(-(int)playDirection));
		aa.eventReceiver = eventReceiver;
		aa.callWhenFinished = callWhenFinished;
	}
}

/// <summary>Watches an Animation it started; when it stops, sends callWhenFinished and disables itself.</summary>
public class ActiveAnimation : MonoBehaviour
{
	public GameObject eventReceiver;
	public string callWhenFinished;
	Animation mAnim;
	Direction mDir = Direction.Reverse;

	public static ActiveAnimation Play(Animation anim, string clipName, Direction dir)
	{
		ActiveAnimation aa = anim.GetComponent<ActiveAnimation>();
		if (aa == null) aa = anim.gameObject.AddComponent<ActiveAnimation>();
		if (dir == Direction.Toggle) dir = aa.mDir == Direction.Forward ? Direction.Reverse : Direction.Forward;
		aa.mDir = dir;
		aa.mAnim = anim;
		if (string.IsNullOrEmpty(clipName)) clipName = anim.clip.name;
		AnimationState state = anim[clipName];
		if (state != null) state.speed = (int)dir;
		anim.Play(clipName);
		aa.enabled = true;
		return aa;
	}

	void Update()
	{
		if (mAnim != null && mAnim.isPlaying) return;
		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIGrid : MonoBehaviour { }

/// <summary>A scroll view: a drag moves it, a release centers its UICenterOnChild.</summary>
public class UIDraggablePanel : MonoBehaviour
{
	void OnDrag(Vector2 delta)
	{
		SpringPanel spring = GetComponent<SpringPanel>();
		if (spring != null) spring.enabled = false;
		transform.localPosition += new Vector3(delta.x, delta.y, 0f);
	}

	void OnPress(bool down)
	{
		if (!down) foreach (UICenterOnChild center in GetComponentsInChildren<UICenterOnChild>()) center.Recenter();
	}
}

/// <summary>Springs the nearest child of its object to the view centre of the enclosing panel.</summary>
public class UICenterOnChild : MonoBehaviour
{
	public GameObject centeredObject { get; private set; }

	void OnEnable() { Recenter(); }

	public void Recenter()
	{
		UIDraggablePanel panel = GetComponentInParent<UIDraggablePanel>();
		if (panel == null) return;
		Transform view = panel.transform.parent;
		Transform nearest = null;
		Vector3 offset = Vector3.zero;
		float best = float.MaxValue;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (!child.gameObject.activeInHierarchy) continue;
			Vector3 p = view != null ? view.InverseTransformPoint(child.position) : child.position;
			if (p.x * p.x + p.y * p.y >= best) continue;
			best = p.x * p.x + p.y * p.y;
			nearest = child;
			offset = p;
		}
		if (nearest == null) return;
		centeredObject = nearest.gameObject;
		SpringPanel.Begin(panel.gameObject, panel.transform.localPosition - new Vector3(offset.x, offset.y, 0f), 8f);
	}
}

/// <summary>Eases its object's local position to target in real time.</summary>
public class SpringPanel : IgnoreTimeScale
{
	public Vector3 target;
	public float strength = 10f;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}

	void Update()
	{
		Vector3 p = Vector3.Lerp(transform.localPosition, target, 1f - (float)System.Math.Exp(-strength * UpdateRealTimeDelta()));
		if ((p - target).magnitude < 0.01f) { p = target; enabled = false; }
		transform.localPosition = p;
	}
}

public static class NGUITools
{
	/// <summary>A copy of prefab under parent, with its local transform reset.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	public static void MakePixelPerfect(Transform t)
	{
		foreach (UIWidget w in t.GetComponentsInChildren<UIWidget>()) w.MakePixelPerfect();
	}
}
