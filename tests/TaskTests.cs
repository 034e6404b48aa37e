/*
 * Opens the task screen through Tasks, which sets VIP, level and the three energy windows' taken
 * state around the menu start. Rows are then read by tab and index from the mission scroll views.
 * Claims are checked through gold, diamonds, energy, prefs and the award pop. The net-time tests
 * push a chosen time through NetTimeManager and the GETNETTIMERESULT event to see what that result
 * grants.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Task screen: rows, tabs, claims, red points, double reward and the net-time claims.</summary>
public class TaskTests : Play
{
    /// <summary>
    /// Dialog text expected when the network time falls in no energy window.
    /// </summary>
    const string Sync = "Please network to synchronize the local time";

    /// <summary>The menu, then the task screen opened as the menu does; energy windows already taken unless asked, so no energy task is claimable.</summary>
    static Transform Tasks(bool vip = false, int level = 1, bool taken = true)
    {
        // VIP is set before the menu starts. Level and window state are written after it; then the
        // task screen opens and gets one frame to build its rows.
        VipManage.GetInstance().SetIsBuyVip(vip);
        Menu();
        PlayerDataManager.GetInstance().m_playerData.level = level;
        for (int i = 0; i < 3; i++)
            EnergyMgr.Instance.m_timeOverArray[i] = taken ? 2 : 0;
        GameObject.Find("Menu").GetComponent<MainFunc>().GotoTask();
        UnityPlayer.Frame();
        return GameObject.Find("MissionCanvas").transform;
    }

    static MissionModel Row(Transform ui, int tab, int i) =>
        ui.Find("MissionScoll/Scoll" + tab + "/Content").GetChild(i).GetComponent<MissionModel>();

    static string Txt(Component c, string path) => c.transform.Find(path).GetComponent<Text>().text;

    static bool On(Component c, string path) => c.transform.Find(path).gameObject.activeSelf;

    static int Gold => PlayerDataManager.GetInstance().GoldMoney;

    [Fact]
    public void TaskScreen()
    {
        Transform ui = Tasks(level: 2);
        MissionUIManager mgr = ui.GetComponent<MissionUIManager>();
        // Tab 1 holds four rows: the VIP row, then the three energy rows. Tab 2 starts with the
        // level row. Without VIP, the VIP row shows State_2 rather than State_1.
        MissionModel vip = Row(ui, 1, 0), lvl = Row(ui, 2, 0);
        Assert.Equal(4, ui.Find("MissionScoll/Scoll1/Content").childCount);
        Assert.Equal("VIP daily reward", Txt(vip, "Describe"));
        Assert.Equal("x50", Txt(vip, "AwardPanel/Award1/Num"));
        Assert.Equal("x2000", Txt(vip, "AwardPanel/Award2/Num"));
        Assert.Equal("item_2", vip.transform.Find("AwardPanel/Award1/Icon").GetComponent<Image>().sprite.texture.name);
        Assert.False(On(vip, "AwardPanel/Award3"));
        Assert.True(On(vip, "StatePanel/State1"));
        Assert.False(On(vip, "StatePanel/State1/State_1"));
        Assert.True(On(vip, "StatePanel/State1/State_2"));
        Assert.True(On(ui, "MissionScoll/Scoll1"));
        Assert.False(On(ui, "MissionScoll/Scoll2"));
        Assert.False(On(ui, "AwardPop"));

        mgr.ClickButton(2);
        Assert.False(On(ui, "MissionScoll/Scoll1"));
        Assert.True(On(ui, "MissionScoll/Scoll2"));
        Assert.True(On(ui, "BottomBoard/Mission2/SelectImg"));
        Assert.False(On(ui, "BottomBoard/Mission1/SelectImg"));
        // At level 2 the second level row shows progress 2/5. The first row is claimable (State2),
        // which lights that tab's red dot.
        Assert.Equal("2/5", Txt(Row(ui, 2, 1), "StatePanel/State1/State_1"));
        Assert.True(On(lvl, "StatePanel/State2"));
        Assert.True(On(ui, "BottomBoard/Mission2/NewMess"));

        // Claiming adds 500 gold to the starting 1000, saves MissionGot_101 and moves the row to
        // State3. With nothing else claimable the dot goes off, and the pop lists only the one
        // reward.
        lvl.ClickGetAward();
        Assert.Equal(1500, Gold);
        Assert.Equal(1, PlayerPrefs.GetInt("MissionGot_101"));
        Assert.True(On(lvl, "StatePanel/State3"));
        Assert.False(On(lvl, "StatePanel/State2"));
        Assert.False(On(ui, "BottomBoard/Mission2/NewMess"));
        Assert.True(On(ui, "AwardPop"));
        Assert.Equal("x500", Txt(ui, "AwardPop/AwardPanel/Award1/Num"));
        Assert.False(On(ui, "AwardPop/AwardPanel/Award2"));
        mgr.HideAwardPop();
        Assert.False(On(ui, "AwardPop"));

        // The menu's back button hides the task canvas and makes the main menu current again.
        GameObject.Find("MainCanvas/BackBtn").GetComponent<Button>().onClick.Invoke();
        Assert.False(ui.gameObject.activeSelf);
        Assert.Same(MainFunc.m_mainMenu, MainFunc.m_currentMenu);
    }

    [Theory]
    [InlineData(false, 1, false, false)]
    [InlineData(true, 5, true, true)]
    public void RedPoints(bool vip, int level, bool daily, bool main)
    {
        Transform ui = Tasks(vip, level);
        Assert.Equal(daily, On(ui, "BottomBoard/Mission1/NewMess"));
        Assert.Equal(main, On(ui, "BottomBoard/Mission2/NewMess"));
    }

    [Fact]
    public void DoubleReward()
    {
        Transform ui = Tasks(level: 2);
        MissionModel row = Row(ui, 2, 0);
        // The double claim first shows a video and pays nothing. viewsuccess then pays 1000, twice
        // the row's 500, and the pop shows x1000 while the row still shows x500.
        row.ClickGetAward2();
        Assert.Contains("showVideoInGame()", AndroidJavaObject.Calls);
        Assert.Equal(1000, Gold);
        UIData._Instance.viewsuccess();
        Assert.Equal(2000, Gold);
        Assert.Equal("x1000", Txt(ui, "AwardPop/AwardPanel/Award1/Num"));
        Assert.Equal("x500", Txt(row, "AwardPanel/Award1/Num"));
    }

    [Fact]
    public void NetFailure()
    {
        Tasks();
        MainFunc.back();
        // A failed net-time result opens the error popup only while the task screen is current.
        vp_GlobalEvent<bool>.Send(EventName.GETNETTIMERESULT, false);
        Assert.False(Popped(PopUiManager.EN_PopType.e_NetError));
        GameObject.Find("Menu").GetComponent<MainFunc>().GotoTask();
        vp_GlobalEvent<bool>.Send(EventName.GETNETTIMERESULT, false);
        Assert.True(Popped(PopUiManager.EN_PopType.e_NetError));
    }

    [Fact]
    public void VipOncePerNetDay()
    {
        Transform ui = Tasks(vip: true);
        // The VIP claim adds 2000 gold and 50 diamonds to the starting 1000 gold and 50 diamonds.
        Row(ui, 1, 0).ClickGetAward();
        Assert.Equal(3000, Gold);
        Assert.Equal(100, PlayerDataManager.GetInstance().Diamonds);
        DateTime saved = DateTime.MinValue;
        // The first successful net time on a day shows the pop and saves that time as the last VIP
        // award date. A later time on the same day does neither, and the next day does both again.
        // Gold stays at 3000 throughout, so these pops pay no gold.
        foreach ((int day, int hour, bool pop) in new[] { (1, 10, true), (1, 20, false), (2, 9, true) })
        {
            ui.GetComponent<MissionUIManager>().HideAwardPop();
            NetTimeManager.Instance.m_netTime = new DateTime(2026, 8, day, hour, 0, 0);
            vp_GlobalEvent<bool>.Send(EventName.GETNETTIMERESULT, true);
            saved = pop ? NetTimeManager.Instance.m_netTime : saved;
            Assert.Equal(pop, On(ui, "AwardPop"));
            Assert.Equal(saved, SaveManager.Instance.getLastGetVipAwardDate());
        }
        Assert.Equal(3000, Gold);
    }

    /// <summary>A network time of yesterday 21:30 opens no window: the energy rows follow the device clock.</summary>
    [Fact]
    public void EnergyRowsFollowDeviceClock()
    {
        // The network time is yesterday evening, so it opens no window. Each energy row's
        // claimable state must match the device clock instead: windows open at 12, 18 and 21
        // o'clock for two hours each, ends included.
        NetTimeManager.Instance.m_netTime = DateTime.Today.AddDays(-1).AddHours(21.5);
        EnergyMgr.Instance.AddEnergy(-20);
        DateTime now = DateTime.Now;
        Transform ui = Tasks(taken: false);
        bool open = false;
        for (int i = 0; i < 3; i++)
        {
            DateTime start = DateTime.Today.AddHours(new[] { 12, 18, 21 }[i]);
            open = now >= start && now <= start.AddHours(2);
            Assert.Equal(open, On(Row(ui, 1, i + 1), "StatePanel/State2"));
        }
        Row(ui, 1, 3).ClickGetAward();
        // open now holds the 21:00 window's state. Energy is 10 after 20 was taken from 30, and it
        // gains 10 only if that row was claimable.
        Assert.Equal(open ? 20 : 10, EnergyMgr.Instance.m_myData.m_curEnergy);
    }

    [Theory]
    [InlineData(12.0, 0, 0)]
    [InlineData(14.0, 0, 0)]
    [InlineData(19.0, 0, 1)]
    [InlineData(23.0, 0, 2)]
    [InlineData(15.0, 0, -1)]
    [InlineData(13.0, -1, -1)]
    public void EnergyWindows(double hour, int day, int window)
    {
        Transform ui = Tasks();
        // The row is clicked and its pop hidden before the windows are cleared. Any pop checked
        // below can then only follow the net-time result sent after.
        Row(ui, 1, 1).ClickGetAward();
        ui.GetComponent<MissionUIManager>().HideAwardPop();
        int[] taken = EnergyMgr.Instance.m_timeOverArray;
        Array.Clear(taken);
        NetTimeManager.Instance.m_netTime = DateTime.Today.AddDays(day).AddHours(hour);
        vp_GlobalEvent<bool>.Send(EventName.GETNETTIMERESULT, true);
        for (int i = 0; i < 3; i++)
            Assert.Equal(i == window ? 2 : 0, taken[i]);
        Assert.Equal(window >= 0, On(ui, "AwardPop"));
        Assert.Equal(window < 0 ? Sync : null, GameObject.Find("e_CustomDialog")?.GetComponent<Text>().text);
    }
}
