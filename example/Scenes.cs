/*
 * Builds the object trees that the title and menu scripts look up by path, each under a root made
 * inactive by Inactive, then shows it. BuildTitle makes the title panel children and UIData, then
 * puts TitleMain on the root. BuildMenu fills MainCanvas with plain objects, texts, images,
 * buttons and three weapon cards, and adds the root's scripts. It then builds a separate Menu
 * object whose MainFunc is wired to the equip, weapon, shop, activity and task canvases, each also
 * created inactive. Activation runs MainFunc first, then the equip canvas, then MainCanvas.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the part of the Unity scenes: builds the named objects the scripts look up, the way the
/// scene files would, and adds the scripts to them. A scene is built inactive and shown at the end,
/// so serialized fields are set before Awake, as Unity does.
/// </summary>
public static class Scenes
{
    public static TitleMain BuildTitle()
    {
        // Children and scripts are added while the root is inactive, so no script on it wakes
        // until the root is shown at the end.
        Transform root = Inactive("TitleScene");
        UnityPlayer.Make<Image>(root, "TitleCanvas/MainPanel/startGame");
        UnityPlayer.Make<Text>(root, "TitleCanvas/MainPanel/versionsText");
        UnityPlayer.Make(root, "uief_zhujiemiantexiao");
        UnityPlayer.Make<EnterGame>(root, "TitleCanvas/MainPanel");
        UnityPlayer.Make<UIData>(null, "UIData");
        // TitleMain goes on last, once every child it looks up exists.
        TitleMain title = root.gameObject.AddComponent<TitleMain>();
        root.gameObject.SetActive(true);
        return title;
    }

    /// <summary>The menu scene; returns MainCanvas. Sub-menus start hidden, but for the equip screen, which MainFunc hides at Start.</summary>
    public static Transform BuildMenu()
    {
        Transform root = Inactive("MainCanvas");
        foreach (string path in new[] { "moreGame", "PanelPresent/PresentVip/uief_libaotubiao-liuguang",
            "PanelPresent/PresentVip/ef_vip_tex", "missionNewMess", "PanelPresent/PresentCenter/TipImg",
            "SettingPanel", "HelpPanel", "PlayerDetailButton", "PanelPresent/OnlineTimeButton/TipImg", "OnlineInfo",
            "PanelBtm/Imagefuc2/equipRedState", "PanelBtm/Imagefuc1/weaponRedState", "adsPanel",
            "PanelPresent/removeads", "EffectButton" })
        {
            UnityPlayer.Make(root, path);
        }
        foreach (string path in new[] { "PanelTop/Energy/TextVit", "PanelTop/Energy/timeText", "TextGold", "TextDiamond",
            "TextLvl", "PanelPresent/OnlineTimeButton/Time/Text", "PanelInfo/LevelText", "PanelInfo/GoldText",
            "PanelInfo/DiamondText", "PanelInfo/ExpText" })
        {
            UnityPlayer.Make<Text>(root, path);
        }
        UnityPlayer.Make<Text>(root, "AboutPanel/aboutInfo").text = "Version gameversion";
        UnityPlayer.Make<Image>(root, "PanelPresent/PresentVip");
        UnityPlayer.Make<Image>(root, "ImagePlayerExp");
        UnityPlayer.Make<Image>(root, "PanelTop/Energy/timeSlider/Foreground");
        UnityPlayer.Make<PlayerDetail>(root, "PanelInfo");
        UnityPlayer.Make<SelectModeUI>(root, "SelectMode");
        foreach (string path in new[] { "BackBtn", "PanelPresent/CheapGift", "PanelPresent/OnlineTimeButton", "PanelInfo/UIPlayerController" })
        {
            // Each button gets an Image first and then a Button on the same object; BackBtn must
            // exist before MainFunc's backButton is read from it below.
            MakeButton(root, path);
        }
        for (int i = 0; i < 3; i++)
        {
            BuildWeaponCard(root, i);
        }

        // Six one-pixel sprites made from 1x1 textures, handed to MainUiControl's private m_sprite
        // field by name through UnityPlayer.SetField.
        Sprite[] sprites = new Sprite[6];
        for (int i = 0; i < sprites.Length; i++)
        {
            sprites[i] = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
        }
        root.gameObject.AddComponent<AnimationPosition>().duration = 0.33f;
        UnityPlayer.SetField(root.gameObject.AddComponent<MainUiControl>(), "m_sprite", sprites);
        root.gameObject.AddComponent<MainUiTop>();

        // MainFunc lives on its own inactive Menu object, so every public field it reads in Awake
        // is set first.
        MainFunc func = Inactive("Menu").gameObject.AddComponent<MainFunc>();
        func.mainMenu = root.gameObject;
        func.backButton = root.Find("BackBtn").GetComponent<Button>();
        func.effectButton = root.Find("EffectButton").gameObject;
        func.equipMenu = Inactive("EquipCanvas").gameObject;
        // EquipManager sits directly under EquipCanvas and registers for MAINMENUBACK on its
        // parent, the object MainFunc sends that event to while the equip screen is current.
        UnityPlayer.Make<EquipManager>(func.equipMenu.transform, "Panel");
        func.weaponMenu = Inactive("weaponCanvas(Clone)").gameObject;
        UnityPlayer.Make<WeaponPartUI>(func.weaponMenu.transform, "weaponUpgradePanel");
        UnityPlayer.Make<DrogWeaponController>(func.weaponMenu.transform, "DragArea");
        func.shopMenu = Inactive("ShopCanvas").gameObject;
        func.shopMenu.AddComponent<ShopManager>();
        func.activityMenu = Inactive("ActivityCanvas").gameObject;
        func.activityMenu.AddComponent<UDActMenu>();
        UnityPlayer.Make<Text>(func.activityMenu.transform, "Notice");
        func.taskMenu = BuildTasks();

        // UIPlayer is active from creation, so UIPlayerController wakes as soon as it is added;
        // its Animator and Gun child already exist by then.
        GameObject player = new GameObject("UIPlayer");
        player.AddComponent<Animator>();
        UnityPlayer.Make<PlayerGun>(player.transform, "Gun");
        player.AddComponent<UIPlayerController>();
        // UIWeapon is likewise active at once, so its controller wakes before MainCanvas is shown.
        new GameObject("UIWeapon").AddComponent<UIWeaponController>();

        // MainFunc wakes first and sets its statics; the equip canvas then wakes EquipManager, and
        // MainFunc.Start hides that canvas again unless it is the current menu.
        func.gameObject.SetActive(true);
        func.equipMenu.SetActive(true);
        // MainCanvas goes last, so its scripts wake after MainFunc's statics and
        // EquipManager.Instance are set.
        root.gameObject.SetActive(true);
        return root;
    }

    /// <summary>The task screen, with its row prefab; hidden until the task button opens it.</summary>
    static GameObject BuildTasks()
    {
        GameObject menu = Inactive("MissionCanvas").gameObject;
        Transform pop = UnityPlayer.Make(menu.transform, "AwardPop").transform;
        // MissionItem is the row template; its children are filled in here, and it becomes
        // MissionUIManager's m_missionPrefab.
        GameObject row = UnityPlayer.Prefab("MissionItem");
        UnityPlayer.Make<Text>(row.transform, "Describe");
        // Three award slots and three state panels, matching the award1..award3 columns
        // MissionManager reads and the State1..State3 row states.
        for (int i = 1; i <= 3; i++)
        {
            AwardSlot(pop, "AwardPanel/Award" + i, "Board");
            // The row's slot board is named "board" in lower case, while the pop's is "Board".
            AwardSlot(row.transform, "AwardPanel/Award" + i, "board");
            UnityPlayer.Make<Text>(row.transform, "StatePanel/State" + i + "/State_1");
            UnityPlayer.Make(row.transform, "StatePanel/State" + i + "/State_2");
        }
        for (int i = 1; i <= 2; i++)
        {
            UnityPlayer.Make<ScrollRect>(menu.transform, "MissionScoll/Scoll" + i);
            UnityPlayer.Make(menu.transform, "MissionScoll/Scoll" + i + "/Content");
            UnityPlayer.Make(menu.transform, "BottomBoard/Mission" + i + "/SelectImg");
            UnityPlayer.Make(menu.transform, "BottomBoard/Mission" + i + "/NewMess");
        }
        row.AddComponent<MissionModel>();
        // The prefab is assigned while MissionCanvas is inactive, before MissionUIManager can
        // wake.
        menu.AddComponent<MissionUIManager>().m_missionPrefab = row;
        return menu;
    }

    static void AwardSlot(Transform parent, string path, string board)
    {
        Transform slot = UnityPlayer.Make(parent, path).transform;
        UnityPlayer.Make<Image>(slot, "Icon");
        UnityPlayer.Make<Text>(slot, "Num");
        UnityPlayer.Make<Image>(slot, board);
    }

    static void BuildWeaponCard(Transform root, int index)
    {
        // The index, 0 to 2, names the card Weapon0 to Weapon2, the names the example looks up,
        // and is given to both scripts below.
        Transform card = UnityPlayer.Make(root, "PanelWeapon/Weapon" + index).transform;
        foreach (string path in new[] { "goodName", "gunName", "TextWpower2", "lvText", "TextNoWeapon2" })
        {
            UnityPlayer.Make<Text>(card, path);
        }
        UnityPlayer.Make<Image>(card, "goodIcon");
        // The example reads TextNoWeapon2 while this cover is active, otherwise gunName, lvText
        // and TextWpower2.
        UnityPlayer.Make(card, "PanelCover");
        for (int i = 0; i < 6; i++)
        {
            UnityPlayer.Make<Image>(card, "ImageStar/ImageStar" + i);
        }
        card.gameObject.AddComponent<MainWeaponData>().m_weaponIndexId = index;
        card.gameObject.AddComponent<MainWeaponLevelUp>().m_index = index;
    }

    static void MakeButton(Transform root, string path)
    {
        UnityPlayer.Make<Image>(root, path).gameObject.AddComponent<Button>();
    }

    static Transform Inactive(string name)
    {
        GameObject go = new GameObject(name);
        // A new GameObject starts active; deactivating it before any component is added keeps
        // Awake from running until the caller shows it.
        go.SetActive(false);
        return go.transform;
    }
}
