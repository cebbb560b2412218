/*
 * Drives the launch screen. Every frame it refreshes the equipped clothing and missile icons, the
 * dash and reviver counts and the buddy slot, and once launched it counts down to starting the
 * game. A launch begins in OnLaunch, which checks fuel and calls pTopInfo.deductFuel. When the
 * fuel icon's animation ends, OnFuelPlayFinish flies a sprite to fuelTopView, and OnFuelToCharge
 * hides it, plays the charge sound and adds the effect. Meanwhile Update's countdown from
 * launchWaitVelocity ends in Go, and OnEnable resets the launch state and start buttons each time
 * the panel appears.
 */
using UnityEngine;

public class CIPLaunch : CUIPanel {
    /// <summary>
    /// 加速道具剩余数量
    /// </summary>
    public UILabel dashNumber;

    /// <summary>
    /// 复活道具数量
    /// </summary>
    public UILabel reviverNumber;

    /// <summary>
    /// 宠物伙伴图
    /// </summary>
    public UISprite buddySprite;

/// <summary>
/// 燃油面板
/// </summary>
	public Transform fuelTopView;

/// <summary>
/// 燃油动画面板
/// </summary>
	public UISprite fuelAnimationSprite;

/// <summary>
/// 发射等待时间
/// </summary>
	public float launchWaitVelocity;

	public GameObject[] selectBuddy;

public string[] buddySpriteNames;

	public UISprite clothingSprite;
	public UISprite missilesSprite;

	public GameObject goEffect;
	public GameObject startAnimationGO;
	public GameObject kidHint;
	public AudioClip setupAudioClip;

	public GameObject pingbi;
	/// <summary>
	/// Set by OnLaunch and cleared by Init on enable; while it is true, Update counts _waitTime
	/// down.
	/// </summary>
	private bool _isLaunch;
	private float _waitTime;

	public GameObject[] startBtn;
	public Animation daojuAnimation;

    void Start () {
	}
	
    void Init() {
        _isLaunch = false;
        if (fuelTopView != null) {
            fuelTopView.gameObject.SetActive(false);
        }
        
    }


	void Update () {
	    // Go runs once _waitTime has dropped below zero, which takes at least launchWaitVelocity
	    // seconds after the launch.
	    if (_isLaunch) {
	        if (_waitTime >= 0 ) {
                _waitTime-=Time.deltaTime;
	        }
	        else {
                _waitTime = 0;
                Go();
	        }
	    }
       // Selection values are offsets from the default goods entry: a selectClothing of 0 maps to
       // GT_Clothing_Default and 1 maps to the entry after it. Missiles work the same way from
       // GT_Missiles_Default.
       int index = (int)CGameData.instance.userData.selectClothing+(int)EGoodsType.GT_Clothing_Default;
        clothingSprite.spriteName = CGameData.GetGoodsSpriteName((EGoodsType)index);

        index = (int)CGameData.instance.userData.selectMissiles + (int)EGoodsType.GT_Missiles_Default;
        missilesSprite.spriteName = CGameData.GetGoodsSpriteName((EGoodsType)index);

        dashNumber.text = CGameData.instance.userData.GetItemCount((int)EItemType.ET_HeadDash).ToString();
        reviverNumber.text = CGameData.instance.userData.GetItemCount((int)EItemType.ET_HeartReviver).ToString();
        // selectBuddy[0] is shown while buddies are locked and selectBuddy[1] once they are
        // unlocked. buddySpriteNames is indexed by the EBuddiesType value, and BT_Rocket shows no
        // buddy sprite.
        if (CGameData.instance.isUnlockByBuddie()) {
			selectBuddy[0].SetActive(false);
			selectBuddy[1].SetActive(true);
            
            if (CGameData.instance.userData.selectBuddie != EBuddiesType.BT_Rocket) {
                buddySprite.spriteName = buddySpriteNames[(int)CGameData.instance.userData.selectBuddie];
                buddySprite.transform.parent.gameObject.SetActive(true);
            }
            else {
				buddySprite.transform.parent.gameObject.SetActive(false);
            }
           
            
        }
        else {
			selectBuddy[0].SetActive(true);
			selectBuddy[1].SetActive(false);	
			buddySprite.transform.parent.gameObject.SetActive(false);
        }
				buddySprite.MakePixelPerfect();
	}

