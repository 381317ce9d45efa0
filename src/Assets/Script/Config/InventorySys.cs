/*
 * Holds the player's mailbox on the client. MailData carries one mail's fields and turns its
 * stored type and state into localized strings through GameConfig.GetString, plus a header icon.
 * HeroMailBox keeps mails keyed by UId and attachment items keyed by their own ItemUID in two
 * separate dictionaries. Its counts are derived from the mail dictionary on each call. A mail with
 * ItemUID above 0 and MailState below 2 counts as holding an unclaimed attachment. That test
 * changes the title, the icon and which counts include the mail.
 */
using UnityEngine;
using System.Collections.Generic;

public class MailData
{
    private MAIL_TYPE m_mailType = MAIL_TYPE.EMT_SYSTEM;
    public MAIL_TYPE MailType
    {
        get
        {
            // The getter folds EMT_SYSTEM_GAIN into EMT_SYSTEM, so callers see one system
            // category. The methods below read m_mailType directly, which lets GetShowContent
            // still tell the two apart.
            if (m_mailType == MAIL_TYPE.EMT_SYSTEM_GAIN)
            {
                return MAIL_TYPE.EMT_SYSTEM;
            }
            return m_mailType;
        }
        set
        {
            m_mailType = value;
        }
    }

    /// <summary>
    /// 邮件唯一ID
    /// </summary>
    public int UId { get; set; }
    /// <summary>
    /// 邮件来源的名字
    /// </summary>
    public string SenderName { get; set; }
    /// <summary>
    /// 邮件发送时间
    /// </summary>
    public System.DateTime BornTime { get; set; }
    /// <summary>
    /// 是否已读 0 未读 1 已读 2 已领取
    /// </summary>
    public int MailState { get; set; }
    /// <summary>
    /// 邮件内容
    /// </summary>
    public string MailContent { get; set; }
    /// <summary>
    /// 道具UID
    /// </summary>
    public int ItemUID { get; set; }
    /// <summary>
    /// 购买时候之为物品ID，非领取道具数量
    /// </summary>
    public int ItemCount { get; set; }
    /// <summary>
    /// 道具消耗价格
    /// </summary>
    public int ItemPrice { get; set; }
    /// <summary>
    /// 道具消耗价格类型
    /// </summary>
    public PRICE_TYPE PriceType { get; set; }
    /// <summary>
    /// 是否请求具体邮件
    /// </summary>
    public bool HasGetDetail { get; set; }

