/*
 * Draws one position of a PVP room from m_PosData. An empty position shows no panel, an occupied
 * one shows the player's type, face, leader or ready state, name, level and GS, and any other
 * state shows the closed panel. The control button appears only when the hero's HeroLeader is
 * non-zero. Its label uses the string key UICLOSE for an empty position, LBL_KICK for another
 * player and LBL_OPEN for a closed one.
 */
using UnityEngine;
using Games.Item;
using Games.GlobleDefine;
using Games.Mission;

public class PVPRoomPlayerItem : MonoBehaviour 
{
	public GameObject 	m_ClosePanal;
	public GameObject 	m_OpenPanal;
	
	public GameObject 	m_BtnControl;
	public UILabel		m_lblBtnControl;
	
	public UISprite		m_spType;
	public GameObject	m_m_spReady1;
	public UILabel		m_spReady2;
	public UISprite		m_spFace;
	public UISprite 	m_spLeader;
	public UILabel		m_lblName;
	public UILabel		m_lblLevel;
	public UILabel 		m_lblGS;
	public UILabel		m_lblScore;
	public PVPRoomPosData 	m_PosData;
	public void Refresh()
	{
		// Without position data, the row shows the closed panel and no button.
		if (m_PosData == null)
		{
			m_ClosePanal.SetActive(true);
			m_OpenPanal.SetActive(false);
			m_BtnControl.SetActive(false);
			return;
		}
		
		// State 1 with no player data is rewritten to 0 on the shared data object, so it is drawn,
		// and later read, as empty.
		if (m_PosData.m_nState == 1 && m_PosData.m_PlayerData == null)
		{
			m_PosData.m_nState = 0;
		}
		
		if (m_PosData.m_nState == 0)
		{
			m_ClosePanal.SetActive(false);
			m_OpenPanal.SetActive(false);
			if(Hero.MyHero.HeroLeader == 0)
			{
				m_BtnControl.SetActive(false);
			}
			else
			{
				m_BtnControl.SetActive(true);
				m_lblBtnControl.text = GameConfig.GetString("UICLOSE");
			}
		}
		else if (m_PosData.m_nState == 1)
		{
			m_ClosePanal.SetActive(false);
			m_OpenPanal.SetActive(true);
			
			m_spType.gameObject.SetActive(true);
			string strType = Tools.GetRoleImgNameByStyle(m_PosData.m_PlayerData.RoleCharacter);
			m_spType.spriteName = strType;
			
			m_spFace.gameObject.SetActive(true);
			string strFace = GameConfig.GetFace(m_PosData.m_PlayerData.RoleCharacter, m_PosData.m_PlayerData.RoleSex,  m_PosData.m_PlayerData.RoleFaceNum);
			m_spFace.spriteName = strFace;
			
			// A leader shows the leader badge instead of the ready indicator; other players show
			// ready in green or not ready in red.
			if ( m_PosData.m_PlayerData.IsLeader == 1)
			{
				m_spLeader.gameObject.SetActive(true);
				m_m_spReady1.gameObject.SetActive(false);
			}
			else
			{
				m_spLeader.gameObject.SetActive(false);
				m_m_spReady1.gameObject.SetActive(true);
				if (m_PosData.m_PlayerData.IsReady == 1)
				{
					m_spReady2.text = GameConfig.GetString("LBL_READY");
					m_spReady2.color = Color.green;
				}
				else
				{
					m_spReady2.text = GameConfig.GetString("LBL_UNREADY");
					m_spReady2.color = Color.red;
				}
			}
			
			m_lblName.text = m_PosData.m_PlayerData.RoleName;
			m_lblLevel.text = "LV." + m_PosData.m_PlayerData.RoleLV;
			m_lblGS.text = "GS:" + m_PosData.m_PlayerData.RoleGS;
			m_lblScore.text = string.Empty;
			
			if(Hero.MyHero.HeroLeader == 0)
			{
				m_BtnControl.SetActive(false);
			}
			else if( m_PosData.m_PlayerData.RoleID == Hero.MyHero.myRoleData.RoleID )
			{
				m_BtnControl.SetActive(false);
			}
			else
			{
				m_BtnControl.SetActive(true);
				m_lblBtnControl.text = GameConfig.GetString("LBL_KICK");
			}
		}
		else
		{
			// Any state other than 0 or 1 is drawn as closed.
			m_ClosePanal.SetActive(true);
			m_OpenPanal.SetActive(false);
			if(Hero.MyHero.HeroLeader == 0)
			{
				m_BtnControl.SetActive(false);
			}
			else
			{
				m_BtnControl.SetActive(true);
				m_lblBtnControl.text = GameConfig.GetString("LBL_OPEN");
			}
		}
	}
}
