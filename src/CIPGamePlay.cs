/*
 * Drives the in-game HUD and reacts to CGameManage.instance.gameState once per frame. During
 * launch and running it refreshes the distance, score, coin and dash-cooldown widgets. On death it
 * offers a revive through an item or a paid pack. On game over it tallies the result, asks the
 * server for a rank when networked, and opens either the level-up or the result panel. It then
 * parks the state at PS_Wait so that tally runs once. Pause and resume go through the pause panel
 * and OnApplicationPause.
 */
using UnityEngine;

public class CIPGamePlay : MonoBehaviour
{

    public CIPTutorial tutorial;

    public UILabel distanceLabel;

    public UILabel scoreLabel;

    public SYDEDEXCoin coinWidget;

    public UILabel heartNumLabel;

    public GameObject heartBox;

    public SYDEDEXCoin heartPrice;

    public GameObject userMe;

    public GameObject userHeadStartIcon;

    public UISprite dashButton;

    public Animation dashDoneAnim;

    public float heartBoxDuration;
    /// <summary>
    /// Unused in the shown code; the countdown that matters for the start icon is
    /// _startIconDuration.
    /// </summary>
    float _heartBoxDuration;


    /// <summary>
    /// 游戏开始时OKO助兴图标的显示持续时间
    /// </summary>
    public float startIconDuration;

    /// <summary>
    /// Counts down from startIconDuration while running; Init resets it and OnUserHeadStart zeroes
    /// it to hide the icon at once.
    /// </summary>
    float _startIconDuration;

    public UILabel bonusScore;

    void Start()
    {
        // Sets up the tutorial singleton only if none exists yet, then registers BonusScore as the
        // scene manager's bonus callback.
        if (CIPTutorial.instance == null)
        {
            tutorial.SetInstance();
        }

        Init();
        CSceneObjManage.instance.onBounsScore = BonusScore;
    }

    public void Init()
    {
        _startIconDuration = startIconDuration;
        userHeadStartIcon.SetActive(true);
    }

    /// <summary>
    /// Holds the previous frame's dash cooldown so that the moment it reaches zero can be detected.
    /// It starts nonzero.
    /// </summary>
    float lastDashCoolingTime = 3;

    /// <summary>
    /// Guards against using the head-start item twice in one run; reset on launch.
    /// </summary>
    bool isUserHeadStart;

