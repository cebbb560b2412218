/*
 * Plays the button animation only when its tag differs from the gunpowder info's current tag.
 */
using UnityEngine;

public class SYDEDEXTopButtonPlayAnimation : UIButtonPlayAnimation
{
	public CITGunpowderInfo.ETopTag topTag;

	public override void Play(bool forward)
	{
		if (this.topTag != CITGunpowderInfo.instance.currentTag)
		{
			base.Play(forward);
		}
	}
}
