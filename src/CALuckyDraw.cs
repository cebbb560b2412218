/*
 * Requests the lucky-draw prize list (config type 4) from the server. When it arrives, each node's
 * first award is shown as an icon and "name x value" text on the matching rewardItems slot.
 */
using UnityEngine;
using System.Collections.Generic;

public class CALuckyDraw : MonoBehaviour {

	// 抽奖的奖品
	public CARewardItem [] rewardItems;

	public List<CANodeAward> awardList;


	/**
	 * 向服务器请求 抽奖 的奖品列表
	 **/
	public void RequestAwardList()
	{
		awardList = null;
		Dictionary<string,string> param = new Dictionary<string, string> ();

		param.Add ("config_type" , "4" );

		CNetWorkWebservice.SendMsg ("AGetConfig" , param , OnReceiveAwardList , false );
	}


	void OnReceiveAwardList( string msg , string error)
	{
		if (string.IsNullOrEmpty (error)) {

			awardList = CActivityManage.CreateAwardNodeList (msg);

			// Stops at the shorter of the two, so extra nodes or extra slots are left untouched.
			for( int i = 0; i < awardList.Count && i < rewardItems.Length; i ++ )
			{
				CAAward award = awardList[i].awards[0];

				rewardItems[i].SetItem( CAConfig.GetIconNameByType( award.type ) , CAConfig.GetPropNameByType( award.type ) + " x " + award.value );
			}

		} else {
			Debug.Log("OnReceiveAwardList:" + error );
		}
	}
}
