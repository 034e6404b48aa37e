/*
 * Tests the non-UI services from the fresh state the Play base sets up. March requests go to a
 * loopback HttpListener whose reply bytes each test chooses. Purchases, ads and native calls pass
 * through a UIData object, and its Java calls are read back from AndroidJavaObject.Calls. The
 * event-bus tests use a fresh Guid as the event name, so their registrations cannot meet the game
 * scenes' listeners.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using SimpleJSON;
using UnityEngine;
using Xunit;

/// <summary>Services: march HTTP, ranks, VIP, colliders, config, crash reports, Android bridge, event bus.</summary>
public class ServiceTests : Play
{
    static int FreePort()
    {
        // Binding port 0 lets the OS pick a free loopback port. The listener is stopped at once so
        // HttpListener can bind that port.
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    static (string body, JSONNode got) Post(byte[] reply)
    {
        string url = "http://127.0.0.1:" + FreePort() + "/march";
        string body = null;
        JSONNode got = null;
        var server = new HttpListener();
        server.Prefixes.Add(url + "/");
        server.Start();
        // A worker thread answers exactly one request: it captures the body and writes the chosen
        // reply bytes as they are.
        Task task = Task.Run(() =>
        {
            HttpListenerContext ctx = server.GetContext();
            body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
            ctx.Response.OutputStream.Write(reply);
            ctx.Response.Close();
        });
        try
        {
            // The request runs on the test thread. The server is stopped afterwards even if the
            // request throws, and the worker gets up to 5 s to finish before body and result are
            // returned.
            MarchManager.Instance.HttpRequest(url + "/", 5, n => got = n, new KeyValuePair<string, object>("uid", 7));
        }
        finally
        {
            server.Stop();
        }
        task.Wait(5000);
        return (body, got);
    }

    /// <summary>
    /// Creates the object named UIData. The purchase tests then reach it through UIData._Instance
    /// as well.
    /// </summary>
    static UIData Bridge() => UnityPlayer.Make<UIData>(null, "UIData");

    [Fact]
    public void MarchInfoStaysLocked()
    {
        var m = MarchManager.Instance;
        m.m_isMarchunlock = true;
        m.m_marchRule = "r0";
        // With no server answering, RequestMarchInfo clears the unlock flag and leaves the rule
        // text unchanged.
        m.RequestMarchInfo();
        Assert.False(m.m_isMarchunlock);
        Assert.Equal("r0", m.m_marchRule);
    }

    [Fact]
    public void MarchPost()
    {
        // The zlib-compressed reply is unpacked and parsed, so rank 3 reaches the callback and no
        // dialog opens. The request body is form-encoded, with the uid argument first and then the
        // fixed fields.
        var (body, got) = Post(Ionic.Zlib.ZlibStream.CompressString("{\"status\":\"0\",\"rank\":\"3\"}"));
        Assert.Equal("uid=7&appid=1&os=android&gameversion=1.0.0&chan_merchant=xlcw", body);
        Assert.Equal("3", got["rank"].Value);
        Assert.False(Popped(PopUiManager.EN_PopType.e_CustomDialog));
    }

    [Fact]
    public void MarchBadReply()
    {
        // An uncompressed reply is not parsed: got stays null and the network dialog opens.
        var (_, got) = Post(Encoding.UTF8.GetBytes("{\"status\":\"0\"}"));
        Assert.Null(got);
        Assert.Equal("Please check the network",
            GameObject.Find("e_CustomDialog").GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void RankEntryRoundTrip()
    {
        RankManager r = RankManager.Instance;
        r.Init();
        // The name holds a comma, a space and non-ASCII text. It is URL-encoded before saving, so
        // the record keeps exactly four comma-separated fields: name, week score, record score and
        // 0. Init decodes it back unchanged.
        r.m_playerRank.m_nikeName = "A,b 李";
        r.SetPlayerScore(50);
        Assert.Equal("A%2Cb+%E6%9D%8E,50,50,0", PlayerPrefs.GetString("rankData"));
        r.Init();
        Assert.Equal("A,b 李", r.m_playerRank.m_nikeName);
        Assert.Equal(50, (int)r.m_playerRank.m_weekScore);
        Assert.Equal(50, (int)r.m_playerRank.m_recodeScore);
    }

    [Fact]
    public void VipModifiers()
    {
        VipManage v = VipManage.GetInstance();
        float[] Mods() => new[] { v.GetDiamondDiscount(), v.GetExpAdd(), v.GetGoldAdd(), v.GetDiamondAdd(), v.GetScoreAdd() };
        Assert.Equal(new[] { 1f, 0, 0, 0, 0 }, Mods());
        // Buying VIP sets the five modifiers. Diamond price becomes 0.8 of normal, and the added
        // shares become 0.5 for experience, 0.2 for gold, 1.0 for diamonds and 0.1 for score.
        v.SetIsBuyVip(true);
        Assert.Equal(new[] { 0.8f, 0.5f, 0.2f, 1.0f, 0.1f }, Mods());
    }

    [Fact]
    public void ColliderCacheRoots()
    {
        GameObject enemy = new GameObject("enemy"), wall = new GameObject("wall"), crate = new GameObject("crate"), prop = new GameObject("prop");
        enemy.AddComponent<EnemyModel>();
        enemy.AddComponent<SimpleDamage>();
        wall.AddComponent<BlindageDamage>();
        crate.AddComponent<DamageHandler>();
        GameObject ce = new GameObject("ce"), cw = new GameObject("cw"), cc = new GameObject("cc"), cp = new GameObject("cp");
        ColliderCache c = ColliderCache.Instance;
        c.Add(ce, enemy);
        c.Add(cw, wall);
        c.Add(cc, crate);
        c.Add(cp, prop);
        // ce is registered twice, and its first root, enemy, is kept. GetRoot returns the
        // registered root. GetRootDamages returns only a root carrying a damage component, so the
        // bare prop gives null.
        c.Add(ce, prop);
        Assert.Same(enemy, c.GetRoot(ce));
        Assert.Same(prop, c.GetRoot(cp));
        Assert.Same(wall, c.GetRootDamages(cw));
        Assert.Same(crate, c.GetRootDamages(cc));
        Assert.Same(enemy, c.GetRootDamages(ce));
        Assert.Null(c.GetRootDamages(cp));
        // An object that is not a key, such as enemy itself, is returned as its own root.
        Assert.Same(enemy, c.GetRoot(enemy));

        // Clear keeps the ce entry, whose root carries EnemyModel and SimpleDamage, and drops the
        // wall, crate and prop entries. Those then resolve to themselves and have no damage root.
        c.Clear();
        Assert.Same(enemy, c.GetRoot(ce));
        Assert.Same(enemy, c.GetRootDamages(ce));
        Assert.Same(cw, c.GetRoot(cw));
        Assert.Same(cp, c.GetRoot(cp));
        Assert.Null(c.GetRootDamages(cw));
        Assert.Null(c.GetRootDamages(cc));
    }

    [Fact]
    public void ConfigByName()
    {
        // The name resolves to the wpnConfig singleton, and repeated calls return that same
        // reader. Row 1101, column wpn_name, holds M4A1, the name the weapon cards show.
        CSVReader t = ConfigManager.GetCsvData("wpnConfig");
        Assert.Same(wpnConfig.Instance(), t);
        Assert.Same(t, ConfigManager.GetCsvData("wpnConfig"));
        Assert.Equal("M4A1", t.get(1101, "wpn_name"));
    }

    [Fact]
    public void CsvKeepsQuotedField()
    {
        Sample s = Sample.Instance();
        Assert.Equal("1.0.0", s.get(0, "gameversion"));
        // A quoted field with embedded commas and doubled quotes stays one field. It is returned
        // raw, with its outer quotes and doubled quotes kept.
        Assert.StartsWith("\"{\"\"push\"\":{\"\"enterPush\"\":", s.get(0, "Sample"));
        Assert.EndsWith("\"\"e_NewBie\"\"}}}\"", s.get(0, "Sample"));
    }

    [Fact]
    public void BuglyGetsVersionAndId()
    {
        // Empty values are set first, so the asserted id and version can only come from BuglyInit,
        // which also turns the exception handler on.
        BuglyAgent.InitWithAppId("");
        BuglyAgent.ConfigDefault("", "", "", 1);
        BugReportManager.instance.BuglyInit();
        Assert.Equal("900021773", BuglyAgent.AppId);
        Assert.Equal("1.0.0", BuglyAgent.Version);
        Assert.True(BuglyAgent.ExceptionHandlerEnabled);
    }

    [Fact]
    public void AndroidCalls()
    {
        UIData d = Bridge();
        d.ShowAdXX();
        d.ShowAdZS();
        d.ShowAdBN();
        d.hideAdBN();
        d.buyshow("lb1");
        d.QuitGame();
        d.UnityStar();
        // Each UIData method forwards one named Java call, recorded in call order; ShowAdZS
        // forwards exitGame(2).
        Assert.Equal(new[] { "showVideoInGame()", "exitGame(2)", "showBannerInGame()", "hideBannerInGame()",
            "startbuy(lb1)", "QuitGame()", "JavaStar()" }, AndroidJavaObject.Calls);
        d.SwitchPay("3");
        // SwitchPay parses its string into Switch. isNewDay is true on the first call of a day and
        // false after it, and keeps today's long date in the AllDay pref. Probability gives true
        // for 100 and false for 0.
        Assert.Equal(3, d.Switch);
        Assert.True(UIData.isNewDay());
        Assert.False(UIData.isNewDay());
        Assert.Contains(DateTime.Now.ToLongDateString(), PlayerPrefs.GetString("AllDay"));
        Assert.True(d.Probability(100));
        Assert.False(d.Probability(0));
    }

    [Fact]
    public void AdCoolDown()
    {
        UIData d = Bridge();
        d.ShowAd();
        d.ShowAd();
        // The second call right after the first is dropped, as is a call after 29 s. Once 30 s
        // have passed in total, the next call goes through.
        UnityPlayer.Frames(29, 1f);
        d.ShowAd();
        Assert.Equal(new[] { "showAdInGame()" }, AndroidJavaObject.Calls);
        UnityPlayer.Frame(1f);
        d.ShowAd();
        Assert.Equal(2, AndroidJavaObject.Calls.Count);
    }

    [Fact]
    public void PaidPidReachesKind()
    {
        Bridge();
        Assert.False(BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_NewBiePre));
        // xslb maps to the e_NewBiePre kind, the one the menu's gift routing checks.
        UIData._Instance.buysuccess("xslb");
        Assert.True(BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_NewBiePre));
    }

    [Fact]
    public void RemoveAdsBought()
    {
        Transform menu = Menu();
        // quguanggao hides both ad panels at once and stores showads 1, the value BuyBut treats as
        // no ads.
        UIData._Instance.buysuccess("quguanggao");
        Assert.False(menu.Find("adsPanel").gameObject.activeSelf);
        Assert.False(menu.Find("PanelPresent/removeads").gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("showads"));
    }

    [Fact]
    public void VideoRewards()
    {
        Menu();
        UIData d = UIData._Instance;
        MainFunc.gotoEquip();
        // viewsuccess pays according to viewstate and the current screen. State 1 on the equip
        // screen raises EquipLevel0 to 1; state 2 on the weapon screen for slot 0 moves part 1 of
        // weapon 1101 to config 110111.
        d.viewstate = 1;
        d.viewsuccess();
        Assert.Equal(1, PlayerPrefs.GetInt("EquipLevel0"));
        MainFunc.gotoWeapon(0, 0);
        d.viewstate = 2;
        d.viewsuccess();
        Assert.Equal(110111, WeaponDataManager.instance.GetPartConfigID(1101, 1));
    }

    [Fact]
    public void EventBus()
    {
        string n = Guid.NewGuid().ToString();
        var got = new List<string>();
        vp_GlobalCallback c0 = () => got.Add("0");
        vp_GlobalCallback<int> c1 = a => got.Add("1:" + a);
        vp_GlobalCallback<int, string> c2 = (a, b) => got.Add("2:" + a + b);
        vp_GlobalCallback<int, string, bool> c3 = (a, b, c) => got.Add("3:" + a + b + c);
        vp_GlobalEvent.Register(n + 0, c0);
        vp_GlobalEvent<int>.Register(n + 1, c1);
        vp_GlobalEvent<int, string>.Register(n + 2, c2);
        vp_GlobalEvent<int, string, bool>.Register(n + 3, c3);
        // With two handlers on one return event, Send yields the last registered value, 5. A name
        // with no handler yields 0.
        vp_GlobalEventReturn<int>.Register(n + "r", () => 4);
        vp_GlobalEventReturn<int>.Register(n + "r", () => 5);
        vp_GlobalEvent.Send(n + 0);
        vp_GlobalEvent<int>.Send(n + 1, 1);
        vp_GlobalEvent<int, string>.Send(n + 2, 1, "a");
        vp_GlobalEvent<int, string, bool>.Send(n + 3, 1, "a", true);
        Assert.Equal(new[] { "0", "1:1", "2:1a", "3:1aTrue" }, got);
        Assert.Equal(5, vp_GlobalEventReturn<int>.Send(n + "r"));
        Assert.Equal(0, vp_GlobalEventReturn<int>.Send(n + "none"));

        vp_GlobalEvent.Unregister(n + 0, c0);
        vp_GlobalEvent<int>.Unregister(n + 1, c1);
        vp_GlobalEvent<int, string>.Unregister(n + 2, c2);
        vp_GlobalEvent<int, string, bool>.Unregister(n + 3, c3);
        vp_GlobalEvent.Send(n + 0);
        vp_GlobalEvent<int>.Send(n + 1, 1);
        vp_GlobalEvent<int, string>.Send(n + 2, 1, "a");
        vp_GlobalEvent<int, string, bool>.Send(n + 3, 1, "a", true);
        Assert.Equal(4, got.Count);
        // Unregistering from a name that has no listeners throws.
        Assert.Throws<InvalidOperationException>(() => vp_GlobalEvent.Unregister(n + "x", c0));

        // A listener that leaves while the event is sent: the others still hear it.
        vp_GlobalCallback<int> once = null;
        once = a => vp_GlobalEvent<int>.Unregister(n + 1, once);
        vp_GlobalEvent<int>.Register(n + 1, once);
        vp_GlobalEvent<int>.Register(n + 1, c1);
        vp_GlobalEvent<int>.Send(n + 1, 2);
        vp_GlobalEvent<int>.Send(n + 1, 3);
        // Send 2 still reaches c1 although once unregisters itself during it. Send 3 reaches only
        // c1, so the log grows by exactly two entries.
        Assert.Equal(new[] { "1:2", "1:3" }, got.GetRange(4, 2));
    }

    [Fact]
    public void RequireListener()
    {
        string n = Guid.NewGuid().ToString();
        var req = vp_GlobalEventMode.REQUIRE_LISTENER;
        // With REQUIRE_LISTENER, every arity, the return event included, throws when nobody
        // listens. The default mode does not throw, and once a listener exists the same mode
        // delivers normally.
        Assert.Throws<InvalidOperationException>(() => vp_GlobalEvent.Send(n, req));
        Assert.Throws<InvalidOperationException>(() => vp_GlobalEvent<int>.Send(n, 1, req));
        Assert.Throws<InvalidOperationException>(() => vp_GlobalEvent<int, int>.Send(n, 1, 2, req));
        Assert.Throws<InvalidOperationException>(() => vp_GlobalEvent<int, int, int>.Send(n, 1, 2, 3, req));
        Assert.Throws<InvalidOperationException>(() => vp_GlobalEventReturn<int>.Send(n, req));
        vp_GlobalEvent.Send(n);
        int hit = 0;
        vp_GlobalEvent.Register(n, () => hit++);
        vp_GlobalEvent.Send(n, req);
        Assert.Equal(1, hit);
    }
}
