/*
 * Team member panel that shows its slots only while the hero has a team and refreshes them on
 * every team operation event. After refreshing, ProcessTeamOp keeps the team-system windows in
 * step: depending on whether the hero is in a system team and which windows are open, it either
 * asks the team window to reload its data or switches between the create, list and team windows.
 * The handler is attached in Start and detached in OnDestroy.
 */
using UnityEngine;
using System.Collections;

public class GameUITeamMembers : MonoBehaviour
{
    private static GameUITeamMembers mInstance;
    public static GameUITeamMembers Instance
    {
        get
        {
            return mInstance;
        }
    }

    public GameObject m_rootUI;
    /// <summary>
    /// Each slot redraws itself in RefreshMembers.
    /// </summary>
    public UITeamMemberSlot[] m_slots;

    public void Start()
    {
        SetShow(false);
        MultiplayManager.Instance.onMPEvent += OnMPEventHandler;
        RefreshMembers();
    }

    private void Awake()
    {
        mInstance = this;
    }

    private void OnDestroy()
    {
        mInstance = null;
        MultiplayManager.Instance.onMPEvent -= OnMPEventHandler;
    }

    public void SetShow(bool bValue)
    {
		// Showing goes through RefreshMembers, so the panel opens only if the hero has a team;
		// hiding deactivates the root directly. Nothing happens when the state already matches.
		if (m_rootUI.activeSelf != bValue)
		{
            if (bValue)
            {
                RefreshMembers();
            }
            else
            {
                m_rootUI.SetActive(bValue);
            }
        }
    }

    public void RefreshMembers()
    {
        // Visibility follows team membership, whatever SetShow last asked for.
        if (Hero.MyHero.GetHeroTeam() == null)
        {
            m_rootUI.SetActive(false);
        }
        else
        {
            m_rootUI.SetActive(true);
            for (int i = 0; i < m_slots.Length; ++i )
            {
                m_slots[i].Refresh();
            }
        }
    }

    void OnMPEventHandler(MPEventArgs args)
    {
        switch (args.Type)
        {
            case MPETypes.TEAM_OP_EVENT:
                {
                    this.ProcessTeamOp((CODE_TEAM_TYPE)(byte)args.UID, args.Params);
                }
                break;
            default: break;
        }
    }

    private void ProcessTeamOp(CODE_TEAM_TYPE eType, System.Collections.ArrayList param)
    {
        // The panel refreshes for every operation code, even when the team-system UI is absent.
        this.RefreshMembers();
        // switch to team. refresh on team operation.
        if (GameUITeamSystem.Instance != null)
        {
            switch ( eType)
            {
                case CODE_TEAM_TYPE.TEAM_NEW:
                    {
                        // A new system team: an already open team window reloads, otherwise the
                        // waiting box closes and the view switches from create or list to the team
                        // window.
                        if (TeamSystemManager.Instance.isInSystemTeam && GameUITeamSystem.Instance.IsShow())
                        {
                            if (GameUITeamSystem_Team.Instance.IsShow())
                            {
                                GameUITeamSystem_Team.Instance.Net_GetTeam();
                            }
                            else
                            {
                                GameUIMessageBox.HideWaitingBox();
                                GameUITeamSystem_Creat.Instance.SetShow(false);
                                GameUITeamSystem_List.Instance.SetShow(false);
                                GameUITeamSystem_Team.Instance.SetShow(true);
                            }
                        }
                    }
                    break;
                case CODE_TEAM_TYPE.TEAM_JOIN:
                case CODE_TEAM_TYPE.TEAM_NEWLEADER:
                    {

                        // A join or a new leader only reloads the team window when it is already
                        // open.
                        if (TeamSystemManager.Instance.isInSystemTeam && GameUITeamSystem.Instance.IsShow() && GameUITeamSystem_Team.Instance.IsShow())
                        {
                            GameUITeamSystem_Team.Instance.Net_GetTeam();
                        }
                    }
                    break;
				case CODE_TEAM_TYPE.TEAM_LEAVE:
				case CODE_TEAM_TYPE.TEAM_KICK:
					{
                        if (eType == CODE_TEAM_TYPE.TEAM_KICK)
                        {
                            // The kick notice appears only when param[0] is non-null and equals
                            // the hero's actor ID; 0 counts as no match.
                            int mpactorid = 0;
                            if (param[0] != null)
                            {
                                mpactorid = (int)param[0];
                            }
                            if (mpactorid != 0  && Hero.MyHero.MPActorID == mpactorid)
                            {
                                GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TEAM_BE_KICKED"), null);
                            }

                        }

						// Still in a system team after the leave or kick, so the open team window
						// reloads; otherwise the view falls back to the team list.
						if(TeamSystemManager.Instance.isInSystemTeam )
						{
							if ( GameUITeamSystem.Instance.IsShow() && GameUITeamSystem_Team.Instance.IsShow())
							{
								GameUITeamSystem_Team.Instance.Net_GetTeam();
							}
						}
						else
						{
							if (GameUITeamSystem.Instance.IsShow() && GameUITeamSystem_Team.Instance.IsShow())
							{
								GameUITeamSystem_Creat.Instance.SetShow(false);
								GameUITeamSystem_List.Instance.SetShow(true);
								GameUITeamSystem_Team.Instance.SetShow(false);
							}
						}
					}
					break;
				case CODE_TEAM_TYPE.TEAM_DISMISS:
					{
						// Same split as leave and kick: without a system team the view returns to
						// the list, with one the team window reloads.
						if(!TeamSystemManager.Instance.isInSystemTeam )
						{
							if ( GameUITeamSystem.Instance.IsShow() && GameUITeamSystem_Team.Instance.IsShow())
							{
								GameUITeamSystem_Creat.Instance.SetShow(false);
								GameUITeamSystem_List.Instance.SetShow(true);
								GameUITeamSystem_Team.Instance.SetShow(false);
							}
						}
						else
						{
                            if (GameUITeamSystem.Instance.IsShow() && GameUITeamSystem_Team.Instance.IsShow())
							{
								GameUITeamSystem_Team.Instance.Net_GetTeam();
							}
						}
					}
					break;
            }
        }
    }
}
