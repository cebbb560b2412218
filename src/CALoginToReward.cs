/*
 * Fetches the login award list from the server, then logs this device in and grants the award node
 * that the reply names. RequestAwardList starts the chain, and RequestLogin is sent only after the
 * list has arrived, so awardList is filled before OnReceiveLogin indexes it.
 */
using UnityEngine;
using System.Collections.Generic;

public class CALoginToReward : MonoBehaviour {

	// 本次启动是否已向服务器登录
	public bool isLogin = false;

	public List<CANodeAward> awardList;


	/**
	 * 向服务器请求 登录 的奖励列表，收到后登录
	 **/
	public void RequestAwardList()
	{
		// Cleared first, so after a failed request awardList stays null rather than keeping the
		// previous list.
		awardList = null;
		Dictionary<string,string> param = new Dictionary<string, string> ();

		param.Add ("config_type" , "1" );

		CNetWorkWebservice.SendMsg ("AGetConfig" , param , OnReceiveAwardList , true );
	}


	void OnReceiveAwardList( string msg , string error)
	{
		if (string.IsNullOrEmpty (error)) {

			awardList = CActivityManage.CreateAwardNodeList(msg);

			RequestLogin ();

		} else {
			Debug.Log("OnReceiveAwardList:" + error );
		}
	}


	/**
	 * 本设备登录，服务器给出今天的奖励节点
	 **/
	void RequestLogin()
	{
		Dictionary<string,string> param = new Dictionary<string, string> ();

		param.Add ("phone_id" , CGameData.instance.userData.deviceID );

		CNetWorkWebservice.SendMsg ("ALogin" , param , OnReceiveLogin , true );
	}


	/**
	 * 返回 "节点索引|连续登录天数"，索引为 -1 表示今天已领取过
	 **/
	void OnReceiveLogin( string msg , string error )
	{
		if (string.IsNullOrEmpty (error)) {

			string [] items = msg.Split('|');

			if( items.Length == 2 )
			{
				// For example, "3|5" gives index 3, the fourth node. int.Parse throws on a
				// non-numeric first field.
				int index = int.Parse( items[0] );

				isLogin = true;

				if( index >= 0 )
				{
					CActivityManage.instance.Rewarded( awardList[ index ].awards.ToArray() , true );
				}
			}
		} else {
			Debug.Log("OnReceiveLogin:" + error );
		}
	}
}
