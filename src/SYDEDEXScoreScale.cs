/*
 * Each frame, sums the pets' score scales into petLabel, and the selected clothing's and missile's
 * score scales into skinLabel, both shown as percentages.
 */
using UnityEngine;

public class SYDEDEXScoreScale : MonoBehaviour {
	
	public UILabel skinLabel;
	public UILabel petLabel;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		float scorePs = 0;
		
		for (int i = 0; i < CGameData.instance.userData.cultivateData.pets.Length; ++i) {
			scorePs += CGameData.instance.userData.cultivateData.pets[i].scoreScale;
		}

		// A sum of 0.25 shows as "+25%"; the "0" format rounds to a whole number.
		petLabel.text = "+" + (scorePs * 100.0f).ToString("0") + "%";

		scorePs = 0;

		//暂时没有分槽职业，故此用服装cid当职业索引
		EClothingType cType = CGameData.instance.userData.selectClothing;

		//为了和角色皮肤索引保持一致，增加0明明为默认皮肤
		EClothingType mType = CGameData.instance.userData.selectMissiles;

		scorePs += CGameData.instance.clothingScoreScale[(int)cType];

		scorePs += CGameData.instance.missileScoreScale[(int)mType];
		
		skinLabel.text = "+" + (scorePs * 100.0f).ToString("0") + "%";
	}
}
