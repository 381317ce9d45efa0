/*
 * Displays the hero's team member at m_nIndex. Refresh fetches that member and fills in the name,
 * level, leader mark and role icon. It also starts a repeating RefreshHP, which reads health from
 * the Photon shadow players only when no public zone is active. The kick button either kicks the
 * member or leaves the team, and both go through a confirmation box. Clear hides every widget when
 * there is no team or no member.
 */
using UnityEngine;

public class UITeamMemberSlot : MonoBehaviour {
	public		UIButtonEvent		m_btnKick;
	public		int					m_nIndex;
	public      UISlider			m_progressHP;
	public		UILabel				m_playerName;
	public		UILabel				m_playerLevel;
	public		UISprite			m_roleIcon;
	public		UISprite			m_background;
	public		UISprite			m_imgLadder;

	/// <summary>
	/// Set by Refresh. It is null after a refresh finds no team or no member at this index.
	/// </summary>
	private		TeamMember			m_member = null;
	
	// Use this for initialization
	void Start ()
	{
		if(m_btnKick != null)
		{
			m_btnKick.onClickHandler += OnBtnKick;
		}
	}

	void OnBtnKick()
	{
		//如果自己是队长则踢人,否则离开队伍
		if(Hero.MyHero.IsTeamLeader && !m_member.isLeader)
		{
			GameUIMessageBox.DoMessageBox(string.Format(GameConfig.GetString("TEAM_KICK"),  m_member.memberName), new GameUIMessageBox.MsgBoxResultHandler(KickPlayer));
		}
		else
		{
			GameUIMessageBox.DoMessageBox(GameConfig.GetString("TEAM_LEAVE"), new GameUIMessageBox.MsgBoxResultHandler(LeaveTeam));
		}
	}

	//踢掉指定队员
	bool KickPlayer(bool bYes)
	{
		if(bYes)
		{
			GameUITeamGame.Instance.KickPlayer(m_member.uid);
		}
		return true;
	}

	//离开队伍
	bool LeaveTeam(bool bYes)
	{
		// Leaving is only requested if the hero still has a team when the box is answered.
		if(bYes && Hero.MyHero.GetHeroTeam() != null)
		{
			Game.Instance.RequestTeamOperation(CODE_TEAM_TYPE.TEAM_LEAVE);
		}
		return true;
	}

	public void Refresh()
	{
		if(Hero.MyHero.GetHeroTeam() == null)
		{
			Clear();
			m_member = null;
			return;
		}
		
		m_member = Hero.MyHero.GetHeroTeam().GetMemberByIndex(m_nIndex);
		if(m_member == null)
		{
			Clear();
			// This stops the HP polling started by an earlier Refresh. The no-team branch above
			// does not call CancelInvoke.
			CancelInvoke("RefreshHP");
			return;
		}
		
		if(m_playerName != null)
		{
			m_playerName.enabled = true;
			m_playerName.text = m_member.memberName;
		}
		
		if(m_background != null)
		{
			m_background.enabled = true;
		}
		
		if(m_progressHP != null)
		{
			m_progressHP.gameObject.SetActive(true);
			// The bar shows full until the first RefreshHP replaces the value 0.1 s later.
			m_progressHP.sliderValue = 1.0f;
		}
		
		if(m_playerLevel != null)
		{
			m_playerLevel.text = m_member.level.ToString();
			m_playerLevel.enabled = true;
		}

		// HP is polled first after 0.1 s and then every second, until CancelInvoke runs in the
		// missing-member branch.
		InvokeRepeating("RefreshHP",0.1f, 1f);
		
		
		//没有权限时移除踢人按钮
		if(m_btnKick != null)
		{
			// Outside a public zone the button is always hidden. Inside one, it shows for the
			// leader and always on the hero's own row, where clicking it offers to leave.
			if(PublicZoneController.Instance == null)
			{
				m_btnKick.gameObject.SetActive(false);
			}
			else
			{
				m_btnKick.gameObject.SetActive(Hero.MyHero.IsTeamLeader);//没有权限踢人
				if(Hero.MyHero.MPActorID ==m_member.uid)
				{
					m_btnKick.gameObject.SetActive(true);
				}
			}
		}
		

		if (m_imgLadder != null) {
			m_imgLadder.enabled = m_member.isLeader;
		}

		RefreshRoleIcon(m_member.roleType);
		
	}
	
	
	//清空当前格子显示
	void Clear()
	{
		if(m_btnKick != null)
		{
			m_btnKick.gameObject.SetActive(false);
		}
		
		if(m_progressHP != null)
		{
			m_progressHP.gameObject.SetActive(false);			
		}
		
		if(m_playerName != null)
		{
			m_playerName.enabled = false;
		}
		if(m_roleIcon != null)
		{
			m_roleIcon.enabled = false;
		}
		
		if(m_background != null)
		{
			m_background.enabled = false;
		}
		
		if(m_playerLevel != null)
		{
			m_playerLevel.enabled = false;

		}

		if (m_imgLadder != null) {
			m_imgLadder.enabled = false;
		}
	}
	
	void RefreshHP()
	{
		if(PublicZoneController.Instance == null && usePhoton.mInstance != null &&  m_progressHP != null )
		{
			ShadowPlayer player = new ShadowPlayer();
			if(usePhoton.mInstance.GetShadowPlayer().TryGetValue(m_member.uid,out player))
			{	
				// A health of 300 out of 1200 gives a slider value of 0.25. The float cast makes
				// the division floating-point.
				float p = (float)player.m_health.realHealth/player.m_health.MaxHP;
				m_progressHP.sliderValue = p;
			}
			
		}
	}
	
	void RefreshRoleIcon(int roleType)
	{
		if(this.m_roleIcon == null)
		{
			return ;
		}
		
		m_roleIcon.spriteName = Tools.GetRoleImgNameByStyle(roleType);
		m_roleIcon.enabled = true;
		
	}
}