    void Update()
    {
        if (CGameManage.instance != null)
        {
            switch (CGameManage.instance.gameState)
            {
                case EPlayState.PS_Launch:
                    distanceLabel.text = CGameData.GetShowDistance(CGameManage.instance.distance).ToString("0");
                    scoreLabel.text = CGameManage.instance.GetScore().ToString();
                    coinWidget.SetNumber(CGameManage.instance.goldNum);
                    // Launch resets the per-run state: the head-start icon is hidden, the dash
                    // fill is cleared, and the revive count and head-start flag are reset.
                    userHeadStartIcon.SetActive(false);
                    dashButton.fillAmount = 0;
                    heartCount = 0;
                    isUserHeadStart = false;
                    break;
                case EPlayState.PS_Running:
                    scoreLabel.text = CGameManage.instance.GetScore().ToString();
                    distanceLabel.text = CGameData.GetShowDistance(CGameManage.instance.distance).ToString("0");
                    coinWidget.SetNumber(CGameManage.instance.goldNum);
                    _startIconDuration -= Time.deltaTime;
                    // The head-start icon stays up only while its countdown is positive and at
                    // least one ET_HeadDash item is owned.
                    if (_startIconDuration <= 0 || CGameData.instance.userData.GetItemCount((int)EItemType.ET_HeadDash) <= 0)
                    {
                        userHeadStartIcon.SetActive(false);
                    }
                    else
                    {
                        userHeadStartIcon.SetActive(true);
                    }
                    // Fill is the fraction of cooldown elapsed, e.g. cooling 1 of max 4 gives
                    // 0.75. A full bar (cooldown 0) is drawn as empty.
                    float fill = 1 - CGameManage.instance.dashCoolingTime / CGameManage.instance.dashCoolingTimeMax;
                    dashButton.fillAmount = fill == 1 ? 0 : fill;
                    // Plays the ready animation only on the frame the cooldown first hits zero,
                    // not on every frame it stays zero.
                    if (lastDashCoolingTime != 0 && CGameManage.instance.dashCoolingTime == 0)
                    {
                        dashDoneAnim.Rewind();
                        dashDoneAnim.Play();
                        dashButton.fillAmount = 0;
                    }
                    lastDashCoolingTime = CGameManage.instance.dashCoolingTime;

                    if (Input.GetKeyDown(KeyCode.Space))
                    {
                        OnUserShortDash();
                    }
                    break;
                case EPlayState.PS_Pause:
                    // Leaving the pause panel by any route resumes play.
                    if (!CGameUI.instance.FindPanelByType(EPanel.PT_Game_Pause).gameObject.activeSelf)
                    {
                        OnRecover();
                    }
                    break;
                case EPlayState.PS_Death:
                    // The active heart box marks that the revive offer is already showing, so this
                    // branch sets it up once per death.
                    if (!heartBox.activeSelf)
                    {
                        int count = CGameData.instance.userData.GetItemCount(1);
                        // Item index 1 is the revive item. The run ends without an offer when
                        // there is no item and fewer than 25 diamonds, or after three revives.
                        if ((count == 0 && CGameData.instance.userData.coin_Diamond < 25) || heartCount >= 3)
                        {
                            OnNotUseRevival();
                        }
                        else
                        {
                            heartBox.SetActive(true);
                            heartBox.animation.Rewind();
                            heartBox.animation.Play();
                            heartNumLabel.text = "X" + count;
                        }
                    }
                    break;
                case EPlayState.PS_UpgradeAnim:
                case EPlayState.PS_Over:
                    // GameClearing returns a zero-based place, shown as place + 1. When networked,
                    // the online rank from OnRequestResult replaces it later.
                    int clearing = CGameData.instance.GameClearing();

                    if (CGameData.instance.isNetWork)
                    {
                        CNetWorkManage.instance.RequestRanking(OnRequestResult);
                    }


                    // A mission newly finished this run diverts to the level-up panel. The result
                    // panel's rank label is still filled so it is ready later.
                    if (CheckIsShowUpgradeAnim())
                    {
                        CIPGameResult p = CGameUI.instance.FindPanelByType(EPanel.PT_Game_Over) as CIPGameResult;
                        if (p != null)
                        {
                            p.rankLabel.text = (clearing + 1).ToString();
                        }

                        CGameUI.instance.GoToPanelFromGame(EPanel.PT_Game_LevelUP);
                    }
                    else
                    {
                        CIPGameResult p = CGameUI.instance.GoToPanelFromGame(EPanel.PT_Game_Over) as CIPGameResult;
                        if (p != null)
                        {
                            if (!CGameData.instance.isNetWork)
                            {
                                p.rankLabel.text = (clearing + 1).ToString();
                            }
                            else
                            {
                                // When networked, the rank waits for the server, so the label is
                                // blanked and the loading indicator is shown.
                                p.rankLabel.text = string.Empty;
                                p.rankJuhua.SetActive(true);
                            }
                        }

                        ActiveAnimation animation = CUIPanel.currentPanel.GetComponent<ActiveAnimation>();
                        if (animation != null)
                        {
                            animation.enabled = true;
                        }
                    }
                    // Moving to PS_Wait stops this branch from tallying and switching panels again
                    // next frame.
                    CGameManage.instance.gameState = EPlayState.PS_Wait;
                    break;

            }
        }
    }

    /// <summary>
    /// Callback for the ranking request. An empty array is treated as failure: a tooltip is shown
    /// and the rank becomes "-". Otherwise the first entry's ranking is shown.
    /// </summary>
    void OnRequestResult(CDPlayerInfo[] infos, int ranking)
    {
        CIPGameResult p = CGameUI.instance.FindPanelByType(EPanel.PT_Game_Over) as CIPGameResult;
        if (infos.Length == 0)
        {
            CGameUI.instance.pTooltip.ShowBox("更新排名失败，请确认网络是否连接!", null, "确定");
            if (p != null)
            {
                p.rankLabel.text = "-";
                p.rankJuhua.SetActive(false);
            }
            return;
        }
        if (p != null)
        {
            p.rankLabel.text = infos[0].ranking.ToString();
            p.rankJuhua.SetActive(false);
        }


    }

