/*
 * Links the activity panels: it holds one component per activity, triggers their list requests,
 * and turns award records into changes on the saved user data. Rewarded picks a handler from the
 * award type divided by 100, builds colour-tagged text naming what was granted, can show that text
 * in a tooltip, and then saves the user. CreateAwardNodeList parses the '|', '*' and ','
 * configuration format that the sign-in and recharge panels pass their replies through.
 * RequestCDkey exchanges a code for awards that go through Rewarded.
 */
using UnityEngine;
using System.Collections.Generic;

public class CActivityManage : MonoBehaviour {

	public CALoginToReward logintOrReward;

	public CASignToRewared signToReward;

	public CAFlyToRewared flyToReward;

	public CATopUpToRewared topUpToRewared;
	
	public CALuckyDraw luckyDraw;

	public AudioClip awardsAudio;

	private static CActivityManage _instance;


	/// <summary>
	/// Awake registers a scene instance here. When none exists yet, a new empty GameObject named
	/// CActivityManage is created to carry one.
	/// </summary>
	public static CActivityManage instance{

		get{
			if( _instance == null )
			{
				GameObject obj = new GameObject();
				
				obj.name = "CActivityManage";
				
				_instance = obj.AddComponent<CActivityManage>();

			}

			return _instance;
		}
	}


	void Awake()
	{
		_instance = this;
	}


	void Start () {
	
	}



	public void Login()
	{

		logintOrReward.RequestAwardList ();
	}


	bool isBiaoji = false;
	// Update is called once per frame
	void Update () {
	}



	/**
	 * 打开活动面板
	 **/
	public void OpenActivityPanel()
	{
		// Until isLogin is true, opening the panel only requests the login award list and shows
		// nothing.
		if( logintOrReward.isLogin == false )
		{
			logintOrReward.RequestAwardList();
			return ;
		}


		signToReward.transform.parent.gameObject.SetActive( true );

		signToReward.RequestAwardList ();
		
		flyToReward.RequestAwardList ();
		
		topUpToRewared.RequestAwardList ();
		
		luckyDraw.RequestAwardList ();
		
		topUpToRewared.RequestGiftBagList ();
	}



	#region 跳跃时间对应领取月卡奖励

	/**
	 * 更新跳跃距离 , 这个可能会触发领取道具奖励
	 **/
	public void UpdateFlyDistance( int distance )
	{
		flyToReward.UpdateDistance (distance);
	}

	/** 
	 * 充值更新，  这个可能会触发领取道具奖励
	 **/
	public void UpdateTopUpValue( int value )
	{

		topUpToRewared.UpdateValue (value);
	}

	#endregion


	#region 获取奖励
	/**
	 * 获取奖励
	 **/
	public void Rewarded( CAAward[] awards , bool isTooltip = false)
	{
		// 奖励数据的显示
		string str = "[ff9f2c]获得奖励:[-][ffef70]\n";

		foreach( CAAward award in awards )
		{
			int type = award.type ;

			// The hundreds digit picks the category: 0xx points, 1xx consumables, 2xx buddies, 3xx
			// clothing and 4xx missiles. Other values grant nothing but are still listed. The
			// clothing and missile handlers return the resolved type, so the text names what was
			// actually given.
			switch(  award.type / 100 )
			{
			case 0: AwardPoint(award); break;
			case 1: AwardProp(award); break;
			case 2: AwardBuddies(award); break;
			case 3: type = AwardClothing(award); break;
			case 4: type = AwardMissiles(award); break;
			}


			str += CAConfig.GetPropNameByType( type )  + " x " + award.value + "\n";

		}

		str += "[-]";

		if( isTooltip  )
		{
			CGameUI.instance.pTooltip.ShowBox( str , null , new string[]{Localization.instance.Get("sure")} );
		}

		// The user is saved whether or not the tooltip is shown.
		CGameData.instance.SaveUser ();
	}

	/// <summary>
	/// Builds the same text as Rewarded but grants nothing. It names each award by its raw type, so
	/// a random clothing or missile award is not resolved to a specific piece.
	/// </summary>
	public static string GetAwardMsg( CAAward[] awards ) {

		string str = "[ff9f2c]获得奖励:[-][ffef70]\n";

		foreach( CAAward award in awards )
		{
			str += CAConfig.GetPropNameByType( award.type )  + " x " + award.value + "\n";

		}
		
		str += "[-]";

		return str;
	}
	#endregion



	#region 获取虚拟道具、物品的方法
	/**
	 * 获取 可消耗物品 奖励
	 **/
	void AwardProp( CAAward award )
	{
		 // The last two digits select the item: type 103 adds award.value to item 3.
		 CGameData.instance.userData.AddItemCount( award.type % 100 , award.value );
	}

	/**
	 * 获取 点数 奖励
	 **/
	void AwardPoint( CAAward award ){
		switch( award.type )
		{
		case (int)EAItemType.NONE: break;
		case (int)EAItemType.Gold: CGameData.instance.userData.coin_Gold += award.value; break;
		case (int)EAItemType.Diamond: CGameData.instance.userData.coin_Diamond += award.value;break;
		case (int)EAItemType.Fule: CGameData.instance.userData.fuel += award.value;break;
		case (int)EAItemType.LuckyDraw: CGameData.instance.userData.coin_LuckyDraw += award.value;break;
		}
	}

