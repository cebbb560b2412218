/*
 * Talks to the ranking server: it fetches the network config at start when the game is online,
 * uploads each run's score and asks for ranking rows. A counter of unfinished uploads is shared
 * with the ranking requests, which wait in a coroutine until it reaches zero. A ranking request is
 * therefore sent only after every pending upload has answered. Replies arrive through
 * CNetWorkWebservice.SendMsgJ callbacks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/**
 * 排行榜服务器：上传成绩、请求排名，并取得网络配置 (netWorkConfig)
 **/
public class CNetWorkManage : MonoBehaviour {

	public static CNetWorkManage instance;

	public delegate void OnRanking( CDPlayerInfo[] infos , int ranking );

	// 正在上传的成绩数，请求排名要等上传完成
	int _uploading = 0;

	void Awake()
	{
		instance = this;
	}

	void Start () {

		if( CGameData.instance.isNetWork )
		{
			RequestConfig();
		}
	}

	/**
	 * 请求网络配置，其中 "activty" 为活动页面的名称
	 **/
	void RequestConfig()
	{
		Dictionary<string,string> param = new Dictionary<string, string> ();

		param.Add ("phone_id" , CGameData.instance.userData.deviceID );

		CNetWorkWebservice.SendMsgJ ("GetConfig" , param , OnReceiveConfig );
	}

	void OnReceiveConfig( JsonData jsonData , string error )
	{
		if (string.IsNullOrEmpty (error)) {
			// Only the first element of the reply is kept as the config.
			CGameData.instance.netWorkConfig = jsonData[0];
		} else {
			Debug.Log("OnReceiveConfig:" + error );
		}
	}

	/**
	 * 请求本玩家的排名，infos[0] 为本玩家
	 **/
	public void RequestRanking( OnRanking callback )
	{
		// start -1 with count 1 asks for this player's own row.
		RequestRanking( callback , -1 , 1 );
	}

	/**
	 * 请求从第 start 名起的 count 名；start 为 -1 时为本玩家前后的 count 名
	 **/
	public void RequestRanking( OnRanking callback , int start , int count )
	{
		StartCoroutine( RequestRankingAsync( callback , start , count ) );
	}

	IEnumerator RequestRankingAsync( OnRanking callback , int start , int count )
	{
		// Checked once per frame until every upload's callback has run.
		while( _uploading > 0 )
		{
			yield return null;
		}

		Dictionary<string,string> param = new Dictionary<string, string> ();

		param.Add ("phone_id" , CGameData.instance.userData.deviceID );
		param.Add ("start" , start.ToString () );
		param.Add ("count" , count.ToString () );

		CNetWorkWebservice.SendMsgJ ("GetRanking" , param , delegate( JsonData jsonData , string error ) {

			List<CDPlayerInfo> infos = new List<CDPlayerInfo>();
			int ranking = 0;

			if( string.IsNullOrEmpty( error ) )
			{
				JsonData data = jsonData[0];

				ranking = (int)data["ranking"];

				for( int i = 0; i < data["infos"].Count; i ++ )
				{
					infos.Add( new CDPlayerInfo( (string)data["infos"][i] ) );
				}
			}

			// Runs on error too, with an empty array and ranking 0.
			callback( infos.ToArray() , ranking );
		});
	}

	/**
	 * 上传一局的成绩
	 **/
	public void UploadScore( int score , int distance )
	{
		CUserData user = CGameData.instance.userData;

		Dictionary<string,string> param = new Dictionary<string, string> ();

		param.Add ("phone_id" , user.deviceID );
		param.Add ("name" , user.nickname );
		param.Add ("lv" , user.rankLv.ToString () );
		param.Add ("score" , score.ToString () );
		param.Add ("distance" , distance.ToString () );
		param.Add ("clothing" , user.GetIndexForClothing ().ToString () );
		param.Add ("missiles" , user.GetIndexForMissiles ().ToString () );
		param.Add ("fire_circle" , user.GetProfile ((int)EProfile.PF_SIG_FireCircle).ToString () );

		_uploading ++;

		CNetWorkWebservice.SendMsgJ ("UploadScore" , param , delegate( JsonData jsonData , string error ) {
			// Decremented whether the upload succeeded or failed, so waiting ranking requests go
			// on either way.
			_uploading --;
		});
	}
}
