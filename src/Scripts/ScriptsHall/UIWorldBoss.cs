/*
 * Drives the world boss panel. Btn_WorldBoss buttons act on their type: they leave the panel or
 * call UIWorldBoss. UIWorldBoss registers itself in Awake, hides its root in Start and toggles the
 * award panel. Showing the panel requests data from WorldBossMsgHandler if none has arrived yet.
 * Starting requires received data, a day count of zero and a current time inside the received
 * window, then confirms and sends a join request.
 */
using UnityEngine;
using System;

public class Btn_WorldBoss : MonoBehaviour
{
    public enum Btn_type
    {
        Quit = 0,
        ShowAward = 1,
        CloseAward = 2,
        Start = 3,
    }

    public Btn_type mytype;

    void OnClick()
    {
        switch (mytype)
        {
            case Btn_type.Quit:
                // Quit sets the main menu to the public zone status when a PublicZoneController
                // exists, and otherwise sets the HUD to its main status.
                if (PublicZoneController.Instance != null )
                {
                    GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_PUBLICZONE);
                }
                else
                {
                    GameUIHUD.Instance.SetCurStatue(GameUIHUD.E_UISTATUS.E_MAINHUD);
                }
                break;

            case Btn_type.ShowAward:
                UIWorldBoss.Instance.OnShowAward();
                break;
            case Btn_type.CloseAward:
                UIWorldBoss.Instance.OnCloseAward();
                break;

            case Btn_type.Start:
                UIWorldBoss.Instance.OnStart();
                break;
        }
    }
}

public class UIWorldBoss : MonoBehaviour 
{
    private static UIWorldBoss mInstance;
    public static UIWorldBoss Instance
    {
        get
        {
            return mInstance;
        }
    }

    public GameObject m_Root;
    public GameObject m_AwardPanel;       

    void Start()
    {
        m_Root.SetActive(false);
    }

    void Awake()
    {
        mInstance = this;
    }

    void OnDestroy()
    {
        // The static reference is cleared only if it still points here, so an instance that
        // registered later in its own Awake is kept.
        if (mInstance == this)
        {
            mInstance = null;
        }
    }

    public void SetShow(bool bShow)
    {
        m_Root.SetActive(bShow);        

        if (bShow && !WorldBossMsgHandler.Instance.m_bReceiveData)
        {
            WorldBossMsgHandler.Instance.RequestData();
        }
    }

    public void DoRefresh()
    {
    }

    public void OnShowAward()
    {
        m_AwardPanel.SetActive(true);
    }

    public void OnCloseAward()
    {
        m_AwardPanel.SetActive(false);
    }

    public void OnStart()
    {
        if (!WorldBossMsgHandler.Instance.m_bReceiveData)
        {
            GameUIMessageBox.DoMessageBox(GameConfig.GetString("TXT_WB_NODATA"),null,false);
            return;
        }

        // Any count above zero blocks starting. A successful join increments m_DayTimes in
        // WorldBossMsgHandler, so a second attempt is refused locally until ClearData or a new
        // data reply resets it.
        if (WorldBossMsgHandler.Instance.m_DayTimes > 0)
        {
            GameUIMessageBox.DoMessageBox(GameConfig.GetString("TXT_WB_NOTIMES"), null, false);
            return;
        }

        if (DateTime.Now < WorldBossMsgHandler.Instance.m_StartTime || DateTime.Now > WorldBossMsgHandler.Instance.m_EndTime)
        {
            GameUIMessageBox.DoMessageBox(GameConfig.GetString("TXT_WB_NOOPEN"), null, false);            
            return;
        }

        GameUIMessageBox.DoMessageBox(GameConfig.GetString("TXT_WB_JOIN"), new GameUIMessageBox.MsgBoxResultHandler(ApplyEnterFuben), false);

    }

    bool ApplyEnterFuben(bool bYes)
    {
        if (bYes)
        {
            WorldBossMsgHandler.Instance.RequestJoin();
        }
        return true;
    }
}
