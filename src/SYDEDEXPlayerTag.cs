/*
 * Each frame, shows one star per earned star and sets the role and mount portraits. The portraits
 * use the equipped clothing and missile indexes, offset from their default goods types.
 * PlayUplevelEffect spawns the level effect at this tag and plays a sound.
 */
using UnityEngine;

public class SYDEDEXPlayerTag : MonoBehaviour {

	 public UISprite mount;
	 public UISprite role;
	 public UISprite[] stars;
	 public SYDEDEXPlayerTitle title;
	public GameObject levelEffect;
	
	public AudioClip audio_aftercountscore;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// update stars
		for (int i = 0; i < stars.Length; i++)
		{
			// With five star sprites and a count of 3, the first three are shown and the rest
			// hidden.
			if(i < CGameData.instance.userData.currentStarNum)
			{
				stars[i].gameObject.SetActive(true);
			}
			else
			{
				stars[i].gameObject.SetActive(false);
			}
		}

		// update 头像

		EGoodsType roleEquip = EGoodsType.GT_Clothing_Default + CGameData.instance.userData.GetIndexForClothing ();
		EGoodsType mountEquip = EGoodsType.GT_Missiles_Default + CGameData.instance.userData.GetIndexForMissiles ();
		role.spriteName =  CGameData.GetGoodsSpriteName(roleEquip);
		mount.spriteName =  CGameData.GetGoodsSpriteName(mountEquip);
	}
	
	void PlayUplevelEffect()
	{
			GameObject obj = Object.Instantiate( levelEffect ) as GameObject;
			// The small negative z places the effect just in front of the tag.
			obj.transform.position = this.transform.position + new Vector3(0,0,-0.01f);
			CMusicManage.PlayOneShot(audio_aftercountscore);
	}
}
