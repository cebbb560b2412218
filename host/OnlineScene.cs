// The game scene's online part: the web service with its spinner, the ranking manager, the activities (login,
// sign-in calendar, distance, top-up and gift bags, lucky draw, CD key) with their reward items, and the web view.
// They are always in the scene; CGameData.isNetWork decides whether they talk to the server.
using System.Linq;
using Kogarasi.WebView;
using UnityEngine;

public static partial class Scenes
{
    const string A = "UI/Activity/";

    static partial void BuildOnline(GameObject ui, CGameUI gameUI)
    {
        CNetWorkWebservice web = Add<CNetWorkWebservice>("Net");
        web.serverAddress = host.settings.server;
        web.key = "rox-host";
        web.messageBox = gameUI.pTooltip;
        web.mJuhua = gameUI.mJuhua.gameObject;
        Add<CNetWorkManage>("Net");

        // The activity manager and the login stay active; the panel (the sign-in's parent) opens on OpenActivityPanel.
        CActivityManage act = Add<CActivityManage>("UI/Activity");
        act.awardsAudio = Clip("awards");
        act.logintOrReward = Add<CALoginToReward>("UI/Activity");
        Button(P + "Main/Activity", act.gameObject, "OpenActivityPanel");
        Go(A + "Panel", false);

        CASignToRewared sign = act.signToReward = Add<CASignToRewared>(A + "Panel/Sign");
        Sprite(A + "Panel/Sign/Days/Day/bg", "events/day1");
        Sprite(A + "Panel/Sign/Days/Day/mark", "mark");
        Label(A + "Panel/Sign/Days/Day/Num");
        sign.dayMark = Go(A + "Panel/Sign/Days/Day", false);
        sign.qiandaoBtn = Button(A + "Panel/Sign/SignButton", sign.gameObject, "RequestSign", false).gameObject;
        sign.dayNumbLabel = Label(A + "Panel/Sign/Total");
        sign.rewardItems = Rewards(A + "Panel/Sign/Reward", 5);

        act.flyToReward = Add<CAFlyToRewared>(A + "Panel/Fly");
        act.flyToReward.rewardItems = Rewards(A + "Panel/Fly/Reward", 5);
        act.luckyDraw = Add<CALuckyDraw>(A + "Panel/LuckyDraw");
        act.luckyDraw.rewardItems = Rewards(A + "Panel/LuckyDraw/Prize", 5);
        CATopUpToRewared topUp = act.topUpToRewared = Add<CATopUpToRewared>(A + "Panel/TopUp");
        topUp.rewardItems = Rewards(A + "Panel/TopUp/Reward", 4);
        topUp.giftBagItems = Rewards(A + "Panel/TopUp/GiftBag", 5);
        UIInput cdKey = Add<UIInput>(A + "Panel/CDKey");
        cdKey.label = Label(A + "Panel/CDKey/Label");
        cdKey.eventReceiver = act.gameObject;
        cdKey.functionName = "RequestCDkey";

        CWebView view = Add<CWebView>("UI/WebView");
        view.webview = Add<WebViewBehavior>("UI/WebView");
    }

    /// <summary>Reward items "path0".."pathN-1" with their received / to receive / not yet marks; a click receives (or buys).</summary>
    static CARewardItem[] Rewards(string path, int count)
    {
        return Enumerable.Range(0, count).Select(i =>
        {
            string p = path + i;
            CARewardItem r = Add<CARewardItem>(p);
            r.index = i;
            r.haveToReceiveObjs = new[] { Go(p + "/Received", false) };
            r.receiveObjs = new[] { Go(p + "/Receive", false) };
            r.unReceiveObjs = new[] { Go(p + "/Locked", false) };
            r.itemIcon = Sprite(p + "/Icon");
            r.itemNumber = Label(p + "/Label");
            Button(p, r.gameObject, "OnClickReceiveAward");
            return r;
        }).ToArray();
    }
}
