/*
 * A language button. Each frame, it shows the sprite whose index matches the current language's
 * position in Localization.instance.languages. A click moves to the next language in that list and
 * wraps to the first after the last.
 */
using UnityEngine;

public class SYDEDEXLanaguage : MonoBehaviour {
	
	
	public UISprite sprite;
	public string[] languageSpriteName;//顺序要与Locallization.instance.lanuage的顺序相同
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		for (int i = 0; i < Localization.instance.languages.Length; i++)
		{
			if (Localization.instance.currentLanguage == Localization.instance.languages[i].name)
			{
				// If the current language matches no entry, the sprite is left unchanged.
				sprite.spriteName = languageSpriteName[i];
			}
		}
	}

	void  Chanagelanguage()
	{
		for (int i = 0; i<Localization.instance.languages.Length; i++)
		{
			if (Localization.instance.currentLanguage == Localization.instance.languages[i].name)
			{
				int j = i+1;
					
				// With three languages and the current one at index 2, j becomes 0.
				if (j >= Localization.instance.languages.Length)
				{
					j = 0;
				}
				
				Localization.instance.currentLanguage = Localization.instance.languages[j].name;
				
				// Stopping here keeps the newly set language from matching again later in the loop
				// and being advanced a second time.
				break;
			}
			
		}
	}
	void OnClick()
	{
		Chanagelanguage();
	}
}