    /// <summary>
    /// Player and system mails with an unclaimed attachment get the item title. For example, a
    /// system mail with ItemUID 5 and MailState 1 gives MAIL_H_ITEM, and after MailState becomes 2
    /// it gives MAIL_H_SYSTEM.
    /// </summary>
    public string GetTitle()
    {
        if (m_mailType == MAIL_TYPE.EMT_PLAYER)
        {
            if (ItemUID > 0 && MailState < 2) return GameConfig.GetString("MAIL_H_ITEM");
            return GameConfig.GetString("MAIL_H_NORMAL");
        }
        else if (m_mailType == MAIL_TYPE.EMT_GUILD)
        {
            return GameConfig.GetString("MAIL_H_GUID");
        }
        else if (m_mailType == MAIL_TYPE.EMT_FRIEND)
        {
            return GameConfig.GetString("MAIL_H_FRIEND");
        }
        else if (m_mailType == MAIL_TYPE.EMT_SYSTEM || m_mailType == MAIL_TYPE.EMT_SYSTEM_GAIN)
        {
            if (ItemUID > 0 && MailState < 2) return GameConfig.GetString("MAIL_H_ITEM");
            return GameConfig.GetString("MAIL_H_SYSTEM");
        }
        else
        {
            return GameConfig.GetString("MAIL_H_NORMAL");
        }
    }
    /// <summary>
    /// Player, guild, friend and unknown types all map to MAIL_T_PLAYER. System types split only on
    /// ItemUID &gt; 0, without looking at MailState.
    /// </summary>
    public string GetItemType()
    {
        if (m_mailType == MAIL_TYPE.EMT_PLAYER)
        {
            return GameConfig.GetString("MAIL_T_PLAYER");
        }
        else if (m_mailType == MAIL_TYPE.EMT_GUILD)
        {
            return GameConfig.GetString("MAIL_T_PLAYER");
        }
        else if (m_mailType == MAIL_TYPE.EMT_FRIEND)
        {
            return GameConfig.GetString("MAIL_T_PLAYER");
        }
        else if (m_mailType == MAIL_TYPE.EMT_SYSTEM || m_mailType == MAIL_TYPE.EMT_SYSTEM_GAIN)
        {
            if (ItemUID > 0) return GameConfig.GetString("MAIL_T_SYSTEM");
            return GameConfig.GetString("MAIL_T_NOTICE");
        }
        else
        {
            return GameConfig.GetString("MAIL_T_PLAYER");
        }
    }
    /// <summary>
    /// 右侧使用，显示发送人的名字，系统邮件统一使用“系统为名”
    /// </summary>
    /// <returns></returns>
    public string GetShowSenderName()
    {
        if (m_mailType == MAIL_TYPE.EMT_SYSTEM || m_mailType == MAIL_TYPE.EMT_SYSTEM_GAIN)
        {
            return GameConfig.GetString("MAIL_NAME_SYS");
        }
        return SenderName;
    }
    /// <summary>
    /// 左侧查看列表使用，显示发送人头像，系统邮件需要根据是否存在道具进行显示
    /// </summary>
    /// <returns></returns>
    public MAIL_HEAD_ICON GetShowIcon()
    {
        // The attachment check comes first, so any type with an unclaimed attachment gets an item
        // icon. A non-system mail without one gets MHI_NONE.
        if (ItemUID > 0 && MailState < 2)
        {
            if (m_mailType == MAIL_TYPE.EMT_SYSTEM || m_mailType == MAIL_TYPE.EMT_SYSTEM_GAIN)
            {
                return MAIL_HEAD_ICON.MHI_SYSTEMITEM;
            }
            return MAIL_HEAD_ICON.MHI_PLAYERITEM;
        }
        if (m_mailType == MAIL_TYPE.EMT_SYSTEM || m_mailType == MAIL_TYPE.EMT_SYSTEM_GAIN)
        {
            return MAIL_HEAD_ICON.MHI_SYSTEM;
        }
        return MAIL_HEAD_ICON.MHI_NONE;
    }
    /// <summary>
    /// 获取邮件直接显示的内容格式
    /// </summary>
    /// <returns></returns>
    public string GetShowContent()
    {
        if (m_mailType == MAIL_TYPE.EMT_FRIEND)
        {
            return GameConfig.GetString("MAIL_COTENT_FRIEND");
        }
        if (m_mailType == MAIL_TYPE.EMT_GUILD)
        {
            return string.Format(GameConfig.GetString("MAIL_COTENT_GUILD"), MailContent);
        }
        if (m_mailType == MAIL_TYPE.EMT_SYSTEM_GAIN)
        {
            // For this type ItemCount is passed to FindItemByID as an item ID. If no item is
            // found, the name stays empty and the format still runs with MailContent, the empty
            // name and ItemPrice as arguments 0, 1 and 2.
            int nItemId = ItemCount;
            string strName = string.Empty;
            ItemBase itemData = GameConfig.Instance.ItemDatabase.FindItemByID(nItemId);
            if (itemData != null)
            {
                strName = itemData.name;
            }
            return string.Format(GameConfig.GetString("MAIL_COTENT_GETITEM"), MailContent, strName, ItemPrice);
        }
        // Player and system mails show their raw content.
        return MailContent;
    }
}
/// <summary>
/// 玩家邮箱
/// </summary>
public class HeroMailBox
{
    /// <summary>
    /// MyMails returns this same dictionary, so adding through it skips AddMail's duplicate check.
    /// </summary>
    private Dictionary<int, MailData> m_Mails = new Dictionary<int, MailData>();
    public Dictionary<int, MailData> MyMails
    {
        get
        {
            return m_Mails;
        }
    }

    #region 附件对象集合
    /// <summary>
    /// Attachments are keyed by InvGameItem.ItemUID, and the item methods below never touch
    /// m_Mails.
    /// </summary>
    private Dictionary<int, InvGameItem> m_Items = new Dictionary<int, InvGameItem>();
    #endregion

