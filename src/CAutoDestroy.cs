using UnityEngine;

public class CAutoDestroy : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Destroys the object once its animation has stopped; it needs an animation component.
		if (!animation.isPlaying) {
				Destroy(this.gameObject);
				}
				
	}
}
