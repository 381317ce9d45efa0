/*
 * Popup for team invites and team story-start prompts, fed by team events from MultiplayManager.
 * m_isTeamGame records which prompt is up: ShowTeamGame sets it and ShowInvite clears it, and
 * ButtonAccept, ButtonDecline and DeclineGame branch on it to send the matching request through
 * Game.Instance. Each prompt starts a once-a-second RefreshCounter countdown from 61 that declines
 * by itself when it runs out, and hiding the popup cancels that countdown. The file also holds the
 * invite, kick, dismiss, leave and story-list commands, which check team membership and leadership
 * before sending requests, plus message boxes for team error codes.
 */
using UnityEngine;
using System.Collections;

public class GameUITeamGame : MonoBehaviour
{
    private static GameUITeamGame mInstance;
    public static GameUITeamGame Instance
    {
        get
        {
            return mInstance;
        }
    }

    public UILabel m_lblContent;
    public UILabel m_lblTimeCounter;

    public GameObject m_rootUI;

    /// <summary>
    /// Seconds left on the open prompt; RefreshCounter counts it down from 61.
    /// </summary>
    private int m_leftTime;
    /// <summary>
    /// True while the story-start prompt is shown, false for a team invite.
    /// </summary>
    private bool m_isTeamGame;
    /// <summary>
    /// Team ID from the last TEAM_INVITE, sent back with the accept or decline answer.
    /// </summary>
    private int m_invitedTeamID;
    private int m_teamSetStoryID;

    /// <summary>
    /// Holds the name between InvitePlayer and the ConfirmInvite callback.
    /// </summary>
    private string m_willInvitePlayerName;
    /// <summary>
    /// Blocks duplicate story-list requests: set in OpenStoryList and cleared when the
    /// TEAM_STORYLIST reply arrives.
    /// </summary>
    private bool m_requestStoryList;

    #region method
    public void SetShow(bool bValue)
    {		
		if (m_rootUI.activeSelf != bValue)
		{
			m_rootUI.SetActive(bValue);
        }

        // Hiding always stops the countdown so a hidden prompt never declines later.
        if (!bValue)
        {
            CancelInvoke("RefreshCounter");
        }
    }

	public void Start ()
	{
        SetShow(false);
        MultiplayManager.Instance.onMPEvent += OnMPEventHandler;
	}

    void Awake()
    {
        mInstance = this;
    }

    void OnDestroy()
    {
        // A prompt still open at teardown is declined so the pending question gets an answer.
        if (m_rootUI.activeSelf)
        {
            this.ButtonDecline();
        }
        MultiplayManager.Instance.onMPEvent -= OnMPEventHandler;
        mInstance = null;
    }

    public void ShowTeamGame(int storyID)
    {
        // The story ID and the team-game flag are set even for the leader, who gets no prompt.
        Hero.MyHero.CurStoryID = storyID;
        m_isTeamGame = true;
        if (Hero.MyHero.IsTeamLeader)
        {
            return;
        }
        SetShow(true);
		StoryModeBase storyModeData = GameConfig.Instance.StorymodeDB.FindConfigByID(storyID);
		// Difficulty value 10 uses the survival text, which also takes the VIP gold cost.
		if(storyModeData.difficulty == 10)
		{
			m_lblContent.text = string.Format(GameConfig.GetString("TEAM_SURVIVAL_NEWGAME"), storyModeData.storyTitle, storyModeData.stamina, storyModeData.vipGoldCost);			
		}
		else
		{
			m_lblContent.text = string.Format(GameConfig.GetString("TEAM_NEWGAME"), storyModeData.storyTitle, storyModeData.stamina);
		}
        // The immediate RefreshCounter shows 60. Later ticks show 59 down to 0, and the tick after
        // 0 declines, about 61 s after the prompt opened.
        m_leftTime = 61;
        this.RefreshCounter();
        // Cancelling first keeps repeated calls from stacking several countdowns.
        CancelInvoke("RefreshCounter");
        InvokeRepeating("RefreshCounter", 1f, 1f);
    }

    public void ShowInvite(string leaderName)
    {
        // An invite is ignored while the hero already belongs to a team.
        if(Hero.MyHero.GetHeroTeam() != null)
        {
            return;
        }
        m_isTeamGame = false;
		SetShow(true);
        m_lblContent.text = string.Format(GameConfig.GetString("TEAM_BE_INVITED"), leaderName);
        m_leftTime = 61;
        // No immediate tick here, so the label stays blank until the first tick shows 60 after one
        // second.
        m_lblTimeCounter.text = string.Empty;
        CancelInvoke("RefreshCounter");
        InvokeRepeating("RefreshCounter", 1f, 1f);
    }

