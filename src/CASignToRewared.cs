/*
 * Builds a monthly sign-in calendar and a row of cumulative-day rewards from two server replies:
 * the sign states requested in Start, and the award list requested from outside through
 * RequestAwardList. Each reply callback stores its data and calls RefreshDayList only when the
 * other has already arrived, so the replies may come in either order. RequestSign posts today's
 * sign-in, and its reply grants awards, marks today as signed and redraws. Update shows the
 * sign-in button only while todayIsSign is false.
 */
using UnityEngine;
using System.Collections.Generic;

public class CASignToRewared : MonoBehaviour {

	//标记物
	public GameObject dayMark;

	//签到的按钮
	public GameObject qiandaoBtn;

	// 没月累计签到 的天数
	public int totalDayNumber = 0;

	// 签到的天数的描述
	public UILabel dayNumbLabel;

	// 签到所获得的奖励
	public CARewardItem [] rewardItems;

	/// <summary>
	/// The @ is replaced by each reward's day condition, so a condition of 7 gives "签到7天".
	/// </summary>
	public string labelMsg = "签到@天";

	// 每月的签到 列表
	List<GameObject> dayList;

	// 0 标记为未签到，1 标记为已签到
	public int [] signs;

	public List<CANodeAward> awardList;

	// 今天是否已签到
	public bool todayIsSign = true;



	// Use this for initialization
	void Start () {
	
		RequestSignsState ();
	}



	/**
	 * 发送请求，请求本月已签到的天数列表
	 **/
	public void RequestSignsState()
	{
		// Clearing signs stops OnReceiveAwardList from redrawing with old states before this reply
		// arrives.
		signs = null;

		Dictionary<string,string> param = new Dictionary<string, string> ();

		param.Add ("phone_id" , CGameData.instance.userData.deviceID );

		CNetWorkWebservice.SendMsg ("ASignStatus" , param , OnReceiveSignsState , true );

	}

	/**
	 * 当收到已签到列表返回时，客户端进行列表的构建和刷新
	 **/
	void OnReceiveSignsState( string msg , string error )
	{
		if (string.IsNullOrEmpty (error)) {
				
			string [] items = msg.Split('|');

			// Replies with 25 or fewer fields are ignored. The first field is the month's total
			// and the rest shift down one slot, so "3|1|0|…" gives totalDayNumber 3, signs[0] = 1
			// and signs[1] = 0.
			if( items.Length > 25 )
			{
				totalDayNumber = int.Parse( items[0] );
				signs = new int[items.Length];
				for( int i= 1; i < items.Length ; i ++ )
				{ 
					signs[i-1] = int.Parse( items[i] );
				}
				
				// 奖励列表已到时刷新，否则等奖励列表返回后刷新
				if( awardList != null )
				{
					RefreshDayList();
				}
			}
			
		} else {
			
		}
	}



	/**
	 * 向服务器请求 签到 的奖励列表
	 **/
	public void RequestAwardList()
	{
		// Nulling the list makes OnReceiveSignsState wait for this reply before redrawing.
		awardList = null;
		Dictionary<string,string> param = new Dictionary<string, string> ();
		
		param.Add ("config_type" , "2" );
		
		CNetWorkWebservice.SendMsg ("AGetConfig" , param , OnReceiveAwardList , true );
	}


	void OnReceiveAwardList( string msg , string error)
	{
		if (string.IsNullOrEmpty (error)) {
			
			 awardList = CActivityManage.CreateAwardNodeList(msg);

			// 签到状态已到时刷新
			if( signs != null )
			{
				RefreshDayList();
			}
			
		} else {
			Debug.Log("OnReceiveAwardList:" + error );
		}
	}



	void OnEnable () {
	
	}








