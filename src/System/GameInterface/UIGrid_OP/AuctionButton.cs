/*
 * Routes a click on a button to the auction window or to one of the guild forms, chosen by the
 * btnType set on that button. SetDisable greys the button and blocks its clicks until it is
 * enabled again. Leaving a guild, accepting all and rejecting all first open a confirmation box,
 * and each acts only when the player answers yes through one of the callbacks in this class.
 */
using UnityEngine;

public class AuctionButton : MonoBehaviour
{
    /// <summary>
    /// Members take implicit values from 0 in declaration order, and Unity stores enum fields as
    /// integers, so inserting or reordering members changes the action that existing buttons run.
    /// </summary>
    public enum ButtonType
    {
        SELECTBUYITEM = 0,
        SELECTRECORD,
        SELECTAUCTION,
        CONFIRMAUCTION,
        SORTBYITEMNAME,
        SORTBYFIXPRICE,
        SORTBYBIDPRICE,
        SORTBYREMAINTIME,
        BUYLISTNEXTPAGE,
        BUYLISTPREVPAGE,
        CONFIRMSEARCH,
        BUYFIX,
        BUYBID,
        CONFIRMBIDBOX,
        CLOSEBIDBOX,
        RECORDLISTNEXTPAGE,
        RECORDLISTPREVPAGE,
        SWITCHSHOWLIST,
        CANCELBID,
        GUILD_CREAT,
        GUILD_DELETE,
        GUILD_CREAT_OK,
        GUILD_APPLY,
        GUILD_APPLY_CANCEL,
        GUILD_HANDLE_APPLICATION,
        GUILD_APPLICATION_YES,        
        GUILD_MEMBER_EXIT,
        GUILD_MEMBER_KICKEDOUT,
        GUILD_GET_MEMBER_INFO,
        GUILD_UPDATE_LEAVE_MESSAGE,
        GUILD_UPDATE_INTRODUCTION,
        GUILD_APPLICATION_FAIL,
        GUILD_CLOSE_MEMBER_DETAIL,
        GUILD_HOLY_SELECTED,
        GUILD_UPDATE_POST,
        GUILD_HOLY_UPDATE,
        GUILD_HOLY_CONTRIBUTION,
        GUILD_SKILL_COMPLETED_CLICK,
        GUILD_EVENT,
        GUILD_ACCEPTALL,
        GUILD_REJECTALL
        
    }

    public ButtonType btnType;

    /// <summary>
    /// Set only by SetDisable and reset in Awake; while it is true, OnClick returns at once.
    /// </summary>
    bool m_bDisable = false;
    /// <summary>
    /// Captured in Awake so that SetDisable(false) can put the sprite and label colours back.
    /// </summary>
    Color m_oldColor;
    Color m_oldTextColor;
    /// <summary>
    /// Applied to both the background and the label while the button is disabled.
    /// </summary>
    public Color disableColor = new Color(0.5f, 0.5f, 0.5f, 1);
    public UISprite m_background;
    public UILabel m_lblText;

    /// <summary>
    /// Colours must be saved before any SetDisable(true) call; otherwise the grey would be stored
    /// as the colour to restore, and the flag would be cleared here.
    /// </summary>
    void Awake()
    {
        // Unity's bool conversion on objects treats unassigned or destroyed references as false,
        // so either the sprite or the label may be left empty.
        if (m_background)
        {
            m_oldColor = m_background.color;
        }
        if (m_lblText)
        {
            m_oldTextColor = m_lblText.color;
        }
        m_bDisable = false;
    }

    /// <summary>
    /// The saved originals are only read here, so calling this twice with true still restores the
    /// right colours later.
    /// </summary>
    public void SetDisable(bool bValue)
    {
        if (m_background)
        {
            m_background.color = bValue == true ? disableColor : m_oldColor;
        }
        if (m_lblText)
        {
            m_lblText.color = bValue == true ? disableColor : m_oldTextColor;
        }
        m_bDisable = bValue;
    }

    /// <summary>
    /// Result callback for the exit confirmation; only a yes answer sends the request to leave the
    /// guild.
    /// </summary>
    bool MEMBER_EXIT_Click(bool b)
    {
        if (b == true)
        {
            GuildlMsgHandler.Instance.RequestGuild_Exit();
        }
        return true;
    }

