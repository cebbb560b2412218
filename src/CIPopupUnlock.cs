using UnityEngine;

public class CIPopupUnlock : CUIPopBox {
    public UISprite spriteIcon;
    public GameObject pLock;
    public SYDEDEXCoin price;
    void Start () {
	
	}
	
    void Update () {
	
	}

    public void ShowUnlockPopup(SYDEDEXGoodsItem item) {
        spriteIcon.spriteName = item.itemSprite.spriteName;
        price.SetCoin(item.price);
        gameObject.SetActive(true);

    }
    void OnCancel() {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Only closes the popup; no coins are taken and nothing is unlocked here.
    /// </summary>
    void OnUnLock() {
        
        gameObject.SetActive(false);
    }
}
