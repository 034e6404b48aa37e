/*
 * Drives the main menu through the Play base. Open builds the title and menu scenes and can change
 * data between them, then stores the menu root in m, which every path helper reads, so Open must
 * run before any of them. Tests press buttons, send global events or step frames with UnityPlayer,
 * then check what the menu hierarchy shows by path. Purchases are made by passing product ids to
 * UIData's buysuccess. A popup counts as open when a scene object carries its type's name.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using P = PopUiManager.EN_PopType;

/// <summary>The main menu: panels, detail, gifts, routing, online timer, alerts, top bar and weapon cards.</summary>
public class MenuTests : Play
{
    /// <summary>
    /// Menu root from the last Open. It is null until then, so the path helpers throw if called
    /// first.
    /// </summary>
    Transform m;

    public MenuTests()
    {
        // Starts the weapon index at -1 for every test. OpenWeapon's empty-slot case and
        // ReturnToWeapon's index check then compare against a known value, not one left by an
        // earlier test.
        WeaponDataManager.instance.m_currentDataIndex = -1;
    }

    void Open(Action between = null)
    {
        // between runs after the title scene's first frame and before the menu is built, so data
        // changed there is what the menu reads when it starts.
        m = Menu(between);
    }

    static void Pay(string pids)
    {
        // Empty entries are dropped, so an empty string buys nothing and "xslb lb2 lb3" buys three
        // products in that order.
        foreach (string pid in pids.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            UIData._Instance.buysuccess(pid);
    }

    MainUiControl Ui => m.GetComponent<MainUiControl>();
    GameObject Go(string path) => m.Find(path).gameObject;
    bool On(string path) => m.Find(path).gameObject.activeSelf;
    string Txt(string path) => m.Find(path).GetComponent<Text>().text;
    Image Img(string path) => m.Find(path).GetComponent<Image>();
    /// <summary>
    /// Reads MainUiControl's private m_sprite array by reflection. The back button and VIP image
    /// are compared to its entries by reference, so the indices follow that array's order.
    /// </summary>
    Sprite S(int i) => ((Sprite[])typeof(MainUiControl).GetField("m_sprite", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Ui))[i];

    [Fact]
    public void Panels()
    {
        Open();
        MainUiControl ui = Ui;
        Assert.False(On("moreGame"));
        ui.GoSetting();
        Assert.True(On("SettingPanel"));
        ui.BackTitle();
        Assert.False(On("SettingPanel"));
        ui.GoHelp();
        Assert.True(On("HelpPanel") && !On("SettingPanel"));
        ui.BackSetting();
        Assert.True(On("SettingPanel") && !On("HelpPanel"));
        ui.GoAbout();
        Assert.True(On("AboutPanel") && !On("SettingPanel"));
        // The about text is expected to hold the same version string that the config and
        // crash-report tests read.
        Assert.Equal("Version 1.0.0", Txt("AboutPanel/aboutInfo"));
        ui.BackSetting();
        Assert.True(On("SettingPanel") && !On("AboutPanel"));
        ui.GoCdKey();
        // The CD-key board is a spawned clone rather than a child of the menu, so it is looked up
        // in the whole scene.
        Assert.True(GameObject.Find("CdKeyBoard(Clone)") != null && !On("SettingPanel"));
        ui.MoreGame();
        // MoreGame is checked through the Android bridge's call log, not through any UI change.
        Assert.Contains("moreGame()", AndroidJavaObject.Calls);
    }

    [Fact]
    public void MoreGameOnEgame()
    {
        try
        {
            // The SDK type must be set before the menu starts, because moreGame is checked right
            // after Open. The finally block restores the shared singleton, since the Play
            // constructor does not reset it.
            Open(() => SdkManager.GetInstance().m_type = SdkManager.EN_SdkType.e_egame);
            Assert.True(On("moreGame"));
        }
        finally
        {
            SdkManager.GetInstance().m_type = SdkManager.EN_SdkType.e_normal;
        }
    }

    [Fact]
    public void DetailAndBackKey()
    {
        Open();
        Button back = Go("BackBtn").GetComponent<Button>();
        // S(5) is the back button's sprite on the main view and S(4) its sprite while a sub-view
        // is open. ReturnToEquip checks the same pair.
        Assert.Same(S(5), back.image.sprite);
        Ui.ShowPlayerDetail();
        Assert.Same(S(4), back.image.sprite);
        // The detail panel appears on the 20th frame after ShowPlayerDetail. After 19 frames it is
        // still hidden; one more frame shows it and hides the bottom panel and the detail button.
        UnityPlayer.Frames(19);
        Assert.False(On("PanelInfo"));
        UnityPlayer.Frame();
        Assert.True(On("PanelInfo") && !On("PanelBtm") && !On("PlayerDetailButton"));
        Assert.Equal("1000", Txt("PanelInfo/GoldText"));
        // The first back press closes the detail view and restores the menu. The second, with no
        // sub-view open, opens the settings panel.
        back.onClick.Invoke();
        Assert.True(!On("PanelInfo") && On("PanelBtm") && On("PlayerDetailButton"));
        Assert.Same(S(5), back.image.sprite);
        back.onClick.Invoke();
        Assert.True(On("SettingPanel"));
        Ui.ShowPlayerDetail();
        UnityPlayer.Frames(20);
        // CHANGEBUTTONTOBACK drives the same switch from outside: 1 closes the detail view and
        // restores sprite 5, and 0 sets sprite 4 again.
        vp_GlobalEvent<int>.Send(EventName.CHANGEBUTTONTOBACK, 1);
        Assert.True(!On("PanelInfo") && On("PanelBtm"));
        Assert.Same(S(5), back.image.sprite);
        vp_GlobalEvent<int>.Send(EventName.CHANGEBUTTONTOBACK, 0);
        Assert.Same(S(4), back.image.sprite);
    }

    /// <summary>
    /// With nothing paid, gift 0 opens the NewBie pack and gift 2 the BestGod pack. Once xslb is
    /// bought, gift 0 opens OldMan. lb2 alone makes gift 1 open OldMan, and with all three packs
    /// bought gift 0 falls through to BestGod. Each case also checks that the other two pop types
    /// stay closed.
    /// </summary>
    [Theory]
    [InlineData("", 0, P.e_NewBie)]
    [InlineData("", 2, P.e_BestGod)]
    [InlineData("xslb", 0, P.e_OldMan)]
    [InlineData("lb2", 1, P.e_OldMan)]
    [InlineData("xslb lb2 lb3", 0, P.e_BestGod)]
    public void ShowPresent(string paid, int n, P pop)
    {
        Open();
        Pay(paid);
        Ui.ShowPresent(n);
        foreach (P p in new[] { P.e_NewBie, P.e_OldMan, P.e_BestGod })
            Assert.Equal(p == pop, Popped(p));
    }

    [Fact]
    public void GiftsAndVip()
    {
        Open();
        Go("PanelPresent/CheapGift").GetComponent<Button>().onClick.Invoke();
        Assert.True(Popped(P.e_CheapGift));
        Ui.BuyVip();
        Assert.True(Popped(P.e_Vip));
        Assert.NotSame(S(3), Img("PanelPresent/PresentVip").sprite);
        // Paying cztc hides the cheap-gift button at once, without reopening the menu. The VIP
        // image keeps a sprite other than S(3) until the VIP product is bought.
        Pay("cztc");
        Assert.False(On("PanelPresent/CheapGift"));
    }

    [Fact]
    public void VipOwned()
    {
        // Buying viptc before the menu starts makes it start in the owned state. The VIP image
        // gets sprite 3, the first effect child is on and the second off, and gun 1102 is already
        // owned.
        Open(() => Pay("viptc"));
        Assert.Same(S(3), Img("PanelPresent/PresentVip").sprite);
        Assert.True(On("PanelPresent/PresentVip/ef_vip_tex") && !On("PanelPresent/PresentVip/uief_libaotubiao-liuguang"));
        Assert.False(WeaponDataManager.instance.IsNoHaveGunById(1102));
    }

    [Fact]
    public void ReturnToEquip()
    {
        // The flag is read while the menu starts: the equip screen becomes current with the
        // sub-view back sprite. The flag is then cleared, so the next menu start goes to the main
        // view.
        GlobalData.m_exitToEquip = true;
        Open();
        Assert.Same(GameObject.Find("EquipCanvas"), MainFunc.m_currentMenu);
        Assert.Same(S(4), Img("BackBtn").sprite);
        Assert.False(GlobalData.m_exitToEquip);
    }

    [Fact]
    public void ReturnToWeapon()
    {
        GlobalData.m_exitToWeapon = true;
        // With 1103005 in slot 0, returning to the weapon screen selects data index 2. OpenWeapon
        // reaches the same index for that id placed in slot 2.
        Open(() => PlayerDataManager.GetInstance().m_playerData.weapons[0] = 1103005);
        Assert.Same(GameObject.Find("weaponCanvas(Clone)"), MainFunc.m_currentMenu);
        Assert.Equal(2, WeaponDataManager.instance.m_currentDataIndex);
        Assert.False(GlobalData.m_exitToWeapon);
    }

    /// <summary>
    /// Returning to the shop offers the BestGod pack when only lb5 is owned, but not when lb4 is
    /// owned as well.
    /// </summary>
    [Theory, InlineData("lb5", true), InlineData("lb4 lb5", false)]
    public void ReturnToShop(string paid, bool offer)
    {
        GlobalData.m_exitToShop = true;
        Open(() => Pay(paid));
        Assert.Same(GameObject.Find("ShopCanvas"), MainFunc.m_currentMenu);
        Assert.Equal(offer, Popped(P.e_BestGod));
        Assert.False(GlobalData.m_exitToShop);
    }

    [Theory]
    [InlineData(0, 175, "02:05")]
    [InlineData(0, 301, "可领取")]
    [InlineData(7, 5000, null)]
    public void OnlineTimer(int got, float at, string text)
    {
        // onlineGot 0 leaves the online gift unclaimed. With 7, even at 5000 seconds both the
        // timer and the tip dot stay hidden.
        PlayerPrefs.SetInt("onlineGot", got);
        Open();
        // Steps by whatever is left to reach at + 0.25 s of total online time, however much the
        // opening frames already counted. The cases fit a 300-second wait: 175 s in shows 02:05,
        // and past 300 s the claim text and the tip dot appear.
        UnityPlayer.Frame(at + 0.25f - SaveManager.Instance.OnlineTime);
        Assert.Equal(text == "可领取", On("PanelPresent/OnlineTimeButton/TipImg"));
        Assert.Equal(text != null, On("PanelPresent/OnlineTimeButton/Time"));
        if (text != null)
            Assert.Equal(text, Txt("PanelPresent/OnlineTimeButton/Time/Text"));
    }

    [Fact]
    public void Alerts()
    {
        Open(() =>
        {
            // Marking every energy window taken leaves no claimable energy task. The mission alert
            // therefore starts off, and only the VIP purchase turns it on.
            Array.Fill(EnergyMgr.Instance.m_timeOverArray, 2);
            PlayerDataManager.GetInstance().GoldMoney = 150;
        });
        Assert.False(On("PanelBtm/Imagefuc2/equipRedState"));
        // 200 gold is the threshold. At 199 both the weapon and equip alerts are off; at 200 both
        // light once PLAYERDATACHANGE makes the menu reread the data.
        foreach (int gold in new[] { 199, 200 })
        {
            PlayerDataManager.GetInstance().GoldMoney = gold;
            vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
            Assert.Equal(gold == 200, On("PanelBtm/Imagefuc1/weaponRedState"));
            Assert.Equal(gold == 200, On("PanelBtm/Imagefuc2/equipRedState"));
        }
        Assert.False(On("missionNewMess"));
        Pay("viptc");
        Assert.True(On("missionNewMess"));
    }

    [Theory, InlineData(true), InlineData(false)]
    public void ActivityTip(bool firstLogin)
    {
        // One open activity whose only task has reached its target. On first login the menu opens
        // the activity canvas with that name as notice and no tip dot; otherwise it shows the tip
        // dot instead. Opening the centre clears the dot, and the finally block empties the shared
        // list.
        UDActData act = new UDActData { m_name = "Act" };
        act.m_tasks.Add(new UDActTask { m_progress = 1, m_target = 1 });
        UDActMgr.Instance.m_openActList.Add(act);
        try
        {
            GlobalData.m_firstLogin = firstLogin;
            Open();
            GameObject center = GameObject.Find("ActivityCanvas");
            Assert.Equal(!firstLogin, On("PanelPresent/PresentCenter/TipImg"));
            Assert.Equal(firstLogin, center != null && center.transform.Find("Notice").GetComponent<Text>().text == "Act");
            Ui.OpenActCenter();
            Assert.True(!On("PanelPresent/PresentCenter/TipImg") && GameObject.Find("ActivityCanvas") != null);
        }
        finally
        {
            UDActMgr.Instance.m_openActList.Clear();
        }
    }

    [Fact]
    public void TopBar()
    {
        Open();
        // Starting values of a fresh install: 30 of 30 energy, 1000 gold, 50 diamonds, level 1, no
        // experience, and no regen timer while energy is full.
        Assert.Equal(new[] { "30 / 30", "1000", "50", "1" }, new[] { Txt("PanelTop/Energy/TextVit"), Txt("TextGold"), Txt("TextDiamond"), Txt("TextLvl") });
        Assert.Equal(0f, Img("ImagePlayerExp").fillAmount);
        Assert.False(On("PanelTop/Energy/timeText"));
        PlayerDataManager.PlayerData d = PlayerDataManager.GetInstance().m_playerData;
        d.gold = 1234;
        d.diamonds = 9;
        d.level = 3;
        d.hero_cur_EXP = 25;
        // Values written straight to PlayerData show only after PLAYERDATACHANGE. Here 25
        // experience at level 3 fills the bar to 0.25.
        vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
        Assert.Equal(new[] { "1234", "9", "3" }, new[] { Txt("TextGold"), Txt("TextDiamond"), Txt("TextLvl") });
        Assert.Equal(0.25f, Img("ImagePlayerExp").fillAmount);
    }

    [Fact]
    public void EnergyCountdown()
    {
        Open();
        // Two points below full starts the regen timer. The checks fit 300 s per point: after 64.5
        // s, 235.5 s remain, shown as 3:55, and the slider holds 64.5 / 300 = 0.215.
        EnergyMgr.Instance.AddEnergy(-2);
        vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
        Assert.Equal("28 / 30", Txt("PanelTop/Energy/TextVit"));
        UnityPlayer.Frame(64.5f);
        Assert.Equal("3:55", Txt("PanelTop/Energy/timeText"));
        Assert.Equal(0.215f, Img("PanelTop/Energy/timeSlider/Foreground").fillAmount, 3);
        // 240 more seconds make 304.5 s. One point is back, and the next 300 s wait is 4.5 s in,
        // showing 4:55.
        UnityPlayer.Frame(240);
        Assert.Equal("29 / 30", Txt("PanelTop/Energy/TextVit"));
        Assert.Equal("4:55", Txt("PanelTop/Energy/timeText"));
        // At 604.5 s the second point is back and energy is full. The timer text hides and the
        // slider sits at 1.
        UnityPlayer.Frame(300);
        Assert.Equal("30 / 30", Txt("PanelTop/Energy/TextVit"));
        Assert.False(On("PanelTop/Energy/timeText"));
        Assert.Equal(1f, Img("PanelTop/Energy/timeSlider/Foreground").fillAmount);
    }

    /// <summary>
    /// showads 1 is the no-ads state, so only the other cases expect showAdInGame. Id 0 opens the
    /// big diamond pop, plus the first-buy diamond pop unless a product such as xslb was bought; id
    /// 1 opens the gold pop and id 2 the energy pop.
    /// </summary>
    [Theory]
    [InlineData(0, 0, "", P.e_ABigDiamond, true)]
    [InlineData(0, 1, "xslb", P.e_ABigDiamond, false)]
    [InlineData(1, 0, "", P.e_ABigGold, false)]
    [InlineData(2, 1, "", P.e_BuyEnergy, false)]
    public void BuyBut(int id, int showads, string paid, P pop, bool firstBuy)
    {
        PlayerPrefs.SetInt("showads", showads);
        Open();
        Pay(paid);
        // Clearing the log means only calls made by BuyBut are checked.
        AndroidJavaObject.Calls.Clear();
        m.GetComponent<MainUiTop>().BuyBut(id);
        Assert.Equal(showads != 1, AndroidJavaObject.Calls.Contains("showAdInGame()"));
        Assert.True(Popped(pop));
        Assert.Equal(firstBuy, Popped(P.e_FirstBuyDiamond));
        // For energy, the pop's Text is expected to carry the fixed energy label.
        if (id == 2)
            Assert.Equal("体力", GameObject.Find(pop.ToString()).GetComponent<Text>().text);
    }

    [Fact]
    public void WeaponCards()
    {
        // Puts 1103005 in slot 2 and upgrades weapon 1101's part 1 once and part 2 twice before
        // the menu starts. The cards then show slot 0 with 1 star and slot 2 with 2 stars. Slot 1
        // stays empty, covered, with no icon, an empty name and the no-weapon label.
        Open(() =>
        {
            PlayerDataManager.GetInstance().m_playerData.weapons[2] = 1103005;
            foreach (int part in new[] { 1, 2, 2 })
                WeaponDataManager.instance.UpgradePart(1101, part);
        });
        Card(0, "M4A1", "Lv.1", "125", 1);
        Card(2, "MP5", "Lv.5", "200", 2);
        Assert.True(On("PanelWeapon/Weapon1/PanelCover") && !Img("PanelWeapon/Weapon1/goodIcon").enabled);
        Assert.Equal("暂无武器", Txt("PanelWeapon/Weapon1/TextNoWeapon2"));
        Assert.Equal("", Txt("PanelWeapon/Weapon1/gunName"));
    }

    void Card(int slot, string name, string level, string power, int stars)
    {
        // Checks one filled card: name, level, power and an empty no-weapon label, the weapon icon
        // texture, no cover, and exactly the first stars of its six star images enabled.
        string c = "PanelWeapon/Weapon" + slot + "/";
        Assert.Equal(new[] { name, level, power, "" }, new[] { Txt(c + "gunName"), Txt(c + "lvText"), Txt(c + "TextWpower2"), Txt(c + "TextNoWeapon2") });
        Assert.Equal("weapon", Img(c + "goodIcon").sprite.texture.name);
        Assert.False(On(c + "PanelCover"));
        for (int i = 0; i < 6; i++)
            Assert.Equal(i < stars, Img(c + "ImageStar/ImageStar" + i).enabled);
    }

    [Theory, InlineData(0, 0), InlineData(1, -1), InlineData(2, 2)]
    public void OpenWeapon(int slot, int index)
    {
        Open(() => PlayerDataManager.GetInstance().m_playerData.weapons[2] = 1103005);
        // Clicking with a null event opens the weapon screen for a filled slot and sets the data
        // index: 0 for slot 0 and 2 for the id in slot 2. The empty slot 1 leaves the index at -1
        // and keeps the main menu current.
        Go("PanelWeapon/Weapon" + slot).GetComponent<MainWeaponLevelUp>().OnPointerClick(null);
        Assert.Equal(index, WeaponDataManager.instance.m_currentDataIndex);
        Assert.Same(index < 0 ? m.gameObject : GameObject.Find("weaponCanvas(Clone)"), MainFunc.m_currentMenu);
    }
}
