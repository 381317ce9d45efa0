/*
 * One row of the friend list. It shows the friend that GameUIFriend holds at m_nIndex: name,
 * level, class icon, and an online or offline colour. Rows register in a static map by index, so a
 * click can first clear every row's highlight and then select itself. A click on an unselected row
 * selects it and tells GameUIFriend. A click on an already selected row that has a named friend
 * opens the role menu.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIFriendItemSlot : MonoBehaviour
{
    public int m_nIndex = 0;
    public bool m_InRoom = false;

    public UILabel m_lblName;
    public UILabel m_lblLvl;

    public UISprite m_imgClass;
    public UISprite m_imgItem;
    public UISprite m_imgItemSelected;
    public UISprite m_imgGround;

    [HideInInspector]
    public cFriendInfo m_friend = null;

    public static Dictionary<int, UIFriendItemSlot> ms_slots = new Dictionary<int, UIFriendItemSlot>();

    /// <summary>
    /// The three-component Color constructor leaves alpha at 1.
    /// </summary>
    private Color m_ColorOnline = new Color(0.121f, 0.865f, 0.937f);
    private Color m_ColorOffline = new Color(0.39f, 0.39f, 0.39f);

    public static void ClearSelectedStatus()
    {
        foreach (KeyValuePair<int, UIFriendItemSlot> current in ms_slots)
        {
            current.Value.SetSelected(false);
        }
    }

    // Use this for initialization
	void Start ()
    {
        // Start clears, registers and then refreshes, so an index with no friend ends up blank and
        // unselected.
        Clean();
        ms_slots[m_nIndex] = this;
        Refresh();
	}

    void OnDestroy()
    {
        // Destroying any one row empties the whole map.
        ms_slots.Clear();
    }

    public void Clean()
    {
        m_friend = null;

        m_lblLvl.text = m_lblName.text = string.Empty;

        m_imgClass.enabled = false;

        SetSelected(false);
    }

    public void Refresh()
    {
        // Every refresh fetches the friend by index again. An index with no friend falls back to
        // Clean.
        m_friend = GameUIFriend.Instance.GetFriendByIndex(m_nIndex);
        if (m_friend == null)
        {
            Clean();
        }
        else
        {
            m_lblName.text = m_friend.m_Name;
            m_lblLvl.text = m_friend.m_Level.ToString();

            m_imgClass.spriteName = Tools.GetRoleImgNameByStyle(m_friend.m_Class);
            m_imgClass.enabled = true;

            // Only an m_Online value of exactly 1 counts as online. Any other value uses the grey
            // colour.
            if (m_friend.m_Online == 1)
            {
                m_lblName.color = m_ColorOnline;
                m_lblLvl.color = m_ColorOnline;
            }
            else
            {
                m_lblName.color = m_ColorOffline;
                m_lblLvl.color = m_ColorOffline;
            }
        }

        // The background strip shows on even indexes only. For example, rows 0, 2 and 4 get it and
        // rows 1 and 3 do not, which makes alternating stripes.
        if (0 == m_nIndex % 2 )
        {
            m_imgGround.gameObject.SetActive(true);
        }
        else
        {
            m_imgGround.gameObject.SetActive(false);
        }
    }

    private void SetSelected(bool bPress)
    {
        m_imgItemSelected.enabled = bPress;
    }

    private void OnClick()
    {
        // Selection is read from the highlight sprite's enabled flag. There is no separate state
        // field.
        if (!m_imgItemSelected.enabled) 
        {
            ClearSelectedStatus();
            SetSelected(true);
            // m_friend is null here when the row is empty, and it is passed on as null.
            GameUIFriend.Instance.SelectFriend(m_friend);
        }
        else
        {
            if (m_friend != null && !m_friend.m_Name.Equals(string.Empty))
            {
                GameUIRoleMenu.Instance.ShowRoleMenu(m_friend.m_Name);
            }
        }
    }
}