    public HeroMailBox()
    {
        FirstRequestList = false;
    }
    /// <summary>
    /// 是否已经请求过一次邮件列表
    /// </summary>
    public bool FirstRequestList { get; set; }

    /// <summary>
    /// 清除邮箱以及附件缓存
    /// </summary>
    public void ClearData()
    {
        m_Mails.Clear();
        m_Items.Clear();
        // Resetting this flag lets the next FirstRequestList check report that no list has been
        // requested yet.
        FirstRequestList = false;
    }

    /// <summary>
    /// 清除邮箱
    /// </summary>
    public void ClearAllMail()
    {
        // Unlike ClearData, this keeps the attachment cache and FirstRequestList.
        m_Mails.Clear();
    }

    /// <summary>
    /// 保存新收取的邮件
    /// </summary>
    /// <param name="mail"></param>
    public void AddMail(MailData mail)
    {
        // The first copy of a UId wins: a later mail with the same UId is logged and dropped, not
        // replaced.
        if (m_Mails.ContainsKey(mail.UId))
        {
            Debug.Log("reduplicative mail " + mail.UId);
            return;
        }
        m_Mails.Add(mail.UId, mail);
    }

    /// <summary>
    /// 由id得到邮件
    /// </summary>
    /// <param name="mid"></param>
    /// <returns></returns>
    public MailData GetMailById(int mid)
    {
        if (m_Mails.ContainsKey(mid))
        {
            return m_Mails[mid];
        }
        // An unknown ID gives null, so callers must check before use.
        return null;
    }

    /// <summary>
    /// 根据Id删除邮件
    /// </summary>
    /// <param name="mid"></param>
    public void RemoveMail(int mid)
    {
        if (m_Mails.ContainsKey(mid))
        {
            m_Mails.Remove(mid);
        }
    }

    /// <summary>
    /// 得到文字邮件的数量
    /// </summary>
    /// <returns></returns>
    public int GetTextMailCount()
    {
        int n = 0;
        foreach (MailData data in m_Mails.Values)
        {
            // Only mails without an unclaimed attachment are counted. For example, mails (ItemUID
            // 0, state 0), (ItemUID 7, state 1) and (ItemUID 7, state 2) give 2.
            if (data.ItemUID > 0 && data.MailState < 2)
            {
                continue;
            }
            n++;
        }
        return n;
    }

    /// <summary>
    /// 得到已读邮件数量
    /// </summary>
    /// <returns></returns>
    public int GetReadedMailCount()
    {
        int n = 0;
        foreach (MailData data in m_Mails.Values)
        {
            if (data.ItemUID > 0 && data.MailState < 2)
            {
                continue;
            }
            // After the same attachment exclusion, state 0 or below is skipped, so only states 1
            // and 2 count.
            if (data.MailState <= 0)
            {
                continue;
            }
            n++;
        }
        return n;
    }

    /// <summary>
    /// 得到新邮件数量
    /// </summary>
    /// <returns></returns>
    public int GetNewMailCount()
    {
        int n = 0;
        foreach (MailData data in m_Mails.Values)
        {
            // Unlike the two counts above, this includes mails with unclaimed attachments.
            if (data.MailState == 0)
            {
                n++;
            }
        }
        return n;
    }

    /// <summary>
    /// 新增邮件附件
    /// </summary>
    /// <param name="item"></param>
    public void AddMailItem(InvGameItem item)
    {
        // An attachment whose ItemUID is already cached is ignored silently.
        if (m_Items.ContainsKey(item.ItemUID))
        {
            return;
        }
        m_Items.Add(item.ItemUID, item);
    }

    /// <summary>
    /// 由ID返回邮箱附件的物品
    /// </summary>
    /// <param name="nItemId"></param>
    /// <returns></returns>
    public InvGameItem GetMailItem(int nItemId)
    {
        if (m_Items.ContainsKey(nItemId))
        {
            return m_Items[nItemId];
        }
        return null;
    }

    /// <summary>
    /// 由ID删除邮箱附件的物品
    /// </summary>
    /// <param name="nItemId"></param>
    public void RemoveMailItem(int nItemId)
    {
        if (m_Items.ContainsKey(nItemId))
        {
            m_Items.Remove(nItemId);
        }
    }
}
