/*
 * Renders one row of the ladder window and handles clicks on it. Each row registers itself under
 * its nIndex in a static dictionary when it starts, which lets GameUILadder redraw or unhighlight
 * all rows at once. A row pulls its entry from GameUILadder.GetByIndex and formats the columns for
 * the window's current style. The first click selects a row, and clicking the selected row again
 * opens the role menu for that player.
 */
using UnityEngine;
using System.Collections.Generic;
using Global;

public class LadderItem : MonoBehaviour {
	
	public int nIndex;
    /// <summary>
    /// Keyed by nIndex; a second row with the same index replaces the first.
    /// </summary>
    public static Dictionary<int, LadderItem> ms_slot = new Dictionary<int, LadderItem>();
    public static void RefreshSlot()
    {
        foreach (KeyValuePair<int, LadderItem> pair in ms_slot)
        {
            pair.Value.Refresh();
        }
    }
    public static void SetFocusInVisible()
    {
        foreach (KeyValuePair<int, LadderItem> pair in ms_slot)
        {
            if (pair.Value.m_bg != null)
            {
                pair.Value.m_bg.gameObject.SetActive(false);
            }
        }
    }
	
    public UILabel m_lblName;
    public UILabel m_lblRank;
    public UILabel m_lblLevel;
    public UILabel m_lblScore;
    public UISprite m_imgRole;
    public UILabel m_lbl2;
    public UISlicedSprite m_bg;
    LadderBase m_item;
    // Use this for initialization
    void Start()
    {
        ms_slot[nIndex] = this;
        m_bg.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        ms_slot.Clear();
    }

    public void Clean()
    {
        m_lblScore.text = m_lblLevel.text = m_lblRank.text = m_lblName.text = string.Empty;
        m_lbl2.text = string.Empty;
        m_imgRole.enabled = false;
    }
	
	void OnClick()
	{
        // Rows in the guild ladder ignore clicks.
        if (GameUILadder.Instance.CurrentStyle == LADDER_STYLE.LADDER_GUILDSCORE)
        {
            return;
        }

        // The first click only highlights this row and hides the highlight on every other row; a
        // click on the highlighted row re-reads the entry and opens the menu unless the name is
        // empty.
        if (!m_bg.gameObject.activeSelf)
        {
            SetFocusInVisible();
            m_bg.gameObject.SetActive(true);
        }
        else
        {
            m_item = GameUILadder.Instance.GetByIndex(nIndex);
            if (m_item != null && !m_item.playerName.Equals(string.Empty))
            {
                GameUIRoleMenu.Instance.ShowRoleMenu(m_item.playerName);
            }
        }
	}

    public void Refresh()
    {
        // Rows without a role sprite are not drawn.
        if (m_imgRole == null)
            return;

        Clean();

        // Guild rows show the extra label and hide the role sprite; other styles do the reverse.
        if (GameUILadder.Instance.CurrentStyle == LADDER_STYLE.LADDER_GUILDSCORE)
        {
            m_lbl2.gameObject.SetActive(true);
            m_imgRole.gameObject.SetActive(false);
        }else
        {
            m_lbl2.gameObject.SetActive(false);
            m_imgRole.gameObject.SetActive(true);
        }

        m_item = GameUILadder.Instance.GetByIndex(nIndex);
        // A missing entry leaves the row blank after Clean until the requested page arrives.
        if (m_item == null)
        {
            return;
        }

        m_lblName.text = m_item.playerName;
        m_lblRank.text = m_item.rank.ToString();
        // In the survival ladder, a score of exactly 100 also shows the pass time from score2,
        // formatted with the LBL_PASSTIME string.
        if (GameUILadder.Instance.CurrentStyle == LADDER_STYLE.LADDER_SURVIVAL && m_item.score == 100)
        {
            m_lblScore.text = m_item.score.ToString() + string.Format(GameConfig.GetString("LBL_PASSTIME"), m_item.score2);
        }else if (GameUILadder.Instance.CurrentStyle == LADDER_STYLE.LADDER_DROP)
        {
            // The drop ladder shows three item counts under NGUI colour tags, followed by the MF
            // percentage.
            m_lblScore.text = "[00ff00]" + m_item.nGreen.ToString() + " [ae663e]" + m_item.nOrange.ToString() + " [6e1086]" + m_item.nViolet.ToString() + " [ffffff]MF:" + m_item.nMF.ToString() + "%";
        }
        else
        {
            m_lblScore.text = m_item.score.ToString();
        }


        if (GameUILadder.Instance.CurrentStyle == LADDER_STYLE.LADDER_GUILDSCORE)
        {
            m_lbl2.text = m_item.level.ToString();
            m_lblLevel.text = m_item.roleType.ToString();
        }
        else
        {
            m_lblLevel.text = m_item.level.ToString();
            m_imgRole.enabled = true;
            m_imgRole.spriteName = Tools.GetRoleImgNameByStyle(m_item.roleType);
        }
    }
}
