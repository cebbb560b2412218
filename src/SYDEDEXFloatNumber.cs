/*
 * ShowHurt moves this object onto the target, pulls it 10 units along local z, starts the label
 * animation and sets the number. Update destroys the whole object once that animation stops, so
 * ShowHurt must run before the first Update.
 */
using UnityEngine;

public class SYDEDEXFloatNumber : MonoBehaviour {

	public UILabel number;

	// Update is called once per frame
	void Update () {
		if(number == null)
		{
			return;
		}
		if(!number.animation.isPlaying)
		{
			Object.Destroy(this.gameObject);
		}
	}

	public void ShowHurt(Transform tf, int num)
	{
		transform.position = tf.position;
		transform.localPosition += new Vector3(0,0,-10);
		number.animation.Play ();
		number.text = num.ToString();
	}
}