    /// <summary>
    /// Disabled buttons stop here before the switch; otherwise the configured btnType picks a
    /// single target call.
    /// </summary>
    void OnClick()
    {
        if (m_bDisable)
        {
            return;
        }
        switch (btnType)
        {
            case ButtonType.SELECTBUYITEM:
                GameUIAuction.Instance.SelectTabBuyItem(true);
                break;
            case ButtonType.SELECTRECORD:
                GameUIAuction.Instance.SelectTabRecord(true);
                break;
            case ButtonType.SELECTAUCTION:
                GameUIAuction.Instance.SelectTabAuction(true);
                break;
            case ButtonType.CONFIRMAUCTION:
                GameUIAuction.Instance.ConfirmAuction();
                break;
            case ButtonType.SORTBYBIDPRICE:
                GameUIAuction.Instance.SelectSort(GameUIAuction.SORTTYPE.BidPrice);
                break;
            case ButtonType.SORTBYFIXPRICE:
                GameUIAuction.Instance.SelectSort(GameUIAuction.SORTTYPE.FixPrice);
                break;
            case ButtonType.SORTBYITEMNAME:
                GameUIAuction.Instance.SelectSort(GameUIAuction.SORTTYPE.ItemName);
                break;
            case ButtonType.SORTBYREMAINTIME:
                GameUIAuction.Instance.SelectSort(GameUIAuction.SORTTYPE.RemainTime);
                break;
            case ButtonType.BUYLISTNEXTPAGE:
                GameUIAuction.Instance.NextPageOfBuyList();
                break;
            case ButtonType.BUYLISTPREVPAGE:
                GameUIAuction.Instance.PrevPageOfBuyList();
                break;
            case ButtonType.CONFIRMSEARCH:
                GameUIAuction.Instance.ConfirmSearch();
                break;
            case ButtonType.BUYBID:
                GameUIAuction.Instance.BuyBid();
                break;
            case ButtonType.BUYFIX:
                GameUIAuction.Instance.BuyFix();
                break;
            case ButtonType.CONFIRMBIDBOX:
                break;
            case ButtonType.CLOSEBIDBOX:
                break;
            case ButtonType.RECORDLISTNEXTPAGE:
                GameUIAuction.Instance.NextPageOfRecordList();
                break;
            case ButtonType.RECORDLISTPREVPAGE:
                GameUIAuction.Instance.PrevPageOfRecordList();
                break;
            case ButtonType.SWITCHSHOWLIST:
                GameUIAuction.Instance.SwitchButton();
                break;
            case ButtonType.CANCELBID:
                GameUIAuction.Instance.CancelAuctionItem();
                break;
            case ButtonType.GUILD_CREAT:
                // A GuildApply value of 2 shows a message instead of opening the create form; when
                // MyHero is null, the form opens.
                if (Hero.MyHero != null && Hero.MyHero.MyGuild.GuildApply == 2)
                {
                    GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("ID_Guild_Message_Create_4"), null);
                }
                else
                {
                    GuildMain.Instance.ShowCreateNewGuild(GuildType.CREATEGUILD, string.Empty);
                }
                break;
            case ButtonType.GUILD_DELETE:
                FormBaseInfo.Instance.DeleteGuild();
                break;
            case ButtonType.GUILD_CREAT_OK:
                FormGuildCreate.Instance.SendCmdCreateOK();
                break;
            case ButtonType.GUILD_APPLY:
                FormGuild.Instance.SendCmdApplyJoin();
                break;
            case ButtonType.GUILD_APPLY_CANCEL:
                FormGuild.Instance.SendCmdApplyJoinCancel();
                break;
            case ButtonType.GUILD_HANDLE_APPLICATION:
                break;
            case ButtonType.GUILD_APPLICATION_YES:
                FormBaseInfo.Instance.SendCmdApplicationYes();
                break;
            case ButtonType.GUILD_APPLICATION_FAIL:
                FormBaseInfo.Instance.SendCmdApplicationFail();
                break;
            case ButtonType.GUILD_MEMBER_EXIT:
                string sText = GameConfig.GetString("ID_Guild_Message_ExitConfirm");
                // No exit request is sent here; MEMBER_EXIT_Click sends it after the player
                // confirms.
                GameUIMessageBox.DoMessageBox(sText, MEMBER_EXIT_Click, false);
                break;
            case ButtonType.GUILD_MEMBER_KICKEDOUT:
                FormBaseInfo_TabB.Instance.SendCmdGuildMemberKickedOut();
                break;
            case ButtonType.GUILD_UPDATE_INTRODUCTION:
                FormGuildBaseInfo_TabF.Instance.UpdateIntroduction_Click();
                break;
            case ButtonType.GUILD_UPDATE_LEAVE_MESSAGE:
                FormGuildBaseInfo_TabF.Instance.UpdateLeaveMessage_Click();
                break;
            case ButtonType.GUILD_CLOSE_MEMBER_DETAIL:
                FormBaseInfo_TabB.Instance.MemberDetailFormClose();
                break;
            case ButtonType.GUILD_HOLY_SELECTED:
                FormHoly.Instance.ConfirmBoxCreateGuild();
                break;
            case ButtonType.GUILD_UPDATE_POST:
                FormBaseInfo_TabB.Instance.SendCmdUpdatePost();
                break;
            case ButtonType.GUILD_HOLY_UPDATE:
                FormBaseInfo_Tab_Holy.Instance.UpdateHoly_Click();
                break;
            case ButtonType.GUILD_HOLY_CONTRIBUTION:
                FormBaseInfo_Tab_Holy.Instance.Contribution_Click();
                break;
            case ButtonType.GUILD_SKILL_COMPLETED_CLICK:
                CodeDB.Instance.baseInfoTabSkill.Completed_Click();
                break;
            case ButtonType.GUILD_EVENT:
                FormBaseInfo.Instance.Show_form_event_list();
                break;
            case ButtonType.GUILD_ACCEPTALL:
                // The accept-all and reject-all actions run inside ConfirmDAcceptAll and
                // ConfirmDRejectAll, only when the answer is yes.
                GameUIMessageBox.DoMessageBox(GameConfig.GetString("ID_Guild_Message_AcceptAll"), ConfirmDAcceptAll, false);               
                break;
            case ButtonType.GUILD_REJECTALL:
                GameUIMessageBox.DoMessageBox(GameConfig.GetString("ID_Guild_Message_RejectAll"), ConfirmDRejectAll, false);
                break;
        }
    }
    /// <summary>
    /// Accepting goes through FormHandleApplication, while rejecting goes straight to
    /// GuildlMsgHandler.
    /// </summary>
    public bool ConfirmDAcceptAll(bool bYes)
    {
        if (bYes)
        {
            FormHandleApplication.Instance.ApplicationAcceptAll();
        }
        return true;
    }
    public bool ConfirmDRejectAll(bool bYes)
    {
        if (bYes)
        {
            GuildlMsgHandler.Instance.SendCmd_RejectAll();
        }
        return true;
    }
}
