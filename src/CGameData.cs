/*
 * Keeps the player's save data, loads it when the scene starts and ties it to the current device.
 * Each frame it advances fuel regeneration and pet hunger, experience and reward timers. It also
 * provides spending, rewards, rank-up and profile-statistic helpers that persist through SaveUser.
 * CDPlayerInfo parses one delimited leaderboard record. CNetWorkWebservice is a singleton that
 * builds GET URLs from a key and parameters, runs each request as a coroutine and hands the parsed
 * JSON or XML reply to a callback. CGameData.Awake must run before its Start, Update and the
 * static helpers, and CNetWorkWebservice.Awake must set the singleton before any static send call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class CGameData : MonoBehaviour
{
    /// <summary>
    /// Appended to Application.persistentDataPath; the same encryptionKey is used both to read and
    /// to write this file.
    /// </summary>
    const string userDataPath = "/user.xml";
    /// <summary>
    /// Assigned in Awake; static helpers such as GetProfileByType dereference it without a null
    /// check.
    /// </summary>
    public static CGameData instance;

    public string encryptionKey;
    public bool isTest = false;
    public bool isNetWork = false;

    /// <summary>
    /// Indexed in GetScoreScale by the numeric value of userData.selectClothing, so its length must
    /// cover every clothing value that can be selected.
    /// </summary>
    public float[] clothingScoreScale;
    /// <summary>
    /// Indexed by the numeric value of userData.selectMissiles, so its length must cover every
    /// missile value that can be selected.
    /// </summary>
    public float[] missileScoreScale;

    public JsonData netWorkConfig = null;

    public IgnoreTimeScale realTime;

    public CTitleData[] titlesData;
    /// <summary>
    /// Fuel gained per wall-clock second, applied in Update while fuel is below 5.
    /// </summary>
    public float fuelRecoverRate;
    public CUpgradeItemData[] upgradeItemDatas;

    public string QuDao;

    /// <summary>
    /// A double, so that small per-frame deltas keep adding up; only the whole-second part is
    /// written to the profile.
    /// </summary>
    private double _cumulativeTime;

    public CUserData userData;

    void Awake()
    {
        instance = this;
        // A null result takes the fresh-save path further down.
        CUserData tUserData = CPlugTool.LoadBinaryFile<CUserData>(Application.persistentDataPath + userDataPath, encryptionKey);
        if (tUserData != null)
        {
            string deviceID = CPay.GetDeviceID();
            if (deviceID.Equals(tUserData.deviceID))
            {
                userData = tUserData;
            }
            else
            {
                // A save with no stored device id is adopted and stamped with this device's id. A
                // save that carries a different id is dropped.
                if (string.IsNullOrEmpty(tUserData.deviceID) &&
                    !string.IsNullOrEmpty(CPay.GetDeviceID()))
                {
                    userData = tUserData;
                    userData.deviceID = CPay.GetDeviceID();
                }
                else
                {
                    tUserData = null;
                }
            }
            Debug.Log("load save:" + Application.persistentDataPath + userDataPath);
        }
        // When the save is dropped or missing, userData keeps whatever the component already
        // holds, gets only this device's id, and the secret key is reset with Chanage(0).
        if (tUserData == null)
        {
            userData.deviceID = CPay.GetDeviceID();
            CSecretKey.Chanage(0);
        }
        else
        {
            // A zero key counts as unset and becomes 13 before it is copied into CSecretKey.
            if (userData.secretkey == 0)
            {
                userData.secretkey = 13;
            }
            CSecretKey.secretkey = userData.secretkey;
        }
        // The stored record time seeds currentRecordTime. Because SaveUser stamps it, the first
        // Update after loading counts all the time since the last save toward fuel and pet output.
        if (string.IsNullOrEmpty(userData.recordTime))
        {
            userData.SetRecordTime(System.DateTime.Now.Ticks);
            currentRecordTime = System.DateTime.Now.Ticks;
        }
        else
        {
            currentRecordTime = userData.GetRecordTime();
            Debug.Log(currentRecordTime);
        }
    }

    /// <summary>
    /// Looks up the effect for the item's current upgrade level, then adds the bonus duration of
    /// the pet at the same index, but only if that index exists. For example, an effect of 8 and an
    /// addDuration of 2 return 10.
    /// </summary>
    public float GetUgradeItemTime(int index)
    {
        float time = upgradeItemDatas[index].effects[userData.upgradeItem[index]];
        if (index < userData.cultivateData.pets.Length)
        {
            time += userData.cultivateData.pets[index].addDuration;
        }

        return time;
    }

    /// <summary>
    /// Adds the scoreScale of every pet, whatever its level, plus the clothing and missile entries.
    /// For example, pets at 0.1 and 0.2 with clothing 0.5 and missile 0.3 give 1.1.
    /// </summary>
    public float GetScoreScale()
    {
        float returnScale = 0;
        for (int i = 0; i < instance.userData.cultivateData.pets.Length; i++)
            returnScale += instance.userData.cultivateData.pets[i].scoreScale;
        int clothingIndex = (int)instance.userData.selectClothing;
        int missilesIndex = (int)instance.userData.selectMissiles;
        returnScale += instance.clothingScoreScale[clothingIndex];
        returnScale += instance.missileScoreScale[missilesIndex];
        return returnScale;
    }

    public void SaveUser()
    {
        // The timestamp is set before writing, so the saved record time marks the moment of saving
        // and is where the next launch measures time away from.
        userData.SetRecordTime(System.DateTime.Now.Ticks);
        CPlugTool.SaveBinaryFile(Application.persistentDataPath + userDataPath, userData, encryptionKey);
    }

    void Start()
    {
        // Resumes play-time counting from the stored whole-second total.
        _cumulativeTime = userData.GetProfile((int)EProfile.PF_ACC_GameTime);

        // Analytics are started only outside test mode.
        if (!instance.isTest)
            Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", QuDao);
    }

    /// <summary>
    /// Wall-clock ticks as of the last Update; set in Awake and updated every frame.
    /// </summary>
    public long currentRecordTime;

    void Update()
    {
        // dt is game frame time and drives play time, hunger and experience. dtelapsed is real
        // elapsed time and drives fuel and pet output, so those also advance across time spent
        // outside the game.
        float dt = Time.deltaTime;
        float dtelapsed = 0.0f;
        long now = System.DateTime.Now.Ticks;
        long elapsedTicks = now - currentRecordTime;
        // If the clock has moved backwards, the elapsed time stays 0 instead of going negative.
        if (elapsedTicks > 0)
        {
            // .NET DateTime ticks are 100 ns, so there are 10,000,000 per second. For example,
            // 25,000,000 ticks give 2.5 s.
            dtelapsed = elapsedTicks / 10000000f;
        }
        currentRecordTime = System.DateTime.Now.Ticks;
        // Fuel regenerates only below 5 and is capped at 5.1. For example, 4.9 at a rate of 0.01
        // over 30 s gives 5.2, which is clamped to 5.1; from then on no regeneration happens.
        if (userData.fuel < 5)
        {
            userData.fuel += fuelRecoverRate * dtelapsed;
            userData.fuel = Mathf.Min(userData.fuel, 5.1f);
        }

        // Update _cumulativeTime
        _cumulativeTime += dt;
        // Written every frame, truncated to whole seconds.
        userData.SetProfile((int)EProfile.PF_ACC_GameTime, (int)_cumulativeTime);

        for (int i = 0; i < userData.cultivateData.pets.Length; i++)
        {
            // Pets at level 0 are locked and are skipped entirely.
            if (userData.cultivateData.pets[i].lv > 0)
            {
                if (userData.cultivateData.pets[i].hunger > 0)
                {
                    // Hunger drains at the pet's falloff rate per frame second and is floored at
                    // 0.
                    userData.cultivateData.pets[i].hunger -= dt * userData.cultivateData.pets[i].hungerFalloffRate;
                    if (userData.cultivateData.pets[i].hunger < 0)
                        userData.cultivateData.pets[i].hunger = 0;
                    // The output countdown runs only while hunger is still at least 30 after this
                    // frame's drain. It uses real elapsed time and is clamped to exactly 0, which
                    // is the value GainPetDiamond tests for.
                    if (userData.cultivateData.pets[i].hunger >= 30)
                    {
                        userData.cultivateData.pets[i].outputCountDown -= dtelapsed;
                        if (userData.cultivateData.pets[i].outputCountDown <= 0)
                            userData.cultivateData.pets[i].outputCountDown = 0;
                    }
                }

                // Experience grows until level 20. Reaching expMax raises the level by one and
                // sets exp back to 0, dropping any overflow, so at most one level is gained per
                // frame.
                if (userData.cultivateData.pets[i].lv < 20)
                {
                    userData.cultivateData.pets[i].exp += dt * userData.cultivateData.pets[i].expGrowthCurrent;
                    if (userData.cultivateData.pets[i].exp >= userData.cultivateData.pets[i].expMax)
                    {
                        userData.cultivateData.pets[i].lv++;
                        userData.cultivateData.pets[i].exp = 0;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Pays out only when Update has run the countdown down to exactly 0. It then restarts the
    /// countdown at 79200, credits the pet's diamonds and returns that amount; otherwise it returns
    /// 0. It does not save.
    /// </summary>
    public int GainPetDiamond(int index)
    {
        if (userData.cultivateData.pets[index].outputCountDown == 0)
        {
            userData.cultivateData.pets[index].outputCountDown = 79200f;
            userData.coin_Diamond += userData.cultivateData.pets[index].outputDiamond;
            return userData.cultivateData.pets[index].outputDiamond;
        }
        return 0;
    }

    /// <summary>
    /// Returns 0 and changes nothing when the player owns none of the item. Otherwise it consumes
    /// one, adds hunger from FootAddHunger capped at 120 (110 plus 15 gives 120), and returns 1. A
    /// non-food item is still consumed but adds 0.
    /// </summary>
    public int Feed(EItemType itemType, int petIndex)
    {
        if (instance.userData.GetItemCount((int)itemType) <= 0)
        {
            return 0;
        }
        Umeng.Analytics.Event("Feed", "" + itemType.ToString());
        instance.userData.AddItemCount((int)itemType, -1);
        userData.cultivateData.pets[petIndex].hunger += FootAddHunger(itemType);
        if (userData.cultivateData.pets[petIndex].hunger > 120)
        {
            userData.cultivateData.pets[petIndex].hunger = 120;
        }
        return 1;
    }

    /// <summary>
    /// The three food tiers give 5, 10 and 15 hunger; any other item type gives 0.
    /// </summary>
    public static int FootAddHunger(EItemType itemType)
    {
        switch (itemType)
        {
            case EItemType.ET_Food_1:
                return 5;
            case EItemType.ET_Food_2:
                return 10;
            case EItemType.ET_Food_3:
                return 15;
            default:
                return 0;
        }
    }

    public CTitleData GetCurrentTitleData()
    {
        return GetTitleData(userData.rankLv);
    }

    /// <summary>
    /// The title one rank above the current one, which LevelUP grants.
    /// </summary>
    public CTitleData GetNextTitleData()
    {
        return GetTitleData(userData.rankLv + 1);
    }

    /// <summary>
    /// Both the choice between a table entry and a built entry and the table index come from
    /// userData.rankLv; lv only feeds the formulas. Built values grow linearly from lv 30. For
    /// example, lv 32 gives distance 1,890,000, gold 1,770,000, clown 58,000 and awardGold 54,000,
    /// with awards, icon and name copied from the last table entry.
    /// </summary>
    public CTitleData GetTitleData(int lv)
    {
        if (userData.rankLv >= titlesData.Length)
        {
            return new CTitleData()
            {
                distance = 1710000 + (lv - 30) * 90000,
                gold = 1630000 + (lv - 30) * 70000,
                clown = 52000 + (lv - 30) * 3000,
                awardGold = 50000 + (lv - 30) * 2000,
                lv = lv,
                awards = titlesData[titlesData.Length - 1].awards,
                titleIcon = titlesData[titlesData.Length - 1].titleIcon,
                titleName = titlesData[titlesData.Length - 1].titleName
            };
        }
        return titlesData[userData.rankLv];

    }

    /// <summary>
    /// True as soon as any buddy has a nonzero level.
    /// </summary>
    public bool isUnlockByBuddie()
    {
        for (int i = 0; i < userData.buddiesLv.Length; i++)
        {
            if (userData.buddiesLv[i] != 0)
                return true;
        }
        return false;
    }

    public bool isUnlockByBuddie(EBuddiesType type)
    {
        return GetBuddieLv(type) != 0;
    }

    /// <summary>
    /// Reports level 0 while no save is loaded.
    /// </summary>
    public int GetBuddieLv(EBuddiesType type)
    {
        if (userData == null)
        {
            return 0;
        }
        return userData.buddiesLv[(int)type];
    }

    /// <summary>
    /// Returns the first of buddy types 0 to 3 that is still locked, or -1 when all four are
    /// unlocked.
    /// </summary>
    public int GetBuddieNextUnLock()
    {
        for (int i = 0; i < 4; i++)
        {
            if (!isUnlockByBuddie((EBuddiesType)i))
            {
                return i;
            }
        }
        return -1;
    }

    public static float GetProfileByType(EProfile type)
    {
        return instance.userData.GetProfile((int)type);
    }


    /// <summary>
    /// Refuses, returning false, if the buddy is already unlocked. Otherwise it sets the buddy and
    /// the pet at the same index to level 1, gives the pet full hunger of 120, and saves.
    /// </summary>
    public bool UnLockBuddie(EBuddiesType type)
    {
        if (isUnlockByBuddie(type))
        {
            return false;
        }
        userData.buddiesLv[(int)type] = 1;
        userData.cultivateData.pets[(int)type].lv = 1;
        userData.cultivateData.pets[(int)type].hunger = 120;
        SaveUser();
        return true;
    }

    /// <summary>
    /// Gold and diamond payments are deducted only when affordable, and onResult is called at once
    /// with EPayType.NONE. RMB amounts 4, 8, 16 and 30 start the matching diamond purchase, which
    /// reports through onResult. Any other RMB amount does nothing and never calls onResult.
    /// Nothing is saved here.
    /// </summary>
    public void PayedRMB(ECoin type, int number, CPay.OnPayResult onResult)
    {
        Debug.Log("payedRMB:" + type+"number"+number);
        switch (type)
        {
            case ECoin.CT_Gold:
                {
                    if (number <= userData.coin_Gold)
                    {
                        userData.coin_Gold -= number;
                        onResult(true, EPayType.NONE, string.Empty);
                    }
                    else
                    {
                        onResult(false, EPayType.NONE, string.Empty);
                    }
                }
                break;
            case ECoin.CT_Diamond:
                {
                    if (number <= userData.coin_Diamond)
                    {
                        userData.coin_Diamond -= number;
                        onResult(true, EPayType.NONE, string.Empty);
                    }
                    else
                    {
                        onResult(false, EPayType.NONE, string.Empty);
                    }
                }
                break;
            case ECoin.CT_RMB:
                {
                    switch (number)
                    {
                        case 4:
                            CPay.Instance.Pay(EPayType.Diamond_1, onResult);
                            break;
                        case 8:
                            CPay.Instance.Pay(EPayType.Diamond_2, onResult);
                            break;
                        case 16:
                            CPay.Instance.Pay(EPayType.Diamond_3, onResult);
                            break;
                        case 30:
                            CPay.Instance.Pay(EPayType.Diamond_4, onResult);
                            break;
                        default:
                            break;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// The synchronous form of the gold and diamond cases. RMB and any other coin type return false
    /// with no change.
    /// </summary>
    public bool Payed(ECoin type, int number)
    {
        switch (type)
        {
            case ECoin.CT_Gold:
                {
                    if (number <= userData.coin_Gold)
                    {
                        userData.coin_Gold -= number;
                        return true;
                    }
                }
                break;
            case ECoin.CT_Diamond:
                {
                    if (number <= userData.coin_Diamond)
                    {
                        userData.coin_Diamond -= number;
                        return true;
                    }
                }
                break;
        }
        return false;
    }

    /// <summary>
    /// Depends on enum order: types before PF_ACC_Distance are single-run bests, replaced only by a
    /// larger value (a best of 500 stays when 300 arrives). PF_ACC_Distance and every later type
    /// are running totals and add num.
    /// </summary>
    public void UpdateProfile(EProfile profileType, int num)
    {
        if ((int)profileType < (int)EProfile.PF_ACC_Distance)
        {
            if (num > userData.GetProfile((int)profileType))
            {
                userData.SetProfile((int)profileType, num);
            }
        }
        else
        {
            userData.AddProfile((int)profileType, num);
        }
    }

    public void UnlockMount(int index)
    {
        // The index is cast straight to a buddy type, so it uses the same numbering as
        // EBuddiesType.
        UnLockBuddie((EBuddiesType)index);
    }

    /// <summary>
    /// Ends a run: it credits the run's gold, scores the result through AddScore to get the
    /// experience it returns, logs analytics, updates bests and totals, and saves. After that it
    /// uploads when networking is on and, in test mode, unlocks every buddy.
    /// </summary>
    public int GameClearing()
    {
        userData.coin_Gold += CGameManage.instance.goldNum;
        CDGameResult results = new CDGameResult();
        results.score = CGameManage.instance.GetScore();
        results.distance = (int)CGameManage.instance.distance;
        int addExp = userData.AddScore(results);

        UnityEngine.Debug.Log("GameClearing:" + addExp);
        Umeng.GA.FinishLevel("game");
        Umeng.Analytics.Event("over_gold", "" + CGameManage.instance.goldNum);
        Umeng.Analytics.Event("over_distance", "" + CGameManage.instance.distance);

        UpdateProfile(EProfile.PF_SIG_Coins, CGameManage.instance.goldNum);
        UpdateProfile(EProfile.PF_SIG_Score, CGameManage.instance.GetScore());
        UpdateProfile(EProfile.PF_SIG_Distance, (int)CGameManage.instance.distance);
        UpdateProfile(EProfile.PF_SIG_Clowns, CGameManage.instance.crashClowns);
        UpdateProfile(EProfile.PF_SIG_FireCircle, CGameManage.instance.crashFireRing);
        UpdateProfile(EProfile.PF_ACC_Coins, CGameManage.instance.goldNum);
        UpdateProfile(EProfile.PF_ACC_Distance, (int)CGameManage.instance.distance);
        UpdateProfile(EProfile.PF_ACC_Clowns, CGameManage.instance.crashClowns);
        UpdateProfile(EProfile.PF_ACC_FireCircle, CGameManage.instance.crashFireRing);
        SaveUser();

        // The upload and the activity update use the displayed distance, so a run distance of 1000
        // is sent as 2500.
        if (isNetWork)
        {
            CNetWorkManage.instance.UploadScore(results.score,(int)GetShowDistance( results.distance));
            CActivityManage.instance.UpdateFlyDistance((int)GetShowDistance(results.distance));
        }
        
        if (isTest)
        {
            // Each UnLockBuddie that actually unlocks something saves again.
            UnLockBuddie(EBuddiesType.BT_BENE);
            UnLockBuddie(EBuddiesType.BT_DUMBY);
            UnLockBuddie(EBuddiesType.BT_JULIA);
            UnLockBuddie(EBuddiesType.BT_RONAL);
        }

        return addExp;
    }

    /// <summary>
    /// Missions 0, 1 and 2 compare accumulated distance, coins and clowns with the current title's
    /// requirement. Any other index leaves both values at 0 and so reports done.
    /// </summary>
    public bool CheckIsMissionIsDone(int itemIndex)
    {
        int currentValue = 0;
        int requireNum = 0;
        switch (itemIndex)
        {
            case 0:
                currentValue = instance.userData.GetProfile((int)EProfile.PF_ACC_Distance);
                requireNum = instance.GetCurrentTitleData().distance;
                break;
            case 1:
                currentValue = instance.userData.GetProfile((int)EProfile.PF_ACC_Coins);
                requireNum = instance.GetCurrentTitleData().gold;
                break;
            case 2:
                currentValue = instance.userData.GetProfile((int)EProfile.PF_ACC_Clowns);
                requireNum = instance.GetCurrentTitleData().clown;
                break;
        }
        if (currentValue >= requireNum)
            return true;
        return false;
    }

    public void AddItem(int itemIndex, int number)
    {
        userData.AddItemCount(itemIndex, number);
    }

    /// <summary>
    /// Grants the next title's awards and gold, refuels, raises the accumulated totals to at least
    /// the title's thresholds, then advances the rank, clears stars and mission flags, and saves.
    /// </summary>
    public void LevelUP()
    {
        CTitleData tTitleData = GetNextTitleData();
        if (tTitleData == null)
            return;
        for (int i = 0; i < tTitleData.awards.Length; i++)
        {
            EGoodsType t = tTitleData.awards[i];
            switch (GetTypeForGoods(t))
            {
                case EItemTypeForGoods.ITF_Buddies:
                    // A buddy reward is decoded from its offset from GT_Buddies_JULIA: the tens
                    // give the buddy type and the units plus one give the level. For example,
                    // offset 11 gives type 1 at level 2. It applies only while that buddy is still
                    // at level 0.
                    int buddieType = (t - EGoodsType.GT_Buddies_JULIA) / 10;
                    int buddieLv = (t - EGoodsType.GT_Buddies_JULIA) % 10 + 1;
                    if (instance.userData.buddiesLv[buddieType] == 0)
                        instance.userData.buddiesLv[buddieType] = buddieLv;
                    break;
                case EItemTypeForGoods.ITF_Clothing:
                    // A locked outfit becomes GS_NoBuy, which makes it available to buy rather
                    // than owned; an outfit in any other state is left as it is.
                    int clothingIndex = t - EGoodsType.GT_Clothing_Default;
                    if (instance.userData.clothing[clothingIndex] == EGoodsState.GS_Lock)
                        instance.userData.clothing[clothingIndex] = EGoodsState.GS_NoBuy;
                    break;
                case EItemTypeForGoods.ITF_Missiles:
                    int missilesIndex = t - EGoodsType.GT_Missiles_Default;
                    if (instance.userData.missiles[missilesIndex] == EGoodsState.GS_Lock)
                        instance.userData.missiles[missilesIndex] = EGoodsState.GS_NoBuy;
                    break;
                case EItemTypeForGoods.ITF_Prop:
                    // Prop rewards go through the game UI rather than straight into the save.
                    CGameUI.instance.AddPropItem(t);
                    break;
            }
        }
        userData.coin_Gold += tTitleData.awardGold;
        // Tops fuel up to 5.1 only when it is below 5.
        if (userData.fuel < 5)
        {
            userData.fuel = 5.1f;
        }
        // Because accumulated types add their input, passing the difference lifts the total to the
        // threshold exactly. For example, 1,600,000 coins against 1,630,000 adds 30,000.
        if (instance.userData.GetProfile((int)EProfile.PF_ACC_Coins) < tTitleData.gold)
        {
            UpdateProfile(EProfile.PF_ACC_Coins, tTitleData.gold - instance.userData.GetProfile((int)EProfile.PF_ACC_Coins));
        }
        if (instance.userData.GetProfile((int)EProfile.PF_ACC_Clowns) < tTitleData.clown)
        {
            UpdateProfile(EProfile.PF_ACC_Clowns, tTitleData.clown - instance.userData.GetProfile((int)EProfile.PF_ACC_Clowns));
        }
        if (instance.userData.GetProfile((int)EProfile.PF_ACC_Distance) < tTitleData.distance)
        {
            UpdateProfile(EProfile.PF_ACC_Distance, tTitleData.distance - instance.userData.GetProfile((int)EProfile.PF_ACC_Distance));
        }
        // The rank goes up only after the rewards are granted, because GetNextTitleData above
        // relies on the old rank.
        userData.rankLv++;
        userData.currentStarNum = 0;
        for (int i = 0; i < userData.missionIsDone.Length; i++)
        {
            userData.missionIsDone[i] = false;
        }
        SaveUser();
    }

    /// <summary>
    /// Localized display name per buddy; any other value gives an empty string.
    /// </summary>
    public static string GetBuddieName(EBuddiesType type)
    {
        switch (type)
        {
            case EBuddiesType.BT_BENE:
                return Localization.instance.Get("bene");
            case EBuddiesType.BT_DUMBY:
                return Localization.instance.Get("dumby");
            case EBuddiesType.BT_JULIA:
                return Localization.instance.Get("julia");
            case EBuddiesType.BT_RONAL:
                return Localization.instance.Get("ronal");
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Maps each goods type to its sprite path; any type not listed here returns an empty string.
    /// </summary>
    public static string GetGoodsSpriteName(EGoodsType type)
    {
        string spriteName = string.Empty;
        switch (type)
        {
            case EGoodsType.GT_Clothing_8:
                spriteName = "clothin/war_man";
                break;
            case EGoodsType.GT_Missiles_Default:
                spriteName = "missle/sharkle";
                break;
            case EGoodsType.GT_Clothing_14:
                spriteName = "clothin/monkey_king";
                break;
            case EGoodsType.GT_Missiles_1:
                spriteName = "missle/eagle";
                break;
            case EGoodsType.GT_Missiles_10:
                spriteName = "missle/angel";
                break;
            case EGoodsType.GT_Missiles_13:
                spriteName = "missle/ninja";
                break;
            case EGoodsType.GT_Clothing_9:
                spriteName = "clothin/duck_men";
                break;
            case EGoodsType.GT_Clothing_12:
                spriteName = "clothin/clown";
                break;
            case EGoodsType.GT_Missiles_6:
                spriteName = "missle/motor";
                break;
            case EGoodsType.GT_Missiles_11:
                spriteName = "missle/burger";
                break;
            case EGoodsType.GT_Clothing_3:
                spriteName = "clothin/quater_back";
                break;
            case EGoodsType.GT_Clothing_2:
                spriteName = "clothin/men_in_black";
                break;
            case EGoodsType.GT_Missiles_8:
                spriteName = "missle/war_machine";
                break;
            case EGoodsType.GT_Missiles_3:
                spriteName = "missle/football";
                break;
            case EGoodsType.GT_Clothing_5:
                spriteName = "clothin/rock_star";
                break;
            case EGoodsType.GT_Clothing_11:
                spriteName = "clothin/chef";
                break;
            case EGoodsType.GT_Missiles_12:
                spriteName = "missle/box";
                break;
            case EGoodsType.GT_Missiles_5:
                spriteName = "missle/rock";
                break;
            case EGoodsType.GT_Missiles_4:
                spriteName = "missle/pirate_ship";
                break;
            case EGoodsType.GT_Missiles_9:
                spriteName = "missle/duck";
                break;
            case EGoodsType.GT_Clothing_10:
                spriteName = "clothin/superhero";
                break;
            case EGoodsType.GT_Clothing_6:
                spriteName = "clothin/king_of_motor";
                break;
            case EGoodsType.GT_Clothing_1:
                spriteName = "clothin/kufu_master";
                break;
            case EGoodsType.GT_Clothing_7:
                spriteName = "clothin/doctor_weird";
                break;
            case EGoodsType.GT_Missiles_7:
                spriteName = "missle/docotor";
                break;
            case EGoodsType.GT_Clothing_4:
                spriteName = "clothin/capitain_cook";
                break;
            case EGoodsType.GT_Missiles_2:
                spriteName = "missle/x-52";
                break;
            case EGoodsType.GT_Missiles_14:
                spriteName = "missle/cloud";
                break;
            case EGoodsType.GT_Clothing_13:
                spriteName = "clothin/ninja";
                break;
            case EGoodsType.GT_Clothing_Default:
                spriteName = "clothin/rox";
                break;
            case EGoodsType.GT_Buddies_BENE_Upgrade:
                spriteName = "rider/beehive_rocket2";
                break;
            case EGoodsType.GT_Buddies_RONAL:
                spriteName = "rider/sliver_jumper";
                break;
            case EGoodsType.GT_Buddies_DUMBY_Upgrade:
                spriteName = "rider/pink_balloon2";
                break;
            case EGoodsType.GT_Buddies_RONAL_Upgrade:
                spriteName = "rider/sliver_jumper2";
                break;
            case EGoodsType.GT_Buddies_DUMBY:
                spriteName = "rider/pink_balloon";
                break;
            case EGoodsType.GT_Buddies_JULIA:
                spriteName = "rider/banana_rider";
                break;
            case EGoodsType.GT_Buddies_JULIA_Upgrade:
                spriteName = "rider/banana_rider2";
                break;
            case EGoodsType.GT_Buddies_BENE:
                spriteName = "rider/beehive_rocket";
                break;
            case EGoodsType.GT_SIG_Diamond20:
                spriteName = "bank/gem1";
                break;
        }
        return spriteName;
    }

    /// <summary>
    /// Classifies by enum order, testing from the highest range down: values above
    /// GT_OTHER_NOT_LOCK are props, then buddies, clothing and missiles. Anything below
    /// GT_Missiles_Default is ITF_NONE.
    /// </summary>
    public static EItemTypeForGoods GetTypeForGoods(EGoodsType type)
    {
        EItemTypeForGoods itemType = EItemTypeForGoods.ITF_NONE;
        if (type > EGoodsType.GT_OTHER_NOT_LOCK)
        {
            itemType = EItemTypeForGoods.ITF_Prop;
        }
        else if (type >= EGoodsType.GT_Buddies_JULIA)
        {
            itemType = EItemTypeForGoods.ITF_Buddies;
        }
        else if (type >= EGoodsType.GT_Clothing_Default)
        {
            itemType = EItemTypeForGoods.ITF_Clothing;
        }
        else if (type >= EGoodsType.GT_Missiles_Default)
        {
            itemType = EItemTypeForGoods.ITF_Missiles;
        }
        return itemType;
    }

    /// <summary>
    /// Divides the offset from GT_SIG_Food_1 by 100 and adds the result to ET_Food_1. For example,
    /// an offset of 200 gives ET_Food_1 + 2.
    /// </summary>
    public static EItemType GetFoodTypeWishGoods(EGoodsType type)
    {
        int num = type - EGoodsType.GT_SIG_Food_1;
        num = num / 100 + (int)EItemType.ET_Food_1;
        return (EItemType)num;
    }

    /// <summary>
    /// Converts internal distance to displayed distance; used for uploads and activity updates.
    /// </summary>
    public static float GetShowDistance(float distance)
    {
        return distance * 2.5f;
    }
}

public class CDPlayerInfo
{
    public int ranking;
    public string id;
    public string name;
    public int lv;
    public int score;
    public int maxScore;
    public int sigDistance;
    public int sigFireCircle;
    public int clothing;
    public int missiles;

    public CDPlayerInfo()
    {

    }

    /// <summary>
    /// Fields appear in the string in this order: ranking, id, name, lv, score, clothing, missiles,
    /// maxScore, sigDistance, sigFireCircle. Fewer than ten parts raise IndexOutOfRangeException,
    /// and a non-numeric field raises FormatException.
    /// </summary>
    public CDPlayerInfo(string msg, char decollator = '#')
    {
        string[] strs = msg.Split(decollator);
        ranking = int.Parse(strs[0]);
        id = strs[1];
        name = strs[2];
        lv = int.Parse(strs[3]);
        score = int.Parse(strs[4]);
        clothing = int.Parse(strs[5]);
        missiles = int.Parse(strs[6]);
        maxScore = int.Parse(strs[7]);
        sigDistance = int.Parse(strs[8]);
        sigFireCircle = int.Parse(strs[9]);
    }
}

public class CNetWorkWebservice : MonoBehaviour
{
    // The game server's host; the ranking server is its port 8080. A host given with a port ("127.0.0.1:PORT")
    // is one server that answers the ranking calls under /paihang/.
    public string serverAddress = "203.0.113.10";
    /// <summary>
    /// Like the ranking prefix, it reads _instance, so it needs Awake to have run first.
    /// </summary>
    static string URL_PREFIX { get { return "http://" + _instance.serverAddress + "/webservice_rox.asmx/"; } }
    static string URL_PREFIX_PAIHANG { get { return "http://" + _instance.serverAddress + (_instance.serverAddress.Contains(":") ? "/paihang/" : ":8080/"); } }

    static CNetWorkWebservice _instance;
    public static CNetWorkWebservice instance
    {
        get
        {
            return _instance;
        }
    }
    /// <summary>
    /// error is null on success; msg is then the reply text.
    /// </summary>
    public delegate void OnReceive(string msg, string error = null);
    public delegate void OnReceiveJson(LitJson.JsonData jsonData, string error = null);

    public string testMsg;
    public bool awakeTest;
    public string key;
    public CUIMessageBox messageBox;

    /// <summary>
    /// Busy indicator shown while modal requests are outstanding.
    /// </summary>
    public GameObject mJuhua;
    /// <summary>
    /// Number of modal requests still waiting; the indicator is hidden when it returns to 0.
    /// </summary>
    private int mJuhuaCount;

    #region Webservice
    /// <summary>
    /// Sends to the ranking server. isModal is forced to false, so these calls never show the
    /// indicator. The key goes first as lowercase "key", then each escaped parameter, with a null
    /// value sent as empty. With a null dictionary no query string is added at all, not even the
    /// key.
    /// </summary>
    public static void SendMsgJ(string funName, Dictionary<string, string> param, OnReceiveJson onReceive, bool isModal = false)
    {
        isModal = false;
        string sMsg = URL_PREFIX_PAIHANG + funName;
        if (param != null)
        {
            sMsg += "?key=" + _instance.key;
            foreach (string name in param.Keys)
            {
                sMsg += "&";
                sMsg += WWW.EscapeURL(name) + "=";
                sMsg += WWW.EscapeURL(param[name] ?? string.Empty);
            }
        }
        _instance.StartCoroutine(_instance.SendMsgAsync(sMsg, onReceive,isModal));
    }

    /// <summary>
    /// Waits for the reply and settles the modal counter before calling back. The text is cut at
    /// the first '{' and wrapped in brackets so it parses as a JSON array. Replies with no '{' are
    /// reported as "no json", and any transport error is reported as "404".
    /// </summary>
    IEnumerator SendMsgAsync(string msg, OnReceiveJson onReceive,bool isModal)
    {
        // The key is masked in the logged URL whenever it is set.
        Debug.Log("url:" + (string.IsNullOrEmpty(key) ? msg : msg.Replace(key, "***")));
        WWW www = new WWW(msg);
        yield return www;
        if (isModal)
        {
            _instance.mJuhuaCount--;
            if (_instance.mJuhuaCount == 0)
            {
                _instance.mJuhua.SetActive(false);
            }
        }
        if (onReceive != null)
        {
            if (string.IsNullOrEmpty(www.error))
            {
                Debug.Log(www.text);
                int start = www.text.IndexOf('{');
                if (start < 0)
                {
                    onReceive(null, "no json: " + www.text);
                    yield break;
                }
                string message = www.text.Substring(start);
                message = "[" + message + "]";
                
                LitJson.JsonData jarr = LitJson.JsonMapper.ToObject(message);
                onReceive(jarr);
            }
            else
            {
                onReceive(null, "404");
            }
        }
    }

    /// <summary>
    /// Sends to the game web service. Modal calls show the indicator and count themselves before
    /// the request starts. The key parameter here is capitalised "Key".
    /// </summary>
    public static void SendMsg(string funName, Dictionary<string, string> param, OnReceive onReceive, bool isModal = false)
    {
        if (isModal)
        {
            _instance.mJuhua.SetActive(true);
            _instance.mJuhuaCount++;
        }
        string sMsg = URL_PREFIX + funName;
        if (param != null)
        {
            sMsg += "?Key="+_instance.key;
            foreach (string name in param.Keys)
            {
                sMsg += "&";
                sMsg += WWW.EscapeURL(name) + "=";
                sMsg += WWW.EscapeURL(param[name] ?? string.Empty);
            }
        }
        _instance.StartCoroutine(_instance.SendMsgAsync(sMsg, onReceive,isModal));
    }

    /// <summary>
    /// Sends a ready-made URL without the prefix, key or indicator.
    /// </summary>
    public static void SendMsg(string url, OnReceive onReceive)
    {
        _instance.StartCoroutine(_instance.SendMsgAsync(url, onReceive, false));
    }

    /// <summary>
    /// Parses the reply as XML, with XmlResolver set to null so no external DTDs or entities are
    /// fetched. It passes on the text of the document's second top-level node, which is the root
    /// element when an XML declaration comes first. On a transport error it passes an empty string
    /// together with the error.
    /// </summary>
    IEnumerator SendMsgAsync(string msg, OnReceive onReceive,bool isModal)
    {
        Debug.Log("url:" + (string.IsNullOrEmpty(key) ? msg : msg.Replace(key, "***")));
        WWW www = new WWW(msg);
        yield return www;
        if(isModal)
        {
            _instance.mJuhuaCount--;
            if (_instance.mJuhuaCount == 0)
            {
                _instance.mJuhua.SetActive(false);
            }
        }
        if (onReceive != null)
        {
            if (string.IsNullOrEmpty(www.error))
            {
                System.Xml.XmlDocument xd = new System.Xml.XmlDocument();
                xd.XmlResolver = null;
                xd.LoadXml(www.text);
                Debug.Log(xd.FirstChild.NextSibling.InnerText);
                onReceive(xd.FirstChild.NextSibling.InnerText);
            }
            else
            {
                onReceive(string.Empty, www.error);
            }
        }
    }
    #endregion



    /// <summary>
    /// A second instance logs an error and leaves the first one as the singleton.
    /// </summary>
    void Awake()
    {
        if (_instance != null)
        {
            Debug.LogError("The network have multiple instances!");
            return;
        }
        _instance = this;
    }

    void Start()
    {
        // When awakeTest is set, sends testMsg as a raw URL and logs the reply.
        if (awakeTest)
        {
            CNetWorkWebservice.SendMsg(testMsg, new OnReceive(OnTestReceive));
        }
    }

    void OnTestReceive(string msg, string error)
    {
        Debug.Log(msg);
    }
}
