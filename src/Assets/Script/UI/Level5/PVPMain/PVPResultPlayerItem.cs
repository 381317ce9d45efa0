/*
 * Fills one player row of the PVP result screen, or hides the row when it gets no player data. The
 * MVP marker shows only when the player's role id equals nMvpId. When shown, the score label holds
 * the old score and the change separated by a space, such as "1200 15".
 */
using UnityEngine;

public class PVPResultPlayerItem : MonoBehaviour
{
	public UISprite 	m_Face;
	public GameObject  	m_MVP;
	public UILabel 		m_playerName;
	public UILabel 		m_Score;
	public UILabel 		m_Level;

    public void Refesh(ResultPlayerInfo plInfo, int nMvpId, bool bShowScore)
    {
        if (plInfo == null)
        {
            base.gameObject.SetActive(false);
        }
        else
        {
            base.gameObject.SetActive(true);
            if (plInfo.m_RoleId == nMvpId)
            {	
				m_MVP.SetActive(true);
            }
            else
            {
                m_MVP.SetActive(false);
            }
			string strFace = GameConfig.GetFace(plInfo.m_Type, plInfo.m_Sex, plInfo.m_FaceID);
			m_Face.atlas = GameConfig.Instance.IconSet.FindAtlasBySpriteName(strFace);
			m_Face.spriteName = strFace;
			m_playerName.text = plInfo.m_Name;
			m_Level.text = plInfo.m_Level.ToString();
			
			if (bShowScore)
			{
				m_Score.gameObject.SetActive(true);
				m_Score.text = plInfo.m_OldScore + " " + plInfo.m_ScoreChange;
			}
			else
			{
				m_Score.gameObject.SetActive(false);
			}
			
        }
    }
}
