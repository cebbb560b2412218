// The online jobs (J23-J25) against the game server stand-in, started in-process on a free port of 127.0.0.1.
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using Kogarasi.WebView;
using UnityEngine;
using Xunit;

public class OnlineTests : IDisposable
{
    /// <summary>
    /// Path prefixes of the activity panel, the result panel and the high-scores panel, joined to
    /// child names in the click commands and lookups below.
    /// </summary>
    const string A = "UI/Activity/Panel/", R = "UI/Panels/Result/", H = "UI/Panels/HighScores/";
    readonly GameServer server;
    readonly int port;

    public OnlineTests()
    {
        // Port 0 lets the OS pick a free loopback port; the listener is stopped at once so the
        // game server can bind that port.
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        // xUnit builds a new instance for each test and calls Dispose after it, so every test runs
        // against its own server.
        server = new GameServer(port);
        server.Start();
    }

    public void Dispose() { server.Stop(); }

    /// <summary>
    /// Each Play gets its own data folder, so the device and phone given here are all that tie it
    /// to server-side state. Three frames pass before the test clicks anything.
    /// </summary>
    Play Online(string device = "device-0001", string phone = null) { Play play = new Play(online: true, server: "127.0.0.1:" + port, device: device, phone: phone); play.Do("frames 3"); return play; }

    /// <summary>What another client (a player, the top-up system) tells the server.</summary>
    string Server(string call) { using (HttpClient http = new HttpClient()) return http.GetStringAsync("http://127.0.0.1:" + port + "/" + call).Result; }

    /// <summary>Runs three seconds and meets a fire stick; with nothing to revive with, the run is cleared and the result panel opens.</summary>
    static void RunAndGiveUp(Play play)
    {
        // The fire stick is placed on the rider, its trigger is hooked to the manager, and it is
        // added to the item list, just as RunTests.Meet does.
        CSceneObjManage m = CSceneObjManage.instance;
        play.Do("frames 90");
        GameObject go = UnityEngine.Object.Instantiate(m.mSceneItemTemplate[SceneItemType.SIT_FireStick]) as GameObject;
        go.transform.position = m.mRole.transform.position;
        go.GetComponent<CSceneItem>().triggerEvent = m.SceneItemTiggerEvent;
        m.itemList.Add(go);
        // Sixty-five frames cover the death and the clearing that uploads the score and opens the
        // result panel read afterwards.
        play.Do("frames 65");
    }

    [Fact]
    public void J23_EachRunIsUploadedAndRankedAndTheHighScoresListTheServer()
    {
        // Twelve other players are seeded with scores from 100000 to 1200000, so this device's
        // short runs rank below all of them.
        for (int i = 1; i <= 12; i++) Server("paihang/UploadScore?phone_id=other" + i + "&name=p" + i + "&score=" + (100000 * i));
        Play play = Online();
        // A launching count of 1 skips the first-launch tutorial node so Start goes straight into
        // a run.
        CGameData.instance.UpdateProfile(EProfile.PF_ACC_LaunchingCount, 1);
        play.Do("click UI/Panels/Launch/Start");
        RunAndGiveUp(play);
        // Rank 13: all twelve seeded scores are higher.
        Assert.Equal("13", Play.Text(R + "Rank"));
        play.Do("click " + R + "Retry\nframes 10");
        RunAndGiveUp(play);
        // After the retry the rank is still 13, and the Around list below ends at 13 with no 14,
        // so the device's two uploads hold one place.
        Assert.Equal("13", Play.Text(R + "Rank"));
        // the high scores' tags switch between the top ten and the rows around this player
        play.Do("click " + R + "Menu\nframes 5\nclick UI/Panels/Launch/Menu\nframes 2\nclick UI/Panels/Main/HighScores\nframes 5");
        play.Do("click " + H + "WorldTag\nframes 5");
        // Seeded player pi has score 100000·i, so rank i is p(13−i): rank 1 is p12 and rank 10 is
        // p3.
        Assert.Equal(Enumerable.Range(1, 10).Select(i => i + ".p" + (13 - i)), Ranks());
        play.Do("click " + H + "AroundTag\nframes 5");
        // The Around rows are the four ranks above the player and the player's own row; that row's
        // rank label ends at the dot.
        Assert.Equal(new[] { "9.p4", "10.p3", "11.p2", "12.p1", "13." }, Ranks());
        // The last grid row is this device's, and its score is the best score kept in
        // rankingList[0].
        Assert.Equal(Play.User.rankingList[0].score.ToString(), GameObject.Find(H + "Grid").GetComponentsInChildren<SYDEDEXPlayerInfoItem>().Last().scoreLabel.text);
    }