    // enter magic door, forbid leader.
    public void CheckMagicDoorTeamLeader()
    {
        // The 0.01 s Invoke defers the message box and gate reset until after the current call
        // finishes.
        Invoke("CheckMagicDoorTeamLeaderEX", 0.01f);
    }

    void CheckMagicDoorTeamLeaderEX()
    {
        GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TEAM_NOT_LEADER"), null);
		if(PublicZoneController.Instance != null)
		{
			PublicZoneController.Instance.SetStayAtOutGate();
		}
    }

    // close team invate ui.
    public void CheckTeamInviteClose()
    {
        // Deferred like CheckMagicDoorTeamLeader; when it runs it closes only an invite prompt,
        // never a story prompt.
        Invoke("CheckTeamInviteCloseEX", 0.01f);
    }
    void CheckTeamInviteCloseEX()
    {
        if (m_rootUI.activeSelf && !m_isTeamGame)
        {
            this.ButtonDecline();
        }        
    }

    public void ButtonDecline()
    {
        // A story prompt is declined through DeclineGame, and an invite gets a negative answer
        // carrying the stored team ID.
        if (m_isTeamGame)
        {
            this.DeclineGame();
        }
        else
        {
            Game.Instance.RequestResponseTeamInvite(m_invitedTeamID, false);
        }
        SetShow(false);
    }

    public void RefreshCounter()
    {
        // Trace from 61: first call 60, after 60 more ticks 0, next tick -1 cancels the repeat and
        // declines.
        m_leftTime--;
        if (m_leftTime < 0)
        {
			CancelInvoke("RefreshCounter");
            this.ButtonDecline();
        }
        else
        {
            m_lblTimeCounter.text = string.Format(GameConfig.GetString("TEAM_LEFTSEC"), m_leftTime);
        }
    }

    public void ButtonAccept()
    {
        if (m_isTeamGame)
        {
			// Room info is reset before the accept is sent; the waiting box stays until later team
			// events hide it.
			MultiplayManager.Instance.InitRoomInfo();
            //next operation, start client
            GameUIMessageBox.ShowWaitingBox(GameConfig.GetString("WAITING_OTHERS"));
            Game.Instance.RequestTeamOperation(CODE_TEAM_TYPE.TEAM_STORYACCEPT);
        }
        else
        {
            Game.Instance.RequestResponseTeamInvite(m_invitedTeamID, true);
        }
        SetShow(false);
    }

    public void DeclineGame()
    {
        // Called from ButtonDecline only while m_isTeamGame is true, so that path always sends
        // TEAM_STORYDECLINE.
        if (m_isTeamGame)
        {
            Game.Instance.RequestTeamOperation(CODE_TEAM_TYPE.TEAM_STORYDECLINE);  
        }
        else
        {
            Game.Instance.RequestTeamOperation(CODE_TEAM_TYPE.TEAM_DISAGREE);
        }
        SetShow(false);
    }

    void OnMPEventHandler(MPEventArgs args)
    {
        switch (args.Type)
        {
            case MPETypes.TEAM_OP_EVENT:
                {
                    // The event UID carries the operation code, narrowed to a byte before the enum
                    // cast.
                    this.ProcessTeamOp((CODE_TEAM_TYPE)(byte)args.UID, args.Params);
                }
                break;
            case MPETypes.TEAM_ERR_MSG:
                {
                    // The error code is narrowed to a ushort; codes not listed below show nothing.
                    E_TEAM_ERRORS errorID = (E_TEAM_ERRORS)(ushort)args.UID;
                    switch (errorID)
                    {
                        case E_TEAM_ERRORS.E_TEAMERR_INVITE_SUC:
                            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TEAM_INVITE_SENT"), null);
                            break;
                        case E_TEAM_ERRORS.E_TEAMERR_ROLE_OFFLINE:
                            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TEAM_OFFLINE"), null);
                            break;
                        case E_TEAM_ERRORS.E_TEAMERR_ROLE_INTEAM:
                            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TEAM_JOINEDTEAM"), null);
                            break;
                        case E_TEAM_ERRORS.E_TEAMERR_IN_INGAME:
							GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TEAM_TARGETINGAME"), null);
                            break;
                        case E_TEAM_ERRORS.E_TEAMERR_TEAM_FULL:
							GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TEAM_AGREEFULL"), null);
                            break;
						case E_TEAM_ERRORS.E_TEAMERR_ROLE_INSYSTEM:
							GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TEAM_INTEAMSYSTEM"), null);
							break;
                    }
                }
                break;
			case MPETypes.TEAM_COMMON_ERR:
			{
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TEAM_COMMON_ERR"), null);
                break;
			}
            default:
                break;
        }
    }

