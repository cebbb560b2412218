/*
 * Each frame, passes the user's rank level and current title data to SetTitle. SetTitle returns
 * early while the data equals the last data applied, so the widgets are rewritten only on a
 * change.
 */
using UnityEngine;

public class SYDEDEXPlayerTitle : MonoBehaviour {

	public UISprite titleIcon;
	public UILabel titleLv;
	public UILabel titleName;

	CTitleData _titlData;
	// Use this for initialization
	void Start () 
	{

	}

	public void SetTitle(int lv,CTitleData data)
	{
		if(data == _titlData)
		{
			return;
		}
		if(titleIcon != null)
		{
			titleIcon.spriteName = data.titleIcon;
		}

		titleName.GetComponent<UILocalize>().Localize (data.titleName);
		// The level is stored from 0 but shown from 1, so rankLv 0 displays "1".
		titleLv.text = (lv + 1)+ "";
		_titlData = data;
	}
	// Update is called once per frame
	void Update () 
	{
		// 根据当前称号 显示对应图标
		SetTitle(CGameData.instance.userData.rankLv,CGameData.instance.GetCurrentTitleData());

	}
}
