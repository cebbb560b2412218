/*
 * Measures the straight-line distance between two surface points picked with a mouse drag. Start
 * must run first to add the LineRenderer that Update moves. Pressing Fire1 fixes the start point
 * from a camera raycast, the end follows the cursor until release, and OnGUI shows the distance.
 */
using UnityEngine;

public class Measure : MonoBehaviour
{
	public Vector3 startPoint;
	public Vector3 endPoint;
	public float showDistance = 0;
	public bool isStart = false;
	public bool isOver = false;
	public bool isFollow = false;
	public LineRenderer mLine;
	public Material aMaterial;
	public float mx;
	public float my;

	public virtual void Start ()
	{
		mLine = (LineRenderer)gameObject.AddComponent (typeof(LineRenderer));
		mLine.SetWidth (1f, 1f);
		mLine.SetVertexCount (2);
		mLine.SetColors (Color.yellow, Color.yellow);
		mLine.material = aMaterial;
		mLine.material.color = new Color (0.0f, 1.0f, 0.0f, 0.25f);
		mLine.renderer.enabled = true;
	}

	public virtual void Update ()
	{
		if (Input.GetButtonDown ("Fire1")  ) {
			// A press clears the old measurement; if its ray misses, isStart keeps its previous
			// value.
			showDistance = 0;
			startPoint = Vector3.zero;
			endPoint = Vector3.zero;
			isFollow = true;
			Ray ray = camera.ScreenPointToRay (Input.mousePosition); 
			RaycastHit hit;
				
			if (Physics.Raycast (ray, out hit)) {
				startPoint = hit.point;
				print ("startPoint:" + hit.point);
				mLine.SetPosition (0, startPoint);
				isStart = true;
				isOver = false;
			} else {
				print (string.Empty);
			}
		}
		
		// This also runs on the press frame, so the end point tracks the cursor immediately.
		if (isStart && !isOver) {
				
			Ray ray = camera.ScreenPointToRay (Input.mousePosition); 
			RaycastHit hit;

			if (Physics.Raycast (ray, out hit)) { 
				endPoint = hit.point;
				print ("mPoint:" + hit.point);
				mLine.SetPosition (1, endPoint);
				showDistance = Vector3.Distance (endPoint, startPoint);

			} else {
				print (string.Empty);
			}		
		}
		
		if (Input.GetButtonUp ("Fire1")) {
			Ray ray = camera.ScreenPointToRay (Input.mousePosition); 
			RaycastHit hit;
			isFollow = false;
			// If the release ray misses, isStart stays set and the end point keeps following the
			// cursor.
			if (Physics.Raycast (ray, out hit)) {
				endPoint = hit.point;
				print ("endPoint:" + hit.point);
				isOver = true;
				isStart = false;
				showDistance = Vector3.Distance (endPoint, startPoint);
				mLine.SetPosition (1, endPoint);
				
			} else {
				print (string.Empty);
			}
		}
		
	}

	public virtual void OnGUI ()
	{	
		if (isFollow) {
			mx = (Input.mousePosition.x) + 5;
			// GUI y grows downward while mouse y grows upward: on a 600-pixel screen with mouse y
			// 100, my is 480.
			my = (Screen.height - Input.mousePosition.y) - 20;
		}
		GUI.Label (new Rect (mx, my, 100, 20), showDistance.ToString () + " M");
	}
}
