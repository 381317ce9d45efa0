/*
 * Shows and updates the boss health bar from the hero's BOSSHPLINE attribute changes. When the
 * story boss start event arrives from the multiplayer manager, it briefly slows the game and shows
 * a waiting message.
 */
using UnityEngine;

public class HUDBoss : MonoBehaviour
{
    public GameObject m_bossHpObj;
    private UISlider m_bossHpLine;

    void OnHeroAttrChanged(Hero.E_ATTR_DATA type)
    {
        switch (type)
        {
            case Hero.E_ATTR_DATA.BOSSHPLINE:
                ShowBossHp();
                break;
        }
    }

    /// <summary>
    /// The first call only finds the slider, activates the bar and shows it full. Later calls copy
    /// Hero.MyHero.BossHPLine and hide the bar once it reaches zero or below.
    /// </summary>
    void ShowBossHp()
    {
        if (m_bossHpLine == null)
        {
            m_bossHpObj.SetActive(true);
            m_bossHpLine = m_bossHpObj.GetComponent<UISlider>();
            m_bossHpLine.sliderValue = 1f;
        }
        else
        {
            m_bossHpLine.sliderValue = Hero.MyHero.BossHPLine;
            if (m_bossHpLine.sliderValue <= 0f)
            {
                m_bossHpObj.SetActive(false);
            }
            else
            {
                m_bossHpObj.SetActive(true);
            }
        }
    }

    void OnEnable()
    {
        Hero.MyHero.onAttrDataChanged += new Hero.OnAttrDataChanged(OnHeroAttrChanged);
        MultiplayManager.Instance.onMPEvent += new MultiplayManager.OnEventHandler(handler);
    }
    void OnDisable()
    {
        Hero.MyHero.onAttrDataChanged -= new Hero.OnAttrDataChanged(OnHeroAttrChanged);
        MultiplayManager.Instance.onMPEvent -= new MultiplayManager.OnEventHandler(handler);
    }

    /// <summary>
    /// Repeats the OnDisable removals. Removing a handler that is not subscribed has no effect.
    /// </summary>
    void OnDestroy() 
    {
        Hero.MyHero.onAttrDataChanged -= new Hero.OnAttrDataChanged(OnHeroAttrChanged);
        MultiplayManager.Instance.onMPEvent -= new MultiplayManager.OnEventHandler(handler);
    }

    void handler(MPEventArgs args)
    {
        if (args.Type == MPETypes.STORY_BOSS_START)
        {
            this.gameObject.SetActive(true);
            // Invoke runs on scaled time, so the 0.5 s delay to Endbox lasts about 0.5/0.2 = 2.5
            // real seconds at this time scale.
            Time.timeScale = 0.2f;
            GameUIMessageBox.ShowWaitingBox(GameConfig.GetString("TW_NEAR_BOSS"));
            Invoke("Endbox", 0.5f);
        }
    }

    void Endbox()
    {
        GameUIMessageBox.HideWaitingBox();
        Time.timeScale = 1;
    }
}
