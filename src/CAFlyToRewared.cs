/*
 * Shows the fly-distance reward track. RequestAwardList fetches the award nodes (config_type 3),
 * then sends a zero distance through UpdateDistance only to learn the server's best distance. Each
 * distance reply updates _maxDistance, passes any newly reached awards to CActivityManage, and
 * redraws the items. Nothing is redrawn while awardList is null.
 */
using UnityEngine;
using System.Collections.Generic;

public class CAFlyToRewared : MonoBehaviour {

	// 飞行距离奖励
	public CARewardItem [] rewardItems;

	public string labelMsg = "飞行@米";

	public List<CANodeAward> awardList;

	// 服务器记录的最远飞行距离
	int _maxDistance = 0;


	/**
	 * 向服务器请求 飞行距离 的奖励列表
	 **/
	public void RequestAwardList()
	{
		// Cleared so that a distance reply arriving before the new list redraws nothing.
		awardList = null;
		Dictionary<string,string> param = new Dictionary<string, string> ();

		param.Add ("config_type" , "3" );

		CNetWorkWebservice.SendMsg ("AGetConfig" , param , OnReceiveAwardList , false );
	}


	void OnReceiveAwardList( string msg , string error)
	{
		if (string.IsNullOrEmpty (error)) {

			awardList = CActivityManage.CreateAwardNodeList (msg);

			// 取得最远距离以刷新界面
			UpdateDistance (0);

		} else {
			Debug.Log("OnReceiveAwardList:" + error );
		}
	}


	/**
	 * 上传一局的飞行距离，服务器发放新达到的奖励
	 **/
	public void UpdateDistance( int distance )
	{
		Dictionary<string,string> param = new Dictionary<string, string> ();

		param.Add ("phone_id" , CGameData.instance.userData.deviceID );

		param.Add ("distance" , distance.ToString () );

		CNetWorkWebservice.SendMsg ("AFlyDistance" , param , OnReceiveDistance , false );
	}


	/**
	 * 返回 "最远距离|新达到的奖励 type#value,..."
	 **/
	void OnReceiveDistance( string msg , string error )
	{
		if (string.IsNullOrEmpty (error)) {

			string [] items = msg.Split('|');

			// For example, "2000|1#1000,2#10" sets the best distance to 2000 and builds two
			// CAAward entries from the part after '|'.
			_maxDistance = int.Parse( items[0] );

			if( items.Length > 1 )
			{
				List<CAAward> awards = new List<CAAward>();

				foreach( string item in items[1].Split(',') )
				{
					awards.Add( new CAAward( item ) );
				}

				CActivityManage.instance.Rewarded( awards.ToArray() , true );
			}

			SetAwardItems ();

		} else {
			Debug.Log("OnReceiveDistance:" + error );
		}
	}


	// 将飞行奖励的状态刷新到界面上来
	void SetAwardItems()
	{
		if( awardList == null )
		{
			return;
		}

		// Nodes beyond the number of rewardItems are not shown.
		for( int i = 0; i < awardList.Count && i < rewardItems.Length; i ++ )
		{
			CANodeAward node = awardList[i];

			// -1 marks a node at or below the best distance, and 1 marks a node not yet reached.
			// Only a node's first award gives its icon, and '@' becomes the condition, for example
			// "飞行500米".
			rewardItems[i].SetState( node.condition <= _maxDistance ? -1 : 1 );

			rewardItems[i].SetItem( CAConfig.GetIconNameByType( node.awards[0].type ) , labelMsg.Replace("@" , node.condition.ToString () ) );
		}
	}
}
