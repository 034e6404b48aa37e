using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Battle and after: ranking stage row, endless score, revive offer, shop back, success board.</summary>
public class BattleTests : Play, IDisposable
{
    readonly List<Action> m_off = new List<Action>();
    GameObject m_mask;

    void IDisposable.Dispose()
    {
        m_off.ForEach(a => a());
        Dispose();
    }

    List<string> Hear(params string[] names)
    {
        List<string> log = new List<string>();
        foreach (string n in names)
        {
            vp_GlobalCallback cb = () => log.Add(n);
            vp_GlobalEvent.Register(n, cb);
            m_off.Add(() => vp_GlobalEvent.Unregister(n, cb));
        }
        return log;
    }

    void Hear<T>(string name, vp_GlobalCallback<T> cb)
    {
        vp_GlobalEvent<T>.Register(name, cb);
        m_off.Add(() => vp_GlobalEvent<T>.Unregister(name, cb));
    }

    static string Txt(Component c, string path) => c.transform.Find(path).GetComponent<Text>().text;

    static bool On(Component c, string path) => c.transform.Find(path).gameObject.activeSelf;

    static void Cell(Transform parent, string path)
    {
        Transform c = UnityPlayer.Make<AwardItem>(parent, path).transform;
        UnityPlayer.Make<Image>(c, "board");
        UnityPlayer.Make<Image>(c, "iconImage");
        UnityPlayer.Make<Text>(c, "numText");
    }

    static string[] Cells(Transform grid) => Enumerable.Range(0, grid.childCount).Select(grid.GetChild)
        .Where(c => c.gameObject.activeSelf).Select(c => Txt(c, "numText")).ToArray();

    [Fact]
    public void RankingStage()
    {
        RankManager.Instance.SetPlayerScore(3000);
        GameObject row = UnityPlayer.Prefab("PowerStageItem");
        UnityPlayer.Make<Text>(row.transform, "Describe");
        UnityPlayer.Make<HorizontalLayoutGroup>(row.transform, "grid");
        Cell(row.transform, "grid/awardItem");
        UnityPlayer.Make<Button>(row.transform, "getAwardButton");
        UnityPlayer.Make(row.transform, "uncompleteText");
        UnityPlayer.Make(row.transform, "completeText");
        row.AddComponent<PowerStageItem>();
        GameObject rank = new GameObject("RankUI");
        rank.SetActive(false);
        UnityPlayer.Make(rank.transform, "grid");
        Cell(rank.transform, "AwardPop/grid/awardItem");
        rank.AddComponent<RankUI>().m_itemPrefab = row;
        rank.SetActive(true);
        UnityPlayer.Frame();

        Transform item = rank.transform.Find("grid").GetChild(1), next = rank.transform.Find("grid").GetChild(2);
        Assert.Equal("挑战得分到 3000", Txt(item, "Describe"));
        Assert.Equal(new[] { "X1000", "X10" }, Cells(item.Find("grid")));
        Assert.Equal("item_2", item.Find("grid").GetChild(2).Find("iconImage").GetComponent<Image>().sprite.texture.name);
        Assert.True(On(item, "getAwardButton"));
        Assert.False(On(item, "uncompleteText"));
        Assert.False(On(item, "completeText"));
        Assert.True(On(next, "uncompleteText"));
        Assert.False(On(next, "getAwardButton"));

        item.Find("getAwardButton").GetComponent<Button>().onClick.Invoke();
        Assert.True(On(rank.transform, "AwardPop"));
        Assert.Equal(new[] { "X1000", "X10" }, Cells(rank.transform.Find("AwardPop/grid")));
        Assert.Equal(EN_AWARDSTATE.e_GetAward, RankManager.Instance.PowerStages[1].m_state);
        Assert.Equal("1,2,0,0", PlayerPrefs.GetString("powerStage"));
        Assert.Equal(2000, PlayerDataManager.GetInstance().GoldMoney);
        Assert.Equal(60, PlayerDataManager.GetInstance().Diamonds);
    }

