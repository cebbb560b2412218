/*
 * Shows a join piece at a given x offset and hides it once its local x drops below minus the
 * layerWidth captured at show time; before any ShowJoin call that threshold is 0.
 */
using UnityEngine;

public class CBGJoinLayer : MonoBehaviour {

	public CBGItem left;
	public CBGItem center;
	public CBGItem right;
	public float layerWidth;
	private float _width =0;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (transform.localPosition.x < -_width) {
			gameObject.SetActive(false);
		}
	
	}

	public void ShowJoin(float width)
	{
		gameObject.SetActive (true);
		transform.localPosition=new Vector3(width,0,transform.localPosition.z);
		_width=layerWidth;
			
	}
}
