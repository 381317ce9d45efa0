/*
 * Drives the mail window: it switches between the receive, send and detail sub-panels, fills the
 * send and detail views from the hero's mailbox, and checks user actions before passing requests
 * to MailMsgHandler. Results arrive through AddNewEvent into a queue that Update drains each
 * frame, so UI changes happen on the main loop and only touch whichever sub-panel is current.
 * Awake publishes a static instance for other scripts. SetSatus always runs Initialize first, so
 * every sub-panel is hidden before one is shown. Several actions open a GameUIMessageBox whose
 * callback sends the request only if the user says yes.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class UIMailPanelControl : MonoBehaviour
{
    public GameObject icontosend;
    public GameObject itemgrids;
    public GameObject UIRootMailpanel;
    public GameObject refreshgrids;

    /// <summary>
    /// CheckFullWarn uses a strict greater-than, so the warning appears at 41 mails, not at 40.
    /// </summary>
    const int WarnCount = 40;

    /// <summary>
    /// One queued UI notification: EType holds a MAIL_UIEVENT_TYPE cast to int and MailId is the
    /// mail it concerns.
    /// </summary>
    public class EventData
    {
        public int EType;
        public int MailId;
        public EventData(int et, int mid)
        {
            EType = et;
            MailId = mid;
        }
    }

    /// <summary>
    /// Filled by AddNewEvent and emptied in first-in, first-out order by UpdateEvent on each frame.
    /// </summary>
    private Queue<EventData> mEvents = new Queue<EventData>();

    /// <summary>
    /// Set in Awake and cleared in OnDestroy only when it still points at this object, so a newer
    /// instance is not wiped by an older one being destroyed.
    /// </summary>
    public static UIMailPanelControl mInstance;

    public static UIMailPanelControl Instance
    {
        get
        {
            return mInstance;
        }
    }

    private void Awake()
    {
        mInstance = this;
    }

    public enum PanelType
    { 
        receivemail = 0,
        sendmail,
        detailmail
    }

    
    /// <summary>
    /// OnBtnAddItem resets this to null when the item grid opens; nothing else in this class
    /// assigns it.
    /// </summary>
    public InvGameItem SendKitem
    {
        get;
        set;
    }

    /// <summary>
    /// UID of the item attached to the outgoing mail; 0 means no attachment, and OnBtnSendMail only
    /// looks the item up when it is above 0.
    /// </summary>
    public int SendItemId
    {
        get;
        set;
    }

    /// <summary>
    /// Mail shown in the detail view; any value of 0 or below, such as the -1 set in Start and
    /// OnBtnShowDetail, is treated as no mail selected.
    /// </summary>
    public int DetailMailId
    {
        get;
        set;
    }

    /// <summary>
    /// Attachment of the mail in the detail view; RefreshDetailPanel sets it, Initialize clears it,
    /// and OnBtnCheckItem reads it.
    /// </summary>
    public InvGameItem receivekItem
    {
        get;
        set;
    }

    public GameObject receivemailPanel;
    public GameObject sendmailPanel;
    public GameObject explainPanel;
    public GameObject friendPanel;


    public UIInput m_sendName;
    public UIInput m_sendContent;
    public UIInput m_sendPrice;
    public UISprite HoleItem;

    public UIWidget background;

    public UILabel m_sendCharge;



    /// <summary>
    /// Clamps CurPage to the last page and writes a one-based label, e.g. 9 mails give 3 pages, so
    /// a CurPage of 5 becomes 2 and the label reads "3 / 3".
    /// </summary>
    public void RefreshPages()
    {
        if (CurPage + 1 > GetMaxPage())
        {
            CurPage = GetMaxPage() - 1;
        }
        Pages.text = (CurPage + 1).ToString() + " / " + GetMaxPage();
    }

    /// <summary>
    /// Four mails per page, rounded up, with at least one page: 0 mails give 1, 8 give 2, 9 give 3.
    /// </summary>
    public int GetMaxPage()
    {
        int index = Hero.MyHero.m_MailBox.MyMails.Count;
        if (index == 0)
            return 1;
        else
            if (index % 4 != 0)
                return Hero.MyHero.m_MailBox.MyMails.Count / 4 + 1;
            else
                return Hero.MyHero.m_MailBox.MyMails.Count / 4;
    }

    public GameObject detailPanel;


    public UILabel m_detailName;
    public UILabel m_detailContent;
    public UILabel m_detailPrice;

    public GameObject m_detailBtnCheck;
    public GameObject m_detailBtnPick;
    public GameObject m_detailBtnReject;

    public GameObject m_detailBtnReply;
    public GameObject m_detailBtnDelete;

    public GameObject m_detailBtnAgree;
    

    public GameObject m_friendlistGrids;
    public UILabel m_detailTips;

    public UISprite m_Icon;
    public UISprite m_IconBackground;
    public UILabel lbl_sendBtnChange;
    public GameObject panel_mailitemshow;

    /// <summary>
    /// The window starts hidden with every sub-panel off and no mail selected.
    /// </summary>
    void Start()
    {
        DetailMailId = -1;
        UIRootMailpanel.SetActive(false);
        Initialize();
    }

    void OnDestroy()
    {
        if (mInstance == this)
        {
            mInstance = null;
        }
    }


    void Update()
    {
        UpdateEvent();
    }

    /// <summary>
    /// The full-mailbox warning is only checked when the receive view is opened.
    /// </summary>
    public void Show(PanelType type)
    {
        UIRootMailpanel.SetActive(true);
        SetSatus(type);
        if (type == PanelType.receivemail)
        {
            CheckFullWarn();
        }
    }

    /// <summary>
    /// Records the type before enabling a sub-panel so queued events in ProcessMPEvent see the new
    /// view. The mail list is requested from the server only once, tracked by FirstRequestList. The
    /// detail view is blanked when no mail is selected and filled from the mailbox otherwise.
    /// </summary>
    public void SetSatus(PanelType type)
    {
        Initialize();
        m_CurrentType = type;
        switch (type)
        {
            case PanelType.receivemail:
                receivemailPanel.SetActive(true);
                UIMailGrids.Instance.RefreshGrid();
                if (!Hero.MyHero.m_MailBox.FirstRequestList)
                {
                    MailMsgHandler.Instance.RequestMailList();
                    Hero.MyHero.m_MailBox.FirstRequestList = true;
                }
                break;
            case PanelType.sendmail:
                sendmailPanel.SetActive(true);
                InitSendPanel();
                break;
            case PanelType.detailmail:
                detailPanel.SetActive(true);
                if (DetailMailId <= 0)
                    InitDetailPanel();
                else
                    RefreshDetailPanel();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Hides every sub-panel and the item grid and drops the detail attachment; SetSatus depends on
    /// this to leave only one sub-panel visible.
    /// </summary>
    private void Initialize()
    {
        receivekItem = null;
        explainPanel.SetActive(false);
        friendPanel.SetActive(false);
        receivemailPanel.SetActive(false);
        sendmailPanel.SetActive(false);
        detailPanel.SetActive(false);
        itemgrids.SetActive(false);
    }

    /// <summary>
    /// Returns the send form to its empty state: no attachment, zero price and charge, price input
    /// hidden, and AddorRemove true so the next add-button press opens the item grid.
    /// </summary>
    private void InitSendPanel()
    {
        lbl_sendBtnChange.text = GameConfig.GetString("LBL_M_ADDITEM");

        HoleItem.enabled = false;
        Num_send.text = string.Empty;
		background.enabled = false;
        SendItemId = 0;
        m_sendName.text = string.Empty;
        m_sendContent.text = string.Empty;
        m_sendPrice.text = "0";
        m_sendCharge.text = "0";
        AddorRemove = true;
		m_sendPrice.gameObject.SetActive(false);
    }

    /// <summary>
    /// True while the attachment slot is empty, so OnBtnAddItem opens the grid; false once an item
    /// is attached, so the same button removes it.
    /// </summary>
    private bool AddorRemove = true;


    private void InitDetailPanel()
    {
        m_detailName.text = string.Empty;
        m_detailContent.text = string.Empty;
        m_detailPrice.text = "0";
        m_Icon.enabled = false;
        Num_receive.text = string.Empty;
        m_IconBackground.enabled = false;
    }

    /// <summary>
    /// Rebuilds the detail view from the mailbox entry for DetailMailId, returning without changes
    /// when the id is 0 or below or the mail is not found. Content is passed through
    /// SensitiveWords.filter with false before it is shown.
    /// </summary>
    public void RefreshDetailPanel()
    {
        if (DetailMailId <= 0)
        {
            return;
        }
        MailData data = Hero.MyHero.m_MailBox.GetMailById(DetailMailId);
        if (data == null)
        {
            return;
        }
        m_detailName.text = data.GetShowSenderName();
        m_detailContent.text = data.GetShowContent();

        string w_MailContent = m_detailContent.text;
        w_MailContent = SensitiveWords.filter(w_MailContent, false);
        m_detailContent.text = w_MailContent;
        
        // A price is shown only when the mail has both an attachment and a positive price;
        // anything else shows 0.
        if (data.ItemUID > 0 && data.ItemPrice > 0)
        {
            m_detailPrice.text = data.ItemPrice.ToString();
        }
        else
        {
            m_detailPrice.text = "0";
        }

        if (data.MailType == MAIL_TYPE.EMT_FRIEND || data.MailType == MAIL_TYPE.EMT_GUILD)
        {
            m_detailBtnAgree.SetActive(true);
        }
        else
        {
            m_detailBtnAgree.SetActive(false);
        }

        // An attachment is pending while ItemUID is above 0 and MailState is below 2; then check
        // and pick are shown and delete is hidden, with reject only for player mail. Otherwise
        // delete is the only one of these buttons shown.
        if (data.ItemUID > 0 && data.MailState < 2)
        {
            m_detailBtnCheck.SetActive(true);
            m_detailBtnPick.SetActive(true);
            m_detailBtnDelete.SetActive(false);
            if (data.MailType == MAIL_TYPE.EMT_PLAYER)
                m_detailBtnReject.SetActive(true);
            else
                m_detailBtnReject.SetActive(false);
        }
        else
        {
            m_detailBtnCheck.SetActive(false);
            m_detailBtnPick.SetActive(false);
            m_detailBtnDelete.SetActive(true);
            m_detailBtnReject.SetActive(false);
        }

        // Reply is offered only for player mail, and the tip text differs between player and other
        // mail when an attachment is pending.
        if (data.MailType == MAIL_TYPE.EMT_PLAYER)
        {
            m_detailBtnReply.SetActive(true);
            if (data.ItemUID > 0 && data.MailState < 2)
            {
                m_detailTips.text = GameConfig.GetString("MAIL_TIMETIPS_PL");
            }
            else
            {
                m_detailTips.text = string.Empty;
            }
        }
        else
        {
            m_detailBtnReply.SetActive(false);
            if (data.ItemUID > 0 && data.MailState < 2)
            {
                m_detailTips.text = GameConfig.GetString("MAIL_TIMETIPS_SYS");
            }
            else
            {
                m_detailTips.text = string.Empty;
            }
        }
        // If the pending attachment cannot be found in the mailbox's item store, the view is
        // cleared just as for a mail with no attachment.
        if (data.ItemUID > 0 && data.MailState < 2)
        {
            InvGameItem item = Hero.MyHero.m_MailBox.GetMailItem(data.ItemUID);
            if (item != null)
            {
                receivekItem = item;
                m_Icon.atlas = item.baseItem.iconAtlas;
                m_Icon.spriteName = item.baseItem.iconName;
                m_Icon.MakePixelPerfect();
                m_IconBackground.color = item.ItemColor;
                m_Icon.enabled = true;
                m_IconBackground.enabled = true;

                Num_receive.text = item.CountOfStack.ToString();
            }
            else
            {
                receivekItem = null;
                m_Icon.enabled = false;
                m_IconBackground.enabled = false;
                Num_receive.text = string.Empty;
            }
        }
        else
        {
            receivekItem = null;
            m_Icon.enabled = false;
            m_IconBackground.enabled = false;
            Num_receive.text = string.Empty;
        }
    }

    /// <summary>
    /// A non-null item is attached: its UID is stored, the icon is tinted with the item colour, and
    /// the button label switches to cancel. Null clears the slot and resets price and charge.
    /// </summary>
    public void AddItemToHole(InvGameItem item)
    {
        if (item != null)
        {
            AddorRemove = false;
            SendItemId = item.ItemUID;
            HoleItem.atlas = item.baseItem.iconAtlas;
            HoleItem.spriteName = item.baseItem.iconName;
            HoleItem.MakePixelPerfect();
			background.color = item != null ? item.ItemColor : Color.white;
			background.enabled = true;
            HoleItem.enabled = true;

            // The count is shown only for stackable items with more than one unit, so a single
            // item shows no number.
            if (item.IsStackable() && item.CountOfStack > 1)
            {
                Num_send.text = item.CountOfStack.ToString();
            }
            else
            {
                Num_send.text = string.Empty;
            }

            // Charge is sell price times stack size, e.g. a sell price of 25 with 3 units gives
            // 75; a result of 0 or below is raised to 1.
            int charge = item.SellPrice * item.CountOfStack * 100 / 100;
            if (charge <= 0)
            {
                charge = 1;
            }
            m_sendCharge.text = charge.ToString();
            
            UIMailPanelControl.Instance.lbl_sendBtnChange.text = GameConfig.GetString("LBL_CANCELSELECT");

        }
        else
        {
            AddorRemove = true;
            SendItemId = 0;

			background.enabled = false;
            HoleItem.enabled = false;
            Num_send.text = string.Empty;
            UIInsetStonePanel.Instance.Btn_stonePickup.GetComponent<Btn_InsetStoneTip>().SetDisable(true);
            
            m_sendPrice.text = "0";
            m_sendPrice.gameObject.SetActive(false);
            m_sendCharge.text = "0";

            UIMailPanelControl.Instance.lbl_sendBtnChange.text = GameConfig.GetString("LBL_M_ADDITEM");
        }
    }

    /// <summary>
    /// Shows an OK box when the mailbox exceeds WarnCount.
    /// </summary>
    public void CheckFullWarn()
    {
        if (Hero.MyHero.m_MailBox.MyMails.Count > WarnCount)
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_FULL_WARN"), null);
        }
    }

    public void OnBtnClear()
    {
        GameUIMessageBox.DoMessageBox(GameConfig.GetString("MAIL_CONFRIM_DELETEALL"), ConfirmClearAll, false);
    }
    /// <summary>
    /// Message box callback that returns true on every path; the clear request with argument 1 is
    /// sent only if the user agreed and at least one text mail exists.
    /// </summary>
    public bool ConfirmClearAll(bool bYes)
    {
		if (bYes)
		{
            if (Hero.MyHero.m_MailBox.GetTextMailCount() <= 0)
                return true;
            MailMsgHandler.Instance.RequestClearMail(1);
		}
		return true;
    }

    public void OnBtnDeleteRead()
    {
        GameUIMessageBox.DoMessageBox(GameConfig.GetString("MAIL_CONFRIM_DELETEREAD"), ConfirmDeleteRead, false);
    }
    /// <summary>
    /// Same pattern as ConfirmClearAll, but the request uses argument 0 and is skipped when there
    /// are no read mails.
    /// </summary>
    public bool ConfirmDeleteRead(bool bYes)
    {
        if (bYes)
        {
            if (Hero.MyHero.m_MailBox.GetReadedMailCount() <= 0)
                return true;
            MailMsgHandler.Instance.RequestClearMail(0);
        }

        return true;
    }

    public void OnBtnDeleteCurrent()
    {
        GameUIMessageBox.DoMessageBox(GameConfig.GetString("MAIL_CONFRIM_DELETECURRENT"), ConfirmDeleteCurrent, false);
    }

    /// <summary>
    /// DetailMailId is read when the user confirms, not when the dialog opened, so it is checked
    /// again before the remove request.
    /// </summary>
    public bool ConfirmDeleteCurrent(bool bYes)
    {
        if (bYes)
        {
            if (DetailMailId <= 0)
            {
                return true;
            }
            MailMsgHandler.Instance.RequestRemoveMail(DetailMailId);
        }

        return true;
    }

    /// <summary>
    /// When the selected mail has no detail yet, a request is sent only if MailMsgHandler reports
    /// the send interval has passed; otherwise the method returns without switching view. After a
    /// request, DetailMailId becomes -1 so the detail view opens blank and is filled later by the
    /// MUET_GETDETAIL event.
    /// </summary>
    public void OnBtnShowDetail()
    {
        MailData data = Hero.MyHero.m_MailBox.GetMailById(DetailMailId);
        if (data != null && !data.HasGetDetail)
        {
            if (!MailMsgHandler.Instance.IsOutSendInterval())
                return;
            MailMsgHandler.Instance.RequestMailDetail(DetailMailId);
            DetailMailId = -1;
        }
        SetSatus(PanelType.detailmail);
    }

    /// <summary>
    /// Checks run in order: recipient present, recipient not the hero, content present, content
    /// shorter than 140 characters, then the sensitive-word filter with true must not return null;
    /// the first failure shows a message and stops.
    /// </summary>
    public void OnBtnSendMail()
    {
        if (m_sendName.text == string.Empty)
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_INVALID_MAIL"), null);
            return;
        }
        if (string.Equals(m_sendName.text, Hero.MyHero.HeroName))
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_NO_SELF"), null);
            return;
        }
        if (m_sendContent.text == string.Empty)
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_INVALID_MAIL"), null);
            return;
        }
        if (m_sendContent.text.Length >= 140)
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_CONTEND_LEN"), null);
            return;
        }
        // The attachment's current stack count is sent along; it stays 0 when there is no
        // attachment or the item is not found in storage.
        int leftitemcount = 0;
        if (SendItemId > 0)
        {
            InvGameItem item = Hero.MyHero.GetStorageByUID(SendItemId);
            if (item != null)
            {
                leftitemcount = item.CountOfStack;
            }
        }

        int charge = 0;
        // A price that does not parse, e.g. "abc", leaves charge at 0.
        Int32.TryParse(m_sendPrice.text, out charge);
        string mContent = m_sendContent.text;
        if (SensitiveWords.filter(mContent, true) == null)
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_INVALID_MAIL"), null);
            return;
        }

        MailMsgHandler.Instance.RequestSendMail(m_sendName.text, 
                                                m_sendContent.text, 
                                                SendItemId, 
                                                leftitemcount, 
                                                charge, 
                                                1 );

    }

    /// <summary>
    /// Returns a only when it is strictly longer, so equal lengths return b; a null argument throws
    /// a NullReferenceException.
    /// </summary>
    public static string checkLongerString(string a, string b)
    {
        if (a.Length > b.Length)
        {
            return a;
        }
        else
        {
            return b;
        }
    }

    /// <summary>
    /// Toggle: with an empty slot it opens the sellable-item grid, otherwise it removes the
    /// attached item via AddItemToHole(null).
    /// </summary>
    public void OnBtnAddItem()
    {
        sendmailleftshowpanel.Instance.LeftShow_HitHole_normal.SetActive(false);
        if (AddorRemove)
        {
            SendKitem = null;
            itemgrids.SetActive(true);
            refreshgrids.GetComponent<uisendmailgrids>().RefreshGrid();
        }
        else
        {
            AddItemToHole(null);
            AddorRemove = true;
        }
    }

    /// <summary>
    /// Nothing happens without a selected mail; ConfirmReject checks the id again when the user
    /// answers.
    /// </summary>
    public void OnBtnReject()
    {
        if (DetailMailId <= 0)
        {
            return;
        }
        GameUIMessageBox.DoMessageBox(GameConfig.GetString("MAIL_CONFRIM_REJECT"), ConfirmReject, false);
    }

    public bool ConfirmReject(bool bYes)
    {
        if (bYes)
        {
            if (DetailMailId <= 0)
            {
                return true;
            }
            MailMsgHandler.Instance.RequestRejectMail(DetailMailId);
        }

        return true;
    }

    /// <summary>
    /// Opens the item property view for the detail attachment, if one was loaded.
    /// </summary>
    public void OnBtnCheckItem()
    {
        if (receivekItem != null)
        {
            GameUIEquipProperty.Instance.showitem(receivekItem, false, false, GameUIEquipProperty.E_WHERE.E_NONE);
        }
    }

    /// <summary>
    /// Checks in order: detail view is current, a mail is selected and exists, it still has an item
    /// (MailState 2 counts as taken), the hero can pay when the sender is someone else, and the
    /// backpack has room. Paid items then go through a confirmation dialog; free ones are requested
    /// directly.
    /// </summary>
    public void OnBtnPickItem()
    {
        if (m_CurrentType != PanelType.detailmail)
        {
            return;
        }
        if (DetailMailId <= 0)
        {
            return;
        }
            
        MailData m_mail_data = Hero.MyHero.m_MailBox.GetMailById(DetailMailId);
        if (m_mail_data == null)
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_INVALID_MAIL"), null);
            return;
        }
        if (m_mail_data.ItemUID <= 0 || m_mail_data.MailState == 2)
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_NO_ITEM"), null);
            return;
        }
        // The price is charged in VIP currency or gold depending on PriceType, e.g. a price of 500
        // with only 300 VipGold shows the no-money message.
        if (m_mail_data.ItemPrice > 0 && !string.Equals(m_mail_data.SenderName, Hero.MyHero.myRoleData.RoleName))
        {
            if (m_mail_data.PriceType == PRICE_TYPE.EPT_VIP)
            {
                if (Hero.MyHero.VipGold < m_mail_data.ItemPrice)
                {
                    GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_TAKE_NOMONEY"), null);
                    return;
                }
            }
            else
            {
                if (Hero.MyHero.Gold < m_mail_data.ItemPrice)
                {
                    GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_TAKE_NOMONEY"), null);
                    return;
                }
            }
            
        }
        if (Hero.MyHero.HeroBackpack.IsFull())
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("MAIL_BAG_FULL"), null);
            return;
        }
        if (m_mail_data.ItemPrice > 0 && !string.Equals(m_mail_data.SenderName, Hero.MyHero.myRoleData.RoleName))
        {
            GameUIMessageBox.DoMessageBox(string.Format(GameConfig.GetString("MAIL_CONFIRM_PICK"), m_mail_data.ItemPrice), ConfirmPick, false);
        }
        else
        {
            MailMsgHandler.Instance.RequestTakeItem(DetailMailId);
        }
    }

    /// <summary>
    /// Uses DetailMailId as it stands when the user confirms.
    /// </summary>
    public bool ConfirmPick(bool bYes)
    {
        if (bYes)
        {
            MailMsgHandler.Instance.RequestTakeItem(DetailMailId);
        }

        return true;
    }

    /// <summary>
    /// Only player mail can be answered; SetSatus runs InitSendPanel, which clears the recipient,
    /// so the sender name must be filled in after it.
    /// </summary>
    public void OnBtnReply()
    {
        if (m_CurrentType != PanelType.detailmail)
        {
            return;
        }
        if (DetailMailId <= 0)
        {
            return;
        }
        MailData m_mail_data = Hero.MyHero.m_MailBox.GetMailById(DetailMailId);
        if (m_mail_data == null)
        {
            return;
        }
        if (m_mail_data.MailType != MAIL_TYPE.EMT_PLAYER)
        {
            return;
        }
        SetSatus(PanelType.sendmail);
        m_sendName.text = m_mail_data.SenderName;
    }

    /// <summary>
    /// Accepts a friend or guild invitation, sending the mail's UId rather than DetailMailId.
    /// </summary>
    public void OnBtnAgree()
    {
        if (m_CurrentType != PanelType.detailmail)
        {
            return;
        }
        if (DetailMailId <= 0)
        {
            return;
        }
        MailData m_mail_data = Hero.MyHero.m_MailBox.GetMailById(DetailMailId);
        if (m_mail_data == null)
        {
            return;
        }
        if (m_mail_data.MailType != MAIL_TYPE.EMT_FRIEND && m_mail_data.MailType != MAIL_TYPE.EMT_GUILD)
        {
            return;
        }
        MailMsgHandler.Instance.RequestAgreeInvite(m_mail_data.UId);
    }

    /// <summary>
    /// Events are queued rather than applied at once; the UI changes on the next Update.
    /// </summary>
    public void AddNewEvent(MAIL_UIEVENT_TYPE nTypes, int mailid)
    {
        EventData data = new EventData((int)nTypes, mailid );
        mEvents.Enqueue(data);        
    }

    /// <summary>
    /// Processes every queued event each frame until the queue is empty.
    /// </summary>
    public void UpdateEvent()
    {
        while (mEvents.Count > 0)
        {
            EventData tmp = mEvents.Dequeue();
            ProcessMPEvent(tmp);
        }
    }

    /// <summary>
    /// Most events act only when the matching sub-panel is current; MUET_LIST always refreshes the
    /// grid and MUET_REJECT always returns to the receive view.
    /// </summary>
    public void ProcessMPEvent(EventData edata)
    {
        MAIL_UIEVENT_TYPE eType = (MAIL_UIEVENT_TYPE)edata.EType;
        switch (eType)
        {
            case MAIL_UIEVENT_TYPE.MUET_LIST:
                UIMailGrids.Instance.RefreshGrid();
                break;
            case MAIL_UIEVENT_TYPE.MUET_SEND:
                if (m_CurrentType == PanelType.sendmail)
                {
                    InitSendPanel();
                }
                break;
            case MAIL_UIEVENT_TYPE.MUET_MAILREMOVE:
                if (m_CurrentType == PanelType.detailmail)
                {
                    SetSatus(PanelType.receivemail);
                }
                break;
            case MAIL_UIEVENT_TYPE.MUET_MAILNEW:
                if (m_CurrentType == PanelType.receivemail)
                {
                    UIMailGrids.Instance.RefreshGrid();
                }
                break;
            // The event's mail id replaces DetailMailId, which OnBtnShowDetail set to -1 while the
            // detail was loading.
            case MAIL_UIEVENT_TYPE.MUET_GETDETAIL:
                if (m_CurrentType == PanelType.detailmail)
                {
                    DetailMailId = edata.MailId;
                    RefreshDetailPanel();
                }
                break;
            case MAIL_UIEVENT_TYPE.MUET_ITEM_TAKEN:
                if (m_CurrentType == PanelType.detailmail)
                {
                    DetailMailId = edata.MailId;
                    RefreshDetailPanel();
                }
                break;
            case MAIL_UIEVENT_TYPE.MUET_CLEAR:
                if (m_CurrentType == PanelType.receivemail)
                {
                    UIMailGrids.Instance.RefreshGrid();
                }
                break;
            case MAIL_UIEVENT_TYPE.MUET_REJECT:
                SetSatus(PanelType.receivemail);
                break;
            case MAIL_UIEVENT_TYPE.MUET_AGREE:
                if (m_CurrentType == PanelType.detailmail)
                {
                    SetSatus(PanelType.receivemail);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Refills ItemListTemp with every backpack item whose BindFlag is not 1, keyed by UID, and
    /// returns how many were added; empty backpack slots are skipped.
    /// </summary>
    public int Calcul_Sendthings_ItemAmount()
    {
        int count = 0;
        ItemListTemp.Instance.ClearData();
        for (int i = 0; i < Hero.MyHero.HeroBackpack.MaxCountOfBackpack; i++)
        {
            InvGameItem item = Hero.MyHero.HeroBackpack.GetItemByIndex(i);
            if (item != null)
            {
                if (item.BindFlag != 1)
                {
                    ItemListTemp.Instance.ItemList.Add(item.ItemUID, item);
                    count++;
                }
            }
        }

        return count;
    }

    /// <summary>
    /// Set by SetSatus; before the first call it holds the enum's zero value, receivemail.
    /// </summary>
    private PanelType m_CurrentType;

    /// <summary>
    /// Sprites hidden together by DisableUImailSlot.
    /// </summary>
    public List<UISprite> UImailSlotcheck = new List<UISprite>();
    public void DisableUImailSlot()
    {
        for (int i = 0; i < UImailSlotcheck.Count; i++)
        {
            UImailSlotcheck[i].enabled = false;
        }

    }
    








    public UILabel Num_send;
    public UILabel Num_receive;

    public UILabel Pages;
    /// <summary>
    /// Zero-based; RefreshPages adds one for display and clamps it to the last page.
    /// </summary>
    public int CurPage
    {
        get;
        set;
    }

    public int MaxPage
    {
        get;
        set;
    }

    public UIMailSlot[] UImail_Slot;
}