    [Theory]
    [InlineData(false, 1365)]
    [InlineData(true, 1501)]
    public void EndlessScore(bool vip, int posted)
    {
        VipManage.GetInstance().SetIsBuyVip(vip);
        EndlessCalculation calc = UnityPlayer.Make<EndlessCalculation>(null, "Endless");
        EnemyModel a = UnityPlayer.Make<EnemyModel>(null, "A"), b = UnityPlayer.Make<EnemyModel>(null, "B");
        a.enemy_ID = "1001";
        b.enemy_ID = "1002";
        List<float> shown = new List<float>();
        Hear<EnemyModel, int, float>(EventName.SCORE_SHOW, (m, h, s) => shown.Add(s));
        vp_GlobalEvent<int>.Send(EventName.SETSCORE, 905);
        vp_GlobalEvent<EnemyModel, int, int>.Send(EventName.ENEMYDEAD_SHOW2, a, 1, 3);
        vp_GlobalEvent<EnemyModel, int, int>.Send(EventName.ENEMYDEAD_SHOW2, b, 0, 5);
        Assert.Equal(new[] { 210f, 250f }, shown);
        Assert.Equal(1365f, (float)calc.TotalScore);
        Assert.Equal(1, (int)calc.HeadCount);
        Assert.Equal(5, (int)calc.ComboMax);

        UnityEngine.Object.Destroy(calc.gameObject);
        UnityPlayer.Frame();
        Assert.Equal(posted, (int)RankManager.Instance.m_playerRank.m_recodeScore);
        Assert.Equal(posted, (int)RankManager.Instance.m_playerRank.m_weekScore);
        Assert.Equal(EN_AWARDSTATE.e_Complete, RankManager.Instance.PowerStages[0].m_state);
        Assert.Equal(EN_AWARDSTATE.e_UnComplete, RankManager.Instance.PowerStages[1].m_state);
    }

    void Hear<T, U, V>(string name, vp_GlobalCallback<T, U, V> cb)
    {
        vp_GlobalEvent<T, U, V>.Register(name, cb);
        m_off.Add(() => vp_GlobalEvent<T, U, V>.Unregister(name, cb));
    }

    /// <summary>The revive popup over the battle screen, started one real second in.</summary>
    ReBornManager Reborn(bool first)
    {
        if (!first)
            PlayerPrefs.SetInt("GameFirstReBorn", 1);
        UnityPlayer.Make<UIData>(null, "UIData");
        GameObject battle = new GameObject("BattleUI");
        m_mask = UnityPlayer.Make(battle.transform, "EventMask");
        battle.AddComponent<BattleUIManager>();
        GameObject pop = new GameObject("RebornPop");
        pop.SetActive(false);
        Transform o = UnityPlayer.Make(pop.transform, "Offer").transform;
        UnityPlayer.Make<Text>(o, "PanelBg/ImageBg/rebornClock/clockTime");
        UnityPlayer.Make<Text>(o, "PanelBg/ImageBg/curebag/TextIntro");
        UnityPlayer.Make<Button>(o, "PanelBg/ImageBg/ButtonReborn");
        UnityPlayer.Make<Button>(o, "PanelBg/ImageBg/ButtonFirstReborn");
        ReBornManager r = o.gameObject.AddComponent<ReBornManager>();
        pop.SetActive(true);
        UnityPlayer.Frame(1f);
        return r;
    }

    static string Clock(ReBornManager r) => Txt(r, "PanelBg/ImageBg/rebornClock/clockTime");

    static Button Btn(ReBornManager r, string name) => r.transform.Find("PanelBg/ImageBg/" + name).GetComponent<Button>();

    [Theory]
    [InlineData(true, "$0.1 resurrection once, two additional medical kits will be given")]
    [InlineData(false, "$2 for one resurrection, two additional medical kits will be given")]
    public void ReviveOffer(bool first, string intro)
    {
        ReBornManager r = Reborn(first);
        Assert.Equal(intro, Txt(r, "PanelBg/ImageBg/curebag/TextIntro"));
        Assert.Equal(first, Btn(r, "ButtonFirstReborn").gameObject.activeSelf);
        Assert.Equal(!first, Btn(r, "ButtonReborn").gameObject.activeSelf);
    }

