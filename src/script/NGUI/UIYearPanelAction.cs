/*
 * Runs the activity page of the New Year event. It shows the remaining attempts, offers either a
 * buy or a start button, and handles buying attempts and entering the event instance with story
 * and room ID 62001. Attempt count and price arrive through SetNianData and drive RefreshTimes. A
 * team start goes through a team story selection whose result comes back as a multiplayer event in
 * HandleMPEvent, which also closes the waiting box opened by OnStart.
 */
using UnityEngine;
using Engine.Utility;

public class UIYearPanelAction : MonoBehaviour
{
    private static UIYearPanelAction mInstance;
    public static UIYearPanelAction Instance
    {
        get { return mInstance; }
    }

    public GameObject m_mainPanel;
    public GameObject m_AwardPanel;
    public GameObject m_BuyButton;
    public GameObject m_StartButton;
    public UILabel m_Times;

    int m_nPrice;
    int m_nTimes;

    void Start()
    {
        // The singleton is assigned in Start rather than Awake, so Instance is null until this
        // panel has started; the event subscription made here is undone in OnDestroy.
        mInstance = this;

        MultiplayManager.Instance.onMPEvent += HandleMPEvent;
    }
    

    void OnDestroy()
    {
        if (mInstance == this)
        {
            mInstance = null;
        }

        MultiplayManager.Instance.onMPEvent -= HandleMPEvent;
    }

    void OnEnable()
    {
        m_mainPanel.SetActive(true);
        m_AwardPanel.SetActive(false);
        RefreshTimes();
    }

    public void SetNianData(int nTimes, int nPrice)
    {
        m_nPrice = nPrice;
        // The attempt count is mirrored onto the hero as NianDailyTimes as well as kept here.
        Hero.MyHero.NianDailyTimes= m_nTimes = nTimes;

        RefreshTimes();
    }

    void RefreshTimes()
    {
        m_Times.text = string.Format(GameConfig.GetString("TXT_LEFTTIMES"), m_nTimes);

        if (m_nTimes > 0)
        {
            m_BuyButton.SetActive(false);
            m_StartButton.SetActive(true);
        }
        else
        {
            m_BuyButton.SetActive(true);
            m_StartButton.SetActive(false);
        }
    }

    public void OnBuyTimes()
    {
        // Buying is refused while NianClose is positive. With attempts left or a zero price no
        // purchase happens and the visit request is sent again, and a negative price does nothing.
        if (Hero.MyHero.NianClose > 0)
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("NIAN_CLOSE"));
            return;
        }
        // 免费
        if (m_nTimes > 0 || m_nPrice == 0)
        {
            Game.Instance.RequestSurvival(CODE_SURVIVAL_TYPE.VISIT_NIAN_NPC);
            return;
        }

        // 收费
        if (m_nPrice > 0)
        {
            string strMsg = string.Format(GameConfig.GetString("SURVIVAL_PAY_VIP_TIMES"), m_nPrice);
            // The price is only checked against VipGold after the player confirms, in
            // HandleBuyTimes.
            GameUIMessageBox.DoMessageBox(strMsg, HandleBuyTimes);
            return;
        }
    }

    public  bool HandleBuyTimes(bool bYes)
    {
        if (bYes)
        {
            if (Hero.MyHero.VipGold < m_nPrice)
            {
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("NOT_ENOUGH_DIAMONDS"));
            }
            else
            {
                Game.Instance.RequestSurvival(CODE_SURVIVAL_TYPE.BUY_NIAN_TIMES);
            }
        }
        return true;
    }

    public void OnStart()
    {
        if (Hero.MyHero.NianClose > 0)
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("NIAN_CLOSE"));
            return;
        }
        // Starting needs level 20. In a team only the leader may start, by selecting the team
        // story and waiting, while a solo player confirms a notice and then enters the room
        // directly.
        if (Hero.MyHero.Level < 20)
        {
            GameUIMessageBox.DoMessageOKBox(string.Format(GameConfig.GetString("SURVIVAL_LIMIT_LEVEL"), 20));
            return;
        }
        if (Hero.MyHero.GetHeroTeam() != null)
        {
            if (Hero.MyHero.IsTeamLeader)
            {
                Game.Instance.RequestTeamSelectStory(62001);
                GameUIMessageBox.ShowWaitingBox(GameConfig.GetString("UI_WAITING"));
            }
            else
            {
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TEAM_NOT_LEADER"));
            }
        }
        else
        {
            GameUIMessageBox.DoMessageBox(GameConfig.GetString("NIAN_NOTICE"), ApplyEnterFuben);
        }
    }

    bool ApplyEnterFuben(bool bYes)
    {
        if (bYes)
        {
            Game.Instance.RequestEnterRoom(62001);
        }

        return true;
    }

    public void OnShowAward()
    {
        m_AwardPanel.SetActive(true);
    }

    public void OnCloseAward()
    {
        m_AwardPanel.SetActive(false);
    }

    void HandleMPEvent(MPEventArgs args)
    {
        // Team events are ignored unless the main panel is active.
        if (args.Type == MPETypes.TEAM_OP_EVENT)
        {
            if (!m_mainPanel.activeSelf)
                return;

            // The team operation code travels in the event UID and is narrowed to a byte before
            // the cast; for a failed selection the first parameter is a short reason, with 14 and
            // 15 mapped to the level and attempts messages.
            CODE_TEAM_TYPE code = (CODE_TEAM_TYPE)(byte)args.UID;
            if (code == CODE_TEAM_TYPE.TEAM_SELECTFAIL)
            {
                short nCode = (short)args.Params[0];
                if (nCode == (short)14)
                {
                    GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TEAM_NIANLEVEL"));
                }
                else if (nCode == (short)15)
                {
                    GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TEAM_NIANTIMES"));
                }
                else
                {
                    GameUIMessageBox.DoMessageOKBox("Select fail");
                }

                GameUIMessageBox.HideWaitingBox();
                // Failure closes the waiting box from OnStart and re-enables player input, which
                // the selection branch disables for the leader while the others are awaited.
                PlayerInput.ms_active = true;
            }
            else if(code == CODE_TEAM_TYPE.TEAM_SELECTSTORY)
            {
                if (Hero.MyHero.IsTeamLeader)
                {
                    GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_PUBLICZONE);
                    GameUIMessageBox.ShowWaitingBox(GameConfig.GetString("WAITING_OTHERS"));
                    PlayerInput.ms_active = false;
                }
            }
        }
    }
}
