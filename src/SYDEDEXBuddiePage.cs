/*
 * Shows one pet's live stats and plays its feeding effects. Each frame, Update makes this page the
 * shared current page and reads the pet at index (int)type from the user's cultivate data.
 * UpdateBuddieData then rewrites every label, bar and the hungry-pet animation from that data.
 * GainDiamond collects this pet's diamonds through CGameData and plays the gem effect only when
 * any came. Food items call PlayFeedEffect after a successful feed.
 */
using UnityEngine;

public class SYDEDEXBuddiePage : MonoBehaviour 
{
	public EBuddiesType  type;
	public GameObject foodPanel;
	public UILabel diamondTimeLabel;
	public UILabel lvLabel;
	public UILabel expGrowLabel;
	public UILabel exp;
	public UISprite expBar;
	public UILabel hungerFalloffLabel;
	public UILabel hungerLabel;
	public UISprite hungerBar;
	public UILabel addScoreLabel;
	public UILabel addItemTimeLabel;
	public Animation feedAnimation;
	public GameObject feedEffectTmp;
	public UILabel feedEffectNum;
	public UILabel diamondNumLabel;
	public GameObject gainTag;
	public Animation needFeedEffect;
	public Animation getGemsEffect;
	public static SYDEDEXBuddiePage current;
	void Start ()
	{

	}
	
	/// <summary>
	/// CGameData returns how many diamonds it granted. A result of zero means nothing was
	/// collected, so no effect plays.
	/// </summary>
	void GainDiamond()
	{
		int diamonds = CGameData.instance.GainPetDiamond ((int)type);
		
		if (diamonds != 0)
		{
			getGemsEffect.Play();
		}
	}
	void ShowFeedPanel()
	{
		foodPanel.gameObject.SetActive (true);
	}
	void UpdateBuddieData(CCultivateData.CCPet petData)
	{
		//UI显示等级
		lvLabel.text = petData.lv.ToString ();
		//UI显示钻石
		if (petData.outputCountDown == 0 && petData.lv != 0) 
		{
		    diamondTimeLabel.text = "Now";
			gainTag.SetActive(true);
		}
		else
		{
			gainTag.SetActive(false);
			diamondTimeLabel.text = CPlugTool.GetTimeStringForFloat(petData.outputCountDown);
		}
		//UI显示经验值增长速度
		expGrowLabel.text = (petData.expGrowthCurrent * PublicConst.SECOND_PER_MINUTE).ToString("0");
		exp.text = petData.exp.ToString("0") + "/" + petData.expMax;
		expBar.fillAmount = petData.exp / petData.expMax;
		//UI显示饥饿值下降速度
		hungerFalloffLabel.text = (petData.hungerFalloffRate * PublicConst.SECOND_PER_HOURE).ToString("0");
		//UI显示饥饿值
		hungerLabel.text =  petData.hunger.ToString ("0") + "/ 120";
		hungerBar.fillAmount = petData.hunger / 120;
		//UI显示分数增长倍数
		addScoreLabel.text = (petData.scoreScale * 100).ToString("0");
		//UI显示道具增长
		addItemTimeLabel.text = petData.addDuration.ToString ("0.0" );
		//UI显示产生钻石数量
		diamondNumLabel.text = petData.outputDiamond.ToString ();

		// needFeedEffect is optional. Checking isPlaying keeps the per-frame call from restarting
		// the animation every frame while hunger stays under 30, and from stopping it again once
		// it has stopped.
		if(needFeedEffect!=null)
		{
			if(petData.hunger < 30)
			{
				if(!needFeedEffect.isPlaying)
				{
					needFeedEffect.Play();
				}
			}
			else
			{
				if(needFeedEffect.isPlaying)
				{
					needFeedEffect.Stop ();
				}
			}
		}
	}
	void Update ()
	{
		// Whichever page updated last becomes current. SYDEDEXFoodItem.OnClick feeds that pet.
		current = this;

		UpdateBuddieData (CGameData.instance.userData.cultivateData.pets [(int)type]);

	}

	// 播放喂食动画
	public void PlayFeedEffect(int num)
	{
		// Rewind before Play restarts the animation from its first frame, even if an earlier feed
		// is still playing.
		feedAnimation.Rewind();
		feedAnimation.Play ();

		// Each feed spawns a new copy of the effect template under the feed animation. The local z
		// of -1 places it in front of the page.
		GameObject obj = Object.Instantiate( feedEffectTmp ) as GameObject;
		obj.transform.parent = feedAnimation.transform;
		obj.transform.localPosition = new Vector3(0,0,-1f);
		feedEffectNum.text = num.ToString("0");
		feedEffectNum.animation.Rewind();
		feedEffectNum.animation.Play();

		// The hunger bar's parent carries its own animation. It is replayed from the start on each
		// feed.
		hungerBar.transform.parent.animation.Rewind ();
		hungerBar.transform.parent.animation.Play ();
	}
}
