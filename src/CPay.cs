/*
 * Handles purchases through an Android activity. A static Instance is set in Awake, and a table
 * maps each EPayType to its billing code, description, price and name. Pay stores the type and
 * callback, then shows a confirm box. Confirming calls the activity's PayEgame with the type's
 * code. The activity answers by calling PayResult with a "flag|alias,mark" message, which is
 * parsed and sent to the stored callback. Payment success is also reported to analytics and to the
 * top-up reward tracker.
 */
using UnityEngine;
using System.Collections.Generic;

public class CPay : MonoBehaviour {

    /// <summary>
    /// Set in Awake; the static helpers read the price table through it.
    /// </summary>
    public static CPay Instance;

    public string testID;

    /// <summary>
    /// One purchasable entry. coding is the billing code sent to the activity and matched back in
    /// PayResult, and price is whole yuan in the shown text.
    /// </summary>
    public class ItemInfo
    {
        public EPayType type;
        public string coding;
        public string describe;
        public int price;
        public string name;
        public ItemInfo()
        {
        }

        public ItemInfo(EPayType _type,string _coding, string _de, int _pri,string _name)
        {
            type = _type;
            coding = _coding;
            describe = _de;
            price = _pri;
            name = _name;
        }
    }

    public string logMsg = string.Empty;

    void Awake()
    {
        Debug.Log(CPlugTool.ToUTF8("skljdskljsdfklljk老师肯德基") + "sssssssssssssssssssssssssssssssss");
        Instance = this;
        InitTypeDic();
    }

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Appends the message to logMsg; no other code shown calls it.
    /// </summary>
    void ComeOnBaby(string msg)
    {
        logMsg += "\n come:" + msg;
    }


    public delegate void OnPayResult(bool isOK, EPayType type, string mark);

    /// <summary>
    /// Callback for the purchase in progress. PayResult clears it after use, so one result reaches
    /// each Pay call.
    /// </summary>
    OnPayResult _onPayResult;

