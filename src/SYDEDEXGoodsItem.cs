/*
 * A shop entry whose look follows a state that CGameUI reports: locked, not bought, owned but not
 * equipped, or equipped. Awake records the sprite for each goods type and snapshots the item
 * price. Start wires the buy and equip buttons to send messages back here. Update reapplies the
 * layout only when the state changes. Button presses are passed to CGameUI with this item.
 */
using UnityEngine;
using System.Collections.Generic;
public class SYDEDEXGoodsItem : MonoBehaviour {


	/// <summary>
	/// This map is static and shared by all items. The first item of each goods type to wake keeps
	/// its sprite name.
	/// </summary>
	public static Dictionary<EGoodsType, string> spriteNames = new Dictionary<EGoodsType, string>();

	public EGoodsType type;
	public GameObject buyBtn;
	public GameObject equitBtn;
	public SYDEDEXCoin price;
	public UILabel describeLabel;
	public UISprite itemSprite;



	public GameObject lockSprite;
	//购买后解锁显示的Sprite显示
	public string lockDescribe;
	
	public CDCoin unLockprice;

	public GameObject equipTag;

	EGoodsState _state;
	string _describe;
	
	CDCoin _priceNum;




	void Awake()
	{
		if (!spriteNames.ContainsKey (type) && itemSprite != null) 
		{
			spriteNames.Add(type, itemSprite.spriteName);
		}
		// The price is captured before any state change. The locked state overwrites the label
		// with unLockprice, and GS_NoBuy restores the real price from this copy.
		_priceNum = new CDCoin(price.coinType,price.price);

	}
	UIButtonMessage buyBtnMsg;
	UILabel buyBtnLabel;
	// Use this for initialization
	void Start () 
	{
		if(buyBtn != null)
		{
			// The buy button gets one UIButtonMessage. SetItemState later switches its function
			// between OnBuy and OnUnlock.
			buyBtnMsg = buyBtn.AddComponent<UIButtonMessage>();
			buyBtnMsg.target = this.gameObject;
			buyBtnMsg.functionName = "OnBuy";
			// Its text toggles between "unlock" and "buy".
			buyBtnLabel = buyBtn.GetComponentInChildren<UILabel>();
		}
		
		if(equitBtn !=null)
		{
			UIButtonMessage btnMsg = equitBtn.AddComponent<UIButtonMessage>();
			btnMsg.target =this.gameObject;
			btnMsg.functionName = "OnEquit";
		}
		// The first state is applied only after buyBtnMsg and buyBtnLabel exist, because
		// SetItemState writes to both.
		SetItemState(CGameUI.instance.GetState(type));
	}

	
	// Update is called once per frame
	void Update () 
	{
		EGoodsState newState = CGameUI.instance.GetState(type);
		if(_state != newState)
		{
			SetItemState(newState);
		}

	}

	Color CreateColor(int r, int g, int b ,int a)
	{
		return new Color(r/255.0f,g/255.0f,b/255.0f,a/255.0f);
	}
	void SetItemState(EGoodsState state)
	{

		switch(state)
		{
		case EGoodsState.GS_Lock:
			if(equipTag != null)
			{
				equipTag.SetActive(false);
			}
			lockSprite.SetActive(true);
			buyBtn.SetActive(true);
			equitBtn.SetActive(false);
			// In the locked state, the same buy button unlocks instead. Its label and price switch
			// to the unlock text and unLockprice.
			buyBtnMsg.functionName = "OnUnlock";
			buyBtnLabel.gameObject.GetComponent<UILocalize>().Localize("unlock");
			price.coinData = unLockprice;
			break;
		case EGoodsState.GS_NoBuy:
			if(equipTag != null)
			{
				equipTag.SetActive(false);
			}
			buyBtn.SetActive(true);
			price.coinData = _priceNum;
			if(IsNeedUnLock())
			{
				equitBtn.SetActive(false);
				lockSprite.SetActive(false);
				itemSprite.color = new Color(255,255,255,255);

			}
			if(equitBtn != null)
			{
				equitBtn.SetActive(false);
			}
			buyBtn.SetActive(true);
			buyBtnMsg.functionName = "OnBuy";
			buyBtnLabel.gameObject.GetComponent<UILocalize>().Localize("buy");

			break;
		case EGoodsState.GS_UnEquit:
			if(equipTag != null)
			{
				equipTag.SetActive(false);
			}
			// Both owned states hide the price widget.
			price.gameObject.SetActive(false);
			// 装备与非装备
			lockSprite.SetActive(false);
			itemSprite.color = new Color(255,255,255,255);
			// 按钮
			equitBtn.SetActive(true);
			buyBtn.SetActive(false);

			break;
		case EGoodsState.GS_Equit:
			if(equipTag != null)
			{
				equipTag.SetActive(true);
			}
			price.gameObject.SetActive(false);
			lockSprite.SetActive(false);
			itemSprite.color = new Color(255,255,255,255);
			// 按钮
			equitBtn.SetActive(false);
			buyBtn.SetActive(false);
			break;
		}
		
		
		// Storing the applied state lets Update skip unchanged frames.
		_state = state;
	}

	public bool IsNeedUnLock()
	{
		// Lockable goods are those declared before GT_OTHER_NOT_LOCK, so this depends on the
		// enum's order.
		return type < EGoodsType.GT_OTHER_NOT_LOCK;
	}
	
	void OnBuy () 
	{
		CGameUI.instance.OnBuyGoods(this);

	}
	
	private void OnEquit () 
	{
		CGameUI.instance.OnEquitGoods(this);
	}

	private void OnUnlock()
	{
		CGameUI.instance.OnUnLockGoods (this);
	}



}
