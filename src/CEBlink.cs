/*
 * Sets the _TintColor alpha of every child renderer to 0.5 times the tween factor, and puts alpha
 * back at 0.5 when disabled.
 */
using UnityEngine;

public class CEBlink:UITweener
{

	protected Renderer[] parts;

	// Use this for initialization
	void Start () {
		parts=GetComponentsInChildren<Renderer>();
		
	}
	protected  override void  OnUpdate(float factor, bool isFinished){
			
		foreach(Renderer r in parts)
			{
			if((r!=null)&&(r.material!=null))
				{
				r.material.SetColor("_TintColor",new Color(0.5f,0.5f,0.5f,0.5f*factor));
			}

			}
		
	}

	/// <summary>
	/// Restores the full tint so that a blink stopped mid-fade does not leave the renderers faded.
	/// </summary>
	void OnDisable()
	{
		foreach (Renderer r in parts)
		{
			if ((r != null) && (r.material != null))
			{
				r.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0.5f));
			}
		}
	}

}