    /// <summary>
    /// The string built first is replaced by whatever the activity's GetDeviceID method returns.
    /// </summary>
    public static string GetDeviceID()
    {
        string device = Instance.testID + "dsxds24d";
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                device = jo.Call<string>("GetDeviceID");
            }
        }
        return device;
    }



    #region 游戏功能点支付


    Dictionary<EPayType, ItemInfo> _typeDic;

    public Dictionary<EPayType, ItemInfo> itemInfos
    {
        get { return _typeDic; }
    }


    /// <summary>
    /// Builds one entry per purchasable type. Dictionary.Add throws on a duplicate key, so each
    /// type appears once.
    /// </summary>
    void InitTypeDic()
    {
        _typeDic = new Dictionary<EPayType, ItemInfo>();
        _typeDic.Add(EPayType.Diamond_1, new ItemInfo(EPayType.Diamond_1, "144593", string.Empty, 3, "钻石100个"));
        _typeDic.Add(EPayType.Diamond_2, new ItemInfo(EPayType.Diamond_2, "144594", string.Empty, 6, "钻石200送20个"));
        _typeDic.Add(EPayType.Diamond_3, new ItemInfo(EPayType.Diamond_3, "144595", string.Empty, 12, "钻石400送50个"));
        _typeDic.Add(EPayType.Diamond_4, new ItemInfo(EPayType.Diamond_4, "144596", string.Empty, 20, "钻石800送200个"));
        _typeDic.Add(EPayType.UpLevel_1, new ItemInfo(EPayType.UpLevel_1, "144597", "不超过6级", 2, "一键升级1"));
        _typeDic.Add(EPayType.UpLevel_2, new ItemInfo(EPayType.UpLevel_2, "144598", "不超过12级", 3, "一键升级2"));
        _typeDic.Add(EPayType.UpLevel_3, new ItemInfo(EPayType.UpLevel_3, "144599", "不超过18级", 4, "一键升级3"));
        _typeDic.Add(EPayType.UpLevel_4, new ItemInfo(EPayType.UpLevel_4, "144600", "不超过24级", 6, "一键升级4"));
        _typeDic.Add(EPayType.UpLevel_5, new ItemInfo(EPayType.UpLevel_5, "144601", "不超过30级", 8, "一键升级5"));
        _typeDic.Add(EPayType.SupperSnacks, new ItemInfo(EPayType.SupperSnacks, "144602", "一次喂饱所有动物", 10, "超级零食"));
        _typeDic.Add(EPayType.SpurtPacks, new ItemInfo(EPayType.SpurtPacks, "144603", "5个冲刺", 1, "冲刺道具包"));
        _typeDic.Add(EPayType.RevivePacks, new ItemInfo(EPayType.RevivePacks, "144604", "5个复活", 3, "复活道具包"));
        _typeDic.Add(EPayType.FirstTopUpPacks, new ItemInfo(EPayType.FirstTopUpPacks, "144605", "220个钻石，50000金币，5个冲刺，5个复活", 6, "首充礼包"));
        _typeDic.Add(EPayType.SkinPacks1, new ItemInfo(EPayType.SkinPacks1, "144606", "海盗与幽灵号，机车之王及飞行哈雷", 15, "狂野系列皮肤礼包"));
        _typeDic.Add(EPayType.SkinPacks2, new ItemInfo(EPayType.SkinPacks2, "144607", "黑衣人及X-52，怪诞博士及诡异试管", 15, "科幻系列皮肤礼包"));
        _typeDic.Add(EPayType.SkinPacks3, new ItemInfo(EPayType.SkinPacks3, "144608", "小小忍者及风之密卷", 18, "忍者皮肤礼包"));
        _typeDic.Add(EPayType.SkinPacks4, new ItemInfo(EPayType.SkinPacks4, "144609", "孙悟空及筋斗云", 20, "孙悟空皮肤礼包"));


    }


    EPayType _currentType;

    OnPayResult _currentResult;

    /// <summary>
    /// Builds the confirm text from name and price, adding the description in parentheses when it
    /// is not empty. An unknown type throws KeyNotFoundException.
    /// </summary>
    public static string GetDescribeByType(EPayType type)
    {
        if (string.IsNullOrEmpty(Instance.itemInfos[type].describe))
        {
            return "购买" + Instance.itemInfos[type].name + "，需支付信息费" + Instance.itemInfos[type].price + "元，需发送1条短信，" + Instance.itemInfos[type].price + "元/条（不含通信费）";
        }
        else
        {
            return "购买" + Instance.itemInfos[type].name + "(" + Instance.itemInfos[type].describe + ")，需支付信息费" + Instance.itemInfos[type].price + "元，需发送1条短信，" + Instance.itemInfos[type].price + "元/条（不含通信费）";
        }

    }

    /// <summary>
    /// Enum.Parse throws on a name that is not an EPayType member.
    /// </summary>
    public static EPayType GetTypeByString(string type)
    {
        return (EPayType)System.Enum.Parse(typeof(EPayType), type);
    }

    /// <summary>
    /// Reverse lookup from billing code to type. An unmatched code falls back to Diamond_1.
    /// </summary>
    public EPayType GetTypeByAlia(string alis)
    {
        foreach (ItemInfo info in _typeDic.Values)
        {
            if (info.coding == alis)
            {
                return info.type;
            }
        }
        return EPayType.Diamond_1;
    }

    public string GetEGamesAlias(EPayType type)
    {
        return _typeDic[type].coding;
    }

    /// <summary>
    /// Only one purchase is tracked at a time; a second Pay before the result arrives overwrites
    /// the stored type and callback.
    /// </summary>
    public void Pay(EPayType type, OnPayResult onPayResult)
    {
        _currentType = type;
        _onPayResult = onPayResult;
        CGameUI.instance.pTooltip.ShowBox(GetDescribeByType(type), OnSurePay, Localization.instance.Get("sure"));
    }

    /// <summary>
    /// Button 0 is the confirm button. Any other index closes the box without paying.
    /// </summary>
    private void OnSurePay(int btIndex)
    {
        if (btIndex == 0)
        {
            CGameUI.instance.mJuhua.gameObject.SetActive(true);
            string code = GetEGamesAlias(_currentType);
            string billing = _currentType.ToString();
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    // The last argument names the Unity method, PayResult, that receives the
                    // outcome.
                    jo.Call<string>("PayEgame", code, "md", "android", "PayResult");
                }
            }
        }
    }

    #endregion

    void Update()
    {
    }

    /// <summary>
    /// The button's GameObject name must equal an EPayType member. Revive packs are refused above
    /// 25 diamonds and spurt packs above 1200 gold.
    /// </summary>
    void PayRMBByBtn(GameObject go)
    {
        EPayType type = (EPayType)System.Enum.Parse(typeof(EPayType), go.name);
        bool canPay = true;
        if (type == EPayType.RevivePacks)
        {
            if (CGameData.instance.userData.coin_Diamond > 25)
            {
                canPay = false;
            }
        }
        else if (type == EPayType.SpurtPacks)
        {
            if (CGameData.instance.userData.coin_Gold > 1200)
            {
                canPay = false;
            }
        }
        else if (type == EPayType.UpLevel_1)
        {
            // The one-key upgrade tier follows the current rank level: rankLv 13 selects
            // UpLevel_3, and 24 or more selects UpLevel_5.
            if (CGameData.instance.userData.rankLv < 6)
            {
                type = EPayType.UpLevel_1;
            }
            else if (CGameData.instance.userData.rankLv < 12)
            {
                type = EPayType.UpLevel_2;
            }
            else if (CGameData.instance.userData.rankLv < 18)
            {
                type = EPayType.UpLevel_3;
            }
            else if (CGameData.instance.userData.rankLv < 24)
            {
                type = EPayType.UpLevel_4;
            }
            else
            {
                type = EPayType.UpLevel_5;
            }


        }


        if (canPay)
        {
            CPay.Instance.Pay(type, CGameUI.instance.OnPayResult);
        }
    }

    /// <summary>
    /// Expects "flag|alias,mark", e.g. "true|CODE,xyz": contents[0] is the flag, results[0] the
    /// billing code and results[1] the mark. A message without "|" or "," throws
    /// IndexOutOfRangeException.
    /// </summary>
    public void PayResult(string msg)
    {
        CGameUI.instance.mJuhua.gameObject.SetActive(false);
        string[] contents = msg.Split('|');
        string[] results = contents[1].Split(',');
        Debug.Log(msg);
        if (contents[0].Equals("true"))
        {
            // On success, the callback, analytics and top-up reward update all run only if a
            // callback is pending.
            if (_onPayResult != null)
            {
                EPayType type = GetTypeByAlia(results[0]);
                _onPayResult(true, type, results[1]);
                _onPayResult = null;
                //支付成功上传游戏分析数据
                ItemInfo info = CPay.Instance.itemInfos[type];
                Umeng.GA.Pay(info.price, Umeng.GA.PaySource.Source9,info.price);
                Dictionary<string, string> det = new Dictionary<string, string>();
                det.Add("type", info.name);
                Umeng.Analytics.Event("pay", det, info.price);
                CActivityManage.instance.topUpToRewared.UpdateValue(info.price);
            }

        }
        else
        {
            _onPayResult(false, GetTypeByAlia(results[0]), results[1]);
            _onPayResult = null;
            CGameUI.instance.pTooltip.ShowBox("发送失败:" + contents[1], null, Localization.instance.Get("close"));
        }
    }


}
