/*
 * Fills one equipped-weapon card on the main menu with the name, icon, level, combat power and
 * star count of the weapon in the slot chosen by m_weaponIndexId, refreshing whenever the card is
 * enabled. Awake caches the child widgets by path. UpdateUi reads the slot's stored value, which
 * packs the weapon id and level as id * 1000 + level, looks up the weapon config, and either fills
 * or blanks the card.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainWeaponData : MonoBehaviour
{
    private Text m_textTypeName;
    private Text m_textName;
    private Text m_textPower;
    private Image m_imgWeaponIcon;
    /// <summary>
    /// Here 1 shows the second slot, 2 the third, and 0 or any other value the first.
    /// </summary>
    public int m_weaponIndexId;

    private Text m_textLevel;
    private GameObject m_panelCover;
    private Text m_textNoWeapon2;
    private Image[] m_star;

    void Awake()
    {
        m_textTypeName = transform.Find("goodName").GetComponent<Text>();
        m_textName = transform.Find("gunName").GetComponent<Text>();
        m_textPower = transform.Find("TextWpower2").GetComponent<Text>();
        m_imgWeaponIcon = transform.Find("goodIcon").GetComponent<Image>();
        m_textLevel = transform.Find("lvText").GetComponent<Text>();
        m_panelCover = transform.Find("PanelCover").gameObject;
        m_textNoWeapon2 = transform.Find("TextNoWeapon2").GetComponent<Text>();

        m_textTypeName.text = string.Empty;

        // Six star images are expected under ImageStar, named ImageStar0 to ImageStar5.
        m_star = new Image[6];
        for(int i = 0; i < m_star.Length; i++)
        {
            m_star[i] = transform.Find("ImageStar/ImageStar"+i).GetComponent<Image>();
        }

        m_textLevel.enabled = false;

    }

    void OnEnable()
    {
        UpdateUi();
    }

    void UpdateUi()
    {
        

        for (int i = 0; i < m_star.Length; i++)
        {
            m_star[i].enabled = false;
        }


        m_panelCover.SetActive(false);

        // A stored value of 1102005 gives id 1102 and level 5; a value of 0 yields id 0, which is
        // treated as an empty slot.
        int n_weaponID = PlayerDataManager.GetInstance().GetFirstWeaponIDs() / 1000;
        int n_weaponLevel = PlayerDataManager.GetInstance().GetFirstWeaponIDs() % 1000;

        switch (m_weaponIndexId)
        {
            case 1:
                {
                    n_weaponID = PlayerDataManager.GetInstance().GetSecondWeaponIDs() / 1000;
                    n_weaponLevel = PlayerDataManager.GetInstance().GetSecondWeaponIDs() % 1000;
                    // Only the second and third slots show the empty-slot cover and its text; an
                    // empty first slot just blanks the card.
                    if(n_weaponID <= 0)
                    {
                        m_textNoWeapon2.text = language.Instance().get(64,"word");
                        m_panelCover.SetActive(true);
                    }
                    else
                    {
                        m_textNoWeapon2.text = string.Empty;
                    }
                    break;
                }
            case 2:
                {
                    n_weaponID = PlayerDataManager.GetInstance().GetThirdWeaponIDs() / 1000;
                    n_weaponLevel = PlayerDataManager.GetInstance().GetThirdWeaponIDs() % 1000;
                    if(n_weaponID <= 0)
                    {
                        m_textNoWeapon2.text = language.Instance().get(64,"word");
                        m_panelCover.SetActive(true);
                    }
                    else
                    {
                        m_textNoWeapon2.text = string.Empty;
                    }
                    break;
                }
        }

        if(n_weaponID > 0)
        {
            m_textName.text = wpnConfig.Instance().getById(n_weaponID + "", "wpn_name");
            m_imgWeaponIcon.enabled = true;

            string path = wpnConfig.Instance().getById(n_weaponID + "", "wpn_config");
            // The loaded texture is cut to a fixed 470 by 170 rectangle from its lower-left
            // corner, so icon textures are expected to be at least that size.
            Texture2D texture = Resources.Load(path) as Texture2D;

            //创建Sprite类

            m_imgWeaponIcon.sprite = Sprite.Create(texture, new Rect(0, 0, 470, 170), new Vector2(0.5f, 0.5f));
            m_imgWeaponIcon.SetNativeSize();
            m_textLevel.text = "Lv." + n_weaponLevel;
            // Combat power is the weapon's base value plus the bonus of each configured part, with
            // parts numbered from 1 to WEAPONPARTALLNUM.
            int n_powerValue = wpnConfig.Instance().getIntById(n_weaponID + "", "wpn_combat");

            for (int i = 0; i < WeaponDataManager.WEAPONPARTALLNUM; i++)
            {
                int partConfigId = WeaponDataManager.instance.GetPartConfigID(n_weaponID, i + 1);
                n_powerValue += wpn_parts.Instance().getIntById(partConfigId + "", "wpn_combat_add");
            }
            m_textPower.text = n_powerValue.ToString();
            //设置武器星级
            int starNum = wpnConfig.Instance().getIntById(n_weaponID + "" , "highest_star");
            // highest_star must not exceed the six cached star images.
            for(int i = 0; i < starNum; i++)
            {
                m_star[i].enabled = true;
            }

        }
        else
        {
            m_textTypeName.text = string.Empty;
            m_textName.text = string.Empty;
            m_textPower.text = string.Empty;
            m_imgWeaponIcon.enabled = false;
            m_textLevel.text = string.Empty;
        }

    }


    void OnDestroy()
    {

    }
}
