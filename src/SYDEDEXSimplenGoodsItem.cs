using UnityEngine;

/// <summary>
/// An empty component with no behaviour.
/// </summary>
public class SYDEDEXSimplenGoodsItem : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