	/**
	 * 获取 小动物 
	 **/
	void AwardBuddies( CAAward award ){
		// The buddy index is the offset from EAItemType.BT_JULIA.
		CGameData.instance.UnLockBuddie( (EBuddiesType)( award.type - (int)EAItemType.BT_JULIA ) );
	}

	/**
	 * 获取 服装 奖励
	 **/
	int AwardClothing( CAAward award ){
	

		int type = award.type % 100;

		// Type 315 asks for a random piece, chosen from the first 15 clothing slots whose state is
		// below GS_UnEquit. If no slot qualifies, type stays 15.
		if( award.type == 315 )
		{
			List<int> types = new List<int>();

			for(int i=0; i < 15; i ++ )
			{
				if ( (int)CGameData.instance.userData.clothing[i] < (int)EGoodsState.GS_UnEquit )
				{
					types.Add(i);
				}
			}

			if( types.Count != 0 )
			{
				type = types[ Random.Range( 0 , types.Count )];
			}
		}


		// Only a piece below GS_UnEquit is raised to it, so a piece already owned keeps its state.
		// The return value is CT_Clothing plus the chosen index.
		if ( (int)CGameData.instance.userData.clothing[type] < (int)EGoodsState.GS_UnEquit ) 
		{
			CGameData.instance.userData.clothing[type] = EGoodsState.GS_UnEquit;
		}


		return (int)EAItemType.CT_Clothing + type;
	}
	
	/**
	 * 获取 导弹 奖励
	 **/
	int AwardMissiles( CAAward award ){
		

		
		int type = award.type % 100;

		// Type 415 uses the same random rule as clothing, applied to the first 15 missile slots.
		if( award.type == 415 )
		{
			List<int> types = new List<int>();

			for (int i = 0; i < 15; i++) {
				if ((int)CGameData.instance.userData.missiles [i] < (int)EGoodsState.GS_UnEquit) {
					types.Add(i);
				}
			}

			if (types.Count != 0) {
				type = types [Random.Range (0, types.Count)];
			}
		}
		

		if ( (int)CGameData.instance.userData.missiles[type] < (int)EGoodsState.GS_UnEquit ) 
		{
			CGameData.instance.userData.missiles[type] = EGoodsState.GS_UnEquit;
		}


		return (int)EAItemType.GT_Missiles + type;
	}
	#endregion


	#region 兑换码的请求与领取

	/**
	 * 请求兑换码
	 **/
	public void RequestCDkey( string cdk)
	{
		Dictionary<string,string> param = new Dictionary<string, string> ();
		
		param.Add ("phone_id" , CGameData.instance.userData.deviceID );

		param.Add ("cdkey" , cdk );
		
		CNetWorkWebservice.SendMsg ("ACheckActivecode" , param , CDkeyResult , false );
	}



	public void CDkeyResult( string msg , string error )
	{
		if (string.IsNullOrEmpty (error)) {

			// A reply containing '#' is treated as valid and split on ',' into award strings. An
			// error, or a reply without '#', shows the invalid-code box.
			if(  msg.IndexOf('#') != -1  )
			{
				List<CAAward> awards = new List<CAAward>();

				string [] items = msg.Split(',');

				for( int i = 0; i < items.Length; i ++ )
				{
					awards.Add( new CAAward( items[i] ) );
				}
				
				instance.Rewarded( awards.ToArray() , true );
			}
			else
			{
				CGameUI.instance.pTooltip.ShowBox ( "无效的激活码！请您确认后重新输入！（不区分大小写）！" , null , new string[]{ Localization.instance.Get("sure")} );
			}

		} else {
			CGameUI.instance.pTooltip.ShowBox ( "无效的激活码！请您确认后重新输入！（不区分大小写）！" , null , new string[]{ Localization.instance.Get("sure")} );
		}
	}



	#endregion

	/// <summary>
	/// Parses entries of the form "condition*award,award[*name]" separated by '|'. For example,
	/// "5*x,y|10*z*Gift" yields two nodes: condition 5 with awards built from x and y, and
	/// condition 10 with award z and nameMsg Gift. Null or empty input returns null, and a
	/// non-numeric condition throws from int.Parse.
	/// </summary>
	public static List<CANodeAward> CreateAwardNodeList(string msg)
	{
		

		if (!string.IsNullOrEmpty (msg)) {

			
			List<CANodeAward> awardList = new List<CANodeAward>();

			string [] items = msg.Split('|');
			
			for( int i = 0; i < items.Length; i ++ )
			{
				CANodeAward node = new CANodeAward();

				string [] nodeItems = items[i].Split('*');
				
				node.condition = int.Parse( nodeItems[0] );

				node.awards = new List<CAAward>();

				string [] awardItems = nodeItems[1].Split(',');
				
				for( int k = 0; k < awardItems.Length; k ++ )
				{
					node.awards.Add( new CAAward( awardItems[k] ) );
				}


				// 2.3.1 后所添加
				if( nodeItems.Length >= 3 )
				{

					// The name field is optional, so an entry without it leaves nameMsg unset.
					node.nameMsg = nodeItems[2];
				}

				awardList.Add ( node );
				
			
			}


			return awardList;
		}


		return null;
	}
}
