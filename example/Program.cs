using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: plays the Unity player's part. It shows the title scene, presses Start, then shows
/// the menu scene and prints what each screen shows. The save is kept beside the program, so a
/// second run loads the player the first one created.
/// </summary>
public static class Program
{
    public static void Main()
    {
        TitleMain title = Scenes.BuildTitle();
        UnityPlayer.Frames(3);
        Console.WriteLine("Title: version {0}, {1} player", Text(title.transform, "TitleCanvas/MainPanel/versionsText"),
            GlobalData.m_isNewPlayer ? "new" : "saved");

        title.StartGame();
        Console.WriteLine("Start pressed: level \"{0}\" asked for, next scene {1}", Application.loadedLevelRequest, GlobalData.m_nextScene);
        UnityEngine.Object.Destroy(title.gameObject);
        UnityPlayer.Frame();

        Transform menu = Scenes.BuildMenu();
        UnityPlayer.Frames(3);
        Console.WriteLine("Menu: energy {0}, gold {1}, diamonds {2}, level {3}", Text(menu, "PanelTop/Energy/TextVit"),
            Text(menu, "TextGold"), Text(menu, "TextDiamond"), Text(menu, "TextLvl"));
        for (int i = 0; i < 3; i++)
        {
            Transform card = menu.Find("PanelWeapon/Weapon" + i);
            Console.WriteLine("Weapon card {0}: {1}", i + 1, card.Find("PanelCover").gameObject.activeSelf ? Text(card, "TextNoWeapon2")
                : Text(card, "gunName") + " " + Text(card, "lvText") + ", power " + Text(card, "TextWpower2"));
        }
    }

    static string Text(Transform root, string path)
    {
        return root.Find(path).GetComponent<Text>().text;
    }
}
