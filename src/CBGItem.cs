using UnityEngine;

public class CBGItem : MonoBehaviour {

	/// <summary>
	/// Width of the background piece in world units.
	/// </summary>
	public float itemWidth;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
