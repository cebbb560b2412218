/*
 * One leaderboard row. Assigning playerInfo stores the data and fills whichever widgets are set,
 * because each one is optional. SetRanking shows a medal sprite for the top ranks and a numbered
 * label otherwise.
 */
using UnityEngine;

public class SYDEDEXPlayerInfoItem : MonoBehaviour {

	public UISprite bgSprite;
	public UISprite iconSprite;
	public UILabel nameLabel;
	public UILabel lvLabel;
	public UILabel titleLabel;
	public UILabel scoreLabel;
	public UISprite rankSprite;
	public UILabel rankLabel;
	public string[] rankSpriteName;
	public UISprite roleSprite;
	public UISprite mountSprite;
	public UILabel bestScoreLabel;
	public UILabel distanceLabel;
	public UILabel bullsEYETimes;


	CDPlayerInfo _playerInfo;
	public CDPlayerInfo playerInfo
	{
		get
		{
			return _playerInfo;
		}
		set
		{
			_playerInfo = value;
			// SetInfo always resets the background to the non-self sprite, so SetSelf must be
			// called after assigning playerInfo.
			SetInfo(value);
		}
	}
	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void SetSelf(bool isSelf)
	{
		if(bgSprite != null)
		{
			bgSprite.spriteName = isSelf?"light_back":"back_golden";
		}
	}
	void SetInfo(CDPlayerInfo info, bool isSelf = false)
	{
		if(bgSprite != null)
		{
			bgSprite.spriteName = isSelf?"light_back":"back_golden";
		}
		if(nameLabel != null)
		{
			nameLabel.text = info.name;
		}

		if(lvLabel != null)
		{
			lvLabel.text = info.lv.ToString();
		}

		if(titleLabel != null)
		{
			// The title index is clamped to the last entry. With 10 titles, level 50 uses
			// titlesData[9].
			titleLabel.text = Localization.instance.Get(CGameData.instance.titlesData[Mathf.Min(info.lv, CGameData.instance.titlesData.Length - 1)].titleName);
		}

		if(scoreLabel != null)
		{
			scoreLabel.text = info.score.ToString();
		}

		if(roleSprite != null)
		{
			// Clothing and missile indexes are offsets from their default goods type, so this
			// depends on the enum's order.
			roleSprite.spriteName = CGameData.GetGoodsSpriteName(EGoodsType.GT_Clothing_Default + info.clothing);
		}
		if(mountSprite != null)
		{

			mountSprite.spriteName = CGameData.GetGoodsSpriteName (EGoodsType.GT_Missiles_Default + info.missiles);
		}

		if(distanceLabel != null)
		{
			distanceLabel.text = info.sigDistance.ToString ();
		}
		if(rankSprite != null)
		{
			SetRanking(info.ranking);
		}
		else
		{
			// Without a rank sprite, rankLabel must be set, because it is written to directly.
			rankLabel.text = info.ranking +  ".";
		}
	}

	public void SetRanking(int rank)
	{
		// 根据当前名次 显示金银铜 还是数字
		if(rank <=rankSpriteName.Length)
		{
			rankLabel.gameObject.SetActive(false);
			rankSprite.gameObject.SetActive(true);
			rankSprite.spriteName = rankSpriteName[rank - 1];
		}
		else
		{
			rankSprite.gameObject.SetActive(false);
			rankLabel.gameObject.SetActive(true);
			rankLabel.text = rank.ToString() + ".";
		}
	}
}
