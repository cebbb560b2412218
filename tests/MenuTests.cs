/*
 * Drives the game's menus end to end with xUnit through the Play harness. Each test builds a Play,
 * usually through Menu, and feeds Play.Do newline-separated commands such as click, frames, show,
 * press, drag and type. It then checks the outcome through the static Play.User data and the
 * Play.Active, Play.Text and Play.Find lookups. Set-up values such as coins, items, rank and
 * hunger are written straight into Play.User or CGameData once the menu is open. Tests that swap
 * global state, the billing answer or the current culture, restore it in a finally block so later
 * tests see the defaults.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Prefix of every panel path; tests append panel and control names to it.
    /// </summary>
    const string P = "UI/Panels/";

    /// <summary>
    /// Builds a fresh Play and opens Main from Launch; with a panel name it also clicks that entry
    /// on Main, so Menu("Store") runs click UI/Panels/Launch/Menu, frames 2, click
    /// UI/Panels/Main/Store, frames 2, while Menu(null) stays on Main.
    /// </summary>
    static Play Menu(string panel)
    {
        Play play = new Play();
        play.Do("click " + P + "Launch/Menu\nframes 2" + (panel == null ? "" : "\nclick " + P + "Main/" + panel + "\nframes 2"));
        return play;
    }

    [Fact]
    public void J3_PanelsGoAndComeBackWithTheTopBar()
    {
        Play play = Menu(null);
        Assert.True(Play.Active(P + "Main"));
        Assert.True(Play.Find<Animation>("UI/Top").IsPlaying("top_rank"));
        // The gold is written after the menu is open, and the 60 frames run before the show so the
        // top bar has refreshed its Gold label when it is read.
        Play.User.coin_Gold = 777;
        string top = play.Do("frames 60\nshow UI/Top");
        Assert.Contains("UI/Top/Gold text=\"777\"", top);
        Assert.Contains("UI/Top/Title/Lv text=\"1\"", top);
        // On Main the Fuel part of the top bar is absent from the show output; it appears only
        // once Main/Play opens the launch panel.
        Assert.DoesNotContain("UI/Top/Fuel", top);
        play.Do("click " + P + "Main/Store\nclick " + P + "Store/Utilities\nframes 2");
        Assert.True(Play.Active(P + "Utilities"));
        play.Do("click " + P + "Utilities/Back\nclick " + P + "Store/Back\nframes 2");
        Assert.True(Play.Active(P + "Main"));
        play.Do("click " + P + "Main/Play\nframes 2");
        Assert.True(Play.Active("UI/Top/Fuel") && Play.Find<Animation>("UI/Top").IsPlaying("top_fuel"));
        Assert.Equal("MAX", Play.Text("UI/Top/Fuel/Time/Label"));
        // the top tabs record Main twice; going back pops the newest record
        play.Do("click " + P + "Launch/Menu\nframes 2\nclick " + P + "Main/Store\nframes 2\nclick " + P + "Store/Back\nframes 2");
        // Assert.Equal checks both the count and the order of the stored records, not just which
        // panels they hold.
        Assert.Equal(new[] { EPanel.PT_Launch, EPanel.PT_Main, EPanel.PT_Launch }, CUIPanel.oldPanels.Select(x => x.panelType));
    }

    [Fact]
    public void J4_UnlockBuyAndEquipClothingAndMissilesBuyProps()
    {
        Play play = Menu("Store");
        Play.User.coin_Gold = 10000;
        Play.User.coin_Diamond = 50;
        // ok presses the PopBox's first button and runs two frames; it follows each Buy that asks
        // for confirmation.
        string c = P + "Clothing/GT_Clothing_2", m = P + "Missiles/GT_Missiles_1", ok = "\nclick UI/PopBox/Button0\nframes 2";
        play.Do("click " + P + "Store/Clothing\nframes 2");
        Assert.Equal(Localization.instance.Get("unlock"), Play.Text(c + "/Buy/Label"));
        play.Do("click " + c + "/Buy" + ok);
        // Clothing 2 starts locked, so the first Buy is an unlock paid in diamonds: 50 - 10 = 40.
        Assert.Equal(40, Play.User.coin_Diamond);
        Assert.Equal(Localization.instance.Get("buy"), Play.Text(c + "/Buy/Label"));
        play.Do("click " + c + "/Buy\nframes 1");
        Assert.Equal(Localization.instance.Get("check_desc"), Play.Text("UI/PopBox/Message"));
        play.Do(ok);
        // The second Buy, confirmed after check_desc, costs 2000 gold: 10000 - 2000 = 8000.
        Assert.Equal(8000, Play.User.coin_Gold);
        Assert.True(Play.Active(c + "/Equip") && !Play.Active(c + "/Buy"));
        play.Do("click " + c + "/Equip\nframes 2");
        Assert.True(Play.Active(c + "/Equipped") && !Play.Active(P + "Clothing/GT_Clothing_Default/Equipped"));
        play.Do("click " + P + "Clothing/Back\nclick " + P + "Store/Missiles\nframes 2");
        play.Do("click " + m + "/Buy" + ok + "\nclick " + m + "/Buy" + ok + "\nclick " + m + "/Equip\nframes 2");
        Assert.Equal(EClothingType.CT_Clothing_1, Play.User.selectMissiles);
        // Gold spent is 2000 on the clothing plus 1200 over the two missile clicks: 10000 - 3200 =
        // 6800.
        Assert.Equal(10000 - 2000 - 1200, Play.User.coin_Gold);
        play.Do("click " + P + "Missiles/Back\nclick " + P + "Store/Utilities\nframes 2");
        play.Do("click " + P + "Utilities/GT_SIG_HeadDash/Buy" + ok + "\nclick " + P + "Utilities/GT_SIG_Fuel5/Buy" + ok + "\nclick " + P + "Utilities/GT_SIG_Food_2_5/Buy" + ok);
        Assert.Equal(1, Play.User.GetItemCount((int)EItemType.ET_HeadDash));
        Assert.Equal(5, Play.User.GetItemCount((int)EItemType.ET_Food_2));
        Assert.True(Play.User.fuel >= 10);
        play.Do("click " + P + "Utilities/Back\nclick " + P + "Store/Back\nclick " + P + "Main/Play\nframes 2");
        Assert.Equal("clothin/men_in_black", Play.Find<UISprite>(P + "Launch/Clothing").spriteName);
        Assert.Equal("missle/eagle", Play.Find<UISprite>(P + "Launch/Missiles").spriteName);
        Assert.Equal("1", Play.Text(P + "Launch/Dash/Number"));
    }

    [Fact]
    public void TooFewCoinsAreRefused()
    {
        Play play = Menu("Store");
        Play.User.coin_Gold = 900;
        // Clothing 1 is put in GS_NoBuy so the refusal shows as that state and the 900 gold both
        // left unchanged, with the reason in the Tooltip rather than the PopBox.
        Play.User.clothing[1] = EGoodsState.GS_NoBuy;
        play.Do("click " + P + "Store/Clothing\nframes 2\nclick " + P + "Clothing/GT_Clothing_1/Buy\nclick UI/PopBox/Button0\nframes 2");
        Assert.Equal(EGoodsState.GS_NoBuy, Play.User.clothing[1]);
        Assert.Equal(900, Play.User.coin_Gold);
        Assert.Equal(Localization.instance.Get("gold_insufficient"), Play.Text("UI/Tooltip/Message"));
    }

    [Fact]
    public void J5_UpgradeBuysTheNextLevelAndLengthensTheSkill()
    {
        Play play = Menu("Upgrade");
        // 1500 gold covers the first Magnet level at 1000 but not the next at 2000: the first Buy
        // leaves 500, the price label then reads 2000, and the second Buy changes nothing.
        Play.User.coin_Gold = 1500;
        float time = CGameData.instance.GetUgradeItemTime(1);
        play.Do("click " + P + "Upgrade/UT_Magnet/Buy\nframes 2");
        Assert.Equal(1, Play.User.upgradeItem[1]);
        Assert.Equal(500, Play.User.coin_Gold);
        Assert.True(CGameData.instance.GetUgradeItemTime(1) > time);
        Assert.Equal("2000", Play.Text(P + "Upgrade/UT_Magnet/Price/Label"));
        play.Do("click " + P + "Upgrade/UT_Magnet/Buy\nframes 2");
        Assert.Equal(1, Play.User.upgradeItem[1]);
        // the effects read the same on a device whose decimal mark is a comma
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        // The finally block restores the previous culture even if the assertion fails, so later
        // tests on this thread parse as before.
        try { Assert.Equal(3.5f, CGameData.instance.upgradeItemDatas[(int)EUpgradeType.UT_TimeDecrease].effects[1]); }
        finally { CultureInfo.CurrentCulture = culture; }
    }

    [Fact]
    public void J6_UnlockChooseAndFeedBuddies()
    {
        Play play = Menu("Buddies");
        Play.User.coin_Diamond = 30;
        string b = P + "Buddies/Pages/BT_DUMBY/", food = P + "Buddies/Foods/GT_SIG_Food_2";
        // JULIA's Gain cannot be clicked, so Do throws ArgumentException and no diamonds are
        // spent.
        Assert.Throws<ArgumentException>(() => play.Do("click " + P + "Buddies/Pages/BT_JULIA/Diamond/Gain"));
        Assert.Equal(30, Play.User.coin_Diamond);
        // Switching to DUMBY's tab hides JULIA's page; the confirmed Buy unlocks DUMBY at level 1
        // with 120 hunger.
        play.Do("click " + P + "Buddies/Tabs/BT_DUMBY\nframes 1\nclick " + b + "GT_Buddies_DUMBY/Buy\nclick UI/PopBox/Button0\nframes 2");
        Assert.False(Play.Active(P + "Buddies/Pages/BT_JULIA"));
        Assert.Equal(1, Play.User.buddiesLv[2]);
        Assert.Equal("120/ 120", Play.Text(b + "Hunger"));
        // From hunger 50 with two Food_2, dragging one onto the buddy gives 60 and tapping the
        // second gives 70, so each adds 10 and the stock ends at 0.
        Play.User.cultivateData.pets[2].hunger = 50;
        Play.User.AddItemCount((int)EItemType.ET_Food_2, 2);
        play.Do("click " + b + "Feed\nframes 1\nmouse 400 240\npress " + food + "\ndrag " + food + " 20 0\nrelease " + food + "\nframes 2");
        // The last argument is a precision of 0 decimal places, so hunger is compared after
        // rounding.
        Assert.Equal(60, Play.User.cultivateData.pets[2].hunger, 0);
        play.Do("click " + food + "\nframes 1");
        Assert.Equal(70, Play.User.cultivateData.pets[2].hunger, 0);
        Assert.Equal(0, Play.User.GetItemCount((int)EItemType.ET_Food_2));
        play.Do("click " + b + "Diamond/Gain\nframes 1");
        Assert.Equal(2, Play.User.coin_Diamond);
        Assert.False(Play.Active(b + "Diamond/Gain"));
        // Both buddies are tapped in the selection list before OK; DUMBY, tapped last, is expected
        // as the saved choice and as the balloon sprite on Launch.
        play.Do("click " + P + "Buddies/Back\nclick " + P + "Main/Play\nframes 2\nclick " + P + "Launch/SelectBuddy/Choose\nframes 2");
        play.Do("click UI/SelectBuddies/BT_JULIA\nclick UI/SelectBuddies/BT_DUMBY\nclick UI/SelectBuddies/OK\nframes 2");
        Assert.Equal(EBuddiesType.BT_DUMBY, Play.User.selectBuddie);
        Assert.Equal("rider/pink_balloon", Play.Find<UISprite>(P + "Launch/Buddy/Sprite").spriteName);
    }

    [Fact]
    public void FoodIsBoughtWhenNoneIsLeft()
    {
        Play play = Menu("Buddies");
        // With hunger 50 and no Food_1 left, releasing the food asks to buy one: gold goes 150 -
        // 100 = 50, the food is eaten at once for 50 + 5 = 55 hunger, and the stock is 0 again.
        CGameData.instance.UnLockBuddie(EBuddiesType.BT_JULIA);
        Play.User.cultivateData.pets[0].hunger = 50;
        Play.User.coin_Gold = 150;
        string food = P + "Buddies/Foods/GT_SIG_Food_1";
        play.Do("click " + P + "Buddies/Pages/BT_JULIA/Feed\nframes 1\nmouse 400 240\npress " + food + "\nrelease " + food + "\nclick UI/PopBox/Button0\nframes 2");
        Assert.Equal(50, Play.User.coin_Gold);
        Assert.Equal(55, Play.User.cultivateData.pets[0].hunger, 0);
        Assert.Equal(0, Play.User.GetItemCount((int)EItemType.ET_Food_1));
    }

    [Fact]
    public void J7_BillingAnswersUnpaidAndNothingIsGranted()
    {
        Play play = Menu("Store");
        // Android.billing keeps its default answer here, which leaves the pack unpaid, so after
        // confirming nothing from it may be granted.
        play.Do("click " + P + "Store/CircusBank\nframes 2\nclick " + P + "CircusBank/SpurtPacks\nframes 1");
        Assert.Contains("5", Play.Text("UI/Tooltip/Message"));
        play.Do("click UI/Tooltip/Button0\nframes 2");
        Assert.StartsWith("发送失败", Play.Text("UI/Tooltip/Message"));
        Assert.False(Play.Active("UI/Juhua"));
        Assert.Equal(0, Play.User.GetItemCount((int)EItemType.ET_HeadDash));
    }

    [Fact]
    public void APaidAnswerGrantsThePack()
    {
        // Billing is swapped for a function that answers paid for any alias, as true|alias,ok; the
        // finally block puts the default back.
        Func<string, string> unpaid = Android.billing;
        Android.billing = alias => "true|" + alias + ",ok";
        try
        {
            Play play = Menu("Store");
            play.Do("click " + P + "Store/CircusBank\nframes 2\nclick " + P + "CircusBank/FirstTopUpPacks\nclick UI/Tooltip/Button0\nframes 2");
            // The first top-up pack grants 220 diamonds, 50000 gold and 5 HeartRevivers, and
            // counts once in giftBagCount[0].
            Assert.Equal(220, Play.User.coin_Diamond);
            Assert.Equal(50000, Play.User.coin_Gold);
            Assert.Equal(5, Play.User.GetItemCount((int)EItemType.ET_HeartReviver));
            Assert.Equal(1, Play.User.giftBagCount[0]);
            play.Do("click " + P + "CircusBank/GT_SIG_Diamond100/Buy\nclick UI/PopBox/Button0\nclick UI/Tooltip/Button0\nframes 2");
            Assert.Equal(320, Play.User.coin_Diamond);
        }
        finally { Android.billing = unpaid; }
    }

    [Fact]
    public void J8_MissionsProfileAndScoreBonus()
    {
        Play play = Menu("Missions");
        CTitleData title = CGameData.instance.GetCurrentTitleData();
        // Distance is set exactly to the title's requirement, which counts as done, while 100
        // coins stays below title.gold and leaves mission 1 open.
        Play.User.SetProfile((int)EProfile.PF_ACC_Distance, title.distance);
        Play.User.SetProfile((int)EProfile.PF_ACC_Coins, 100);
        string s = play.Do("frames 2\nshow " + P + "Missions");
        Assert.Contains("List/0/Done", s);
        Assert.DoesNotContain("List/1/Done", s);
        Assert.Equal("100/" + title.gold, Play.Text(P + "Missions/List/1/Target"));
        Assert.Equal(title.awardGold.ToString(), Play.Text(P + "Missions/Award/Gold"));
        // a prop award shows on the shown icon; missions past the title table
        title.awards = new[] { EGoodsType.GT_SIG_Diamond20 };
        play.Do("frames 1");
        Assert.Equal("bank/gem1", Play.Find<UISprite>(P + "Missions/Award/Number/Icon").spriteName);
        // A rank equal to the table length is one past the last title; the target must still match
        // whatever GetCurrentTitleData returns for it.
        Play.User.rankLv = CGameData.instance.titlesData.Length;
        play.Do("frames 1");
        Assert.Equal("100/" + CGameData.instance.GetCurrentTitleData().gold, Play.Text(P + "Missions/List/1/Target"));
        // Rank returns to 0 so the profile's distance matches the title read above; clothing 2 is
        // the one whose role sprite and +10% skin bonus are checked.
        Play.User.rankLv = 0;
        Play.User.selectClothing = EClothingType.CT_Clothing_2;
        Play.User.currentStarNum = 2;
        s = play.Do("click " + P + "Missions/Back\nclick " + P + "Main/Profile\nframes 2\nshow " + P + "Profile");
        Assert.Equal(title.distance.ToString(), Play.Text(P + "Profile/Values/PF_ACC_Distance"));
        Assert.Matches("^00:00:0[0-9]$", Play.Text(P + "Profile/Values/PF_ACC_GameTime"));
        Assert.Contains("Tag/Star1", s);
        Assert.DoesNotContain("Tag/Star2", s);
        Assert.Equal("clothin/men_in_black", Play.Find<UISprite>(P + "Profile/Tag/Role").spriteName);
        Assert.Equal("+10%", Play.Text(P + "Profile/ScoreScale/Skin"));
    }

    [Fact]
    public void J9_LocalHighScoresListTheSavedRuns()
    {
        Play play = Menu(null);
        // The runs are added in ascending score order, yet 1200 must come first and 900 second
        // under rank/2, so the list is sorted by score.
        Play.User.AddScore(new CDGameResult { score = 900, distance = 300 });
        Play.User.AddScore(new CDGameResult { score = 1200, distance = 420 });
        // With slot 9 cleared, the grid is expected to hold 9 rows.
        Play.User.rankingList[9] = null;
        play.Do("click " + P + "Main/HighScores\nframes 2");
        Transform grid = Play.Find<UIGrid>(P + "HighScores/Grid").transform;
        Assert.Equal(9, grid.childCount);
        Assert.Equal("1200", grid.GetChild(0).FindChild("Score").GetComponent<UILabel>().text);
        Assert.Equal("rank/2", grid.GetChild(1).FindChild("RankIcon").GetComponent<UISprite>().spriteName);
        Assert.Equal("900", grid.GetChild(1).FindChild("Score").GetComponent<UILabel>().text);
        Assert.True(Play.Active(P + "HighScores/LocalTitle") && !Play.Active(P + "HighScores/WorldTag"));
    }

    [Fact]
    public void J10_RandomNameIsOfferedAndAGoodNameSaved()
    {
        Play play = Menu("Profile");
        string name = Play.Find<UIInput>(P + "Profile/Name/Input").text;
        Assert.False(string.IsNullOrEmpty(name));
        Assert.Equal(name, Play.Text(P + "Profile/Name/Input/Label"));
        play.Do("type " + P + "Profile/Name/Input 2014");
        Assert.Equal("2014", Play.User.nickname);
        play.Do("type " + P + "Profile/Name/Input Rox2");
        Assert.Equal("Rox2", Play.User.nickname);
        // A new Play built from play.data checks that the nickname survives a reload from the
        // saved data.
        new Play(play.data);
        Assert.Equal("Rox2", Play.User.nickname);
    }

    [Fact]
    public void NameWithIllegalCharactersIsRefused()
    {
        Play play = Menu("Profile");
        play.Do("type " + P + "Profile/Name/Input Rox<b>");
        Assert.Null(Play.User.nickname);
        Assert.True(Play.Active("UI/Tooltip"));
        Assert.Contains("非法", Play.Text("UI/Tooltip/Message"));
    }

    [Fact]
    public void AHiddenButtonCannotBeTapped()
    {
        Play play = Menu(null);
        // From Main neither the tutorial's Close nor the Profile name input can be reached, so
        // both commands throw ArgumentException.
        Assert.Throws<ArgumentException>(() => play.Do("click UI/Tutorial/Touch/Close"));
        Assert.Throws<ArgumentException>(() => play.Do("type " + P + "Profile/Name/Input Rox"));
        Assert.False(Play.Active("UI/Tutorial"));
    }

    [Fact]
    public void J11_LanguageButtonCyclesTheLanguages()
    {
        Play play = Menu(null);
        // The starting title is kept so the second click can be checked as returning to it after
        // English.
        string title = Play.Text("UI/Top/Title/Name");
        play.Do("click " + P + "Main/Language\nframes 1");
        Assert.Equal("English", Localization.instance.currentLanguage);
        Assert.Equal("Rookie Clown", Play.Text("UI/Top/Title/Name"));
        Assert.Equal("flag/english", Play.Find<UISprite>(P + "Main/Language").spriteName);
        play.Do("click " + P + "Main/Language\nframes 1");
        Assert.Equal(title, Play.Text("UI/Top/Title/Name"));
    }
}