	/// <summary>
	/// Starts the animation only if it is not already playing, so calling this on every enable does
	/// not restart it. Stopping also rewinds to the first frame.
	/// </summary>
	void PlayAnimation(Animation anim,bool isPay)
	{
		if(isPay)
		{
			if(!anim.isPlaying)
			{
				anim.Play();
			}
		}
		else
		{
			if(anim.isPlaying)
			{
				anim.Stop();
				anim.Rewind();
			}
		}
	}

    /// <summary>
    /// SendMessage runs any OnClick method on startAnimationGO's components before the game is
    /// started.
    /// </summary>
    private void Go() {
        Debug.Log("GO Game");
        _waitTime = 100; // 这么复杂是用来防止误操作触发多次
        startAnimationGO.SendMessage("OnClick");
        CGameUI.instance.StartGame();
    }
     
    private void OnFuelPlayFinish(GameObject go) {
        fuelAnimationSprite.gameObject.SetActive(true);
        TweenPosition tween = fuelAnimationSprite.GetComponent<TweenPosition>();
        tween.to = fuelTopView.localPosition;
        // The fuel icon's world offset from this panel is divided by the UI root's scale to get a
        // local start point. For example, an offset of 0.5 with a root scale of 0.0025 gives 200
        // units.
        tween.from = (go.transform.position - transform.position) / UIRoot.list[0].transform.localScale.x;
        tween.Reset();
        tween.Play(true);
    }

    /// <summary>
    /// 燃油动画结束，燃油消失后蓄力
    /// </summary>
    private void OnFuelToCharge() {
        fuelAnimationSprite.gameObject.SetActive(false);
		CMusicManage.PlayOneShot(setupAudioClip);
        OnCharge();
    }

	private void OnCharge()
	{
		Debug.Log("OnCharge");
		NGUITools.AddChild(startAnimationGO,goEffect);
	}

    /// <summary>
    /// Ignored while a launch is running; with fuel under 1 it only shows the insufficient-fuel
    /// tip. Fuel is not reduced here: the top bar decrements it when its icon animation ends.
    /// pingbi stays active until the panel is disabled or enabled again.
    /// </summary>
    private  void OnLaunch(GameObject go) {
        if (_isLaunch) {
            return;
        }
        if (CGameData.instance.userData.fuel < 1) {
            CGameUI.instance.TipsFuleInsufficient();
            return;
        }

        _waitTime = launchWaitVelocity;
		pingbi.SetActive(true);
        _isLaunch = true;
        if (CGameData.instance.userData.fuel >= 1) 
		{
            CGameUI.instance.pTopInfo.deductFuel(OnFuelPlayFinish);
        }
        else {

            Debug.Log("no fuel");
        }
    }

private void ShowSelectBuddies()
{
	CGameUI.instance.ShowSelectBuddies();
}

private void ShowStartBtn()
{
	startBtn[0].SetActive(false);
	startBtn[1].SetActive(true);
	daojuAnimation.gameObject.SetActive(true);
	daojuAnimation.Rewind();
	daojuAnimation.Play();
}

/// <summary>
/// A hunger hint appears if any pet with a level above 0 has hunger below 50; the loop stops at the
/// first such pet. The dash and reviver counters animate only while that item's count is below 1.
/// </summary>
void OnEnable () {
        Init();
		kidHint.SetActive(false);
		pingbi.SetActive(false);
		for(int i = 0;i<CGameData.instance.userData.cultivateData.pets.Length;i++)
		{
			Debug.Log(CGameData.instance.userData.cultivateData.pets[i].hunger);
			if(CGameData.instance.userData.cultivateData.pets[i].hunger<50&&CGameData.instance.userData.cultivateData.pets[i].lv>0)
			{
				KidHintMsg();
				break;
			}
		}
		startBtn[0].SetActive(true);
		startBtn[1].SetActive(false);
		daojuAnimation.gameObject.SetActive(false);
		PlayAnimation(dashNumber.transform.parent.animation,CGameData.instance.userData.GetItemCount((int)EItemType.ET_HeadDash)<1);
		PlayAnimation(reviverNumber.transform.parent.animation,CGameData.instance.userData.GetItemCount((int)EItemType.ET_HeartReviver)<1);
    }
	
	void OnDisable(){
		pingbi.SetActive(false);
	}
	
	private void KidHintMsg()
	{
			kidHint.SetActive(true);
			kidHint.animation.Rewind();
			kidHint.animation.Play();
	}
	protected override void disposeEnable()
	{
		Debug.Log("disposeEnable"+panelType);
		base.disposeEnable();
	}
}
