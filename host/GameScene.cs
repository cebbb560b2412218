// The game scene (build index 1): the game's managers, the UI root with its panels, top bar and boxes.
// The parts for the menus, the run, the online activities and the helpers are added by the partial builders.
using System.IO;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// A partial void method with no implementing part does nothing when called, so BuildGame runs
    /// only the builders that exist.
    /// </summary>
    static partial void BuildMenus(GameObject ui, CGameUI gameUI);
    static partial void BuildRun(GameObject ui, CGameUI gameUI);
    static partial void BuildOnline(GameObject ui, CGameUI gameUI);
    static partial void BuildHelpers(GameObject ui, CGameUI gameUI);

    /// <summary>
    /// Managers come first, then the UI root; the four builders run last because they use what is
    /// set above: BuildOnline reads gameUI.pTooltip and mJuhua, and BuildMenus appends to
    /// gameUI.panels.
    /// </summary>
    static void BuildGame()
    {
        Add<CPay>("CPay").testID = "host";
        CGameManage manage = Add<CGameManage>("Game");
        manage.skillTime = new float[4];
        manage.mountLevel = new int[4];
        manage.soundOnoff = manage.musicOnoff = true;
        CGameData data = Add<CGameData>("Game");
        data.encryptionKey = "rox-save-key";
        data.isNetWork = host.settings.online;
        // Fifteen steps of 0.05: index 0 is 0 and index 14 is 0.7; the missile scale below is the
        // same.
        data.clothingScoreScale = Enumerable.Range(0, 15).Select(i => i * 0.05f).ToArray();
        data.missileScoreScale = Enumerable.Range(0, 15).Select(i => i * 0.05f).ToArray();
        data.realTime = manage;
        // Thirty titles, one per level i; for i = 4: distance 4500, gold 3500, clown 45, awardGold
        // 1300. Awards go by i % 3: 0 gives one GT_SIG_HeadDask5, 1 gives goods 401 + i % 14 and
        // 301 + i % 14 (i = 4: 405 and 305), 2 gives 500 + 10 * (i % 4) (i = 5: 510).
        data.titlesData = Enumerable.Range(0, 30).Select(i => new CTitleData
        {
            lv = i, distance = 500 + i * 1000, gold = 300 + i * 800, clown = 5 + i * 10, awardGold = 500 + i * 200,
            titleIcon = "title/" + i, titleName = "title" + i,
            awards = i % 3 == 0 ? new[] { EGoodsType.GT_SIG_HeadDask5 } : i % 3 == 1 ? new[] { (EGoodsType)(401 + i % 14), (EGoodsType)(301 + i % 14) } : new[] { (EGoodsType)(500 + 10 * (i % 4)) }
        }).ToArray();
        data.fuelRecoverRate = 1f / 480f;
        // Each entry holds six slash-separated values, as many as the six levels BuildMenus gives
        // every upgrade item.
        data.upgradeItemDatas = new[] { "3/4/5/6/7/8", "5/6/7/8/9/10", "4/5/6/7/8/9", "3/3.5/4/4.5/5/6" }
            .Select(e => new CUpgradeItemData { effectmsg = e }).ToArray();
        data.userData = CUserData.CreateInit();
        data.QuDao = "host";
        Add<CMusicManage>("Music");
        // Chinese comes before English, the same order as the flag sprites the language button
        // gets in BuildMenus.
        Add<Localization>("Localization").languages = new[] { "Chinese", "English" }
            .Select(l => TextAsset.FromFile(ProjectFile("Languages/" + l + ".txt"))).ToArray();

        GameObject ui = Go("UI");
        ui.AddComponent<UIRoot>();
        CGameUI gameUI = ui.AddComponent<CGameUI>();
        gameUI.mJuhua = Sprite("UI/Juhua", "juhua", false);
        gameUI.pTooltip = MessageBox<CUIMessageBox>("UI/Tooltip");
        // The pop box is an ordinary message box with a price, an icon and a lock added to it.
        SYDEDEXTooltipBox pop = MessageBox<SYDEDEXTooltipBox>("UI/PopBox");
        Add<UILocalize>("UI/PopBox/Message");
        pop.price = Coin("UI/PopBox/Price");
        pop.itemIcon = Sprite("UI/PopBox/Icon");
        pop.plock = Go("UI/PopBox/Lock");
        gameUI.pPopBox = pop;
        gameUI.pTopInfo = TopBar("UI/Top");

        CUIPanel main = Add<CUIPanel>("UI/Panels/Main");
        main.panelType = EPanel.PT_Main;
        // Only Main and Launch are set here; BuildMenus appends every other panel after them.
        gameUI.panels = new[] { main, LaunchPanel("UI/Panels/Launch") };
        gameUI.pGamePlay = Add<CIPGamePlay>("UI/HUD");
        BuildMenus(ui, gameUI);
        BuildRun(ui, gameUI);
        BuildOnline(ui, gameUI);
        BuildHelpers(ui, gameUI);
    }

    public static T MessageBox<T>(string path) where T : CUIMessageBox
    {
        T box = Add<T>(path, false);
        box.labelMsg = Label(path + "/Message");
        // Each button's Label call only creates its label; the value kept is the button object
        // itself.
        box.buttons = new[] { "Button0", "Button1" }.Select(b => { Label(path + "/" + b + "/Label"); return Go(path + "/" + b); }).ToArray();
        return box;
    }

    public static SYDEDEXCoin Coin(string path)
    {
        SYDEDEXCoin coin = Add<SYDEDEXCoin>(path);
        coin.icon = Sprite(path + "/Icon");
        coin.label = Label(path + "/Label");
        return coin;
    }

    static CITGunpowderInfo TopBar(string path)
    {
        CITGunpowderInfo top = Add<CITGunpowderInfo>(path);
        top.powerObj = Go(path + "/Fuel");
        top.timeLabel = Label(path + "/Fuel/Time/Label");
        // Five fuel icons, Icon0 to Icon4, each with the fuel sprite and a fuel_use animation;
        // gold and diamond below start at "0".
        top.fules = Enumerable.Range(0, 5).Select(i => { Sprite(path + "/Fuel/Icon" + i, "fuel"); Anim(path + "/Fuel/Icon" + i, "fuel_use:0.3"); return Go(path + "/Fuel/Icon" + i); }).ToArray();
        top.fuleTipsAnima = Anim(path + "/Fuel/Tips", "fuel_tips:1");
        top.coin_gold = Add<SYDEDEXNumberGradient>(path + "/Gold");
        Label(path + "/Gold", "0");
        top.coin_diamond = Add<SYDEDEXNumberGradient>(path + "/Diamond");
        Label(path + "/Diamond", "0");
        SYDEDEXPlayerTitle title = top.playerTitle = Add<SYDEDEXPlayerTitle>(path + "/Title");
        title.titleIcon = Sprite(path + "/Title/Icon");
        title.titleLv = Label(path + "/Title/Lv");
        title.titleName = Label(path + "/Title/Name");
        Add<UILocalize>(path + "/Title/Name");
        return top;
    }

    static CIPLaunch LaunchPanel(string path)
    {
        CIPLaunch launch = Add<CIPLaunch>(path);
        launch.panelType = EPanel.PT_Launch;
        launch.dashNumber = Label(path + "/Dash/Number");
        Anim(path + "/Dash", "shake:0.5");
        launch.reviverNumber = Label(path + "/Reviver/Number");
        Anim(path + "/Reviver", "shake:0.5");
        launch.buddySprite = Sprite(path + "/Buddy/Sprite");
        // The same four names, in the same order, as launchBuddySprite in BuildMenus.
        launch.buddySpriteNames = new[] { "rider/banana_rider", "rider/beehive_rocket", "rider/pink_balloon", "rider/sliver_jumper" };
        launch.selectBuddy = new[] { Go(path + "/SelectBuddy/Locked"), Go(path + "/SelectBuddy/Choose") };
        launch.clothingSprite = Sprite(path + "/Clothing");
        launch.missilesSprite = Sprite(path + "/Missiles");
        launch.fuelTopView = Go(path + "/FuelView").transform;
        launch.fuelAnimationSprite = Sprite(path + "/FuelAnimation", "fuel", false);
        TweenPosition fuelTween = Add<TweenPosition>(path + "/FuelAnimation", false);
        // Disabled so the tween does not play at start; when it finishes it sends OnFuelToCharge
        // to the launch panel's object.
        fuelTween.enabled = false;
        fuelTween.duration = 0.3f;
        fuelTween.eventReceiver = launch.gameObject;
        fuelTween.callWhenFinished = "OnFuelToCharge";
        launch.launchWaitVelocity = 1f;
        Anim(path + "/GoEffect", "charge:0.5");
        launch.goEffect = Template(path + "/GoEffect");
        launch.startAnimationGO = Go(path + "/StartAnimation");
        Add<UIButtonPlayAnimation>(path + "/StartAnimation").target = Anim(path + "/StartAnimation", "start:0.5");
        launch.kidHint = Go(path + "/KidHint", false);
        launch.setupAudioClip = Clip("setup");
        launch.pingbi = Go(path + "/Pingbi", false);
        // Start is shown and Go hidden at first; only Start is wired, to OnLaunch.
        launch.startBtn = new[] { Go(path + "/Start"), Go(path + "/Go", false) };
        Button(path + "/Start", launch.gameObject, "OnLaunch");
        launch.daojuAnimation = Anim(path + "/Items", "items:0.5");
        // Hidden only after its animation is attached.
        Go(path + "/Items").SetActive(false);
        return launch;
    }

    /// <summary>
    /// These wrap the partial methods below, which do nothing when no part implements them.
    /// </summary>
    static void BuildMeasuring() { BuildMeasuringParts(); }
    static void BuildDevScripts() { BuildDevScriptParts(); }
    static partial void BuildMeasuringParts();
    static partial void BuildDevScriptParts();
}
