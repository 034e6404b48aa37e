/*
 * Moves the 3D previews behind the menu (UIPlayer and UIWeapon) and the menu's slide animation
 * through menu changes, drags and events. Each step is followed by frames from UnityPlayer and a
 * check of the resulting transforms. At builds pointer events that differ only on x, the axis the
 * drag code reads here. Near compares with Unity's approximate Vector3 == and reports the actual
 * value when it fails.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>Menu previews (character, weapon) and the menu slides.</summary>
public class PreviewTests : Play
{
    static PointerEventData At(float x) => new PointerEventData { position = new Vector2(x, 0) };

    static void Near(Vector3 e, Vector3 a) => Assert.True(e == a, $"{a.x},{a.y},{a.z}");

    [Fact]
    public void CharacterPreview()
    {
        Menu();
        Transform p = GameObject.Find("UIPlayer").transform;
        var ui = p.GetComponent<UIPlayerController>();
        Assert.True(p.Find("gun_a(Clone)").gameObject.activeSelf);
        Assert.False(p.Find("Gun").gameObject.activeSelf);

        // The Gun placeholder is moved first, so the test can see that the newly equipped clone is
        // placed where it sits. After the swap, only the placeholder and the new clone remain as
        // children.
        p.Find("Gun").localPosition = new Vector3(1, 2, 3);
        PlayerDataManager.GetInstance().m_playerData.weapons[0] = 1102001;
        PlayerDataManager.GetInstance().Init();
        vp_GlobalEvent.Send(EventName.WEAPONEQUIPCHANGE);
        UnityPlayer.Frame();
        Assert.Equal(new[] { "Gun", "gun_b(Clone)" }, Enumerable.Range(0, p.childCount).Select(i => p.GetChild(i).name));
        Near(new Vector3(1, 2, 3), p.Find("gun_b(Clone)").localPosition);

        // Dragging 30 pixels left, from 100 to 70, turns the model from 180 to 210 degrees of yaw.
        Assert.Equal(180f, p.localEulerAngles.y);
        ui.OnBeginDrag(At(100));
        ui.OnDrag(At(70));
        Assert.Equal(210f, p.localEulerAngles.y);

        Animator anim = p.GetComponent<Animator>();
        // ChangeUIPlayerState toggles the animator's State between 1 and 0. Switching back to 0
        // also resets yaw to 0.
        vp_GlobalEvent.Send("ChangeUIPlayerState");
        Assert.Equal(1, anim.GetInteger("State"));
        vp_GlobalEvent.Send("ChangeUIPlayerState");
        Assert.Equal(0, anim.GetInteger("State"));
        Assert.Equal(0f, p.localEulerAngles.y);

        // Within 61 frames the equip screen moves the model to its equip position and scale and
        // turns it back to 180 degrees. After the back button, 31 frames return position and scale
        // to their defaults.
        MainFunc.gotoEquip();
        UnityPlayer.Frames(61);
        Near(new Vector3(-230, -380, 691), p.localPosition);
        Near(new Vector3(360, 360, 360), p.localScale);
        Assert.Equal(180f, p.localEulerAngles.y);
        GameObject.Find("MainCanvas/BackBtn").GetComponent<Button>().onClick.Invoke();
        UnityPlayer.Frames(31);
        Near(Vector3.zero, p.localPosition);
        Near(Vector3.one, p.localScale);
    }

    [Fact]
    public void WeaponPreview()
    {
        Menu();
        Transform w = GameObject.Find("UIWeapon").transform;
        Assert.Equal(-12f, w.localPosition.x);
        // Opening the weapon screen sets the RPG7's scale at once, before any frame runs.
        MainFunc.gotoWeapon(0, (int)WeaponDataManager.EN_WpType.E_RPG7);
        Near(new Vector3(6, 6, 6), w.localScale);
        UnityPlayer.Frame();
        var drag = GameObject.Find("weaponCanvas(Clone)/DragArea").GetComponent<DrogWeaponController>();

        // Left alone, the model spins about y by 57.3 degrees, to one decimal, every 60 frames.
        float y = w.localEulerAngles.y;
        UnityPlayer.Frames(60);
        Assert.Equal(57.3f, w.localEulerAngles.y - y, 1);

        y = w.localEulerAngles.y;
        // A 40-pixel drag tilts the model to 40 degrees about z and stops the spin. After
        // OnEndDrag the spin resumes at the same rate.
        drag.OnBeginDrag(At(100));
        drag.OnDrag(At(60));
        UnityPlayer.Frames(60);
        Assert.Equal(40f, w.localEulerAngles.z);
        Assert.Equal(y, w.localEulerAngles.y);
        drag.OnEndDrag(At(60));
        UnityPlayer.Frames(60);
        Assert.Equal(57.3f, w.localEulerAngles.y - y, 1);

        MainFunc.back();
        // Reopening for the AM50 sets a different world orientation and scale 7, so each weapon
        // type carries its own pose.
        MainFunc.gotoWeapon(0, (int)WeaponDataManager.EN_WpType.E_AM50);
        Near(new Vector3(270, 96, 0), w.eulerAngles);
        Near(new Vector3(7, 7, 7), w.localScale);
    }

    [Fact]
    public void MenuSlides()
    {
        Transform menu = Menu();
        // Thirty frames let the opening animation settle before sizes are set. Each slide uses a
        // panel's size as its distance: PanelPresent, 400 wide, leaves left; PanelBtm, 200 high,
        // drops down; SelectMode, 300 wide, goes right.
        UnityPlayer.Frames(30);
        var anim = menu.GetComponent<AnimationPosition>();
        var present = (RectTransform)menu.Find("PanelPresent");
        var btm = (RectTransform)menu.Find("PanelBtm");
        var mode = (RectTransform)menu.Find("SelectMode");
        present.sizeDelta = new Vector2(400, 0);
        btm.sizeDelta = new Vector2(0, 200);
        mode.sizeDelta = new Vector2(300, 0);
        int done = 0;

        // Play completes after more than 10 frames but within 25, and calls its callback exactly
        // once.
        anim.Play(() => done++);
        UnityPlayer.Frames(10);
        Assert.Equal(0, done);
        UnityPlayer.Frames(15);
        Assert.Equal(1, done);
        Near(new Vector3(-400, 0, 0), present.anchoredPosition3D);
        Near(new Vector3(0, -200, 0), btm.anchoredPosition3D);
        Near(new Vector3(300, 0, 0), mode.anchoredPosition3D);

        // Reset puts PanelPresent on the opposite side at +400, then slides it back to 0 within 25
        // frames.
        anim.Reset();
        Near(new Vector3(400, 0, 0), present.anchoredPosition3D);
        UnityPlayer.Frames(25);
        Near(Vector3.zero, present.anchoredPosition3D);
        Near(Vector3.zero, btm.anchoredPosition3D);

        anim.ResetWeaponAnim();
        // After ResetWeaponAnim, PlayButtomAnim moves PanelPresent out but leaves SelectMode at 0.
        // RestButtomAnim then brings PanelPresent from +400 and PanelBtm from -200 back to 0.
        anim.PlayButtomAnim(() => done++);
        UnityPlayer.Frames(25);
        Assert.Equal(2, done);
        Near(new Vector3(-400, 0, 0), present.anchoredPosition3D);
        Near(Vector3.zero, mode.anchoredPosition3D);

        anim.RestButtomAnim();
        Near(new Vector3(400, 0, 0), present.anchoredPosition3D);
        Near(new Vector3(0, -200, 0), btm.anchoredPosition3D);
        UnityPlayer.Frames(25);
        Near(Vector3.zero, present.anchoredPosition3D);
        Near(Vector3.zero, btm.anchoredPosition3D);
    }
}
