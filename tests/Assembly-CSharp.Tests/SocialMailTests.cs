/*
 * Tests mail across three layers. HeroMailBox holds the mails and derives counts, titles and
 * icons. MailMsgHandler turns op-163 answers into mailbox changes, with the sub-operation under
 * the response-code key and a result under the second key. UIMailPanelControl shows the inbox,
 * send form, detail view and friend picker. Answers are built with Mail and ListAnswer and fed
 * through the peer. The panel tests start from the main city and reach each view through its
 * buttons. Dispose resets the handler's send tick and the static date list, so the one-second wait
 * between requests and earlier rows do not carry into the next test.
 */
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // Mail: the mailbox, the op-163 handler, the mail panel, its recipient picker.
    public class SocialMailTests : HostTest
    {
        /// <summary>
        /// Set by PlacePanel, and only used by the tests that call it.
        /// </summary>
        UIMailPanelControl panel;

        public override void Dispose()
        {
            // The handler waits one second after its last request, so a leftover tick could hold
            // back the first request of the next test.
            MailMsgHandler.Instance.m_SendTick = 0f;
            // A static list, so it would otherwise keep rows from the previous test.
            UIMailGrids.tmp_maildate.Clear();
            base.Dispose();
            Hero.mInstance = null;
        }

        /// <summary>
        /// One mail entry of a list answer, keyed by the MAIL_VALUE_CODE bytes; the state is 0 or 1
        /// here and the item id 0 when there is no attachment.
        /// </summary>
        static Hashtable Mail(int id, MAIL_TYPE type, string sender, string born, int state, int itemId)
        {
            Hashtable h = new Hashtable();
            h[(byte)MAIL_VALUE_CODE.MSC_UID] = id;
            h[(byte)MAIL_VALUE_CODE.MSC_TYPE] = (int)type;
            h[(byte)MAIL_VALUE_CODE.MSC_SENDER] = sender;
            h[(byte)MAIL_VALUE_CODE.MSC_BORNTIME] = born;
            h[(byte)MAIL_VALUE_CODE.MSC_STATE] = state;
            h[(byte)MAIL_VALUE_CODE.MSC_ITEMID] = itemId;
            return h;
        }

        static void Answer(Dictionary<byte, object> parameters)
        {
            // Wraps the parameters as an op-163 answer, which the handler routes by the
            // sub-operation inside them.
            Peer.ServerRespond(new OperationResponse { OperationCode = 163, Parameters = parameters });
        }

        static Dictionary<byte, object> ListAnswer()
        {
            // Two mails in a table keyed by position. Mail 11 is a player mail in state 1 without
            // an item. Mail 12 is a system mail in state 0 with item 500 and the later birth time.
            Hashtable list = new Hashtable
            {
                { 0, Mail(11, MAIL_TYPE.EMT_PLAYER, "Bob", "2014-01-02 10:00:00", 1, 0) },
                { 1, Mail(12, MAIL_TYPE.EMT_SYSTEM, "sys", "2014-01-03 10:00:00", 0, 500) },
            };
            // The list sits under key 16 beside the MOI_LIST sub-operation.
            return new Dictionary<byte, object> { { GameDefine.Key.OpResponseCode, (byte)MAIL_OPERTAION_ID.MOI_LIST }, { 16, list } };
        }

        // The mail panel of the main city, from the start.
        void PlacePanel()
        {
            EnterTheMainCity();
            panel = UIMailPanelControl.Instance;
        }

        static void Click(MainPanelBtnControl.Btns type)
        {
            // A fresh button per click; type alone picks the panel action.
            MainPanelBtnControl b = new GameObject("btn").AddComponent<MainPanelBtnControl>();
            b.type = type;
            b.gameObject.SendMessage("OnClick");
        }

        [Fact]
        public void MailboxCountsAndTitlesFollowTypeStateAndAttachment()
        {
            // Only the config is needed: the mailbox is used directly, with no connection.
            GameConfig.Instance.Init();
            HeroMailBox box = Hero.MyHero.m_MailBox;
            box.AddMail(new MailData { UId = 1, MailType = MAIL_TYPE.EMT_SYSTEM, MailState = 0, ItemUID = 7 });
            box.AddMail(new MailData { UId = 2, MailType = MAIL_TYPE.EMT_PLAYER, SenderName = "Bob", MailState = 1 });
            // A second mail with an existing UId is ignored, so the count stays 2 and the first
            // sender is kept.
            box.AddMail(new MailData { UId = 2, MailType = MAIL_TYPE.EMT_PLAYER, SenderName = "Twice", MailState = 0 });

            Assert.Equal(2, box.MyMails.Count);
            Assert.Equal("Bob", box.GetMailById(2).GetShowSenderName());
            // Of the two stored mails only one counts as new, and one as a text mail.
            Assert.Equal(1, box.GetNewMailCount());
            Assert.Equal(1, box.GetTextMailCount());
            MailData system = box.GetMailById(1);
            // A system mail with an item in state 0 gets the item title and icon.
            Assert.Equal(GameConfig.GetString("MAIL_H_ITEM"), system.GetTitle());
            Assert.Equal(GameConfig.GetString("MAIL_NAME_SYS"), system.GetShowSenderName());
            Assert.Equal(MAIL_HEAD_ICON.MHI_SYSTEMITEM, system.GetShowIcon());
            // Once the state is 2, the same mail shows the plain system title instead.
            system.MailState = 2;
            Assert.Equal(GameConfig.GetString("MAIL_H_SYSTEM"), system.GetTitle());

            box.RemoveMail(1);
            Assert.Null(box.GetMailById(1));
        }

        [Fact]
        public void ListAnswerFillsTheMailboxAndRemoveAnswerTakesOneOut()
        {
            SocialFriendTests.Connect();
            MailMsgHandler.Instance.RequestMailList();
            // The request puts its sub-operation under the OpCode key, while answers use the
            // response-code key.
            Assert.Equal((byte)MAIL_OPERTAION_ID.MOI_LIST, SocialChatTests.Sent(163)[GameDefine.Key.OpCode]);

            Answer(ListAnswer());
            Assert.True(RunUntil(() => Hero.MyHero.m_MailBox.MyMails.Count == 2));
            Assert.Equal("Bob", Hero.MyHero.m_MailBox.GetMailById(11).SenderName);
            // The item id from the list entry lands in ItemUID.
            Assert.Equal(500, Hero.MyHero.m_MailBox.GetMailById(12).ItemUID);

            // A remove answer names the mail by UID and must report success for the mail to be
            // taken out.
            Answer(new Dictionary<byte, object>
            {
                { GameDefine.Key.OpResponseCode, (byte)MAIL_OPERTAION_ID.MOI_REMOVE },
                { GameDefine.Key.OpResponseCode2, (byte)MAIL_REMOVE_RLT.MRR_SUCCEED },
                { (byte)MAIL_VALUE_CODE.MSC_UID, 11 }
            });
            Assert.True(RunUntil(() => Hero.MyHero.m_MailBox.GetMailById(11) == null));
        }

        [Fact]
        public void SendResultShowsItsBox()
        {
            SocialFriendTests.Connect();
            // A send answer carries only its result; the target-box-full result shows its message
            // in the OK box.
            Answer(new Dictionary<byte, object>
            {
                { GameDefine.Key.OpResponseCode, (byte)MAIL_OPERTAION_ID.MOI_SEND },
                { GameDefine.Key.OpResponseCode2, (byte)MAIL_SEND_RLT.MSR_TARGET_BOXFULL }
            });
            Assert.True(RunUntil(() => GameUIMessageBox.Instance.m_txtOkBox.text == GameConfig.GetString("MAIL_TAG_FULL")));
        }

        [Fact]
        public void InboxAsksForTheListOnceAndShowsNewestFirst()
        {
            PlacePanel();
            Assert.Empty(Thrown(() =>
            {
                // Prepared builds the main menu button with its type set before OnClick runs.
                Prepared<MainMenuButton>(b => b.mType = MainMenuButton.E_MPBUTTON_TYPE.EMAILPANEL).OnClick();
                Assert.True(panel.receivemailPanel.activeSelf);
                Assert.Equal((byte)MAIL_OPERTAION_ID.MOI_LIST, SocialChatTests.Sent(163)[GameDefine.Key.OpCode]);
                Host.Run(3); // the stand-in's own echo first

                Answer(ListAnswer());
                // Mail 12 comes first because its birth time is later.
                Assert.True(RunUntil(() => panel.UImail_Slot[0].m_MailId == 12));
            }));

            Assert.Equal(GameConfig.GetString("MAIL_NAME_SYS"), panel.UImail_Slot[0].m_SenderName.text);
            // System senders are shown in red and player senders in cyan, and system mails show
            // the configured system name instead of their sender field.
            Assert.Equal(Color.red, panel.UImail_Slot[0].m_SenderName.color);
            Assert.Equal("Bob", panel.UImail_Slot[1].m_SenderName.text);
            Assert.Equal(Color.cyan, panel.UImail_Slot[1].m_SenderName.color);
            // Slots beyond the mail count keep their label disabled.
            Assert.False(panel.UImail_Slot[2].m_SenderName.enabled);
            Assert.Equal("1 / 1", panel.Pages.text);
        }

        [Fact]
        public void SendPanelRefusesMailToMyselfAndSendsTypedMail()
        {
            PlacePanel();
            Click(MainPanelBtnControl.Btns.showsendpanel);
            Assert.True(panel.sendmailPanel.activeSelf);

            // The recipient equals the hero's own name, which the form refuses before any request
            // is made.
            panel.m_sendName.text = Hero.MyHero.HeroName;
            panel.m_sendContent.text = "hello";
            Click(MainPanelBtnControl.Btns.send);
            Assert.Equal(GameConfig.GetString("MAIL_NO_SELF"), GameUIMessageBox.Instance.m_txtOkBox.text);

            // The content typed earlier is still in the form, so only the recipient changes before
            // the second send.
            panel.m_sendName.text = "Bob";
            Click(MainPanelBtnControl.Btns.send);
            Dictionary<byte, object> sent = SocialChatTests.Sent(163);
            Assert.Equal((byte)MAIL_OPERTAION_ID.MOI_SEND, sent[GameDefine.Key.OpCode]);
            Assert.Equal("Bob", sent[(byte)MAIL_VALUE_CODE.MSC_RECEIVER]);
            Assert.Equal("hello", sent[(byte)MAIL_VALUE_CODE.MSC_CONTENT]);
            // No attachment is sent as item id 0.
            Assert.Equal(0, sent[(byte)MAIL_VALUE_CODE.MSC_ITEMID]);
        }

        [Fact]
        public void DetailShowsTheSenderAndContentTheServerSends()
        {
            PlacePanel();
            // Opening the inbox directly also sends the list request, which is awaited before the
            // answer is fed.
            panel.Show(UIMailPanelControl.PanelType.receivemail);
            SocialChatTests.Sent(163);
            RunUntil(() => false, 10); // the stand-in's echo of the list request comes first
            Answer(ListAnswer());
            Assert.True(RunUntil(() => Hero.MyHero.m_MailBox.MyMails.Count == 2));
            Host.Run(31); // a mail request waits one second after the last one
            // Slot 1 holds mail 11, because the list is shown newest first.
            panel.UImail_Slot[1].gameObject.SendMessage("OnClick");
            Click(MainPanelBtnControl.Btns.showmyemail);
            Assert.True(RunUntil(() => LastSent(163).Parameters.ContainsKey((byte)MAIL_VALUE_CODE.MSC_UID)));
            Assert.Equal(11, LastSent(163).Parameters[(byte)MAIL_VALUE_CODE.MSC_UID]);

            // The detail table holds only the UID and the content, under key 4 of the answer.
            Hashtable detail = new Hashtable { { (byte)MAIL_VALUE_CODE.MSC_UID, 11 }, { (byte)MAIL_VALUE_CODE.MSC_CONTENT, "see you" } };
            Answer(new Dictionary<byte, object>
            {
                { GameDefine.Key.OpResponseCode, (byte)MAIL_OPERTAION_ID.MOI_DETAIL },
                { GameDefine.Key.OpResponseCode2, (byte)MAIL_DETAIL_RLT.MDR_SUCCEED },
                { (byte)MAIL_VALUE_CODE.MSC_UID, 11 },
                { 4, detail }
            });
            Assert.True(RunUntil(() => panel.m_detailContent.text == "see you"));
            Assert.True(panel.detailPanel.activeSelf);
            // The detail answer has no sender, so the name shown comes from the mailbox entry
            // filled by the list answer.
            Assert.Equal("Bob", panel.m_detailName.text);
        }

        [Fact]
        public void FriendPickerPutsTheClickedFriendInTheRecipientField()
        {
            PlacePanel();
            // One online and one offline friend, so the picker shows both kinds of row.
            Hero.MyHero.AddOneFriend(new cFriendInfo { m_Name = "Bob", m_Online = 1, m_RoleId = 1 });
            Hero.MyHero.AddOneFriend(new cFriendInfo { m_Name = "Cid", m_Online = 0, m_RoleId = 2 });
            Btn_mailFriendslot offline = null;
            Assert.Empty(Thrown(() =>
            {
                Prepared<MainMenuButton>(b => b.mType = MainMenuButton.E_MPBUTTON_TYPE.EMAILPANEL).OnClick();
                Click(MainPanelBtnControl.Btns.showsendpanel);
                Click(MainPanelBtnControl.Btns.ChooseFriend);
                Assert.True(panel.friendPanel.activeSelf);
                Assert.Equal(2, panel.m_friendlistGrids.transform.childCount);

                // Offline friends are listed with a grey colour tag ahead of the name, so the row
                // is found by its tagged text.
                foreach (Transform row in panel.m_friendlistGrids.transform)
                    if (row.GetComponent<Btn_mailFriendslot>().lbl_name.text == "[7f7f7f]Cid") offline = row.GetComponent<Btn_mailFriendslot>();
                Assert.NotNull(offline);
                offline.gameObject.SendMessage("OnClick");
            }));

            // The recipient field gets the plain name without the tag, and picking a friend closes
            // the picker.
            Assert.Equal("Cid", panel.m_sendName.text);
            Assert.False(panel.friendPanel.activeSelf);
        }
    
        [Fact]
        public void AttachmentIconShowsTheItemAndItsStack()
        {
            GameConfig.Instance.Init();
            IconToSend icon = Place<IconToSend>();
            // Item 2001 from the database, wrapped with instance id 77 so the icon has a game item
            // to show.
            ItemBase potion = GameConfig.Instance.ItemDatabase.FindItemByID(2001);
            InvGameItem item = new InvGameItem(77, potion);
            item.CountOfStack = 3;
            icon.setdate(item);

            Assert.True(icon.icon.enabled);
            Assert.Equal(potion.iconName, icon.icon.spriteName);
            Assert.True(icon.backcolor.enabled);
            Assert.Equal("3", icon.Num.text); // potions stack

            item.CountOfStack = 1;
            icon.setdate(item);
            // A stack of one shows no number at all.
            Assert.Equal("", icon.Num.text);
        }
    }
}
