/*
 * Controls a list entry. Its local X stays fixed, a click springs the nearest parent
 * UIDraggablePanel to pos, and its targets are shown while a collider named pointer overlaps it. A
 * static list holds the targets shown last, so the next entry to show its targets first hides the
 * ones still on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// cat in world列表的选取对象的类
/// </summary>
public class SYDEDEXPointerItem : MonoBehaviour {
	/// <summary>
	/// The _s targets.
	/// </summary>
	private static List<GameObject> _sTargets;
	
	/// <summary>
	/// The targets.
	/// </summary>
	public GameObject[] targets;
	
	public Vector3 pos;
	
	private float linkPosX;
	// Use this for initialization
	void Start () {
		linkPosX = transform.localPosition.x;
	}
	
	// Update is called once per frame
	void Update () {
		// Puts back the X recorded in Start every frame, so the item moves only along Y and Z.
		transform.localPosition = new Vector3(linkPosX,transform.localPosition.y,transform.localPosition.z);
	}
	
	public void SelectThis(){
		Debug.Log("OnClick````");
		UIDraggablePanel panel = null;
		// Walks up the parents to the first UIDraggablePanel; if none is found, the click only
		// logs.
		for (Transform t = transform; panel == null && t != null; t = t.parent)
			panel = t.GetComponent<UIDraggablePanel>();
		if (panel != null) SpringPanel.Begin(panel.gameObject, pos, 13f);
	}
	
	void OnClick(){
		SelectThis();
	}
	
	private IEnumerator ShowTarget (bool isShow)
	{
		yield return new WaitForEndOfFrame ();
		if (isShow) {
			if (_sTargets == null) {
				_sTargets = new List<GameObject> ();
			}
			else {
				for (int i = 0; i < _sTargets.Count; ++i) {
					_sTargets[i].SetActive(false);
				}
			}
			_sTargets.Clear();
			_sTargets.AddRange(targets);
		}

		foreach (GameObject go in targets) {
			 go.SetActive(isShow);
		}
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.name == "pointer") {
			StartCoroutine (ShowTarget (true));
		}
	}
	
	void OnTriggerExit (Collider other)
	{
		if (other.name == "pointer") {
			StartCoroutine (ShowTarget (false));
		}
	}
	
	void OnTriggerStay (Collider other)
	{
	}
}