    /// <summary>
    /// The rank labels are read in grid child order, which is the order both tag assertions
    /// compare.
    /// </summary>
    static string[] Ranks() { return GameObject.Find(H + "Grid").GetComponentsInChildren<SYDEDEXPlayerInfoItem>().Select(r => r.rankLabel.text).ToArray(); }

    [Fact]
    public void J24_LoginSignTopUpGiftBagsLuckyDrawCdKeyAndDistance()
    {
        Play play = Online();
        CUserData u = Play.User;
        // The top-up is reported before the activity page opens, so the page's top-up nodes
        // already see 30.
        Server("webservice_rox.asmx/ARecharge?phone_id=" + u.deviceID + "&recharge=30");
        int gold = u.coin_Gold, diamond = u.coin_Diamond;
        // Opening the activity panel pays 500 gold. Each `gold +=` both moves the running
        // expectation and serves as the compared value, so later checks build on it.
        play.Do("click UI/Panels/Launch/Menu\nframes 2\nclick UI/Panels/Main/Activity\nframes 5");
        Assert.Equal(gold += 500, u.coin_Gold);
        // Reopening the panel pays nothing more; that 500 comes once.
        play.Do("click UI/Tooltip/Button0\nclick UI/Panels/Main/Activity\nframes 5");
        Assert.Equal(gold, u.coin_Gold);
        Assert.True(Play.Active(A + "Sign/SignButton"));
        // The calendar has one child per day of the month, so today's cell is child Day−1; for
        // example, the 5th is child 4.
        GameObject today = GameObject.Find(A + "Sign/Days").transform.GetChild(DateTime.Now.Day - 1).gameObject;
        Assert.False(today.transform.FindChild("mark").gameObject.activeSelf);
        play.Do("click " + A + "Sign/SignButton\nframes 5\nclick UI/Tooltip/Button0\nframes 5");
        // Signing pays 200 gold on odd days and 300 on even days; for example, on the 7th the gold
        // rises by 200.
        Assert.Equal(gold += DateTime.Now.Day % 2 == 1 ? 200 : 300, u.coin_Gold);
        Assert.True(today.transform.FindChild("mark").gameObject.activeSelf);
        Assert.False(Play.Active(A + "Sign/SignButton"));
        Assert.Equal("您一共累计签到了1次", Play.Text(A + "Sign/Total"));
        // top-up: 30 yuan reach the first two nodes; the first is received
        Assert.True(Play.Active(A + "TopUp/Reward1/Receive") && Play.Active(A + "TopUp/Reward2/Locked"));
        play.Do("click " + A + "TopUp/Reward0\nframes 3\nclick UI/Tooltip/Button0");
        // Receiving the first top-up node adds 20 diamonds and switches it to received.
        Assert.Equal(diamond += 20, u.coin_Diamond);
        Assert.True(Play.Active(A + "TopUp/Reward0/Received"));
        // the server's gift bags are the billing's packs, at its prices; one goes to the billing, which answers unpaid
        for (int i = 0; i < 5; i++)
        {
            // Gift bag i must carry the name of the pack at FirstTopUpPacks + i, and the pack's
            // price as its condition.
            CPay.ItemInfo pack = CPay.Instance.itemInfos[EPayType.FirstTopUpPacks + i];
            Assert.Equal(pack.name, Play.Text(A + "TopUp/GiftBag" + i + "/Label"));
            Assert.Equal(pack.price, CActivityManage.instance.topUpToRewared.giftBagList[i].condition);
        }
        // Buying gift bag 1 goes to the billing, which does not pay here; the tooltip shows the
        // failure, and the bag count stays 0.
        play.Do("click " + A + "TopUp/GiftBag1\nframes 2\nclick UI/Tooltip/Button0\nframes 5");
        Assert.StartsWith("发送失败", Play.Text("UI/Tooltip/Message"));
        Assert.Equal(0, u.giftBagCount[1]);
        Assert.Equal("金币 x 1000", Play.Text(A + "LuckyDraw/Prize0/Label"));
        // CD keys
        play.Do("click UI/Tooltip/Button0\ntype " + A + "CDKey rox2014\nframes 3");
        Assert.Equal(gold += 5000, u.coin_Gold);
        // An unknown key shows the invalid-key message and pays nothing.
        play.Do("click UI/Tooltip/Button0\ntype " + A + "CDKey NOKEY\nframes 3");
        Assert.StartsWith("无效的激活码", Play.Text("UI/Tooltip/Message"));
        Assert.Equal(gold, u.coin_Gold);
        // a random clothing (315) and a random missile (415): one of each not yet owned
        play.Do("click UI/Tooltip/Button0\ntype " + A + "CDKey LUCKYSKINS\nframes 3");
        // An owned item has a state of at least GS_UnEquit; each list must then hold exactly two.
        Assert.Equal(2, u.clothing.Count(s => s >= EGoodsState.GS_UnEquit));
        Assert.Equal(2, u.missiles.Count(s => s >= EGoodsState.GS_UnEquit));
        // the calendar and the top-up states are drawn whichever reply comes first
        CASignToRewared sign = CActivityManage.instance.signToReward;
        CATopUpToRewared topUp = CActivityManage.instance.topUpToRewared;
        // The sign total and the received mark are cleared by hand, so the checks after three
        // frames pass only if the replies redraw them.
        Play.Find<UILabel>(A + "Sign/Total").text = "";
        GameObject.Find(A + "TopUp/Reward0/Received").SetActive(false);
        sign.RequestSignsState();
        sign.RequestAwardList();
        topUp.UpdateValue(0);
        topUp.RequestAwardList();
        play.Do("frames 3");
        Assert.Equal("您一共累计签到了1次", Play.Text(A + "Sign/Total"));
        Assert.True(Play.Active(A + "TopUp/Reward0/Received"));
        // a run of 1000 m reaches the first two distance nodes
        Assert.True(Play.Active(A + "Fly/Reward0/Locked"));
        // Clearing with a raw distance of 400 pays 1500 gold for the first two distance nodes and
        // leaves the third locked.
        CGameManage.instance.distance = 400;
        CGameData.instance.GameClearing();
        play.Do("frames 5");
        Assert.Equal(gold + 1500, u.coin_Gold);
        Assert.True(Play.Active(A + "Fly/Reward1/Received") && Play.Active(A + "Fly/Reward2/Locked"));
    }

