// The game server stand-in: answers on 127.0.0.1:PORT the webservice_rox.asmx functions (XML envelope), the ranking server under /paihang/ (JSON) and the activity pages under /html/; state in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Text.Json;
using System.Threading;

public class GameServer
{
    // Award lists by config_type, as "condition*type#value,...[*name]|...": 1 login (condition = login day),
    // 2 sign (nodes 0/1 the odd/even day's award, then condition = signed days this month), 3 fly distance
    // (metres), 4 lucky-draw prizes (condition = weight), 5 top-up (yuan), 7 gift bags (EPayType 13.., condition = price).
    static readonly Dictionary<string, string> Configs = new Dictionary<string, string> {
        { "1", "1*1#500|2*1#1000|3*3#5|4*2#10|5*101#1|6*1#3000|7*201#1,2#50" },
        { "2", "0*1#200|0*1#300|3*2#10|7*101#2|14*3#10|21*202#1|28*2#50" },
        { "3", "500*1#500|1000*1#1000|2000*2#10|5000*3#5|10000*203#1" },
        { "4", "40*1#1000|25*3#3|20*2#20|10*101#1|5*204#1" },
        { "5", "10*2#20|30*2#80|50*104#5|100*204#1" },
        { "7", "6*2#220,1#50000,100#5,101#5*首充礼包|15*304#1,404#1,306#1,406#1*狂野系列皮肤礼包|15*302#1,402#1,307#1,407#1*科幻系列皮肤礼包|18*313#1,413#1*忍者皮肤礼包|20*314#1,414#1*孙悟空皮肤礼包" },
    };
    // CD keys (compared without case) and their awards; each device may redeem a key once.
    static readonly Dictionary<string, string> CdKeys = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) {
        { "ROX2014", "1#5000,2#50" }, { "BUDDYBENE", "202#1" }, { "FUELPACK", "3#10,102#3" }, { "LUCKYSKINS", "315#1,415#1" },
    };
    const string Activity = "activity";

    class Player { public HashSet<DateTime> signs = new HashSet<DateTime>(); public int recharge; public HashSet<int> rechargeTaken = new HashSet<int>();
        public DateTime lastLogin; public int loginDays; public int flyMax; public HashSet<int> flyTaken = new HashSet<int>(); public HashSet<string> keys = new HashSet<string>(); }
    class Score { public string id, name; public int lv, score, distance, clothing, missiles, fire; public long order; }

    readonly Dictionary<string, Player> players = new Dictionary<string, Player>();
    readonly List<Score> scores = new List<Score>();
    long uploads;
    readonly HttpListener listener = new HttpListener();
    public readonly int port;

    public GameServer(int port) { this.port = port; listener.Prefixes.Add("http://127.0.0.1:" + port + "/"); }

    public void Start() { listener.Start(); new Thread(Loop) { IsBackground = true }.Start(); }

    public void Stop() { listener.Close(); }

    public static void Main(string[] args)
    {
        GameServer server = new GameServer(args.Length > 0 ? int.Parse(args[0]) : 8090);
        server.Start();
        Console.WriteLine("game server on 127.0.0.1:" + server.port + " (Ctrl+C stops)");
        Thread.Sleep(Timeout.Infinite);
    }

    void Loop()
    {
        while (listener.IsListening)
        {
            HttpListenerContext ctx;
            try { ctx = listener.GetContext(); } catch (Exception) { return; }
            ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
        }
    }

    void Serve(HttpListenerContext ctx)
    {
        string[] path = ctx.Request.Url.AbsolutePath.Trim('/').Split('/');
        var q = ctx.Request.QueryString;
        string body = null, type = "text/xml; charset=utf-8";
        lock (players)
        {
            if (path.Length == 2 && path[0] == "webservice_rox.asmx")
            {
                string payload = Webservice(path[1], q);
                if (payload != null)
                    body = "<?xml version=\"1.0\" encoding=\"utf-8\"?><string xmlns=\"http://tempuri.org/\">" + SecurityElement.Escape(payload) + "</string>";
            }
            else if (path.Length == 2 && path[0] == "paihang")
            {
                object json = Ranking(path[1], q);
                if (json != null) { body = JsonSerializer.Serialize(json); type = "application/json; charset=utf-8"; }
            }
            else if (path.Length == 2 && path[0] == "html" && (path[1] == Activity + ".html" || path[1] == Activity + "_invalid.html"))
            {
                body = path[1].Contains("_invalid") ? "<html><body><p>活动需要手机号码，本机没有。</p></body></html>" : "<html><body><p>活动进行中。</p></body></html>";
                type = "text/html; charset=utf-8";
            }
        }
        byte[] bytes = Encoding.UTF8.GetBytes(body ?? "not found");
        ctx.Response.StatusCode = body == null ? 404 : 200;
        ctx.Response.ContentType = type;
        ctx.Response.ContentLength64 = bytes.Length;
        try { ctx.Response.OutputStream.Write(bytes, 0, bytes.Length); ctx.Response.Close(); } catch (Exception) { }
    }

    Player PlayerOf(string id)
    {
        if (!players.TryGetValue(id ?? "", out Player p)) players[id ?? ""] = p = new Player();
        return p;
    }

    static int Int(string s) { return int.TryParse(s, out int v) ? v : 0; }

    static string[] Nodes(string config) { return Configs[config].Split('|'); }

    static int Condition(string node) { return int.Parse(node.Split('*')[0]); }

    static string Awards(string node) { return node.Split('*')[1]; }

    string Webservice(string fun, System.Collections.Specialized.NameValueCollection q)
    {
        Player p = PlayerOf(q["phone_id"]);
        DateTime day = DateTime.Now.Date;
        switch (fun)
        {
            case "AGetConfig":
                return Configs.TryGetValue(q["config_type"] ?? "", out string list) ? list : "";
            case "ASignStatus":
            {   // total signed days this month | one 0/1 per day of the month
                var month = Enumerable.Range(1, DateTime.DaysInMonth(day.Year, day.Month)).Select(d => p.signs.Contains(new DateTime(day.Year, day.Month, d)) ? "1" : "0");
                return SignedThisMonth(p, day) + "|" + string.Join("|", month);
            }
            case "ASign":
                // the day's award node (0 odd day, 1 even day) | signed days this month; "-1" when already signed today
                if (!p.signs.Add(day)) return "-1";
                return (day.Day % 2 == 1 ? 0 : 1) + "|" + SignedThisMonth(p, day);
            case "ARecharge":
                // total | 0/1 per top-up node (1 = taken)
                p.recharge += Math.Max(0, Int(q["recharge"]));
                return p.recharge + "|" + RechargeStates(p);
            case "ARechargeReward":
            {   // index | states when the node is reached and not yet taken; "-1" otherwise
                int index = Int(q["index"]);
                string[] nodes = Nodes("5");
                if (index < 0 || index >= nodes.Length || p.recharge < Condition(nodes[index]) || !p.rechargeTaken.Add(index)) return "-1";
                return index + "|" + RechargeStates(p);
            }
            case "ACheckActivecode":
            {   // the key's awards "type#value,...", or "0" for an unknown or already redeemed key
                string key = (q["cdkey"] ?? "").Trim();
                if (!CdKeys.TryGetValue(key, out string awards) || !p.keys.Add(key.ToUpperInvariant())) return "0";
                return awards;
            }
            case "ALogin":
            {   // today's login node | consecutive login days; node -1 when today was already granted
                if (p.lastLogin == day) return "-1|" + p.loginDays;
                p.loginDays = p.lastLogin == day.AddDays(-1) ? p.loginDays + 1 : 1;
                p.lastLogin = day;
                string[] nodes = Nodes("1");
                int index = 0;
                for (int i = 0; i < nodes.Length; i++) if (Condition(nodes[i]) <= p.loginDays) index = i;
                return index + "|" + p.loginDays;
            }
            case "AFlyDistance":
            {   // best distance [| awards of the nodes this distance newly reached]
                p.flyMax = Math.Max(p.flyMax, Int(q["distance"]));
                string[] nodes = Nodes("3");
                var reached = Enumerable.Range(0, nodes.Length).Where(i => Condition(nodes[i]) <= p.flyMax && p.flyTaken.Add(i)).Select(i => Awards(nodes[i])).ToList();
                return p.flyMax + (reached.Count > 0 ? "|" + string.Join(",", reached) : "");
            }
        }
        return null;
    }

    static int SignedThisMonth(Player p, DateTime day) { return p.signs.Count(d => d.Year == day.Year && d.Month == day.Month); }

    static string RechargeStates(Player p) { return string.Join("|", Enumerable.Range(0, Nodes("5").Length).Select(i => p.rechargeTaken.Contains(i) ? "1" : "0")); }

    object Ranking(string fun, System.Collections.Specialized.NameValueCollection q)
    {
        string id = q["phone_id"] ?? "";
        List<Score> ranked = scores.OrderByDescending(s => s.score).ThenBy(s => s.order).ToList();
        int own = ranked.FindIndex(s => s.id == id) + 1;
        switch (fun)
        {
            case "GetConfig":
                return new Dictionary<string, string> { { "activty", Activity } };
            case "UploadScore":
            {   // keeps each device's best run; answers its rank
                Score s = scores.Find(x => x.id == id);
                if (s == null) scores.Add(s = new Score { id = id, score = -1 });
                s.name = q["name"] ?? ""; s.lv = Int(q["lv"]); s.clothing = Int(q["clothing"]); s.missiles = Int(q["missiles"]);
                s.fire = Math.Max(s.fire, Int(q["fire_circle"]));
                int score = Int(q["score"]);
                if (score > s.score) { s.score = score; s.distance = Int(q["distance"]); s.order = ++uploads; }
                return new Dictionary<string, int> { { "ranking", scores.OrderByDescending(x => x.score).ThenBy(x => x.order).ToList().IndexOf(s) + 1 } };
            }
            case "GetRanking":
            {   // rows "ranking#id#name#lv#score#clothing#missiles#maxScore#distance#fireCircle" from rank start
                // (start -1: the count rows around this device), and this device's rank (0 when it has none)
                int start = Int(q["start"]), count = Math.Max(0, Int(q["count"]));
                if (start == -1) start = own == 0 ? ranked.Count + 1 : Math.Max(1, Math.Min(own - count / 2, ranked.Count - count + 1));
                var rows = ranked.Skip(Math.Max(0, start - 1)).Take(count).Select((s, i) => string.Join("#",
                    Math.Max(1, start) + i, s.id, s.name, s.lv, s.score, s.clothing, s.missiles, s.score, s.distance, s.fire)).ToArray();
                return new Dictionary<string, object> { { "ranking", own }, { "infos", rows } };
            }
        }
        return null;
    }
}
