/*
 * Shows one entry of a paged mail list: RefreshIcon looks up the mail cached for this slot's
 * position on the current page and fills its labels, colours and icon, or blanks the slot when
 * there is none. Clicking a filled slot passes its mail id to the mail panel as the one to show in
 * detail.
 */
using UnityEngine;


public class UIMailSlot : MonoBehaviour
{
    public UILabel m_SenderName;
    public UILabel m_SendTime;
    public UILabel m_Title;
    public UILabel m_ItemType;
    public UISprite m_Icon;

    /// <summary>
    /// Position of this slot within a page; combined with the current page to find its mail.
    /// </summary>
    public int m_Index;
    public int m_MailId
    {
        get;
        set;
    }

    public Color NewColor;
    public Color ReadColor;
    public Color SystemNameColor = Color.red;
    public Color PlayerNameColor = Color.cyan;

    public BoxCollider checkcollider;

    void OnClick()
    {
        UIMailPanelControl.Instance.DetailMailId = m_MailId;
    }

    public void RefreshIcon()
    {
        // Assumes four slots per page, e.g. page 2, slot 1 gives key 9.
        int keyindex = (UIMailPanelControl.Instance.CurPage * 4+m_Index);
        if (UIMailGrids.tmp_maildate.ContainsKey(keyindex))
        {
            MailData midata = UIMailGrids.tmp_maildate[keyindex];
            // A key mapped to null leaves the slot as it was, neither filled nor cleared.
            if (midata != null) 
            {
                m_MailId = midata.UId;
                m_SenderName.text = midata.GetShowSenderName();
                m_Title.text = midata.GetTitle();
                m_ItemType.text = midata.GetItemType();
                m_SendTime.text = midata.BornTime.ToString();
                // A state of zero or below counts as unread.
                if (midata.MailState <= 0)
                {
                    m_Title.color = NewColor;
                    m_SendTime.color = NewColor;
                }
                else 
                {
                    m_SenderName.color = ReadColor;
                    m_Title.color = ReadColor;
                    m_SendTime.color = ReadColor;
                }
                // Runs after the read-state colouring, so the sender colour depends only on mail
                // type.
                if (midata.MailType == MAIL_TYPE.EMT_SYSTEM)
                {
                    m_SenderName.color = SystemNameColor;
                }
                else
                {
                    m_SenderName.color = PlayerNameColor;
                }
                m_Icon.enabled = true;
                m_ItemType.enabled = true;
                m_SendTime.enabled = true;
                m_SenderName.enabled = true;
                SetIconType(midata.GetShowIcon());
                // Turns back on the collider that Initialize switches off for empty slots.
                checkcollider.enabled = true;
            }
        }
        else
        {
            Initialize();
        }
    }

    public void Initialize() 
    {
        m_Icon.enabled = false;
        m_ItemType.enabled = false;
        m_SendTime.enabled = false;
        m_SenderName.enabled = false;
        // The title is emptied rather than hidden, so it stays enabled.
        m_Title.text = string.Empty;
        checkcollider.enabled = false;
    }

    public void SetIconType(MAIL_HEAD_ICON ntype)
    {
        // Any value not listed here leaves the icon's sprite and visibility as they were.
        if (ntype == MAIL_HEAD_ICON.MHI_NONE)
        {
            m_Icon.enabled = false;
        }
        else if (ntype == MAIL_HEAD_ICON.MHI_PLAYERITEM)
        {
            m_Icon.spriteName = "MailIcon_attach";
            // Resizes the sprite to its native size after the sprite name changes.
            m_Icon.MakePixelPerfect();
            m_Icon.enabled = true;
        }
        else if (ntype == MAIL_HEAD_ICON.MHI_SYSTEM)
        {
            m_Icon.spriteName = "MailIcon_system";
            m_Icon.MakePixelPerfect();
            m_Icon.enabled = true;
        }
        else if (ntype == MAIL_HEAD_ICON.MHI_SYSTEMITEM)
        {
            m_Icon.spriteName = "MailIcon_reject";
            m_Icon.MakePixelPerfect();
            m_Icon.enabled = true;
        }
    }

}