    [Fact]
    public void TwoDevicesAreRankedApart()
    {
        foreach (string device in new[] { "device-a", "device-b" })
        {
            // Each pass builds a new Play with its own data folder, so the two devices share only
            // the server.
            Play play = Online(device);
            // The nickname equals the device id, so each ranking row holds the same name twice
            // between '#' marks.
            Play.User.nickname = device;
            CGameData.instance.UpdateProfile(EProfile.PF_ACC_LaunchingCount, 1);
            play.Do("click UI/Panels/Launch/Start");
            RunAndGiveUp(play);
        }
        string rows = Server("paihang/GetRanking?phone_id=device-a&start=1&count=10");
        Assert.Contains("#device-a#device-a#", rows);
        Assert.Contains("#device-b#device-b#", rows);
    }

    [Fact]
    public void J25_AfterLoginTheWebViewShowsTheActivityPage()
    {
        foreach (string phone in new[] { null, "13800000000" })
        {
            // The first pass has no phone number, and the second has one; the page text the web
            // view shows depends on it.
            Play play = Online(phone: phone);
            WebViewBehavior view = Play.Find<WebViewBehavior>("UI/WebView");
            play.Do("frames 5");
            // The web view has no page before the activity panel opens.
            Assert.Null(view.page);
            play.Do("click UI/Panels/Launch/Menu\nframes 2\nclick UI/Panels/Main/Activity\nframes 5");
            // The page loads asynchronously. Up to 100 polls of 10 ms plus one frame each give it
            // about a second of wall time.
            for (int i = 0; i < 100 && view.page == null; i++) { System.Threading.Thread.Sleep(10); play.Do("frames 1"); }
            Assert.Contains(phone == null ? "活动需要手机号码" : "活动进行中", view.page);
            Assert.True(view.visible);
        }
    }

    [Fact]
    public void WithTheServerStoppedTheRankingUpdateFails()
    {
        Play play = Online();
        CGameData.instance.UpdateProfile(EProfile.PF_ACC_LaunchingCount, 1);
        play.Do("click UI/Panels/Launch/Start");
        // The server is stopped after the launch, so only the ranking upload at clearing can fail.
        server.Stop();
        RunAndGiveUp(play);
        Assert.Equal("更新排名失败，请确认网络是否连接!", Play.Text("UI/Tooltip/Message"));
        // When the update fails, the result's rank shows "-" instead of a number.
        Assert.Equal("-", Play.Text(R + "Rank"));
    }
}
