using UnityEngine;

public class MOVEFOWARE : MonoBehaviour {

	public Vector3 velocity;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// velocity is in units per second along local axes; scaling by deltaTime keeps the speed
		// independent of frame rate.
		transform.Translate (velocity * Time.deltaTime);
	}
}
