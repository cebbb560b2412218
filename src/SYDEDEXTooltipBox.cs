/*
 * Extends CUIMessageBox with a price, an icon and a lock marker, and fills them for either an
 * unlock prompt or a purchase prompt. Both open the box with fixed text, then replace the message
 * through UILocalize if the label has one.
 */
using UnityEngine;

public class SYDEDEXTooltipBox : CUIMessageBox {

	public SYDEDEXCoin price;

	public UISprite itemIcon;

	public GameObject plock;

	public void UnlockTooltip(string unlockTips, string spriteName,ECoin coinType,int number, CUIMessageBox.OnButtonClick callBack){

		ShowBox ("do you want to \nunlock this buddy", callBack, "sure", "later");
		
		UILocalize uiloc = labelMsg.GetComponent<UILocalize> ();
		if (uiloc != null) {
			// A null or empty tip falls back to the check_desc key.
			uiloc.Localize(string.IsNullOrEmpty(unlockTips) ? "check_desc" : unlockTips);
		}
		
		price.gameObject.SetActive (true);
		price.SetType (coinType);
		price.SetNumber (number);

		itemIcon.spriteName = spriteName;

		itemIcon.MakePixelPerfect ();
		
		plock.gameObject.SetActive (true);
	}

	public void GoodsTooltip(string desc, string spriteName,ECoin coinType,int priceNumber, CUIMessageBox.OnButtonClick callBack){
		
		ShowBox ("do you want to \nBuy this buddy", callBack, "sure", "later");
		
		UILocalize uiloc = labelMsg.GetComponent<UILocalize> ();
		if (uiloc != null) {
			uiloc.Localize(desc);
		}
		// A zero price hides the price display instead of showing 0.
		if (priceNumber != 0) {
			price.gameObject.SetActive (true);
			price.SetType (coinType);
			price.SetNumber (priceNumber);
		} else {
			price.gameObject.SetActive (false);
		}
		
		itemIcon.spriteName = spriteName;
		
		itemIcon.MakePixelPerfect ();

		// The lock marker is shown only by UnlockTooltip and hidden here.
		plock.gameObject.SetActive (false);
	}

	public void BuyGoodsTooltip(string spriteName, ECoin coinType, int priceNumber,CUIMessageBox.OnButtonClick callBack){
		GoodsTooltip ("check_desc", spriteName, coinType,priceNumber,callBack);
	}
}
