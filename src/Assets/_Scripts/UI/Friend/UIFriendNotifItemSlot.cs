/*
 * One row of the friend notification list. It shows the notice that GameUIFriend holds at m_nIndex
 * as a formatted message with the sender's name, and Start wires its accept and decline buttons.
 * Accept sends an add reply only for add notices; both buttons then remove the notice at this
 * row's index. Rows register in a static map by index, and the map is emptied when any row is
 * destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIFriendNotifItemSlot : MonoBehaviour
{
    public int m_nIndex = 0;

    public UILabel m_text;
    public UIButtonEvent m_BtnAccept;
    public UIButtonEvent m_BtnDecline;

    [HideInInspector]
    public cFriendNotify m_Notify = null;

    public static Dictionary<int, UIFriendNotifItemSlot> ms_slots = new Dictionary<int, UIFriendNotifItemSlot>();

    public static void ClearSelectedStatus()
    {
        foreach (KeyValuePair<int, UIFriendNotifItemSlot> current in ms_slots)
        {
            current.Value.SetSelected(false);
        }
    }

    // Use this for initialization
    void Start()
    {
        Clean();
        ms_slots[m_nIndex] = this;
        Refresh();
        // Either button may be unassigned, so each handler is attached only when its button is
        // set.
        if (m_BtnAccept != null)
        {
            m_BtnAccept.onClickHandler += HandleClickAccept;
        }
        if (m_BtnDecline != null)
        {
            m_BtnDecline.onClickHandler += HandleClickDecline;
        }
    }

    void OnDestroy()
    {
        ms_slots.Clear();
    }

    public void Clean()
    {
        m_text.text = string.Empty;
    }

    public int RoleId { get; set; }

    public string RoleName { get; set; }

    public void Refresh()
    {
        m_Notify = GameUIFriend.Instance.GetNotifyByIndex(m_nIndex);
        if (m_Notify == null)
        {
            Clean();
        }
        else
        {
            // m_bAdd picks the add-request text and otherwise the invite text. In both texts the
            // sender's m_Name fills placeholder {0}.
            if (m_Notify.m_bAdd)
            {
                m_text.text = string.Format(GameConfig.GetString("FRDMSG_CONFRIM_ADD"), m_Notify.m_Name);
            }
            else
            {
                m_text.text = string.Format(GameConfig.GetString("FRDMSG_CONFIRM_INVITE"), m_Notify.m_Name);
            }
        }
    }

    private void SetSelected(bool bPress)
    {
    }

    private void OnClick()
    {
    }

    public void HandleClickAccept()
    {
        if (m_Notify != null)
        {
            if (m_Notify.m_bAdd)
            {
                // For an invite notice, accept sends no reply and only removes the notice.
                GameUIFriend.Instance.C2S_FriendAddReply(true, m_Notify.m_Name);
            }
            
            // Removal is by this row's index. GameUIFriend decides what then occupies that index.
            GameUIFriend.Instance.RemoveNotifyByIndex(m_nIndex);
        }
    }

    public void HandleClickDecline()
    {
        if (m_Notify != null)
        {
            GameUIFriend.Instance.RemoveNotifyByIndex(m_nIndex);
        }
    }
}
