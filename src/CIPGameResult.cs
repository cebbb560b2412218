/*
 * Shows the end-of-run result panel. When the panel is enabled, disposeEnable resets progress,
 * plays sounds and the intro animation, and decides whether to show the new-best mark. Each frame
 * Update first fills the distance bar, then the coin bar, each by its velocity per second. It
 * refreshes the equipped role and mount sprites, best score and current score. It then spawns up
 * to ten effect objects at random positions, spaced by spaceTime. Buttons return to the main menu
 * or retry at a cost of one fuel.
 */
using UnityEngine;

public class CIPGameResult : CUIPanel
{

    public UISprite mount;
    public UISprite role;
    public UISprite distanceBar;
    public UISprite coinBar;
    public UILabel distanceLabel;
    public UILabel coinLabel;

    public UILabel scoreLabel;

    public float disVelocity;

    public float goldVelocity;

    public UILabel rankLabel;

    public UILabel bestScore;

    public GameObject effectTemplate;

    public float spaceTime;

    public AudioClip audio_countscore;

    public AudioClip audio_aftercountscore;

    public GameObject newBestPrint;

    public GameObject sharePanel;

    public GameObject goMainBtn;

    public GameObject rankJuhua;

    /// <summary>
    /// Animation progress from 0 to 1 for each bar. The gold bar starts only after the distance bar
    /// reaches 1.
    /// </summary>
    float _disProgress;
    float _goldProgress;

    /// <summary>
    /// Effects still to spawn; disposeEnable sets it to 10.
    /// </summary>
    int _effectCount = 0;

    float _spaceTime;
    void Start()
    {

    }

    float _renderDis;

    float _renderCoin;

    /// <summary>
    /// Values are clamped into [min, max] before being divided by max, so a short run still shows a
    /// partly filled bar.
    /// </summary>
    public float disProMax = 6000;
    public float disProMin = 2400;

    public int goldProMax = 5000;
    public int goldProMin = 2000;
    /// <summary>
    /// Editor-only preview of the bars at full progress using testDistance and testGold. It uses
    /// scale factors 0.55 and 0.52 where Update uses 0.98.
    /// </summary>
    [ContextMenu("TestUpdate")]
    void TestUpdate()
    {
        _renderDis = Mathf.Clamp(testDistance, disProMin, disProMax);

        _disProgress = 1f;
        distanceBar.fillAmount = _disProgress * 0.55f * (disProMax == 0 ? 1 : (_renderDis / disProMax));
        distanceLabel.text = (testDistance * _disProgress).ToString("0") + "M";


        _renderCoin = Mathf.Clamp(testGold, goldProMin, goldProMax);
        _goldProgress = 1f;
        coinBar.fillAmount = _goldProgress * 0.52f * (goldProMax == 0 ? 1 : (_renderCoin / goldProMax));
        coinLabel.text = (testGold * _goldProgress).ToString("0");
    }


    [SerializeField]
    float testDistance;

    [SerializeField]
    float testGold;

    void Update()
    {
        if (_disProgress < 1)
        {
            float dis = CGameData.GetShowDistance( CGameManage.instance.distance);

            // Example: distance 3000 with min 2400 and max 6000 gives 3000/6000, so the fill
            // reaches 0.98*0.5 = 0.49 at full progress. A distance of 1000 is clamped up to 2400
            // and gives about 0.39.
            _renderDis = Mathf.Clamp(dis, disProMin, disProMax);

            _disProgress += Time.deltaTime * disVelocity;
            if (_disProgress > 1)
            {
                _disProgress = 1;
            }

            distanceBar.fillAmount = _disProgress * 0.98f * (disProMax == 0 ? 1 : (_renderDis / disProMax));
            // The label counts up the real, unclamped distance in step with progress.
            distanceLabel.text = (dis * _disProgress).ToString("0") + "M";
        }
        else if (_goldProgress < 1)
        {

            _renderCoin = Mathf.Clamp(CGameManage.instance.goldNum, goldProMin, goldProMax);

            _goldProgress += Time.deltaTime * goldVelocity;
            if (_goldProgress > 1)
            {
                _goldProgress = 1;
            }

            coinBar.fillAmount = _goldProgress * 0.98f * (goldProMax == 0 ? 1 : (_renderCoin / goldProMax));
            coinLabel.text = (CGameManage.instance.goldNum * _goldProgress).ToString("0");
        }

        // The equipped index is added to the default goods value, so this relies on clothing and
        // missile goods being consecutive in EGoodsType.
        EGoodsType clothing = EGoodsType.GT_Clothing_Default + CGameData.instance.userData.GetIndexForClothing();
        EGoodsType missiles = EGoodsType.GT_Missiles_Default + CGameData.instance.userData.GetIndexForMissiles();

        role.spriteName = CGameData.GetGoodsSpriteName(clothing);

        mount.spriteName = CGameData.GetGoodsSpriteName(missiles);

        // Entry 0 of the ranking list is read as the best score.
        bestScore.text = CGameData.instance.userData.rankingList[0].score.ToString();

        scoreLabel.text = Localization.instance.Get("score") + " " + CGameManage.instance.GetScore().ToString();

        if (_effectCount > 0)
        {
            if (_spaceTime <= 0)
            {
                _effectCount--;
                GameObject obj = Instantiate(effectTemplate) as GameObject;
                obj.transform.parent = transform;
                // Screen.width / 2 is integer division, so the integer overload of Random.Range is
                // used and positions are whole units within half a screen of the centre.
                obj.transform.localPosition = new Vector3(Random.Range(-Screen.width / 2, Screen.width / 2), Random.Range(-Screen.height / 2, Screen.height / 2));
                obj.layer = gameObject.layer;
                _spaceTime = spaceTime;
            }
            else
            {
                _spaceTime -= Time.deltaTime;
            }
        }
    }


    void OnGoMainMenu()
    {
        CGameUI.instance.GoToPanel(EPanel.PT_Launch);
    }

    void OnRetry()
    {
        // Retrying costs one fuel. Writing fuel also re-keys all masked values through CSecretKey.
        // Without fuel it clicks the main-menu button and shows the low-fuel tip.
        if (CGameData.instance.userData.fuel >= 1)
        {
            CGameData.instance.userData.fuel--;
            CGameUI.instance.StartGame();
        }
        else
        {
            goMainBtn.SendMessage("OnClick");
            CGameUI.instance.TipsFuleInsufficient();
        }
    }

    /// <summary>
    /// Runs when the panel is enabled. It restarts both bar animations from zero and queues ten
    /// effects.
    /// </summary>
    protected override void disposeEnable()
    {
        base.disposeEnable();
        _disProgress = 0;
        _goldProgress = 0;
        distanceBar.fillAmount = 0;
        coinBar.fillAmount = 0;
        _effectCount = 10;
        CMusicManage.PlayOneShot(audio_countscore);
        CMusicManage.PlayOneShot(audio_aftercountscore);
        animation.enabled = true;
        animation.Rewind("panel_in");
        animation.Play("panel_in");

        // A tie with the best score also shows the new-best mark.
        if (CGameManage.instance.GetScore() >= CGameData.instance.userData.rankingList[0].score)
        {
            newBestPrint.SetActive(true);
            newBestPrint.animation.Rewind("newbest");
            newBestPrint.animation.Play("newbest");
        }
        else
        {
            newBestPrint.SetActive(false);
        }

    }

    void ShowShare()
    {
        sharePanel.SetActive(true);
    }
}
