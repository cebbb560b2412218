/*
 * Defines the saved player record and a ranking entry. Currency, fuel, item counts and profile
 * values are stored minus CSecretKey.secretkey and returned plus it. Writing through a currency or
 * fuel property re-keys everything through CSecretKey.Chanage. The item and profile Set and Add
 * methods write the raw arrays without re-keying. Equipment is a state per slot, with one slot
 * marked GS_Equit. CreateInit builds a new player, and AddScore keeps the ranking list sorted from
 * highest score down.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;


[System.Serializable]
public class CDGameResult
{
    public int score;
    public int distance;
}

[System.Serializable]
public class CUserData
{
    /// <summary>
    /// 设备码
    /// </summary>
    public string deviceID;

    public string nickname;

    /// <summary>
    /// 排名:0为不进入排名
    /// </summary>
    public int rankLv;

    /// <summary>
    /// 当前星级数
    /// </summary>
    public int currentStarNum;


    /// <summary>
    /// 加密钥匙
    /// </summary>
    public int secretkey;

    /// <summary>
    /// 礼包领取次数
    /// </summary>
    public int[] giftBagCount;

    /// <summary>
    /// 金币
    /// </summary>
    [SerializeField]
    private int _coin_Gold;


    /// <summary>
    /// 幸运抽奖券
    /// </summary>
    [SerializeField]
    private int _coin_LuckyDraw;

    /// <summary>
    /// 钻石
    /// </summary>
    [SerializeField]
    private int _coin_Diamond;

    /// <summary>
    /// 飞行燃料
    /// </summary>
    [SerializeField]
    private float _fuel;
    /// <summary>
    /// 排行榜
    /// </summary>
    public CDGameResult[] rankingList;

    /// <summary>
    /// 培养信息
    /// </summary>
    public CCultivateData cultivateData;

    public int[] buddiesLv;

    public int[] upgradeItem;

    /// <summary>
    /// 道具数量
    /// </summary>
    [SerializeField]
    private int[] _items;

    /// <summary>
    /// 记录时间
    /// </summary>
    public string recordTime;

    /// <summary>
    /// 服装
    /// </summary>
    public EGoodsState[] clothing;

    /// <summary>
    /// 武器
    /// </summary>
    public EGoodsState[] missiles;

    /// <summary>
    /// 死亡标记的保存
    /// </summary>
    public List<float> deathPoint;

    /// <summary>
    /// 音效开关
    /// </summary>
    public bool soundOnoff;
    /// <summary>
    /// 音乐开关
    /// </summary>
    public bool musicOnoff;

    /// <summary>
    /// 上次选择的动物类型
    /// </summary>
    public EBuddiesType selectBuddie;

    /// <summary>
    /// 动物的类型标记
    /// </summary>
    public int[] buddiesSelectType;

    /// <summary>
    /// 炮塔数据
    /// </summary>
    [SerializeField]
    private int[] _profiles;

    /// <summary>
    /// 完成每月的任务情况
    /// </summary>
    public bool[] missionIsDone;

    /// <summary>
    /// 用户通关新手教学标记
    /// </summary>
    public bool tutoral_food;

    /// <summary>
    /// Reading gives the stored value plus the key. Writing stores value minus the key, then
    /// re-keys all masked values unless a re-key is already running.
    /// </summary>
    public int coin_Gold
    {
        get { return _coin_Gold + CSecretKey.secretkey; }
        set
        {
            _coin_Gold = value - CSecretKey.secretkey;
            if (!CSecretKey.isChange)
            {
                CSecretKey.Chanage(0);
            }
        }
    }

    public int coin_LuckyDraw
    {
        get { return _coin_LuckyDraw + CSecretKey.secretkey; }
        set
        {
            _coin_LuckyDraw = value - CSecretKey.secretkey;
            if (!CSecretKey.isChange)
            {
                CSecretKey.Chanage(0);
            }
        }
    }

    public int coin_Diamond
    {
        get { return _coin_Diamond + CSecretKey.secretkey; }
        set
        {
            _coin_Diamond = value - CSecretKey.secretkey;
            if (!CSecretKey.isChange)
            {
                CSecretKey.Chanage(0);
            }
        }
    }

    public float fuel
    {
        get { return _fuel + CSecretKey.secretkey; }
        set
        {
            _fuel = value - CSecretKey.secretkey;
            if (!CSecretKey.isChange)
            {
                CSecretKey.Chanage(0);
            }
        }
    }


    /// <summary>
    /// Index 1 is used as the revive item and ET_HeadDash as the head start. An index outside the
    /// array throws.
    /// </summary>
    public int GetItemCount(int index)
    {
        return _items[index] + CSecretKey.secretkey;
    }

    public void SetItemCount(int index, int count)
    {
        _items[index] = count - CSecretKey.secretkey;
    }

    /// <summary>
    /// Adds to the raw slot, so the readable count changes by exactly count under the current key;
    /// CSecretKey.Chanage relies on this to shift slots.
    /// </summary>
    public void AddItemCount(int index, int count)
    {
        _items[index] = count + _items[index];
    }

    public int GetProfile(int index)
    {
        return _profiles[index] + CSecretKey.secretkey;
    }

    public void SetProfile(int index, int count)
    {
        _profiles[index] = count - CSecretKey.secretkey;
    }

    public void AddProfile(int index, int count)
    {
        _profiles[index] = count + _profiles[index];
    }


    /// <summary>
    /// 获取当前选择着的服装
    /// </summary>
    [XmlIgnore]
    public EClothingType selectClothing
    {
        // If no slot is equipped, the getter repairs the array by equipping slot 0, so a read can
        // change data.
        get
        {
            for (int i = 0; i < clothing.Length; i++)
            {
                if (clothing[i] == EGoodsState.GS_Equit)
                {
                    return (EClothingType)i;
                }
            }
            clothing[0] = EGoodsState.GS_Equit;
            return EClothingType.CT_Clothing_Default;
        }
        set
        {
            // Unequips the current slot before equipping the new one, so exactly one slot ends up
            // equipped; setting the same value leaves it equipped.
            clothing[(int)selectClothing] = EGoodsState.GS_UnEquit;
            clothing[(int)value] = EGoodsState.GS_Equit;
        }
    }


    [XmlIgnore]
    public EClothingType selectMissiles
    {
        // Missile slots are indexed with EClothingType values, as in the clothing property.
        get
        {
            for (int i = 0; i < missiles.Length; i++)
            {
                if (missiles[i] == EGoodsState.GS_Equit)
                {
                    return (EClothingType)i;
                }
            }
            missiles[0] = EGoodsState.GS_Equit;
            return EClothingType.CT_Clothing_Default;
        }
        set
        {
            missiles[(int)selectMissiles] = EGoodsState.GS_UnEquit;
            missiles[(int)value] = EGoodsState.GS_Equit;
        }
    }


    /// <summary>
    /// 获取目前选中的服装下标
    /// </summary>
    /// <returns></returns>
    public int GetIndexForClothing()
    {
        // Unlike selectClothing, this returns 0 without equipping anything when no slot is
        // equipped.
        for (int i = 0; i < clothing.Length; i++)
        {
            if (clothing[i] == EGoodsState.GS_Equit)
            {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// 获取目前选中的武器下标
    /// </summary>
    /// <returns></returns>
    public int GetIndexForMissiles()
    {
        for (int i = 0; i < missiles.Length; i++)
        {
            if (missiles[i] == EGoodsState.GS_Equit)
            {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// Moves the new result down the list, pushing each beaten entry one place lower; the last
    /// entry falls off. Example: scores 50,40,30 and new 45 give 50,45,40 and return 1. A tie does
    /// not displace an entry. It returns 10 when nothing is beaten.
    /// </summary>
    public int AddScore(CDGameResult result)
    {
        int index = 10;
        CDGameResult currentResult = result;
        for (int i = 0; i < rankingList.Length; i++)
        {
            if (currentResult.score > rankingList[i].score)
            {
                if (index == 10)
                {
                    index = i;
                }
                CDGameResult r = rankingList[i];
                rankingList[i] = currentResult;
                currentResult = r;
            }
            else
            {
                continue;
            }
        }
        return index;
    }


    /// <summary>
    /// A new player's data: every array sized by its enum, the default clothing and missile
    /// equipped (the others locked), no buddy, full fuel, sound and music on. The hidden values
    /// are stored for a secret key of 0; CGameData.Awake re-keys a new player.
    /// </summary>
    public static CUserData CreateInit()
    {
        CUserData data = new CUserData();
        data._fuel = 5;
        data._items = new int[(int)EItemType.ET_Count];
        data._profiles = new int[(int)EProfile.PF_ACC_GameTime + 1];
        // One counter for each pay type from FirstTopUpPacks through SkinPacks4 inclusive.
        data.giftBagCount = new int[(int)EPayType.SkinPacks4 - (int)EPayType.FirstTopUpPacks + 1];
        data.rankingList = new CDGameResult[10];
        for (int i = 0; i < data.rankingList.Length; i++)
            data.rankingList[i] = new CDGameResult();
        data.clothing = new EGoodsState[(int)EClothingType.CT_Clothing_14 + 1];
        data.missiles = new EGoodsState[data.clothing.Length];
        data.clothing[0] = data.missiles[0] = EGoodsState.GS_Equit;
        data.buddiesLv = new int[(int)EBuddiesType.BT_RONAL + 1];
        data.upgradeItem = new int[(int)EUpgradeType.UT_TimeDecrease + 1];
        data.buddiesSelectType = new int[data.buddiesLv.Length];
        data.selectBuddie = EBuddiesType.BT_Rocket;
        data.cultivateData = new CCultivateData();
        data.cultivateData.pets = new CCultivateData.CCPet[data.buddiesLv.Length];
        for (int i = 0; i < data.cultivateData.pets.Length; i++)
        {
            // A full belly (120) lasts a day; exp per second at hunger > 99, > 49, > 30.
            data.cultivateData.pets[i] = new CCultivateData.CCPet();
            data.cultivateData.pets[i].hungerFalloffRate = 120f / 86400f;
            data.cultivateData.pets[i].expGrowthRate = new float[] { 0.1f, 0.05f, 0.02f };
        }
        data.missionIsDone = new bool[3];
        data.deathPoint = new List<float>();
        data.soundOnoff = data.musicOnoff = true;
        return data;
    }


    /// <summary>
    /// Stores ticks as a decimal string. GetRecordTime parses it back, and long.Parse throws if
    /// recordTime is null or not a number.
    /// </summary>
    public void SetRecordTime(long ticks)
    {
        recordTime = ticks.ToString();
    }

    public long GetRecordTime()
    {
        return long.Parse(recordTime);
    }


}
