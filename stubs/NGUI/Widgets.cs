// Stand-in for NGUI 2's widgets and text: UIWidget, UILabel, UISprite, UIInput, UICheckbox, UICheckboxControlledObject, UIRoot, Localization, UILocalize.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	/// <summary>Snaps the widget to whole pixels (art is blank here, so only the position).</summary>
	public virtual void MakePixelPerfect()
	{
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.RoundToInt(p.x), Mathf.RoundToInt(p.y), p.z);
	}
}

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline }

	public string text = "";
	public Effect effectStyle = Effect.None;
	public Color effectColor = new Color(0f, 0f, 0f);
}

public class UISprite : UIWidget
{
	public string spriteName;
	[SerializeField] float mFillAmount = 1f;

	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UIInput : MonoBehaviour
{
	public UILabel label;
	public GameObject eventReceiver;
	public string functionName = "OnSubmit";
	[SerializeField] string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; if (label != null) label.text = mText; }
	}

	/// <summary>The player ends the input: its text goes to eventReceiver (or its own object) as functionName.</summary>
	public void Submit()
	{
		if (enabled && !string.IsNullOrEmpty(functionName))
			(eventReceiver != null ? eventReceiver : gameObject).SendMessage(functionName, mText, SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>A checkbox; with a radio root, checking it unchecks the others under that root. Each change sends functionName(bool).</summary>
public class UICheckbox : MonoBehaviour
{
	public Transform radioButtonRoot;
	public GameObject eventReceiver;
	public string functionName = "OnActivate";
	[SerializeField] bool mChecked;

	public bool isChecked
	{
		get { return mChecked; }
		set
		{
			if (mChecked == value) return;
			if (value && radioButtonRoot != null)
				foreach (UICheckbox other in radioButtonRoot.GetComponentsInChildren<UICheckbox>(true))
					if (other != this && other.radioButtonRoot == radioButtonRoot) other.isChecked = false;
			mChecked = value;
			if (!string.IsNullOrEmpty(functionName))
				(eventReceiver != null ? eventReceiver : gameObject).SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>A tap toggles it; a checked radio button stays checked.</summary>
	void OnClick() { if (enabled && !(mChecked && radioButtonRoot != null)) isChecked = !mChecked; }
}

/// <summary>Shows target while the checkbox on its object is checked.</summary>
public class UICheckboxControlledObject : MonoBehaviour
{
	public GameObject target;

	void OnActivate(bool isActive) { if (target != null) target.SetActive(isActive); }
}

public class UIRoot : MonoBehaviour
{
	public static List<UIRoot> list = new List<UIRoot>();

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }
}

/// <summary>Texts by key from "key = value" lines of the TextAsset named as the current language.</summary>
public class Localization : MonoBehaviour
{
	static Localization mInstance;

	public static Localization instance
	{
		get
		{
			if (mInstance == null) mInstance = new GameObject("Localization").AddComponent<Localization>();
			return mInstance;
		}
	}

	public TextAsset[] languages;
	Dictionary<string, string> mTexts = new Dictionary<string, string>();
	string mLanguage;

	void Awake() { mInstance = this; }

	public string currentLanguage
	{
		get
		{
			if (mLanguage == null && languages != null && languages.Length > 0) currentLanguage = languages[0].name;
			return mLanguage;
		}
		set
		{
			if (languages == null) return;
			foreach (TextAsset asset in languages)
			{
				if (asset == null || asset.name != value) continue;
				mTexts.Clear();
				foreach (string line in asset.text.Split('\n'))
				{
					int eq = line.IndexOf('=');
					if (eq > 0 && !line.StartsWith("//")) mTexts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
				}
				mLanguage = value;
				foreach (UIRoot root in UIRoot.list.ToArray()) root.BroadcastMessage("OnLocalize", this, SendMessageOptions.DontRequireReceiver);
				return;
			}
		}
	}

	/// <summary>The text for key in the current language, or the key itself when there is none.</summary>
	public string Get(string key)
	{
		string text;
		return currentLanguage != null && key != null && mTexts.TryGetValue(key, out text) ? text : key;
	}
}

/// <summary>Puts the localized text of key on the label (or sprite name) of its object.</summary>
public class UILocalize : MonoBehaviour
{
	public string key;
	string mLanguage;

	void Start() { Localize(key); }
	void OnEnable() { if (mLanguage != null && mLanguage != Localization.instance.currentLanguage) Localize(key); }
	void OnLocalize(Localization loc) { Localize(key); }

	public void Localize(string key)
	{
		this.key = key;
		if (string.IsNullOrEmpty(key)) return;
		mLanguage = Localization.instance.currentLanguage;
		string text = Localization.instance.Get(key);
		UILabel label = GetComponent<UILabel>();
		UISprite sprite = GetComponent<UISprite>();
		if (label != null) label.text = text;
		else if (sprite != null) sprite.spriteName = text;
	}
}