	/**
	 * 刷新天列表
	 **/
	void RefreshDayList()
	{
		// 重置签到状态
		todayIsSign = true;

		// 今天的日期
		int day = System.DateTime.Now.Day;

		if( dayList == null )
		{
			dayList = new List<GameObject>();

			// The template marker itself serves as day 1. Later days are clones under the same
			// parent, and later refreshes reuse them.
			dayMark.SetActive(true);

			dayList.Add (dayMark );
		}

		// 获取本月的天数
		int daysOfThisMonth = System.DateTime.DaysInMonth (System.DateTime.Now.Year, System.DateTime.Now.Month);

		for( int i=0;i < daysOfThisMonth; i ++ )
		{
			// 12 表示每行显示的数量
			// 90 是标记物间的水平距离
			// 70 是标记物垂直间的距离

			if( i >= dayList.Count )
			{
				// 实例化新的标记物
				GameObject mark = NGUITools.AddChild( dayMark.transform.parent.gameObject , dayMark);

				// 把标记添加到列表中
				dayList.Add( mark );
			}

			// Signed days keep 1, which also shows the child sprite named "mark". Unsigned days
			// after today keep 0.
			int state = signs[i];

			// 检查是否存在未签到，今天及之前未签到的天数都标记为 -1
			if( state == 0 )
			{
				if( ( i + 1  ) < day )
				{
					state = -1;
				}
				else if( ( i + 1 ) == day )
				{
					state = -1;
					// 将今日标记为未签到状态
					todayIsSign = false;
				}
			}


			// 设置标记物的位置
			dayList[i].transform.localPosition = new Vector3( (i % 12) * 90 , - (i / 12) * 70 , 0);

			// 设置标记物的外观
			SetDayMarkState( dayList[i] , i + 1 , state );

		}

		// 设置签到物品奖励
		for( int i = 0; i < rewardItems.Length; i ++ )
		{
			// Reward slots read award entries from index 2 on, the same range OnReceiveSign
			// searches, so awardList needs at least rewardItems.Length + 2 entries.
			CANodeAward node = awardList[ i+2 ];

			int state = -1;

			// A condition equal to the total gets 0 only while today is unsigned. A higher
			// condition gets 1, and anything else gets -1. Example: with a total of 5 and today
			// unsigned, conditions 5 and 10 give 0 and 1.
			if( node.condition == totalDayNumber && todayIsSign == false )
			{
				state = 0;
			}
			else if( node.condition > totalDayNumber )
			{
				state = 1;
			}

			// 设置状态
			rewardItems[i].SetState( state );

			// 设置所显示的标签
			rewardItems [i].SetItem( CAConfig.GetIconNameByType( node.awards[0].type ) , labelMsg.Replace ("@" , node.condition.ToString ()));
		}


		// 设置天数的统计标签
		dayNumbLabel.text = "您一共累计签到了" + totalDayNumber + "次";
	}



	/**
	 * 设置每一个 标记物的显示外观，包括日期和状态图片
	 **/
	void SetDayMarkState( GameObject mark , int day  , int state )
	{
		// Inactive children are included so that a hidden "mark" sprite can be found and shown
		// again.
		UISprite [] allSprites = mark.GetComponentsInChildren<UISprite> (true);

		foreach( UISprite s in allSprites )
		{
			if( s.name == "mark" )
			{
				s.gameObject.SetActive( state == 1 );
			}
			if( s.name == "bg" )
			{
				switch( state )
				{
					case -1: s.spriteName = "events/day2"; break;
					case 0: s.spriteName = "events/day3"; break;
					case 1: s.spriteName = "events/day1"; break;
				}
			}
		}


		UILabel [] allLabels = mark.GetComponentsInChildren<UILabel> (true);

		if( allLabels.Length > 0 )
		{
			// The first label found in hierarchy order shows the day number.
			allLabels[0].text = day.ToString();
		}
	}


	/**
	 * 发送签到时需要的信息
	 **/
	public void RequestSign()
	{
		Dictionary<string,string> param = new Dictionary<string, string> ();
		
		param.Add ("phone_id" , CGameData.instance.userData.deviceID );
		
		CNetWorkWebservice.SendMsg ("ASign" , param , OnReceiveSign , true );
	}



	/**
	 * 当收到签到的结果处理，并且处理界面
	 **/
	void OnReceiveSign( string msg , string error )
	{
		if (string.IsNullOrEmpty (error)) {
			string [] items = msg.Split('|');

			List<CAAward> awards = new List<CAAward>();

			Debug.Log( items.Length + "奖励" + msg);
			
			// Only a two-field reply is handled: the first field is the award list index of
			// today's reward and the second is the new cumulative total.
			if( items.Length == 2 )
			{
				
				int jdIndex = int.Parse( items[0] );
				Debug.Log("jiou" + jdIndex);
				Debug.Log("jiedian" + items[1]);

				// 获取获得每日签到 的奖励
				awards.AddRange( awardList[ jdIndex ].awards );
				
				// 获取所有的天数
				int newTotalDay = int.Parse( items[1] );
				
				// 获得累计签到 天数 所获得的奖励 ， 存储所有可能满足条件的数据
				for( int i = 2 ; i < awardList.Count ; i ++ )
				{
					if( newTotalDay == awardList[ i ].condition )
					{
						awards.AddRange( awardList[ i ].awards );
						break;
					}
				}
				
				// 修改今日的签到 状态
				signs[ System.DateTime.Now.Day - 1 ] = 1; 
				
				// 修改总签到 天数
				totalDayNumber = newTotalDay;
				
				// 刷新日历的状态
				RefreshDayList();
				
				// 获得奖励
				CActivityManage.instance.Rewarded( awards.ToArray() , true );
			}

		}
	}

	void Update()
	{
		qiandaoBtn.gameObject.SetActive( !todayIsSign );
	}
}
