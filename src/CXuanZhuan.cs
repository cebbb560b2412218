/*
 * Each frame, draws a debug circle of radius space around the object in the XY plane, using one
 * point every lenght degrees.
 */
using UnityEngine;

public class CXuanZhuan : MonoBehaviour {

	public GameObject gameObjectTmp;
	private float oldx;
	private float oldy;
	public float space = 1;
	public int lenght = 20;
	// Use this for initialization
	void Start () {
		oldx = 0;
		oldy = 0;
	}
	
	// Update is called once per frame
	void Update () {
		for (int i = 0; i < 360; i += lenght) {
			float x = Mathf.Sin(Mathf.Deg2Rad * i) * space;
			float y = Mathf.Cos(Mathf.Deg2Rad * i) * space;
			// oldx and oldy carry the last point into the next frame, so the first line starts
			// from the center and later frames close the circle.
			Debug.DrawLine(new Vector3(oldx + transform.position.x,oldy + transform.position.y,0),new Vector3(x + transform.position.x,y + transform.position.y,0));
			oldy = y;
			oldx = x;
		}
	}
}
