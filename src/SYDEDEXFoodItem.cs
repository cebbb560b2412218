/*
 * A food entry in the pet shop. Start maps its goods type to a food item type, and Update keeps
 * the owned count on its label. Pressing spawns a draggable copy of the item sprite. Releasing it
 * casts a ray and feeds any pet page that was hit, while a click feeds the current page. If
 * CGameData.Feed returns 0, the pet and page are kept and a buy prompt opens. Its callback pays,
 * feeds again and plays the effect.
 */
using UnityEngine;

public class SYDEDEXFoodItem : SYDEDEXGoodsItem 
{
	public UILabel numberLabel;
	EItemType _itemType;
	void Start () 
	{
		// _itemType is only set here. The count label and every feed use it.
		_itemType = CGameData.GetFoodTypeWishGoods (type);
	}

	protected void UpdateItem()
	{
		if(price != null)
		{
			// 购买按钮
		}
		if(numberLabel != null)
		{
			// 道具数量
			numberLabel.text = CGameData.instance.userData.GetItemCount ((int)_itemType).ToString ();
		}
	}



	GameObject dragIcon;
	Vector3 mLastPos;
	// push Watermelon to eat
	void OnDrag (Vector2 delta)
	{  
		if(dragIcon != null)
		{
			Transform trans = dragIcon.transform;
			// In NGUI, BasedOnDelta means a release after a long drag is not reported as a click.
			// This keeps OnClick from feeding a second time.
			UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;
			
			Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);
			
			// The ray origin is the touch point in world space. The icon moves by the change since
			// the previous drag event, which starts from the press point.
			Vector3 currentPos = ray.GetPoint(0f);
			Vector3 offset = currentPos - mLastPos;
			mLastPos = currentPos;
			
			if (offset.x != 0f || offset.y != 0f)
			{
				offset = trans.InverseTransformDirection(offset);
				offset.Scale(Vector3.one);
				offset = trans.TransformDirection(offset);
			}
			trans.position += offset;
			// Resetting local z keeps the dragged copy on its parent's plane.
			trans.localPosition = new Vector3(trans.localPosition.x,trans.localPosition.y,0 );
		}
	}

	void OnPress (bool isPress)
	{
		Debug.Log (isPress);
		if (isPress) 
		{
			mLastPos = UICamera.lastHit.point;
			dragIcon = NGUITools.AddChild(this.gameObject,itemSprite.gameObject );
			NGUITools.MakePixelPerfect(  dragIcon.transform );
		}
		else {
			//进行碰撞检测
			Ray ray =  UICamera.eventHandler.camera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;

			if (Physics.Raycast(ray, out hit))
			{
				//画线
				Debug.DrawLine(ray.origin, hit.point);
				Debug.Log(hit.collider.gameObject.name);
				// 检测 是否击中 牛牛 反向T大人时  喂食
				SYDEDEXBuddiePage buddie = hit.collider.gameObject.GetComponent<SYDEDEXBuddiePage> ();
				if(buddie != null)
				{
					FeedPet((int)buddie.type,buddie);
				}
			}
			// The dragged copy is removed whether or not a pet was hit.
			Object.Destroy(dragIcon.gameObject);
			dragIcon = null;
		}
	}

	// 喂食获取对象的BuddiePage 进行一些更新动态
	void OnClick ()
	{
		// The pet comes from the page that last ran Update.
		SYDEDEXBuddiePage buddie = SYDEDEXBuddiePage.current;
		FeedPet ((int)buddie.type, buddie);
	}

	void FeedPet(int petIndex, SYDEDEXBuddiePage buddie)
	{
		int feedResult = CGameData.instance.Feed (_itemType, petIndex);
		// Result 0 opens the buy prompt and result 1 plays the feed effect with the hunger this
		// food adds. Any other result does nothing.
		switch (feedResult) 
		{
		case 0:
			// The prompt answers through OnBuyCallBack later, so the target pet and page are held
			// in fields until then.
			_petIndex = petIndex;
			_buddie = buddie;
			OnBuyGoods();
			break;
		case 1:
			buddie.PlayFeedEffect(CGameData.FootAddHunger(_itemType));
			break;
		default:
			break;
		}
	}

	public void OnBuyGoods()
	{
		if (CGameData.GetTypeForGoods (type) == EItemTypeForGoods.ITF_Prop) 
		{
			CGameUI.instance.pPopBox.BuyGoodsTooltip(itemSprite.spriteName, price.coinType, price.price, OnBuyCallBack);
		} 
		else 
		{
			CGameUI.instance.pPopBox.BuyGoodsTooltip(itemSprite.spriteName, price.coinType, price.price, OnBuyCallBack);
		}
	}
	int _petIndex = 0;
	SYDEDEXBuddiePage _buddie;
	private void OnBuyCallBack(int btnIndex) 
	{
		// Only button 0 pays. Any other button just clears the stored target.
		if (btnIndex == 0) 
		{
			if(CGameData.instance.Payed(price.coinType,price.price))
			{
				CGameUI.instance.AddPropItem(type );
				// The second Feed's result is not checked. The effect plays after any successful
				// payment.
				CGameData.instance.Feed (_itemType, _petIndex);
				_buddie.PlayFeedEffect(CGameData.FootAddHunger(_itemType));
				
			}
			else
			{
				Debug.Log("OnBuy:" + type + "fail!");
			}
			
			
		} 
		else 
		{
			
		}

		// The target is cleared on every answer, so a later prompt cannot reuse it.
		_petIndex = 0;
		_buddie = null;
	}

	void Update () 
	{
		UpdateItem ();
	}
}
