/*
 * Shows the hero's combo count over a background, and hides both while the count is 1 or less.
 * Refresh runs on each combo-increase event, and also every frame while a combo is on screen. When
 * the count rises, the widget pops to 1.3 scale and tweens down to 0.8.
 */
using UnityEngine;

public class GameUICombo : MonoBehaviour
{
    public UILabel m_txtShowCombo;
    public UISprite m_imgBackground;

    private int m_lastCount = 0;
    private int m_newCount = 1;

	// Use this for initialization
	void Start ()
    {
        Hero.MyHero.onComboInc += Refresh;
        Refresh();
	}
    void OnDestroy()
    {
        Hero.MyHero.onComboInc -= this.Refresh;
    }

    // Update is called once per frame
    void Update()
    {
        // Polling stops only while the last count is 0; a last count of 1 still refreshes every
        // frame.
        if (m_lastCount == 0)
            return;

        Refresh();
	}

    void Refresh()
    {
        m_newCount = Hero.MyHero.GetComboCount();
        if (m_newCount <= 1)
        {
            m_txtShowCombo.enabled = false;
            m_imgBackground.enabled = false;
            m_lastCount = m_newCount;

            return;
        }

        if (m_newCount > m_lastCount)
        {
            transform.localScale = new Vector3(1.3f,1.3f,1.3f);
            TweenScale ts = TweenScale.Begin(gameObject, 0.2f, new Vector3(0.8f, 0.8f, 0.8f));
            ts.method = UITweener.Method.EaseInOut;
        }

        m_lastCount = m_newCount;

        m_txtShowCombo.enabled = true;
        m_imgBackground.enabled = true;
        m_txtShowCombo.text = m_lastCount.ToString();
    }
}