    [Fact]
    public void Revive()
    {
        ReBornManager r = Reborn(false);
        GameObject pop = r.transform.parent.gameObject;
        List<string> heard = Hear(EventName.RESURGENCE);
        Assert.Equal("0 0 : 0 9 Auto Off", Clock(r));
        Assert.False(m_mask.activeSelf);
        UnityPlayer.Frame(0.5f);
        Assert.Equal("0 0 : 0 9 Auto Off", Clock(r));
        UnityPlayer.Frame(0.5f);
        Assert.Equal("0 0 : 0 8 Auto Off", Clock(r));

        r.ClickButton((int)BuyManager.EN_KindType.e_ReBornPre);
        Assert.Contains("startbuy(fhb)", AndroidJavaObject.Calls);
        Assert.True(m_mask.activeSelf);
        Assert.False(Btn(r, "ButtonReborn").enabled);
        UnityPlayer.Frames(3, 1f);
        Assert.Equal("0 0 : 0 8 Auto Off", Clock(r));
        vp_GlobalEvent.Send(EventName.BUYSTATE);
        UnityPlayer.Frame(1f);
        Assert.Equal("0 0 : 0 7 Auto Off", Clock(r));
        Assert.True(Btn(r, "ButtonReborn").enabled);

        r.ClickButton((int)BuyManager.EN_KindType.e_ReBornPre);
        Assert.Empty(heard);
        UIData._Instance.buysuccess("fhb");
        UnityPlayer.Frame(1f);
        Assert.Equal(new[] { EventName.RESURGENCE }, heard);
        Assert.False(pop);
        Assert.False(PopUiManager.GetInstance().m_isReborn);
        Assert.Equal(1, PlayerPrefs.GetInt("BuyKind33"));
        Assert.Null(Application.loadedLevelRequest);
    }

    [Theory]
    [InlineData(false, false)]
    [InlineData(true, true)]
    public void ReviveRefused(bool cancel, bool endless)
    {
        GlobalData.CurModeType = endless ? EN_MODETYPE.E_Infinite : EN_MODETYPE.E_Normal;
        GlobalData.m_nextScene = null;
        GlobalData.m_isExitFormBattle = false;
        PlayerDataManager.GetInstance().m_IsGameOver = false;
        GameStatistics.m_gold = 100;
        int fails = GlobalData.m_totalBattleFaile;
        Time.timeScale = 0;
        ReBornManager r = Reborn(true);
        GameObject pop = r.transform.parent.gameObject;
        List<string> heard = Hear(EventName.ENDLESS_BOARD, EventName.POPFAILBOARD);
        if (cancel)
        {
            r.ClickButton((int)BuyManager.EN_KindType.e_NormalCancel);
        }
        else
        {
            UnityPlayer.Frames(8, 1f);
            Assert.Equal("0 0 : 0 1 Auto Off", Clock(r));
            Assert.Null(Application.loadedLevelRequest);
        }
        UnityPlayer.Frame(1f);
        Assert.False(pop);
        Assert.Equal("loading", Application.loadedLevelRequest);
        Assert.Equal("MenuScene", GlobalData.m_nextScene);
        Assert.True(GlobalData.m_isExitFormBattle);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(new[] { endless ? EventName.ENDLESS_BOARD : EventName.POPFAILBOARD }, heard);
        Assert.Equal(fails + (endless ? 0 : 1), GlobalData.m_totalBattleFaile);
        Assert.Equal(cancel, PlayerDataManager.GetInstance().m_IsGameOver);
        Assert.Equal(1100, PlayerDataManager.GetInstance().GoldMoney);
    }

    [Fact]
    public void ShopBack()
    {
        Transform menu = Menu();
        Button back = menu.Find("BackBtn").GetComponent<Button>();
        Sprite main = back.image.sprite;
        MainFunc.gotoShop(GameDefine.EN_GoodType.GoodWeapen);
        GameObject shop = GameObject.Find("ShopCanvas");
        Assert.NotSame(main, back.image.sprite);
        back.onClick.Invoke();
        Assert.False(shop.activeSelf);
        Assert.Same(MainFunc.m_mainMenu, MainFunc.m_currentMenu);
        Assert.Same(main, back.image.sprite);
    }

    [Theory]
    [InlineData(1f, true)]
    [InlineData(0f, false)]
    public void SuccessBoard(float scale, bool animated)
    {
        List<string> log = new List<string>();
        Hear<int>("GUIDE_START", v => log.Add("start" + v));
        Hear<int>("GUIDE_FINISH", v => log.Add("finish" + v));
        Time.timeScale = scale;
        GameObject pop = new GameObject("SuccessPop");
        pop.SetActive(false);
        Animation anim = UnityPlayer.Make<Animation>(pop.transform, "Board/PanelBg");
        SuccessBuyBorad board = UnityPlayer.Make<SuccessBuyBorad>(pop.transform, "Board");
        pop.SetActive(true);
        UnityPlayer.Frame();
        Assert.Equal(animated, anim.enabled);
        board.RemoveSelf();
        Assert.False(pop);
        Assert.Equal(new[] { "start40", "finish33", "start41" }, log);
    }
}
