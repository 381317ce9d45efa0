/*
 * Shows the hero's CSP as a slider and a colored value label. It refreshes once per second while
 * enabled and exposes the last started instance through mInstance.
 */
using UnityEngine;

public class HUDCSPPanel : MonoBehaviour 
{
    public static HUDCSPPanel mInstance;
    public UISlider m_sliderCSP;
    public UILabel m_lblCSP;

    private void Start()
    {
        mInstance = this;
    }

    private void OnDestroy()
    {
        mInstance = null;
    }

    void OnEnable()
    {
        // Cancelling first keeps repeated enables from stacking several Refresh schedules.
        this.CancelInvoke("Refresh");
        this.InvokeRepeating("Refresh", 0f, 1f);
    }
    void OnDisable()
    {
        this.CancelInvoke("Refresh");
    }
    /// <summary>
    /// Rebuilds the label each time so the appended value never accumulates. Bands by ratio:
    /// exactly full, at least 0.3, at least 0.1; below that, a CurCSP of 75 or more picks its own
    /// color tag. For example, 80 of 1000 is 0.08, so it takes the fourth tag.
    /// </summary>
    public void Refresh()
    {
        string strColor = string.Empty;
        float curCSPratio = (float)Hero.MyHero.CurCSP/(float)Hero.MyHero.MaxCSP;
        m_sliderCSP.sliderValue = curCSPratio;
        m_lblCSP.text = GameConfig.GetString("LBL_CSP");
        if (curCSPratio == 1f)
        {
            strColor = "[76c93f]";
        }
        else if (curCSPratio >= 0.3f)
        {
            strColor = "[ffffff]";
        }
        else if (curCSPratio >= 0.1f)
        {
            strColor = "[ffdc00]";
        }
        else if (Hero.MyHero.CurCSP >= 75)
        {
            strColor = "[ff9600]";
        }
        else
        {
            strColor = "[ff003c]";
        }
        m_lblCSP.text += strColor + Hero.MyHero.CurCSP.ToString() + "/" + Hero.MyHero.MaxCSP.ToString();
    }
}
