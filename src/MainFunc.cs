using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Menu scene navigation: one sub-menu at a time over the main menu, and the shared back button.
/// </summary>
public class MainFunc : MonoBehaviour
{
    public static GameObject m_mainMenu;
    public static GameObject m_currentMenu;
    public static UDActMenu m_activityMenu;
    public static GameObject m_effectMainButton;
    private static MainFunc m_instance;

    public GameObject mainMenu;
    public GameObject equipMenu;
    public GameObject weaponMenu;
    public GameObject shopMenu;
    public GameObject taskMenu;
    public GameObject activityMenu;
    public GameObject effectButton;
    public Button backButton;

    void Awake()
    {
        m_instance = this;
        m_mainMenu = mainMenu;
        m_currentMenu = mainMenu;
        m_activityMenu = activityMenu.GetComponent<UDActMenu>();
        m_effectMainButton = effectButton;
        backButton.onClick.AddListener(OnBack);
    }

    /// <summary>
    /// The equip screen is active in the scene, so its manager wakes before the menu checks its
    /// upgrades; it stays shown only when a Start opened it.
    /// </summary>
    void Start()
    {
        if (m_currentMenu != equipMenu)
        {
            equipMenu.SetActive(false);
        }
    }

    void OnDestroy()
    {
        backButton.onClick.RemoveListener(OnBack);
    }

    void OnBack()
    {
        if (m_currentMenu == m_mainMenu)
        {
            vp_TargetEvent.Send(m_mainMenu.transform, EventName.MAINMENUBACKFROMMAIN, vp_TargetEventOptions.DontRequireReceiver);
        }
        else
        {
            vp_TargetEvent.Send(m_currentMenu.transform, EventName.MAINMENUBACK, vp_TargetEventOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Shows a sub-menu in place of the current one and switches the back button to its back look.
    /// </summary>
    public void OpenMenu(GameObject menu)
    {
        if (m_currentMenu != m_mainMenu && m_currentMenu != menu)
        {
            m_currentMenu.SetActive(false);
        }
        menu.SetActive(true);
        m_currentMenu = menu;
        vp_GlobalEvent<int>.Send(EventName.CHANGEBUTTONTOBACK, 0);
    }

    public void GotoTask()
    {
        OpenMenu(taskMenu);
    }

    public static void gotoEquip()
    {
        vp_GlobalEvent.Send(EventName.GOTOEQUIPUIMODEL);
        m_instance.OpenMenu(m_instance.equipMenu);
    }

    public static void gotoWeapon(int slot, int type)
    {
        WeaponDataManager.instance.m_currentDataIndex = type;
        m_instance.OpenMenu(m_instance.weaponMenu);
        vp_GlobalEvent.Send(EventName.WEAPONUIREFRESH);
    }

    public static void gotoShop(GameDefine.EN_GoodType goodType)
    {
        m_instance.OpenMenu(m_instance.shopMenu);
    }

    public static void back()
    {
        m_currentMenu.SetActive(false);
        m_currentMenu = m_mainMenu;
        vp_GlobalEvent<int>.Send(EventName.CHANGEBUTTONTOBACK, 1);
    }
}
