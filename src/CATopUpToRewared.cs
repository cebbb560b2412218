/*
 * Shows recharge milestones and buyable gift bags. Start sends a zero recharge through
 * UpdateValue, and the reply carries the running total followed by one claim flag per milestone.
 * disposeState turns those flags into display states, but keeps the message in _stateMsg until the
 * milestone list from RequestAwardList has arrived. Clicking a milestone calls ReceiveAward, whose
 * reply grants that milestone and refreshes the flags. A gift bag is bought through CPay; on
 * success the bag is marked bought, its awards are granted and its price is posted as a new
 * recharge.
 */
using UnityEngine;
using System.Collections.Generic;

public class CATopUpToRewared : MonoBehaviour {



	// 充值奖励
	public CARewardItem [] rewardItems;


	// 充值所给的礼品
	public CARewardItem [] giftBagItems;

	
	public string labelMsg = "充值@元";


	public List<CANodeAward> giftBagList;

	public List<CANodeAward> awardList;

	[SerializeField]
	private int _totalValue;


	/// <summary>
	/// Holds one entry per milestone, in the -1/0/1 form that CARewardItem.SetState expects. It
	/// stays null until disposeState runs.
	/// </summary>
	int [] _receiveStates = null;

	// 最近一次收到的领取状态
	string _stateMsg = null;

	// Use this for initialization
	void Start () {

		UpdateValue (0);

		for( int i = 0; i < giftBagItems.Length; i++ )
		{
			giftBagItems[i].onReceiveAward = BuyGiftBagByIndex;
		}

	}



		



	// Update is called once per frame
	void Update () {
	
	}

	// 将充值奖励的状态刷新到界面上来
	void SetAwardItems()
	{
		for( int i = 0; i < awardList.Count; i ++ )
		{
			CANodeAward node = awardList[i];

			// 设置状态
			rewardItems[i].SetState( _receiveStates[i] );

			// Storing the index lets a click on slot i call ReceiveAward(i). rewardItems needs at
			// least as many slots as awardList has entries.
			rewardItems[i].index = i;

			rewardItems[i].onReceiveAward = ReceiveAward;

			rewardItems[i].SetLabel( labelMsg.Replace("@" , node.condition.ToString () ) );

		}
	}


	void SetGiftBagList()
	{
		for( int i =0 ; i < giftBagList.Count; i ++ )
		{
			CANodeAward node  = giftBagList[i];

			giftBagItems[i].onReceiveAward = BuyGiftBagByIndex;

			giftBagItems[i].SetLabel(node.nameMsg);
		}
	}



	/**
	 * 购买礼包
	 **/
	public void BuyGiftBagByIndex( int index )
	{

		// Gift bag i maps to pay type 13 + i, and TopUpSucceed subtracts 13 to get i back. For
		// example, index 2 is paid as type 15 and comes back as 2.
		int start = 13;

		// 不能重复购买
		if( CGameData.instance.userData.giftBagCount[ index ] > 0 )
		{
			CGameUI.instance.pTooltip.ShowBox( "该礼包已经购买过了！避免重复购买，请购买选择其他礼包!" , null , new string[]{ Localization.instance.Get("sure")} );
			return ;
		}

		// 购买礼包需要执行 购买指令

		CPay.Instance.Pay( (EPayType)( start + index  ) , TopUpSucceed );
		Debug.Log (start + "fff" + (EPayType)(start + index ));
	}


	/**
	 * 充值成功回调
	 **/
	void TopUpSucceed( bool isOK , EPayType type , string mark )
	{
		if (isOK) {

			// This undoes the 13 + index mapping. After the bag is marked bought and its awards
			// are granted, the item's price is posted as recharge, which moves the milestone total
			// forward.
			int index = (int)type - 13;

			// 设置礼包已经被购买
			 CGameData.instance.userData.giftBagCount[index] ++;

			Debug.Log (index + "|" + type);
		
			// 给玩家发放礼品
			CActivityManage.instance.Rewarded (giftBagList [index].awards.ToArray (), true);

			// 刷新充值数值
			UpdateValue (CPay.Instance.itemInfos [type].price);
		}
	}



	#region 从网络请求道具信息以及领取奖励


	/**
	 * 请求礼包列表
	 **/
	public void RequestGiftBagList()
	{
		giftBagList = null;
		
		Dictionary<string,string> param = new Dictionary<string, string> ();
		
		param.Add ("config_type" , "7" );		
		
		CNetWorkWebservice.SendMsg ("AGetConfig" , param , OnReceiveGiftBagList , false );
	}
	
	
	void OnReceiveGiftBagList( string msg , string error)
	{
		if (string.IsNullOrEmpty (error)) {

			Debug.Log ("sssss:" + msg);
			giftBagList = CActivityManage.CreateAwardNodeList (msg);

			// Each slot is labelled with the node's optional name field, so giftBagItems needs a
			// slot for every entry.
			SetGiftBagList ();
		} else {
			Debug.Log("OnReceiveAwardList:" + error );
		}
	}






