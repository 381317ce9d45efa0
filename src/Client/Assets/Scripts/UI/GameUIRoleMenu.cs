/*
 * Popup menu for another player's name that offers look, add friend and team invite. ShowRoleMenu
 * ignores the local hero's own name, opens the menu, and enables or disables buttons from friend
 * status, public zone and team state. Each button handler hides the menu before acting. Adding a
 * friend goes through a yes/no box whose callback sends the request, and looking goes either to a
 * plain role look or to a ladder request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameUIRoleMenu : MonoBehaviour
{
    private static GameUIRoleMenu mInstance = null;
    public Camera uiCamera = null;
    public UILabel m_lblName;
    public MainMenuButton m_btnFriend;
    public MainMenuButton m_btnTeamInvite;

    public MainMenuButton m_buttonOneself;
    public GameObject m_rootUI;



	public UILabel lookLabel;
	public UILabel friendLabel;
	public UILabel oneselfLabel;
	public UILabel teamLabel;
	public UISprite bgImg;

    public static GameUIRoleMenu Instance
    {
        get
        {
            if (mInstance == null)
            {
            }
            return mInstance;
        }
    }

    void Awake()
    {
        mInstance = this;
    }

    void OnDestroy()
    {
        mInstance = null;
    }

    // Use this for initialization
    void Start()
    {
        SetShow(false);
    }

    public void SetShow(bool bValue)
    {
        if (m_rootUI.activeSelf != bValue)
        {
            m_rootUI.SetActive(bValue);

			// Labels are localized only when the menu switches to visible.
			if(bValue)
			{
			lookLabel.text = GameConfig.GetString("UI_MENU_LOOK");
			friendLabel.text = GameConfig.GetString("UI_MENU_FRD");
			oneselfLabel.text = GameConfig.GetString("UI_MENU_ONESELF");
			teamLabel.text = GameConfig.GetString("UI_MENU_TEAMINVITE");
			}
        }
    }

    public string getRoleName()
    {
        return m_lblName.text;
    }

    public void ShowRoleMenu(string roleName)
    {
        if (roleName.Equals(Hero.MyHero.myRoleData.RoleName))			//如果点击到自己，则返回
        {
            return;
        }

        SetShow(true);

        m_lblName.text = roleName;

        if (m_btnFriend != null)
        {
            m_btnFriend.SetDisable(Hero.MyHero.IsFriend(roleName));
        }

        if (PublicZoneController.Instance == null)          //如果不是公共场景
        {
            m_btnTeamInvite.SetDisable(true);                   //屏蔽组队按钮
        }

        if (m_btnTeamInvite != null)
        {
            // This call sets the state afresh each time, so a disabled state from an earlier
            // target does not carry over.
            m_btnTeamInvite.SetDisable(PublicZoneController.Instance == null);

            if (PublicZoneController.Instance != null)      //如果是公共场景
            {
                // The invite stays enabled only in a public zone, and only with no team or as
                // leader of a team under 4 members that does not already contain roleName.
                if (Hero.MyHero.GetHeroTeam() != null)      //如果有队伍
                {
                    if (Hero.MyHero.IsTeamLeader == false)	//如果你不是队长
                    {
                        m_btnTeamInvite.SetDisable(true);	//屏蔽组队按钮
                    }
                    else								//如果是队长
                    {
                        if (Hero.MyHero.GetHeroTeam().GetMemberCount() >= 4)		//如果队伍已满，则屏蔽组队按钮
                        {
                            m_btnTeamInvite.SetDisable(true);
                        }
                        else if (Hero.MyHero.GetHeroTeam().IsInTeam(roleName))
                        {
                            m_btnTeamInvite.SetDisable(true);		//如果你点的角色就在你的队伍中，则屏蔽组队按钮
                        }
                    }
                }
            }
            


        }
    }

    public void ButtonAddFriend()
    {
        SetShow(false);
		// An existing friend gets an OK notice instead of the confirmation box.
		if(Hero.MyHero.IsFriend( m_lblName.text))
		{
			GameUIMessageBox.DoMessageOKBox(string.Format(GameConfig.GetString("FRDMSGEXIT"), Tools.GetFriendColorName( m_lblName.text)));
			return;
		}
        GameUIMessageBox.DoMessageBox(string.Format(GameConfig.GetString("CHAT_ADDFRIEND"), Tools.GetFriendColorName(m_lblName.text)), MsgBoxResultHandler);
    }
    public void ButtonTeamInvite()
    {
        SetShow(false);
        GameUITeamGame.Instance.InvitePlayer(m_lblName.text);
    }

    /// <summary>
    /// Returns false on No, so GameUIMessageBox keeps this callback until the next box clears it.
    /// Friendship is checked again before sending, since it may have changed while the box was
    /// open.
    /// </summary>
    public bool MsgBoxResultHandler(bool bYes)
    {
        if (!bYes)
        {
            return false;
        }

        if (GameUIFriend.Instance.IsFriend(m_lblName.text))
        {
            return true;
        }

        GameUIFriend.Instance.C2S_FriendAdd(m_lblName.text);

        return true;
    }

    /// <summary>
    /// Shows the sent notice, then CloseInvite runs one second later through Invoke by name and
    /// hides GameUIMessageBox's yes/no panel.
    /// </summary>
    public bool TeamMsgBoxResultHandler(bool bYes)
    {
        if (!bYes)
        {
            return false;
        }
        GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("TEAM_INVITE_SENT"));
        this.Invoke("CloseInvite", 1);
        return true;
    }

    public void CloseInvite()
    {
        GameUIMessageBox.Instance.m_MsgBoxPanel.SetActive(false);
    }
    public void ButtonLook(bool isLadder = false)
    {
        SetShow(false);

        if (isLadder)
        {
            RequestLadderLook();
        }
        else
        {
            Game.Instance.RequestRoleLook(m_lblName.text);
        }
    }

    public void RequestLadderLook()
    {
        // The current ladder style goes under key 102 and the clicked role name under key 103,
        // sent as message 160.
        Dictionary<byte, object> oDict = new Dictionary<byte, object>();
        oDict.Add((byte)102, (byte)GameUILadder.Instance.CurrentStyle);
        oDict.Add((byte)103, m_lblName.text);
        Game.Instance.SendToServer(160, oDict, true);
    }

}
