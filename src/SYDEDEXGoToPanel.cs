using UnityEngine;

public class SYDEDEXGoToPanel : MonoBehaviour {

	public EPanel type;
	void OnClick () 
	{
		Debug.Log ("goto:"+type);
		// PT_OTHER_BACK returns to the previous panel and refreshes the top bar. Every other value
		// opens that panel.
		if (type == EPanel.PT_OTHER_BACK) 
		{						
			CUIPanel.backOldPanel();	
			CGameUI.instance.RefreshTop();	//---初始化---
		} 
		else 
		{
			CGameUI.instance.GoToPanel (type);
		}
		
	}
}
