/*
 * Shows one reward slot: the owning panel fills its icon and text with SetItem or SetLabel, picks
 * its look with SetState, and gets the slot's index back through onReceiveAward when
 * OnClickReceiveAward runs.
 */
using UnityEngine;

public class CARewardItem : MonoBehaviour {

	public GameObject [] haveToReceiveObjs; // 已领取状态

	public GameObject [] receiveObjs;       // 可领取状态

	public GameObject [] unReceiveObjs;     // 未领取状态

	public UISprite itemIcon;

	public UILabel itemNumber;

	public int index;

	public delegate void OnReceiveAward(int index);


	public OnReceiveAward onReceiveAward;


	
	// Use this for initialization
	void Start () {

	}
	


	public void SetLabel(string label)
	{
		if( itemNumber != null )
		{
			itemNumber.text = label;
		}
	}


	public void SetItem(string iconName , string label)
	{
		if( itemIcon != null )
		{
			itemIcon.spriteName = iconName;
			itemIcon.MakePixelPerfect();
		}
		if( itemNumber != null )
		{
			itemNumber.text = label;
		}
	}


	// 设置道具的状态
	public void SetState(int state)
	{
		// Values -1, 0 and 1 each show one array's objects and hide the other two; any other value
		// hides all three.
		foreach( GameObject obj in haveToReceiveObjs )
		{
			obj.SetActive (state == -1);
		}
		foreach( GameObject obj in receiveObjs )
		{
			obj.SetActive (state == 0);
		}
		foreach( GameObject obj in unReceiveObjs )
		{
			obj.SetActive (state == 1);
		}
	}



	void OnClickReceiveAward()
	{
		// With no delegate assigned, the click does nothing.
		if( onReceiveAward != null )
		{
			onReceiveAward( index );
		}
	}


	// Update is called once per frame
	void Update () {
	
	}
}
