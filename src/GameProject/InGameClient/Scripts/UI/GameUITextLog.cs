/*
 * On-screen text overlay with a lasting main label and a timed system message. SetMainText shows
 * main text until ClearMainText hides the whole root, and PushTextShow shows a colored message
 * that FadeOut, called showTime seconds later, fades to fully transparent over 1.5 s.
 */
using UnityEngine;

public class GameUITextLog : MonoBehaviour {

    public static Color SYSTEM_RED  = new Color(255,0,0,255);

    public GameObject   m_uiRoot;
    public UILabel      m_mainLabel;
    public UILabel      m_systemText;

    Color m_color = Color.white;
    private static GameUITextLog mInstance = null;
    public static GameUITextLog Instance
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
        // The root starts active with both labels hidden until text arrives.
        m_uiRoot.SetActive(true);

        m_mainLabel.enabled = false;
        m_systemText.enabled = false;
    }


    void SetShow(bool bValue)
    {
        if (m_uiRoot.activeSelf != bValue)
        {
            m_uiRoot.SetActive(bValue);
        }
    }

    public void ClearMainText()
    {
        m_mainLabel.enabled = false;
        m_mainLabel.text = string.Empty;
        // Deactivating the root also hides any system message still showing.
        m_uiRoot.SetActive(false);

    }

    public void SetMainText(string text)
    {
        SetShow(true);
        m_mainLabel.enabled = true;
        m_mainLabel.text = text;
    }

    public void PushTextShow(string strContent, Color color, float showTime)
    {
        this.SetShow(true);
        m_systemText.text = strContent;
        m_systemText.enabled = true;
        m_systemText.color = color;
        // The fade target is the same color with alpha 0.
        m_color = color;
        m_color.a = 0;

        // A new message cancels the pending fade, so it gets its full showTime.
        CancelInvoke("FadeOut");
        Invoke("FadeOut", showTime);
    }

    public void FadeOut()
    {
        // Tweens from the label's current color to the transparent target over 1.5 s, easing out.
        TweenColor colorTween = TweenColor.Begin(m_systemText.gameObject, 1.5f, m_color);
        colorTween.method = UITweener.Method.EaseOut;
    }
}
