/*
 * Fills an award widget from a title's data, and Update also applies the current title every
 * frame.
 */
using UnityEngine;

public class SYDEDEXAward : MonoBehaviour {
    public UILabel goldNumber;
    public UILabel lv;
    public UISprite awardGoodsIcon1;
    public UISprite awardGoodsIcon2;
    public UISprite numIcon;

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        SetAward(CGameData.instance.GetCurrentTitleData());
	}

    /// <summary>
    /// The type of the first award picks the layout. Clothing or missiles show the two-icon group
    /// using awards[0] and awards[1], a prop shows a single icon, and no awards hides both. Null
    /// data leaves everything unchanged, and lv shows data.lv + 1, so level 0 reads "1".
    /// </summary>
    public void SetAward(CTitleData data) {
        if (data != null) {
            if (data.awards.Length != 0) {
                switch (CGameData.GetTypeForGoods(data.awards[0])) {
                case EItemTypeForGoods.ITF_Clothing:
                case EItemTypeForGoods.ITF_Missiles:
				numIcon.transform.parent.gameObject.SetActive(false);
				awardGoodsIcon2.transform.parent.gameObject.SetActive(true);
                        awardGoodsIcon2.spriteName = CGameData.GetGoodsSpriteName(data.awards[0]);
                        awardGoodsIcon1.spriteName = CGameData.GetGoodsSpriteName(data.awards[1]);
                        break;
                     case EItemTypeForGoods.ITF_Prop:
					    numIcon.transform.parent.gameObject.SetActive(true);
					    awardGoodsIcon2.transform.parent.gameObject.SetActive(false);
                        numIcon.spriteName = CGameData.GetGoodsSpriteName(data.awards[0]);
                        break;
                }
            }
            else {
				numIcon.transform.parent.gameObject.SetActive(false);
				awardGoodsIcon2.transform.parent.gameObject.SetActive(false);
            }
            if (lv != null) {
                lv.text = (data.lv +1).ToString();
            }
            if (goldNumber != null) {
                goldNumber.text = data.awardGold.ToString();
            }
        }
        else {

        }
    }
}
