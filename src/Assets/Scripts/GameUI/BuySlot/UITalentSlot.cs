/*
 * Draws one talent slot. Refresh asks GameUITalent for the current, next and max talent at
 * ShowIndex, then sets the icon, the unknown overlay and a "current/max" level label from them.
 * OnClick hands this slot and the fetched talents back to GameUITalent, which toggles the
 * highlight through SetSelectedState. The three talent fields are only as fresh as the last
 * Refresh.
 */
using UnityEngine;

public class UITalentSlot : MonoBehaviour
{
	public UISprite		m_background;
	public UISprite		m_backgroundSelected;
	public UISprite     m_backgroundUnknown;
	public UISprite		m_icon;
	public UILabel		m_showLevel;


	public int ShowIndex;
	public TalentBase m_curTalent	= null;
	public TalentBase m_nextTalent	= null;
	public TalentBase m_maxTalent = null;

	/// <summary>
	/// Each time the slot is enabled, the highlight starts off, so a reopened panel shows no
	/// earlier selection.
	/// </summary>
	void OnEnable()
	{
		m_backgroundSelected.enabled = false;
	}

	public void Refresh()
	{
		m_curTalent =  GameUITalent.Instance.GetTalentByShowIndex(ShowIndex, out m_nextTalent, out m_maxTalent);



		// With no next talent, the icon comes from the current talent. With no talents at all, the
		// slot shows the unknown overlay and "0/0". A level of 3 with a max of 5 reads "3/5".
		if(m_nextTalent == null)
		{
			if(m_curTalent != null)
			{
				m_backgroundUnknown.enabled = false;
				m_icon.atlas = GameConfig.Instance.IconSet.FindAtlasBySpriteName(m_curTalent.Param2);
				m_icon.spriteName = m_curTalent.Param2;
				m_icon.enabled = true;
				m_showLevel.text = (m_curTalent == null? "0" : m_curTalent.Level.ToString()) + "/" + (m_maxTalent == null ? "0" : m_maxTalent.Level.ToString());

			}
			else
			{
				m_backgroundUnknown.enabled = true;
				m_icon.enabled = false;
				m_showLevel.text = "0/0";
			}
		
		}
		else //m_nextTalent is not null
		{
			m_icon.enabled = true;
			m_icon.atlas = GameConfig.Instance.IconSet.FindAtlasBySpriteName(m_nextTalent.Param2);
			m_icon.spriteName = m_nextTalent.Param2;

			// The next talent's icon is always shown here. The unknown overlay only marks whether
			// its learning conditions are met.
			if(GameUITalent.Instance.IsMeetConditionToLearn(m_nextTalent))
			{
				m_backgroundUnknown.enabled = false;
			}
			else
			{
				m_backgroundUnknown.enabled = true;
			}


			m_showLevel.text = (m_curTalent == null? "0" : m_curTalent.Level.ToString()) + "/" + (m_maxTalent == null ? "0" : m_maxTalent.Level.ToString());
		}

	}

	/// <summary>
	/// Only slots that had a next talent at their last Refresh are redrawn.
	/// </summary>
	public void RefreshWhenAddedNew()
	{
		if(m_nextTalent != null)
		{
			Refresh();
		}
	}

	public void OnClick()
	{

		GameUITalent.Instance.SelectSlot(this);
		GameUITalent.Instance.SetShowInfo(m_curTalent, m_nextTalent);
	}

	public void SetSelectedState(bool bSelected)
	{
		if(bSelected)
		{
			m_backgroundSelected.enabled = true;
		}
		else
		{		
			m_backgroundSelected.enabled = false;
		}
	}

}
