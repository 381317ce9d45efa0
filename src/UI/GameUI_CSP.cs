/*
 * Offers a CSP recovery paid with VIP gold and sends the request once the player confirms.
 * RecoverCSP checks current against maximum CSP, CSPLeftTime and the price for the chosen level,
 * then stores the level and opens a confirm box that calls ConfirmCSP. A request flag blocks
 * repeat purchases until ADD_CSP_OK arrives, which hides the panel, counts the recovery and
 * refreshes the HUD and the CSPLeftTime label.
 */
using UnityEngine;

public class GameUICSP : MonoBehaviour
{
	private static GameUICSP mInstance;

    public UILabel m_showText;
    public UILabel m_lblLeftCSP;
    public GameObject m_rootUI;

    /// <summary>
    /// Set on confirmation and cleared on success or when the panel is shown again; no failure
    /// event clears it.
    /// </summary>
    private bool m_bSendRequest;

    private int m_nWillRecoverLevel;

    public static GameUICSP Instance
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
    void OnDestroy()
    {
        MultiplayManager.Instance.onMPEvent -= OnMPEventHandler;
        mInstance = null;
    }

    void Start()
    {
        SetShow(false);
        MultiplayManager.Instance.onMPEvent += OnMPEventHandler;
    }

    public void SetShowText(string showText)
    {
        m_showText.text = showText;
    }

    public void SetShow(bool bValue)
    {
        if (m_rootUI.activeSelf == bValue)
            return;

    
        m_rootUI.SetActive(bValue);

        if (bValue)
        {
            m_bSendRequest = false;

            m_lblLeftCSP.text = string.Format(GameConfig.GetString("UI_CSP_LEFTTIME"), Hero.MyHero.CSPLeftTime);
        }
        else
        { 
        
        }       
    }

    public void RecoverCSP(int nLevel)
    {
        if (m_bSendRequest)
            return;


        if (Hero.MyHero.CurCSP == Hero.MyHero.MaxCSP)
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("UI_CSP_FULL"), null);
            return;
        }

        if (Hero.MyHero.CSPLeftTime <= 0)
            return;

        // The price row is chosen by the recovery count CSPRecove, and nLevel indexes its
        // levelcost array, so nLevel must be within that array.
        CSPBase staticData = GameConfig.Instance.CSPDB.FindByRecoverTime(Hero.MyHero.CSPRecove);
        int nCost = staticData.levelcost[nLevel];
        if (Hero.MyHero.VipGold < nCost)
        {
            GameUIMessageBox.Instance.DoNotEnoughVipGold();
            return;
        }



        m_nWillRecoverLevel = nLevel;

        GameUIMessageBox.DoMessageBox(string.Format(GameConfig.GetString("CSP_RECOVER_COST"), nCost), ConfirmCSP, false);
    }

    public bool ConfirmCSP(bool bYes)
    {
        if (bYes)
        {
            m_bSendRequest = true;

            Game.Instance.RequestAddCSP(m_nWillRecoverLevel);
        }

        return true;
    }


    void OnMPEventHandler(MPEventArgs args)
    {
        MPETypes mpType = args.Type;
        switch (mpType)
        {
            case MPETypes.ADD_CSP_OK:
                SetShow(false);
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("CSP_RECOVER"), null);
                // Raising the count makes the next RecoverCSP look up the following price row.
                Hero.MyHero.CSPRecove += 1;
                m_bSendRequest = false;
                if (HUDCSPPanel.mInstance != null)
                    HUDCSPPanel.mInstance.Refresh();

                m_lblLeftCSP.text = string.Format(GameConfig.GetString("UI_CSP_LEFTTIME"), Hero.MyHero.CSPLeftTime);
                break;
        }
    }
}
