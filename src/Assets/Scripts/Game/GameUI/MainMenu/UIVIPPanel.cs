using UnityEngine;

// The VIP panel of the main menu (GameUIMainMenu state E_SHOWVIP): shows the hero's VIP level and VIP gold.
public class UIVIPPanel : MonoBehaviour
{
    private static UIVIPPanel mInstance = null;
    public GameObject m_rootUI;
    public UILabel m_lblVipLevel;
    public UILabel m_lblVipGold;

    public static UIVIPPanel Instance
    {
        get
        {
            return mInstance;
        }
    }

    void Awake()
    {
        mInstance = this;
    }

    void Start()
    {
        m_rootUI.SetActive(false);
    }

    void OnDestroy()
    {
        mInstance = null;
    }

    public void SetShow(bool bShow)
    {
        if (bShow)
        {
            m_lblVipLevel.text = "VIP" + Hero.MyHero.VipLevel;
            m_lblVipGold.text = Hero.MyHero.VipGold.ToString();
        }
        if (m_rootUI.activeSelf != bShow)
        {
            m_rootUI.SetActive(bShow);
        }
    }
}
