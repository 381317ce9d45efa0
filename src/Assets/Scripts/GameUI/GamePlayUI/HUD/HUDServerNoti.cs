/*
 * Rotates server notifications in one label. Starting 2 s after Start and then every 15 s, it
 * shows the next message fully opaque, then after 10 s fades it out over 3 s.
 */
using UnityEngine;

public class HUDServerNoti : MonoBehaviour {

	public UILabel m_uiServerNoti;
    string m_showText;
    Color m_color;
    /// <summary>
    /// Static, so the rotation position is shared by every instance and kept across scene loads.
    /// </summary>
    public static int ms_curIndex = 0;

	// Use this for initialization
	void Start () {
        m_uiServerNoti.enabled = false;
        InvokeRepeating("Refresh", 2, 15);
	}

    /// <summary>
    /// With an empty list nothing changes. The index advances before reading and wraps past the
    /// end, so three messages cycle 1, 2, 0, 1 from the initial 0.
    /// </summary>
    void Refresh()
    {
        if (Hero.MyHero.ServerNotification.Count == 0)
        {
            return;
        }
        if (ms_curIndex + 1 >= Hero.MyHero.ServerNotification.Count)
        {
            ms_curIndex = 0;
        }
        else
        {
            ms_curIndex++;
        }
        m_showText = Hero.MyHero.ServerNotification[ms_curIndex];
        m_uiServerNoti.text = m_showText;
        m_color = m_uiServerNoti.color;
        m_color.a = 1f;
        m_uiServerNoti.color = m_color;
        m_uiServerNoti.enabled = true;
        Invoke("HideText", 10);
    }
    void HideText()
    {
        m_color = m_uiServerNoti.color;
        m_color.a = 0f;
        // Tweens only the alpha to zero; the label stays enabled, and the next Refresh restores
        // full opacity.
        TweenColor.Begin(m_uiServerNoti.gameObject, 3f, m_color).method = UITweener.Method.EaseOut;
    }
}
