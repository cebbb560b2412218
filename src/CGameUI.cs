using UnityEngine;
using System.Text.RegularExpressions;

/// <summary>
/// UI root of the game scene: switches the panels, the top bar and the in-game HUD, and runs the
/// shop's buy / unlock / equip and the real-money packs.
/// </summary>
public class CGameUI : MonoBehaviour
{
    public static CGameUI instance;

    /// <summary>
    /// 消息提示框
    /// </summary>
    public CUIMessageBox pTooltip;

    /// <summary>
    /// 商品购买、解锁的确认框
    /// </summary>
    public SYDEDEXTooltipBox pPopBox;

    /// <summary>
    /// 等待中的菊花
    /// </summary>
    public UISprite mJuhua;

    /// <summary>
    /// 顶部燃油、金币、钻石、称号栏
    /// </summary>
    public CITGunpowderInfo pTopInfo;

    /// <summary>
    /// 游戏中的界面(HUD)
    /// </summary>
    public CIPGamePlay pGamePlay;

    /// <summary>
    /// 选择伙伴的弹出框
    /// </summary>
    public CIPSelectBuddies pSelectBuddies;

    /// <summary>
    /// All panels, found by their panelType.
    /// </summary>
    public CUIPanel[] panels;

    // 首充礼包之后的皮肤礼包: the clothing index i comes with missile i (see CPay's item table).
    static readonly int[][] skinPacks = { new int[] { 4, 6 }, new int[] { 2, 7 }, new int[] { 13 }, new int[] { 14 } };

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Every panel starts hidden; the menus open at the launch panel.
        foreach (CUIPanel panel in panels)
        {
            panel.gameObject.SetActive(false);
        }
        pGamePlay.gameObject.SetActive(false);
        GoToPanel(EPanel.PT_Launch);
    }

    public CUIPanel FindPanelByType(EPanel type)
    {
        foreach (CUIPanel panel in panels)
        {
            if (panel.panelType == type)
            {
                return panel;
            }
        }
        return null;
    }

    static bool IsMenu(CUIPanel panel)
    {
        return panel != null && panel.panelType < EPanel.PT_POPUP_SelectBuddies;
    }

    /// <summary>
    /// PT_OTHER_BACK returns to the previous panel, PT_NONE hides the panel for the game view.
    /// Only menu panels are recorded for going back; a menu panel hides the HUD.
    /// </summary>
    public void GoToPanel(EPanel type)
    {
        if (type == EPanel.PT_OTHER_BACK)
        {
            CUIPanel.backOldPanel();
        }
        else if (type == EPanel.PT_NONE)
        {
            if (CUIPanel.currentPanel != null)
            {
                CUIPanel.currentPanel.HidPanel(false);
            }
            pGamePlay.gameObject.SetActive(true);
        }
        else
        {
            CUIPanel panel = FindPanelByType(type);
            if (panel != CUIPanel.currentPanel)
            {
                panel.ShowPanel(IsMenu(CUIPanel.currentPanel));
            }
            if (IsMenu(panel))
            {
                pGamePlay.gameObject.SetActive(false);
            }
        }
        RefreshTop();
    }

    /// <summary>
    /// Leaves the running game (the HUD) for a panel such as the game over one.
    /// </summary>
    public CUIPanel GoToPanelFromGame(EPanel type)
    {
        pGamePlay.gameObject.SetActive(false);
        CUIPanel panel = FindPanelByType(type);
        panel.ShowPanel(false);
        RefreshTop();
        return panel;
    }

    /// <summary>
    /// The top bar shows on the menu panels only: the fuel on the launch panel, the title on the
    /// others.
    /// </summary>
    public void RefreshTop()
    {
        CUIPanel panel = CUIPanel.currentPanel;
        pTopInfo.gameObject.SetActive(IsMenu(panel));
        if (IsMenu(panel))
        {
            pTopInfo.ShowFuel(panel.panelType == EPanel.PT_Launch);
        }
    }

    public void StartGame()
    {
        if (CUIPanel.currentPanel != null)
        {
            CUIPanel.currentPanel.HidPanel(false);
        }
        pGamePlay.gameObject.SetActive(true);
        pGamePlay.Init();
        RefreshTop();
        CSceneObjManage.instance.InitGame();
    }

    public void TipsFuleInsufficient()
    {
        pTooltip.ShowBox(Localization.instance.Get("fuel_insufficient"), null, Localization.instance.Get("sure"));
    }

    public void ShowSelectBuddies()
    {
        pSelectBuddies.gameObject.SetActive(true);
    }

    public string GetDataLabel(ELabelType type)
    {
        CUserData data = CGameData.instance.userData;
        return (type == ELabelType.LT_Gold ? data.coin_Gold : data.coin_Diamond).ToString();
    }

    public void OnSubmitName(string name)
    {
        CGameData.instance.userData.nickname = name;
        CGameData.instance.SaveUser();
    }

    #region 商品
    /// <summary>
    /// Clothing 400+i and missiles 300+i keep their saved state. A buddy 500+10k (+1 the upgraded
    /// form) is locked while buddiesLv[k] is 0, buyable while its form is above buddiesLv[k], and
    /// equipped when buddiesSelectType[k] names the form. Props are always buyable.
    /// </summary>
    public EGoodsState GetState(EGoodsType type)
    {
        int t = (int)type;
        CUserData data = CGameData.instance.userData;
        if (t >= (int)EGoodsType.GT_OTHER_NOT_LOCK)
        {
            return EGoodsState.GS_NoBuy;
        }
        switch (CGameData.GetTypeForGoods(type))
        {
            case EItemTypeForGoods.ITF_Clothing:
                return data.clothing[t - (int)EGoodsType.GT_Clothing_Default];
            case EItemTypeForGoods.ITF_Missiles:
                return data.missiles[t - (int)EGoodsType.GT_Missiles_Default];
            case EItemTypeForGoods.ITF_Buddies:
                int k = (t - (int)EGoodsType.GT_Buddies_JULIA) / 10;
                int form = (t - (int)EGoodsType.GT_Buddies_JULIA) % 10 + 1;
                if (data.buddiesLv[k] == 0)
                {
                    return EGoodsState.GS_Lock;
                }
                if (data.buddiesLv[k] < form)
                {
                    return EGoodsState.GS_NoBuy;
                }
                return data.buddiesSelectType[k] == form ? EGoodsState.GS_Equit : EGoodsState.GS_UnEquit;
        }
        return EGoodsState.GS_NoBuy;
    }

    /// <summary>
    /// Moves a goods item on to the state: GS_NoBuy unlocks it, GS_UnEquit owns it (a prop is
    /// given instead), GS_Equit equips it. Then saves.
    /// </summary>
    void SetGoodsState(EGoodsType type, EGoodsState state)
    {
        int t = (int)type;
        CUserData data = CGameData.instance.userData;
        switch (CGameData.GetTypeForGoods(type))
        {
            case EItemTypeForGoods.ITF_Clothing:
                if (state == EGoodsState.GS_Equit)
                    data.selectClothing = (EClothingType)(t - (int)EGoodsType.GT_Clothing_Default);
                else
                    data.clothing[t - (int)EGoodsType.GT_Clothing_Default] = state;
                break;
            case EItemTypeForGoods.ITF_Missiles:
                if (state == EGoodsState.GS_Equit)
                    data.selectMissiles = (EClothingType)(t - (int)EGoodsType.GT_Missiles_Default);
                else
                    data.missiles[t - (int)EGoodsType.GT_Missiles_Default] = state;
                break;
            case EItemTypeForGoods.ITF_Buddies:
                int k = (t - (int)EGoodsType.GT_Buddies_JULIA) / 10;
                int form = (t - (int)EGoodsType.GT_Buddies_JULIA) % 10 + 1;
                CGameData.instance.UnLockBuddie((EBuddiesType)k);
                if (state == EGoodsState.GS_Equit)
                    data.buddiesSelectType[k] = form;
                else if (state == EGoodsState.GS_UnEquit)
                    data.buddiesLv[k] = Mathf.Max(data.buddiesLv[k], form);
                break;
            case EItemTypeForGoods.ITF_Prop:
                AddPropItem(type);
                break;
        }
        CGameData.instance.SaveUser();
    }

    /// <summary>
    /// Gold and diamonds are paid at once, RMB through the SMS billing (CPay tells a failure);
    /// onPaid runs when paid. Too few coins are told.
    /// </summary>
    void Pay(ECoin coin, int number, CPay.OnPayResult onPaid)
    {
        if (coin == ECoin.CT_RMB)
        {
            CGameData.instance.PayedRMB(coin, number, onPaid);
        }
        else if (CGameData.instance.Payed(coin, number))
        {
            onPaid(true, EPayType.NONE, string.Empty);
        }
        else
        {
            pTooltip.ShowBox(Localization.instance.Get(coin == ECoin.CT_Gold ? "gold_insufficient" : "diamond_insufficient"), null, Localization.instance.Get("sure"));
        }
    }

    /// <summary>
    /// Asks through pPopBox, pays, then moves the item to the state. Button 0 is "sure".
    /// </summary>
    void ConfirmAndPay(SYDEDEXGoodsItem item, ECoin coin, int number, EGoodsState state, bool isUnlock)
    {
        CUIMessageBox.OnButtonClick onSure = delegate(int btnIndex)
        {
            if (btnIndex == 0)
            {
                Pay(coin, number, delegate(bool isOK, EPayType payType, string mark)
                {
                    if (isOK)
                    {
                        SetGoodsState(item.type, state);
                    }
                });
            }
        };
        if (isUnlock)
        {
            pPopBox.UnlockTooltip(item.lockDescribe, item.itemSprite.spriteName, coin, number, onSure);
        }
        else
        {
            pPopBox.BuyGoodsTooltip(item.itemSprite.spriteName, coin, number, onSure);
        }
    }

    public void OnBuyGoods(SYDEDEXGoodsItem item)
    {
        ConfirmAndPay(item, item.price.coinType, item.price.price, EGoodsState.GS_UnEquit, false);
    }

    public void OnUnLockGoods(SYDEDEXGoodsItem item)
    {
        ConfirmAndPay(item, item.unLockprice.type, item.unLockprice.number, EGoodsState.GS_NoBuy, true);
    }

    public void OnEquitGoods(SYDEDEXGoodsItem item)
    {
        SetGoodsState(item.type, EGoodsState.GS_Equit);
    }

    /// <summary>
    /// Gives a GT_SIG_* prop; the amount is in its name: GT_SIG_HeadDask5 = 5 head starts,
    /// GT_SIG_Gold5W = 5 x 10000 gold, GT_SIG_Food_2_5 = 5 of food 2, no number = 1.
    /// </summary>
    public void AddPropItem(EGoodsType type)
    {
        Match m = Regex.Match(type.ToString(), @"^GT_SIG_([A-Za-z]+)(_\d)?_?(\d*)(W?)$");
        if (!m.Success)
        {
            return;
        }
        int number = m.Groups[3].Value.Length == 0 ? 1 : int.Parse(m.Groups[3].Value);
        if (m.Groups[4].Value == "W")
        {
            number *= 10000;
        }
        CUserData data = CGameData.instance.userData;
        switch (m.Groups[1].Value)
        {
            case "HeadDash":
            case "HeadDask":
                CGameData.instance.AddItem((int)EItemType.ET_HeadDash, number);
                break;
            case "HeartReviver":
                CGameData.instance.AddItem((int)EItemType.ET_HeartReviver, number);
                break;
            case "Food":
                CGameData.instance.AddItem((int)CGameData.GetFoodTypeWishGoods(type), number);
                break;
            case "Fuel":
                data.fuel += number;
                break;
            case "Diamond":
                data.coin_Diamond += number;
                break;
            case "Gold":
                data.coin_Gold += number;
                break;
        }
        CGameData.instance.SaveUser();
    }

    /// <summary>
    /// Buys the next level of a skill item with the gold price shown for the current level.
    /// </summary>
    public void OnBuyUpgrade(SYDEDEXUpgradeItem item)
    {
        int[] levels = CGameData.instance.userData.upgradeItem;
        int lv = levels[(int)item.type];
        if (lv >= item.itemData.Length - 1)
        {
            return;
        }
        Pay(ECoin.CT_Gold, item.itemData[lv].price, delegate(bool isOK, EPayType payType, string mark)
        {
            levels[(int)item.type] = lv + 1;
            CGameData.instance.SaveUser();
        });
    }
    #endregion

    /// <summary>
    /// A paid real-money pack (CPay's item table) is granted and saved.
    /// </summary>
    public void OnPayResult(bool isOK, EPayType type, string mark)
    {
        if (!isOK)
        {
            return;
        }
        CUserData data = CGameData.instance.userData;
        switch (type)
        {
            case EPayType.Diamond_1: data.coin_Diamond += 100; break;
            case EPayType.Diamond_2: data.coin_Diamond += 220; break;
            case EPayType.Diamond_3: data.coin_Diamond += 450; break;
            case EPayType.Diamond_4: data.coin_Diamond += 1000; break;
            case EPayType.UpLevel_1:
            case EPayType.UpLevel_2:
            case EPayType.UpLevel_3:
            case EPayType.UpLevel_4:
            case EPayType.UpLevel_5:
                CGameData.instance.LevelUP();
                break;
            case EPayType.SupperSnacks:
                foreach (CCultivateData.CCPet pet in data.cultivateData.pets)
                {
                    pet.hunger = 120;
                }
                break;
            case EPayType.SpurtPacks: AddPropItem(EGoodsType.GT_SIG_HeadDask5); break;
            case EPayType.RevivePacks: AddPropItem(EGoodsType.GT_SIG_HeartReviver5); break;
            case EPayType.FirstTopUpPacks:
                AddPropItem(EGoodsType.GT_SIG_Diamond220);
                AddPropItem(EGoodsType.GT_SIG_Gold5W);
                AddPropItem(EGoodsType.GT_SIG_HeadDask5);
                AddPropItem(EGoodsType.GT_SIG_HeartReviver5);
                break;
            case EPayType.SkinPacks1:
            case EPayType.SkinPacks2:
            case EPayType.SkinPacks3:
            case EPayType.SkinPacks4:
                foreach (int i in skinPacks[type - EPayType.SkinPacks1])
                {
                    if (data.clothing[i] < EGoodsState.GS_UnEquit) data.clothing[i] = EGoodsState.GS_UnEquit;
                    if (data.missiles[i] < EGoodsState.GS_UnEquit) data.missiles[i] = EGoodsState.GS_UnEquit;
                }
                break;
        }
        // 礼包领取次数: the packs from FirstTopUpPacks on are bought once (CATopUpToRewared).
        if (type >= EPayType.FirstTopUpPacks)
        {
            data.giftBagCount[type - EPayType.FirstTopUpPacks]++;
        }
        CGameData.instance.SaveUser();
    }
}
