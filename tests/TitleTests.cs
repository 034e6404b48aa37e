/*
 * Builds the title scene and checks what it does at start-up and when the game is started. Each
 * test runs through Title(), which builds the scene and runs one frame. StartUp covers a first
 * launch: default save data, version text, the audio object, the newbie popup and the start
 * prompt's fade. SecondStartLoadsSave checks that a stored save is loaded. StartGame checks both
 * the tap path and the direct call.
 */
using System;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The title scene: start-up and starting the game.</summary>
public class TitleTests : Play
{
    /// <summary>
    /// Runs one frame after building so the scene's start-up code has run before any assertion.
    /// </summary>
    static TitleMain Title()
    {
        TitleMain title = Scenes.BuildTitle();
        UnityPlayer.Frame();
        return title;
    }

    [Fact]
    public void StartUp()
    {
        PushManager.Instance.GetConfig(JSON.Parse("{}"));
        TitleMain title = Title();
        Assert.True(GlobalData.m_isNewPlayer);
        Assert.Equal(1, PlayerPrefs.GetInt("firstGame"));
        Assert.Equal("1,0,100,1000,50,1101001,0,0", PlayerPrefs.GetString("playerData"));
        Assert.Equal("1.0.0", title.transform.Find("TitleCanvas/MainPanel/versionsText").GetComponent<Text>().text);
        Assert.NotNull(GameObject.Find(FunctionSwitch.AUDIOMGR));
        PushManager.Instance.PushPoint("failPush", "3");
        Assert.True(Popped(PopUiManager.EN_PopType.e_NewBie));
        Image prompt = title.transform.Find("TitleCanvas/MainPanel/startGame").GetComponent<Image>();
        // Alpha is checked after 59 frames, then after 149 frames in total, with precision 2 and
        // then 1.
        UnityPlayer.Frames(59);
        Assert.Equal(0.5f, prompt.color.a, 2);
        UnityPlayer.Frames(90);
        Assert.Equal(0.25f, prompt.color.a, 1);
    }

    [Fact]
    public void SecondStartLoadsSave()
    {
        Title();
        PlayerPrefs.SetString("playerData", "3,40,300,4321,77,1103005,0,0");
        UnityPlayer.Reset();
        // The second build runs with the init flag already set.
        TitleMain.m_isInit = true;
        Title();
        PlayerDataManager p = PlayerDataManager.GetInstance();
        Assert.False(GlobalData.m_isNewPlayer);
        // Checks the first, fourth, fifth and sixth fields of the stored string.
        Assert.Equal(new[] { 3, 4321, 77, 1103005 }, new[] { p.GetPlayerLevel(), p.GoldMoney, p.Diamonds, p.GetFirstWeaponIDs() });
        Assert.Equal("3,40,300,4321,77,1103005,0,0", PlayerPrefs.GetString("playerData"));
    }

    [Theory, InlineData(false), InlineData(true)]
    public void StartGame(bool tap)
    {
        TitleMain title = Title();
        if (tap)
            title.transform.Find("TitleCanvas/MainPanel").GetComponent<EnterGame>().OnPointerClick(null);
        else
            title.StartGame();
        Assert.Equal("loading", Application.loadedLevelRequest);
        Assert.Equal("MenuScene", GlobalData.m_nextScene);
        Assert.Equal(DateTime.Now.DayOfYear, PlayerPrefs.GetInt("dayOfYear"));
        // Only the tap path stores 1 under "toggle".
        Assert.Equal(tap ? 1 : 0, PlayerPrefs.GetInt("toggle"));
    }
}