	/**
	 * 向服务器请求 充值奖励 的奖励列表
	 **/
	public void RequestAwardList()
	{

		awardList = null;
		Dictionary<string,string> param = new Dictionary<string, string> ();
		
		param.Add ("config_type" , "5" );		
		
		CNetWorkWebservice.SendMsg ("AGetConfig" , param , OnReceiveAwardList , false );
	}

	
	void OnReceiveAwardList( string msg , string error)
	{
		if (string.IsNullOrEmpty (error)) {
			awardList = CActivityManage.CreateAwardNodeList (msg);

			// 领取状态先到时，现在处理
			if( _stateMsg != null )
			{
				disposeState( _stateMsg );
			}
		} else {
			Debug.Log("OnReceiveAwardList:" + error );
		}
	}




	/**
	 * 更新充值数值 , 
	 **/
	public void UpdateValue(int value)
	{
		Dictionary<string,string> param = new Dictionary<string, string> ();
		
		param.Add ("phone_id" , CGameData.instance.userData.deviceID );

		// Start sends 0 here so that OnReceiveState gets the current total and claim flags.
		param.Add ("recharge" , value.ToString () );
		
		CNetWorkWebservice.SendMsg ("ARecharge" , param , OnReceiveState , false );
	}


	/// <summary>
	/// Sets the total that disposeState compares with each condition. OnReceiveState sets it before
	/// passing the flags on.
	/// </summary>
	void UpdateVale( int value )
	{
		_totalValue = value;
	}


	/**
	 * 处理奖励的领取状态
	 **/
	void disposeState( string msg )
	{
		Debug.Log ("disposeState:" + msg);

		// 奖励列表未到时先保存，收到列表后再处理
		_stateMsg = msg;
		// Saving msg before the null check lets OnReceiveAwardList run this again once the list
		// arrives.
		if( awardList == null )
		{
			return;
		}

		string[] items = msg.Split ('|');
		
		_receiveStates = new int [ items.Length ];
		
		// A flag of "0" with a total of 50 gives 0 against condition 30 and 1 against condition
		// 100; any other flag gives -1. awardList must have at least as many entries as there are
		// flags.
		for (int i = 0; i < _receiveStates.Length; i++) {
			
			// 表示还没有领取
			if (items [i] == "0") {
				
				// 满足领取条件
				if (_totalValue >= awardList [i].condition) {
					_receiveStates [i] = 0;
				} 
				// 不满足领取条件
				else {
					_receiveStates [i] = 1;
				}
			} else {

				// 已领取
				_receiveStates [i] = -1;
			}
		}

		// 设置界面
		SetAwardItems ();
	}


	
	void OnReceiveState( string msg , string error)
	{
		if (string.IsNullOrEmpty (error)) {

			Debug.Log ("OnReceiveAwardList:" + msg );

			// For example, "50|1|0" sets the total to 50 and passes "1|0" to disposeState.
			string[] items = msg.Split('|');

			// 第一项表示当前充值的总额度
			UpdateVale ( int.Parse( items[0] ) );

			// 因为第一项已经不另外处理，所以把 第一个索引 和 '|'去除
			disposeState( msg.Substring( msg.IndexOf('|') + 1 ) );
		} else {
			Debug.Log("OnReceiveAwardList:" + error );
		}
	}



	/**
	 * 请求领取该项奖励 index:为项的索引
	 **/
	public void ReceiveAward( int index )
	{
		Dictionary<string,string> param = new Dictionary<string, string> ();
		
		param.Add ("phone_id" , CGameData.instance.userData.deviceID );

		param.Add ("index" , index.ToString () );
		
		CNetWorkWebservice.SendMsg ("ARechargeReward" , param , OnReceiveAward , true );
	}


	void OnReceiveAward( string msg , string error )
	{
		if (string.IsNullOrEmpty (error)) {
			
			string[] items = msg.Split('|');
			
			// A reply without '|' is ignored. The first field is the index of the claimed
			// milestone, and the flags after it are processed before its awards are granted.
			if( items.Length > 1 )
			{

				disposeState( msg.Substring( msg.IndexOf('|') + 1 ) );
				// 发放对应的奖品
				CActivityManage.instance.Rewarded( awardList[int.Parse( items[0] )].awards.ToArray() , true );
			}
			else
			{
			}
		} else {
			Debug.Log("OnReceiveAwardList:" + error );
		}
	}

	#endregion

}
