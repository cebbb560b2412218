// The game scene's menus: the panels by EPanel (store, clothing, missiles, props, bank, upgrades, buddies and pets,
// profile, missions, high scores, about), the select-buddies popup, the name input, the language button and the top tabs.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Every panel path starts here; with Name, EPanel.PT_Store becomes "UI/Panels/Store".
    /// </summary>
    const string P = "UI/Panels/";

    /// <summary>
    /// Panels made here collect in a local list and are appended to gameUI.panels at the end, after
    /// Main and Launch from BuildGame.
    /// </summary>
    static partial void BuildMenus(GameObject ui, CGameUI gameUI)
    {
        // The top bar's two clips, one per top tab; TopTab picks the clip by its tag.
        Animation top = Anim("UI/Top", "top_fuel:0.3", "top_rank:0.3");
        Camera cam = Add<Camera>("UI/Camera");
        // An orthographic size of 240 shows 480 units of height, and z = -10 puts the camera in
        // front of the UI.
        cam.orthographicSize = 240;
        cam.tag = "UICamera";
        cam.transform.localPosition = new Vector3(0, 0, -10);
        Add<UICamera>("UI/Camera");

        // Main menu and the launch panel's way to it; a top tab plays before the panel changes.
        TopTab(P + "Launch/Menu", top, CITGunpowderInfo.ETopTag.rank, EPanel.PT_Main);
        Button(P + "Launch/SelectBuddy/Choose", Go(P + "Launch"), "ShowSelectBuddies");
        TopTab(P + "Main/Play", top, CITGunpowderInfo.ETopTag.fuel, EPanel.PT_Launch);
        SYDEDEXLanaguage lang = Add<SYDEDEXLanaguage>(P + "Main/Language");
        lang.sprite = Sprite(P + "Main/Language");
        lang.languageSpriteName = new[] { "flag/chinese", "flag/english" };

        var panels = new System.Collections.Generic.List<CUIPanel>();
        // Seven main-menu buttons; Store and About are built right below and the other five panels
        // further down, each under its own heading.
        foreach (EPanel t in new[] { EPanel.PT_Store, EPanel.PT_Upgrade, EPanel.PT_Buddies, EPanel.PT_Profile, EPanel.PT_HighScores, EPanel.PT_Missions, EPanel.PT_About })
            GoTo(P + "Main/" + Name(t), t);
        panels.Add(Panel<CUIPanel>(EPanel.PT_Store));
        panels.Add(Panel<CUIPanel>(EPanel.PT_About));
        Label(P + "About/Text", "Rox");

        // Shop: clothing and missiles (locked, unlocked with diamonds, bought with gold, equipped), props, bank.
        foreach (EPanel t in new[] { EPanel.PT_Clothing, EPanel.PT_Missiles, EPanel.PT_Utilities, EPanel.PT_CircusBank })
        {
            // The button sits under Store, but the panel itself lies at UI/Panels/<name> like
            // every other.
            GoTo(P + "Store/" + Name(t), t);
            panels.Add(Panel<CUIPanel>(t));
        }
        // Clothing 400 to 414 and missiles 300 to 314; for i = 2 clothing costs 2000 gold,
        // missiles 1600, and unlocking either costs 10 diamonds, while i = 0 unlocks for 0.
        for (int i = 0; i < 15; i++)
        {
            Goods(P + "Clothing/", (EGoodsType)(400 + i), ECoin.CT_Gold, 1000 + 500 * i, new CDCoin(ECoin.CT_Diamond, 5 * i), "unlock_clothing");
            Goods(P + "Missiles/", (EGoodsType)(300 + i), ECoin.CT_Gold, 800 + 400 * i, new CDCoin(ECoin.CT_Diamond, 5 * i), "unlock_missiles");
        }
        // No unlock price is given, so props and bank goods get no lock or equip parts.
        Goods(P + "Utilities/", EGoodsType.GT_SIG_HeadDash, ECoin.CT_Gold, 500);
        Goods(P + "Utilities/", EGoodsType.GT_SIG_HeartReviver, ECoin.CT_Gold, 800);
        Goods(P + "Utilities/", EGoodsType.GT_SIG_Fuel5, ECoin.CT_Gold, 1000);
        Goods(P + "Utilities/", EGoodsType.GT_SIG_Food_1_5, ECoin.CT_Gold, 400);
        Goods(P + "Utilities/", EGoodsType.GT_SIG_Food_2_5, ECoin.CT_Gold, 700);
        Goods(P + "Utilities/", EGoodsType.GT_SIG_Food_3_5, ECoin.CT_Diamond, 5);
        Goods(P + "CircusBank/", EGoodsType.GT_SIG_Gold2W, ECoin.CT_Diamond, 20);
        Goods(P + "CircusBank/", EGoodsType.GT_SIG_Gold5W, ECoin.CT_Diamond, 45);
        Goods(P + "CircusBank/", EGoodsType.GT_SIG_Diamond100, ECoin.CT_RMB, 4);
        Goods(P + "CircusBank/", EGoodsType.GT_SIG_Diamond220, ECoin.CT_RMB, 8);
        foreach (EPayType t in new[] { EPayType.UpLevel_1, EPayType.SupperSnacks, EPayType.SpurtPacks, EPayType.RevivePacks, EPayType.FirstTopUpPacks, EPayType.SkinPacks1, EPayType.SkinPacks2, EPayType.SkinPacks3, EPayType.SkinPacks4 })
        {
            // Each pack button is named after its EPayType and sends PayRMBByBtn to the object
            // that holds CPay from BuildGame.
            Button(P + "CircusBank/" + t, Go("CPay"), "PayRMBByBtn");
            Add<SYDEDEXSimplenGoodsItem>(P + "CircusBank/" + t);
        }

        // Upgrades: six levels of each skill item.
        panels.Add(Panel<CUIPanel>(EPanel.PT_Upgrade));
        // One item per EUpgradeType value; level i gets tag Lv<i>, describe key "<type>_<i>" and
        // price 1000 * (i + 1), so 1000 to 6000, while the price label starts at 0.
        foreach (EUpgradeType t in System.Enum.GetValues(typeof(EUpgradeType)))
        {
            string u = P + "Upgrade/" + t;
            SYDEDEXUpgradeItem item = Add<SYDEDEXUpgradeItem>(u);
            item.type = t;
            item.pDescribe = Label(u + "/Describe");
            Add<UILocalize>(u + "/Describe");
            item.pPrice = Price(u + "/Price", ECoin.CT_Gold, 0);
            item.pBuyBtn = Button(u + "/Buy", item.gameObject, "OnBuy").gameObject;
            item.itemData = Enumerable.Range(0, 6).Select(i => new SYDEDEXUpgradeItem.CDUpgradeItemData
            { lvTag = Go(u + "/Lv" + i), lvDescribe = t + "_" + i, price = 1000 * (i + 1) }).ToArray();
        }

        // Buddies: a page per pet (stats, diamonds, feeding by tap or by dropping a food on it), one shown at a time by its tab; the foods.
        panels.Add(Panel<CUIPanel>(EPanel.PT_Buddies));
        // One hidden food panel is shared by all four pages.
        GameObject foods = Go(P + "Buddies/Foods", false);
        for (int k = 0; k < 3; k++)
        {
            // k = 0, 1, 2 give goods 1501, 1601 and 1701 at 100, 200 and 300 gold, with icons
            // food/1 to food/3.
            EGoodsType t = (EGoodsType)(1501 + 100 * k);
            SYDEDEXFoodItem food = Add<SYDEDEXFoodItem>(P + "Buddies/Foods/" + t);
            food.type = t;
            food.price = Price(P + "Buddies/Foods/" + t + "/Price", ECoin.CT_Gold, 100 * (k + 1));
            food.itemSprite = Sprite(P + "Buddies/Foods/" + t + "/Icon", "food/" + (k + 1));
            food.numberLabel = Label(P + "Buddies/Foods/" + t + "/Number");
        }
        // A single feed effect template is shared by every page.
        GameObject effect = Template(P + "Buddies/FeedEffect");
        foreach (EBuddiesType b in new[] { EBuddiesType.BT_JULIA, EBuddiesType.BT_BENE, EBuddiesType.BT_DUMBY, EBuddiesType.BT_RONAL })
        {
            string g = P + "Buddies/Pages/" + b;
            // Only JULIA's page starts active and only its tab starts checked;
            // UICheckboxControlledObject ties each page to its tab in the Tabs radio group.
            SYDEDEXBuddiePage page = Add<SYDEDEXBuddiePage>(g, b == EBuddiesType.BT_JULIA);
            page.type = b;
            page.transform.localPosition = new Vector3(0, 0, -5);
            Tab(P + "Buddies/Tabs/" + b, P + "Buddies/Tabs", null, null, b == EBuddiesType.BT_JULIA).AddComponent<UICheckboxControlledObject>().target = page.gameObject;
            Add<BoxCollider>(g).size = new Vector3(180, 300, 1);
            page.foodPanel = foods;
            page.lvLabel = Label(g + "/Lv");
            page.diamondTimeLabel = Label(g + "/Diamond/Time");
            page.diamondNumLabel = Label(g + "/Diamond/Number");
            page.gainTag = Button(g + "/Diamond/Gain", page.gameObject, "GainDiamond").gameObject;
            page.expGrowLabel = Label(g + "/ExpGrow");
            page.exp = Label(g + "/Exp");
            page.expBar = Sprite(g + "/ExpBar", "bar");
            page.hungerFalloffLabel = Label(g + "/HungerFalloff");
            page.hungerLabel = Label(g + "/Hunger");
            page.hungerBar = Sprite(g + "/HungerBar/Bar", "bar");
            Anim(g + "/HungerBar", "hunger_shake:0.3");
            page.addScoreLabel = Label(g + "/AddScore");
            page.addItemTimeLabel = Label(g + "/AddItemTime");
            page.feedAnimation = Anim(g + "/FeedAnimation", "feed:0.5");
            page.feedEffectTmp = effect;
            page.feedEffectNum = Label(g + "/FeedNumber");
            Anim(g + "/FeedNumber", "feed_number:0.5");
            page.needFeedEffect = Anim(g + "/NeedFeed", "need_feed:1");
            page.getGemsEffect = Anim(g + "/GetGems", "get_gems:0.5");
            Button(g + "/Feed", page.gameObject, "ShowFeedPanel");
            // The unlock goods sit under the page; a buddy whose value is 2 would get goods 520, a
            // 2000 gold price and a 30 diamond unlock.
            Goods(g + "/", (EGoodsType)(500 + 10 * (int)b), ECoin.CT_Gold, 2000, new CDCoin(ECoin.CT_Diamond, 10 + 10 * (int)b), "unlock_buddies");
        }

        // The select-buddies popup of the launch panel.
        CIPSelectBuddies select = Add<CIPSelectBuddies>("UI/SelectBuddies", false);
        select.enabledTag = Go("UI/SelectBuddies/Tag");
        select.buddies = Enumerable.Range(0, 4).Select(k =>
        {
            string s = "UI/SelectBuddies/" + (EBuddiesType)k;
            SYDEDEXBuddieItem item = Add<SYDEDEXBuddieItem>(s);
            item.buddietype = (EBuddiesType)k;
            item.buddieIcon = Sprite(s + "/Icon", launchBuddySprite[k]);
            item.lockObj = Go(s + "/Lock");
            item.transform.localPosition = new Vector3(-150 + 100 * k, 0, 0);
            Add<BoxCollider>(s).size = new Vector3(90, 90, 1);
            // Every item sends OnSelectBuddie to the popup, and OK sends OnEquip.
            Button(s, select.gameObject, "OnSelectBuddie");
            return item;
        }).ToArray();
        Button("UI/SelectBuddies/OK", select.gameObject, "OnEquip");
        gameUI.pSelectBuddies = select;

        // Profile: statistics, player tag, score bonus and the nickname.
        CIPProfile profile = Panel<CIPProfile>(EPanel.PT_Profile);
        panels.Add(profile);
        // One label per EProfile value from 0 through PF_ACC_GameTime, each at a path named after
        // that value.
        profile.valueLabels = Enumerable.Range(0, (int)EProfile.PF_ACC_GameTime + 1).Select(i => Label(P + "Profile/Values/" + (EProfile)i)).ToArray();
        SYDEDEXPlayerTag tag = profile.playerTag = Add<SYDEDEXPlayerTag>(P + "Profile/Tag");
        tag.mount = Sprite(P + "Profile/Tag/Mount");
        tag.role = Sprite(P + "Profile/Tag/Role");
        // Three star sprites, then a level effect hidden at first.
        tag.stars = Enumerable.Range(0, 3).Select(i => Sprite(P + "Profile/Tag/Star" + i, "star")).ToArray();
        tag.levelEffect = Go(P + "Profile/Tag/LevelEffect", false);
        tag.audio_aftercountscore = Clip("aftercountscore");
        SYDEDEXScoreScale scale = Add<SYDEDEXScoreScale>(P + "Profile/ScoreScale");
        scale.skinLabel = Label(P + "Profile/ScoreScale/Skin");
        scale.petLabel = Label(P + "Profile/ScoreScale/Pet");
        // Submitting the input, as the host's type command does, sends OnSubmitName to the name
        // object; names.txt feeds its text, and Random sends RandomName.
        SYDEDEXInputName name = Add<SYDEDEXInputName>(P + "Profile/Name");
        name.input = Add<UIInput>(P + "Profile/Name/Input");
        name.input.label = Label(P + "Profile/Name/Input/Label");
        name.input.eventReceiver = name.gameObject;
        name.input.functionName = "OnSubmitName";
        name.text = TextAsset.FromFile(ProjectFile("Languages/names.txt"));
        Button(P + "Profile/Name/Random", name.gameObject, "RandomName");

        // Missions: the three missions of the title and the next title's award.
        CIPMission mission = Panel<CIPMission>(EPanel.PT_Missions);
        panels.Add(mission);
        string a = P + "Missions/Award/";
        // TrimEnd drops the trailing slash, so the award component goes on
        // UI/Panels/Missions/Award itself.
        mission.awardWidget = Add<SYDEDEXAward>(a.TrimEnd('/'));
        mission.awardWidget.goldNumber = Label(a + "Gold");
        mission.awardWidget.lv = Label(a + "Lv");
        mission.awardWidget.awardGoodsIcon1 = Sprite(a + "Goods/Icon1");
        mission.awardWidget.awardGoodsIcon2 = Sprite(a + "Goods/Icon2");
        mission.awardWidget.numIcon = Sprite(a + "Number/Icon");
        SYDEDEXMissionPanel list = Add<SYDEDEXMissionPanel>(P + "Missions/List");
        // Three missions, index 0 to 2, each with an icon, a target label and a done mark.
        list.icons = Enumerable.Range(0, 3).Select(i => Sprite(P + "Missions/List/" + i + "/Icon", "mission" + i)).ToArray();
        list.targetNumber = Enumerable.Range(0, 3).Select(i => Label(P + "Missions/List/" + i + "/Target")).ToArray();
        list.activeTags = Enumerable.Range(0, 3).Select(i => Sprite(P + "Missions/List/" + i + "/Done", "done")).ToArray();

        // High scores: the local ranking list offline (the server's list online).
        CIPHighscore high = Panel<CIPHighscore>(EPanel.PT_HighScores);
        panels.Add(high);
        string h = P + "HighScores/";
        // Each row is built before Template is called on its path; the Selected row gets no
        // Template call.
        high.itemTemplate = Row(h + "Row");
        Template(h + "Row");
        high.selfItemTemplate = Row(h + "SelfRow");
        Template(h + "SelfRow");
        high.selectInfoItem = Row(h + "Selected");
        high.grid = Add<UIGrid>(h + "Grid");
        high.friendBtn = Go(h + "Friends");
        high.missionBtn = Go(h + "Missions");
        high.optionBtn = Go(h + "Options");
        // Both tabs share the HighScores radio group; Around starts checked, and a tab sends
        // ChanageToNetWork or ChanageToSelf to the panel.
        high.tags = new[] { Tab(h + "WorldTag", P + "HighScores", high.gameObject, "ChanageToNetWork", false), Tab(h + "AroundTag", P + "HighScores", high.gameObject, "ChanageToSelf", true) };
        high.pahangbangText = Go(h + "LocalTitle");

        // Concat keeps Main and Launch at the front.
        gameUI.panels = gameUI.panels.Concat(panels).ToArray();
    }

    /// <summary>
    /// Index k matches (EBuddiesType)k in the select popup.
    /// </summary>
    static readonly string[] launchBuddySprite = { "rider/banana_rider", "rider/beehive_rocket", "rider/pink_balloon", "rider/sliver_jumper" };

    /// <summary>
    /// Drops the first three characters, the "PT_" of every value passed here: PT_HighScores gives
    /// "HighScores".
    /// </summary>
    static string Name(EPanel t) { return t.ToString().Substring(3); }

    /// <summary>A tab: a checkbox of the radio group under root that sends function(bool) to receiver (its own object when null).</summary>
    static GameObject Tab(string path, string root, GameObject receiver, string function, bool isChecked)
    {
        UICheckbox tab = Add<UICheckbox>(path);
        tab.radioButtonRoot = Go(root).transform;
        tab.eventReceiver = receiver;
        // A null function leaves the checkbox's own functionName.
        if (function != null) tab.functionName = function;
        // The starting state is written to the mChecked field through Set, not through a property.
        Set(tab, "mChecked", isChecked);
        return tab.gameObject;
    }

    static void GoTo(string path, EPanel type) { Add<SYDEDEXGoToPanel>(path).type = type; }

    static void TopTab(string path, Animation top, CITGunpowderInfo.ETopTag tag, EPanel panel)
    {
        // The same object plays the top clip and moves to the panel, through the GoTo added below.
        SYDEDEXTopButtonPlayAnimation tab = Add<SYDEDEXTopButtonPlayAnimation>(path);
        tab.topTag = tag;
        tab.target = top;
        // fuel gives top_fuel; every other tag gives top_rank.
        tab.clipName = tag == CITGunpowderInfo.ETopTag.fuel ? "top_fuel" : "top_rank";
        GoTo(path, panel);
    }

    /// <summary>A hidden panel of the type, named after it, with its back button.</summary>
    static T Panel<T>(EPanel type) where T : CUIPanel
    {
        T panel = Add<T>(P + Name(type), false);
        panel.panelType = type;
        // Back sends PT_OTHER_BACK rather than a fixed panel.
        GoTo(P + Name(type) + "/Back", EPanel.PT_OTHER_BACK);
        return panel;
    }

    /// <summary>A shop item named after its type; clothing, missiles and buddies also get the lock and equip parts.</summary>
    static SYDEDEXGoodsItem Goods(string parent, EGoodsType type, ECoin coin, int price, CDCoin unLock = null, string lockDescribe = null)
    {
        // The item path is the parent plus the enum name, e.g. "UI/Panels/Utilities/GT_SIG_Fuel5".
        string g = parent + type;
        SYDEDEXGoodsItem item = Add<SYDEDEXGoodsItem>(g);
        item.type = type;
        string sprite = CGameData.GetGoodsSpriteName(type);
        // An empty sprite name from CGameData falls back to the enum name.
        item.itemSprite = Sprite(g + "/Icon", sprite == string.Empty ? type.ToString() : sprite);
        item.price = Price(g + "/Price", coin, price);
        item.buyBtn = Go(g + "/Buy");
        Add<UILocalize>(g + "/Buy/Label");
        Label(g + "/Buy/Label");
        // Without an unlock price the item stops here, with no equip, lock or equipped parts.
        if (unLock == null) return item;
        item.equitBtn = Go(g + "/Equip");
        Label(g + "/Equip/Label", "equip");
        item.lockSprite = Go(g + "/Lock");
        item.equipTag = Go(g + "/Equipped");
        item.unLockprice = unLock;
        item.lockDescribe = lockDescribe;
        return item;
    }

    static SYDEDEXCoin Price(string path, ECoin coin, int price)
    {
        SYDEDEXCoin c = Coin(path);
        c.coinType = coin;
        // Gold shows "coin", diamond "diamond", and any other coin, such as CT_RMB in the bank,
        // "bank/rmb".
        c.icon.spriteName = coin == ECoin.CT_Gold ? "coin" : coin == ECoin.CT_Diamond ? "diamond" : "bank/rmb";
        c.label.text = price.ToString();
        return c;
    }

    static SYDEDEXPlayerInfoItem Row(string path)
    {
        SYDEDEXPlayerInfoItem row = Add<SYDEDEXPlayerInfoItem>(path);
        row.bgSprite = Sprite(path + "/Back", "back_golden");
        row.nameLabel = Label(path + "/Name");
        row.scoreLabel = Label(path + "/Score");
        row.distanceLabel = Label(path + "/Distance");
        row.rankLabel = Label(path + "/Rank");
        row.rankSprite = Sprite(path + "/RankIcon");
        row.rankSpriteName = new[] { "rank/1", "rank/2", "rank/3" };
        return row;
    }
}
