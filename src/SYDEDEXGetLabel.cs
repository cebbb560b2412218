using UnityEngine;

/// <summary>
/// Every frame, copies a data string selected by labelType into a label.
/// </summary>
public class SYDEDEXGetLabel : MonoBehaviour {

	public ELabelType labelType;
	public UILabel label;
	// Use this for initialization
	void Start () {
		// Falls back to a UILabel on the same object when none is assigned.
		if(label == null)
		{
			label = GetComponent<UILabel>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		label.text = CGameUI.instance.GetDataLabel (labelType);
	}
}