    private void ProcessTeamOp(CODE_TEAM_TYPE eType, System.Collections.ArrayList param)
    {
        switch (eType)
        {
            // TEAM_INVITE params: [0] is the team ID and [1] the leader name.
            case CODE_TEAM_TYPE.TEAM_INVITE:
                {
                    if (Hero.MyHero.GetHeroTeam() != null)
                    {
                        // already in team, reject.
                        return;
                    }
                    m_invitedTeamID = (int)param[0];
                    // An invite whose team ID equals the hero's own actor ID is ignored.
                    if (m_invitedTeamID == Hero.MyHero.MPActorID)
                    {
                        return;
                    }
                    string leaderName = (string)param[1];
                    ShowInvite(leaderName);
                    // when guide invite person, please close other's invite.
                    if (UITeachingData.instance.curTeachingStage != TeachingStage.TeachingStage_Max)
                    {
                        CancelInvoke("RefreshCounter");
                        ButtonDecline();
                    }
                }
                break;
            case CODE_TEAM_TYPE.TEAM_SELECTSTORY:
                {
                    // TEAM_SELECTSTORY carries the chosen story ID in [0].
                    m_teamSetStoryID = (int)param[0];
                    ShowTeamGame(m_teamSetStoryID);
                }
                break;
            case CODE_TEAM_TYPE.TEAM_SETSTORYFAIL:
                {
					//is waitUI on. off it.
					GameUIMessageBox.HideWaitingBox();
					PlayerInput.ms_active = true;
					string name = (string)param[0];
					GameUIMessageBox.DoMessageOKBox(string.Format(GameConfig.GetString("TEAM_DECLINEGAME"), name), null);
					SetShow(false);
                }
                break;
            case CODE_TEAM_TYPE.TEAM_STORYLIST:
                {
                    m_requestStoryList = false;
                    // The reply clears the request guard and opens the level selector.
                    GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_LEVELSELECTOR);
                }
                break;
			case CODE_TEAM_TYPE.TEAM_LEAVE:
				Instance.SetShow(false);
				break;
            default: break;
        }
    }
    #endregion

    #region buttons
    public void InvitePlayer(string playerName)
    {
        // The checks apply only inside a team: the hero must lead, there must be fewer than 4
        // members and the name must not already be a member. With no team, it goes straight to the
        // confirm box.
        if ( Hero.MyHero.GetHeroTeam() != null)
        {
            if (!Hero.MyHero.IsTeamLeader)
            {
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TEAM_NOT_LEADER"), null);
                return;
            }
            if (Hero.MyHero.GetHeroTeam().GetMemberCount() >= 4)
            {
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TEAM_FULL"), null);
                return;
            }
            if (Hero.MyHero.GetHeroTeam().IsInTeam(playerName))
            {
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TEAM_JOINEDTEAM"), null);
                return;
            }
        }  
        m_willInvitePlayerName = playerName;
        GameUIMessageBox.DoMessageBox(string.Format(GameConfig.GetString("TEAM_INVITE"), playerName), ConfirmInvite, false);        
    }
    /// <summary>
    /// Sends the invite only on yes and returns true either way.
    /// </summary>
    public bool ConfirmInvite(bool bYes)
    {
        if (bYes)
        {
            Game.Instance.RequestTeamInvitePlayer(m_willInvitePlayerName);
        }
        return true;
    }

    public void DismissTeam()
    {
        // Does nothing without a team; a non-leader gets the TEAM_NOT_LEADER box.
        if ( Hero.MyHero.GetHeroTeam() != null)
        {
            if (!Hero.MyHero.IsTeamLeader)
            {
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TEAM_NOT_LEADER"), null);
                return;
            }
            Game.Instance.RequestTeamOperation(CODE_TEAM_TYPE.TEAM_DISMISS);
        }
    }

    public void KickPlayer(int roleID)
    {
        // Same leader check as DismissTeam before the kick request is sent.
        if (Hero.MyHero.GetHeroTeam() != null)
        {
            if (!Hero.MyHero.IsTeamLeader)
            {
                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TEAM_NOT_LEADER"), null);
                return;
            }
            Game.Instance.RequestTeamKickPlayer(roleID);
        }        
    }

    public void LeaveTeam()
    {
        // Any member may leave; there is no leader check.
        if (Hero.MyHero.GetHeroTeam() != null)
        {
            Game.Instance.RequestTeamOperation(CODE_TEAM_TYPE.TEAM_LEAVE);
        }
    }

    public void OpenStoryList()
    {
        // Only one story-list request may be pending until TEAM_STORYLIST clears the flag.
        if (m_requestStoryList)
        {
            return;
        }
        Game.Instance.RequestTeamOperation(CODE_TEAM_TYPE.TEAM_STORYLIST);
        m_requestStoryList = true;
    }
    #endregion
}
