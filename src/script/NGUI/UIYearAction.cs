/*
 * Controls the New Year event window. It keeps a singleton, shows or hides the root, and switches
 * between the activity and exchange panels while restyling the two tab buttons. The current panel
 * value and its GameObject are tracked together, so a switch deactivates only the panel shown
 * before. Showing the window resets it to the activity tab and sends a survival visit request to
 * the server.
 */
using UnityEngine;

public class UIYearAction : MonoBehaviour
{	
    private static UIYearAction mInstance;
    public static UIYearAction Instance
    {
        get { return mInstance; }
    }
   
    E_YearPanel m_CurPanel;
    GameObject m_CurPanelObj;
    public UISprite m_tabBtnAction;
    public UISprite m_tabBtnExchange;

    public GameObject m_Root;

    public GameObject m_ActionPanel;
    public GameObject m_ExchangePanel;

    void Start()
    {
        // Start records the activity panel as current without activating it; because SetPanel
        // returns early for the current panel, the activity panel keeps whatever active state the
        // scene gave it until the exchange tab is visited.
        m_CurPanel = E_YearPanel.E_ActionPanel;
        m_CurPanelObj = m_ActionPanel;

        m_Root.SetActive(false);
        m_ExchangePanel.SetActive(false);
    }
    void Awake()
    {
        mInstance = this;
    }

    void OnDestroy()
    {
        if (mInstance == this)
        {
            mInstance = null;
        }
    }

    public void SetShow(bool bShow)
    {
        m_Root.SetActive(bShow);

        if (bShow)
        {
            SetBtnState(E_YearPanel.E_ActionPanel);
            SetPanel(E_YearPanel.E_ActionPanel);

            Game.Instance.RequestSurvival(CODE_SURVIVAL_TYPE.VISIT_NIAN_NPC);
        }
    }

    public void SetPanel(E_YearPanel ePanel)
    {
        // Returning early for the already current panel avoids hiding and reshowing the same
        // object.
        if (ePanel == m_CurPanel)
            return;

        m_CurPanel = ePanel;

        if (m_CurPanelObj != null)
        {
            m_CurPanelObj.SetActive(false);
        }

        if (ePanel == E_YearPanel.E_ActionPanel)
            m_CurPanelObj = m_ActionPanel;
        else
            if (ePanel == E_YearPanel.E_ExchangePanel)
                m_CurPanelObj = m_ExchangePanel;

        m_CurPanelObj.SetActive(true);
    }

    /// <summary>
    /// The selected tab gets the first sprite at scale 200x80 and the other tab the second sprite
    /// at 186x68; any other panel value changes nothing.
    /// </summary>
    public void SetBtnState(E_YearPanel ePanel)
    {
        if (ePanel == E_YearPanel.E_ActionPanel)
        {
            m_tabBtnAction.spriteName = "insetstoneTip1";
            this.m_tabBtnAction.transform.localScale = new Vector3(200,80,1);

            m_tabBtnExchange.spriteName = "insetstoneTip2";
            this.m_tabBtnExchange.transform.localScale = new Vector3(186,68,1);
        }
        else
            if (ePanel == E_YearPanel.E_ExchangePanel)
            {
                m_tabBtnAction.spriteName = "insetstoneTip2";
                this.m_tabBtnAction.transform.localScale = new Vector3(186, 68, 1);
                m_tabBtnExchange.spriteName = "insetstoneTip1";
                this.m_tabBtnExchange.transform.localScale = new Vector3(200, 80, 1);
            }
    }

    public void OnClickTab(E_YearPanel ePanel)
    {
        if (ePanel == m_CurPanel)
            return;

        SetBtnState(ePanel);
        SetPanel(ePanel);
    }

 
}