    /// <summary>
    /// Shows a bonus amount and replays the animation on the label's parent object.
    /// </summary>
    void BonusScore(int score)
    {
        bonusScore.text = score + string.Empty;

        GameObject bonusObj = bonusScore.transform.parent.gameObject;

        bonusObj.animation.Rewind();

        bonusObj.animation.Play();

    }


    /// <summary>
    /// True when any of the three missions reports done now but the saved missionIsDone flag is
    /// still false, i.e. completed in this run.
    /// </summary>
    bool CheckIsShowUpgradeAnim()
    {
        for (int i = 0; i < 3; i++)
        {
            if (CGameData.instance.CheckIsMissionIsDone(i) && !CGameData.instance.userData.missionIsDone[i])
            {
                return true;
            }
        }
        return false;
    }



    /// <summary>
    /// Number of revives used this run; the death branch stops offering revives at 3.
    /// </summary>
    public float heartCount = 0;
    public void OnRecover()
    {
        CGameManage.instance.gameState = EPlayState.PS_Running;
        CGameUI.instance.GoToPanel(EPanel.PT_NONE);
    }

    void OnPause()
    {
        // Pausing is only allowed from the running state; any other state leaves everything
        // unchanged.
        if (CGameManage.instance == null || CGameManage.instance.gameState != EPlayState.PS_Running)
        {
            return;
        }
        if (CGameManage.instance != null)
        {
            CGameManage.instance.gameState = EPlayState.PS_Pause;
        }

        CUIPanel panel = CGameUI.instance.FindPanelByType(EPanel.PT_Game_Pause);
        panel.ShowPanel(false);
        panel.transform.localPosition = Vector3.zero;

    }




    /// <summary>
    /// Consumes one head-start item and triggers the scene's spurt. It does nothing when none is
    /// owned or one was already used this run.
    /// </summary>
    void OnUserHeadStart()
    {
        if (CGameData.instance.userData.GetItemCount((int)EItemType.ET_HeadDash) <= 0 || isUserHeadStart)
        {
            return;
        }
        _startIconDuration = 0;
        isUserHeadStart = true;
        //使用道具OKO幸运符
        CGameData.instance.userData.AddItemCount((int)EItemType.ET_HeadDash, -1);
        Umeng.Analytics.Event("useItem", "GT_SIG_HeadDash");
        userHeadStartIcon.SetActive(false);
        //设置距离
        CSceneObjManage.instance.StartSpurt();
    }

    void OnNotUseRevival()
    {
        heartBox.SetActive(false);
        CGameManage.instance.GameOver();
    }

    /// <summary>
    /// Starts a paid purchase of the revive pack; the result comes back through OnPayResult.
    /// </summary>
    void PayrRevive()
    {
        CPay.Instance.Pay(EPayType.RevivePacks, OnPayResult);
    }
    /// <summary>
    /// Only a successful revive-pack payment counts. It then grants the pack and retries the
    /// revive, which consumes the item if one is counted.
    /// </summary>
    void OnPayResult(bool isOK, EPayType type, string mark)
    {
        if (type == EPayType.RevivePacks && isOK)
        {
            CGameUI.instance.AddPropItem(EGoodsType.GT_SIG_HeartReviver5);
            OnUserResurgence();
        }
    }

    /// <summary>
    /// Consumes a revive item (index 1) if one is owned, counts the revive, hides the offer and
    /// revives the role. With none owned it only starts a payment, and the revive waits for its
    /// result.
    /// </summary>
    void OnUserResurgence()
    {
        bool isUsed = false;
        if (CGameData.instance.userData.GetItemCount(1) > 0)//如果有道具
        {
            isUsed = true;
            CGameData.instance.userData.AddItemCount(1, -1);
            Umeng.Analytics.Event("useItem", "GT_SIG_HeartReviver");
        }
        else
        {
            PayrRevive();
        }
        if (isUsed)
        {
            heartCount++;

            heartBox.SetActive(false);

            CSceneObjManage.instance.RoleRevival();

        }
    }


    void OnApplicationPause(bool ispause)
    {
        if (ispause)
        {
            OnPause();
        }
    }


    /// <summary>
    /// Bound to the dash button and, in the running state, to the space key.
    /// </summary>
    void OnUserShortDash()
    {
        CSceneObjManage.instance.UserShortDash();
    }

}
