/*
 * Drives the friend panel, the enemy and block lists, the player menu and the role look through a
 * hosted game loop. Each test builds the UI it needs, queues server answers with
 * Peer.ServerRespond, and then reads both what the client sent (SocialChatTests.Sent) and what the
 * widgets show. PlaceFriends relies on Connect, which loads the strings table, names the hero
 * "Me", and places the network handler and the message box before the panel is prepared. Answers
 * are handled on later frames, so checks that follow an answer wait with RunUntil.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // Friends (op 165), the enemy and block lists (op 166), the player menu and the role look.
    public class SocialFriendTests : HostTest
    {
        /// <summary>
        /// Set by PlaceFriends; tests that never call it leave it null.
        /// </summary>
        GameUIFriend friends;

        /// <summary>
        /// xUnit calls Dispose after every test, but these singletons outlive the test object.
        /// Their enemy and block lists, the hero and the public-zone flag are reset here so that no
        /// test sees another's state.
        /// </summary>
        public override void Dispose()
        {
            MutualSystem.instance.m_EnemyList.Clear();
            MutualSystem.instance.m_shieldList.Clear();
            base.Dispose();
            Hero.mInstance = null;
            MultiplayManager.Instance.IsPubZone = false;
        }

        /// <summary>
        /// The strings table is loaded and the hero gets role data named "Me" before the connection
        /// is made, so PlayerMenuOnMyOwnNameStaysClosed can match its own name.
        /// </summary>
        internal static void Connect(bool messageBox = true) // without: a UI root holds it
        {
            GameConfig.Instance.Init();
            Hero.MyHero.myRoleData = new RoleDataRaw();
            Hero.MyHero.myRoleData.RoleName = "Me";
            HostTest.Connect();
            Place<NetMsgHandler>();
            if (messageBox) PlaceMessageBox();
        }

        // The friend panel with its list grid and row template, as the prefab wires them.
        void PlaceFriends()
        {
            Connect();
            // The callback runs before the panel starts, so the grid already has its UIGrid and a
            // row template when the list is first built. Clones are named after the template plus
            // 1000 and their position, so the first friend is row1000.
            friends = Prepared<GameUIFriend>(f =>
            {
                f.m_grid.gameObject.AddComponent<UIGrid>();
                GameObject row = new GameObject("row");
                // The template stays inactive so only its clones appear in the list.
                row.SetActive(false);
                Host.FillSceneReferences(row.AddComponent<UIFriendItemSlot>());
                f.m_grid.m_template = row;
            });
            // One frame lets the panel start before it is shown.
            Host.Run(1);
            friends.SetShow(true);
        }

        /// <summary>
        /// Queues a server response for op with the given return code; the client handles it on a
        /// later frame.
        /// </summary>
        void Answer(byte op, short returnCode, Dictionary<byte, object> parameters)
        {
            Peer.ServerRespond(new OperationResponse { OperationCode = op, ReturnCode = returnCode, Parameters = parameters });
        }

        /// <summary>
        /// Builds one friend entry keyed by IFLDDATA fields. Class and level are fixed, so every
        /// row built from it shows level 30.
        /// </summary>
        static Hashtable Friend(string name, int roleId, int online)
        {
            Hashtable h = new Hashtable();
            h[(byte)IFLDDATA.FRIEND_ONLINE] = online;
            h[(byte)IFLDDATA.FRIEND_CLASS] = 2;
            h[(byte)IFLDDATA.ROLE_ID] = roleId;
            h[(byte)IFLDDATA.NAME] = name;
            h[(byte)IFLDDATA.LEVEL] = 30;
            return h;
        }

        [Fact]
        public void AddButtonAsksForANameAndSendsTheFriendRequest()
        {
            PlaceFriends();
            FriendButton add = new GameObject("add").AddComponent<FriendButton>();
            add.mType = FriendButton.E_BTNTYPE.ADD;
            // A click on an ADD button opens the message box's input panel.
            add.gameObject.SendMessage("OnClick");
            Assert.True(GameUIMessageBox.Instance.m_inputBoxPanel.activeSelf);

            GameUIMessageBox.Instance.m_inputBox.text = "Bob";
            // Confirming the input box with "Bob" sends the add request as op 165.
            GameUIMessageBox.Instance.DoInputBox(true);

            Dictionary<byte, object> sent = SocialChatTests.Sent(165);
            Assert.Equal(FriendOPType.OP_ADD_FRIEND, sent[(byte)IFLDDATA.OP_TYPE]);
            Assert.Equal("Bob", sent[(byte)IFLDDATA.ROLE_NAME_BY_ADD]);
        }

        [Fact]
        public void AcceptedRequestPutsTheFriendOnTheList()
        {
            PlaceFriends();
            // The entry under key 5 is Bob, with role id 42, online. Handling it adds him to the
            // hero's friends, opens an OK box and refreshes the list.
            Answer(165, 0, new Dictionary<byte, object> { { 0, (byte)2 }, { 5, Friend("Bob", 42, 1) } });

            Assert.True(RunUntil(() => Hero.MyHero.IsFriend("Bob")));
            // The name is wrapped in colour tags and brackets before it goes into the FRDMSGADDOK
            // text.
            Assert.Equal(string.Format(GameConfig.GetString("FRDMSGADDOK"), "[31ddef]【Bob】[-]"), GameUIMessageBox.Instance.m_txtOkBox.text);
            // One friend fills one page, so the counter reads 1/1.
            Assert.Equal("1/1", friends.m_PageCount.text);
            UIFriendItemSlot row = friends.m_grid.transform.Find("row1000").GetComponent<UIFriendItemSlot>();
            Assert.Equal("Bob", row.m_lblName.text);
            Assert.Equal("30", row.m_lblLvl.text);
        }

        [Fact]
        public void FriendRowShowsOnlineColourAndSecondClickOpensThePlayerMenu()
        {
            PlaceFriends();
            GameUIRoleMenu menu = Place<GameUIRoleMenu>();
            Host.Run(1);
            cFriendInfo bob = new cFriendInfo { m_Name = "Bob", m_Online = 1, m_RoleId = 42, m_Level = 30, m_Class = 1 };
            Hero.MyHero.AddOneFriend(bob);
            friends.RefreshList();
            UIFriendItemSlot row = friends.m_grid.transform.Find("row1000").GetComponent<UIFriendItemSlot>();
            Host.Run(1);

            // An online friend's name takes this colour once a frame has passed.
            Assert.Equal(new Color(0.121f, 0.865f, 0.937f), row.m_lblName.color);
            // The first click only selects the row. A second click on the same row opens the
            // player menu, filled with that friend's name.
            row.gameObject.SendMessage("OnClick");
            Assert.True(row.m_imgItemSelected.enabled);
            Assert.False(menu.m_rootUI.activeSelf);
            row.gameObject.SendMessage("OnClick");
            Assert.True(menu.m_rootUI.activeSelf);
            Assert.Equal("Bob", menu.m_lblName.text);
        }

        [Fact]
        public void RemovedFriendLeavesTheList()
        {
            PlaceFriends();
            Hero.MyHero.AddOneFriend(new cFriendInfo { m_Name = "Bob", m_Online = 1, m_RoleId = 42, m_Level = 30 });
            friends.RefreshList();
            // Role id 42 is Bob's, so this answer removes him by id and shows the FRDMSGREMOVEOK
            // box.
            Answer(165, 0, new Dictionary<byte, object> { { 0, (byte)3 }, { 1, 42 } });

            Assert.True(RunUntil(() => !Hero.MyHero.IsFriend("Bob")));
            Assert.Equal(GameConfig.GetString("FRDMSGREMOVEOK"), GameUIMessageBox.Instance.m_txtOkBox.text);
        }

        [Fact]
        public void EnemyTabAsksForTheEnemyListAndShowsIt()
        {
            PlaceFriends();
            Hero.MyHero.AddOneFriend(new cFriendInfo { m_Name = "Bob", m_Online = 1, m_RoleId = 42, m_Level = 30 });
            // Opening the enemy tab sends op 166 with getEnemyList as its first parameter.
            friends.SelectEnemy(true);
            Assert.Equal((byte)MutualSystem.MutualParam.getEnemyList, SocialChatTests.Sent(166)[0]);

            // One entry with name, a value and a level. The block list below uses the same layout,
            // and there the level is read from key 2.
            Hashtable list = new Hashtable { { (byte)0, "Foe" }, { (byte)1, 3 }, { (byte)2, 25 } };
            Answer(166, 1, new Dictionary<byte, object> { { 0, (byte)MutualSystem.MutualParam.getEnemyList }, { 1, list } });

            Assert.True(RunUntil(() => MutualSystem.instance.isEnemy("Foe")));
            Assert.True(Hero.MyHero.IsFriend("Foe")); // the panel shows the enemies in its list

            friends.SelectEnemy(true); // the tab again, then back to the friends
            friends.SelectTabList(true);
            // Going back to the friends tab rebuilds the list from the real friends, so Bob
            // returns and Foe is gone.
            Assert.True(Hero.MyHero.IsFriend("Bob"));
            Assert.False(Hero.MyHero.IsFriend("Foe"));
        }

        [Fact]
        public void BlockTabShowsTheBlockListTheServerSends()
        {
            PlaceFriends();
            // Same flow as the enemy tab, but the request carries getShieldList.
            friends.SelectShield(true);
            Assert.Equal((byte)MutualSystem.MutualParam.getShieldList, SocialChatTests.Sent(166)[0]);

            Hashtable list = new Hashtable { { (byte)0, "Pest" }, { (byte)1, 1 }, { (byte)2, 12 } };
            Answer(166, 1, new Dictionary<byte, object> { { 0, (byte)MutualSystem.MutualParam.getShieldList }, { 1, list } });

            Assert.True(RunUntil(() => MutualSystem.instance.isShield("Pest")));
            // The block entry's level comes from key 2 of the server's entry, 12 here.
            Assert.Equal(12, MutualSystem.instance.m_shieldList[0].m_Level);
        }

        [Fact]
        public void AddingAnOfflineEnemyShowsTheNotOnlineBox()
        {
            PlaceFriends();
            SocialChatTests.PlaceChatBoxOnly();
            MutualSystem.instance.sendAddEnemy("Ghost");
            Dictionary<byte, object> sent = SocialChatTests.Sent(166);
            Assert.Equal((byte)2, sent[0]);
            Assert.Equal("Ghost", sent[1]);

            // the server's answer 0: not on line
            Assert.True(RunUntil(() => GameUIMessageBox.Instance.m_txtOkBox.text == "Ghost is not on-line"));
            // An off-line answer adds nothing to the enemy list.
            Assert.False(MutualSystem.instance.isEnemy("Ghost"));
        }

        [Fact]
        public void PlayerMenuOutsideThePublicZoneGreysTheTeamInviteAndAddsAFriendOnYes()
        {
            PlaceFriends();
            GameUIRoleMenu menu = Place<GameUIRoleMenu>();
            Host.Run(1);
            // IsPubZone is false here, so the team invite button is drawn in its disabled colour
            // while the friend button is not.
            menu.ShowRoleMenu("Bob");

            Assert.True(menu.m_rootUI.activeSelf);
            Assert.Equal(GameConfig.GetString("UI_MENU_FRD"), menu.friendLabel.text);
            Assert.Equal(menu.m_btnTeamInvite.disableColor, menu.m_btnTeamInvite.m_background.color);
            Assert.NotEqual(menu.m_btnFriend.disableColor, menu.m_btnFriend.m_background.color);

            // Adding from the menu closes it and asks for confirmation; only Yes sends the op 165
            // request with Bob's name.
            menu.ButtonAddFriend();
            Assert.False(menu.m_rootUI.activeSelf);
            Assert.True(GameUIMessageBox.Instance.m_MsgBoxPanel.activeSelf);
            GameUIMessageBox.Instance.DoBtnYes();
            Assert.Equal("Bob", SocialChatTests.Sent(165)[(byte)IFLDDATA.ROLE_NAME_BY_ADD]);
        }

        [Fact]
        public void PlayerMenuOnMyOwnNameStaysClosed()
        {
            Connect();
            GameUIRoleMenu menu = Place<GameUIRoleMenu>();
            Host.Run(1);
            // Connect named the hero "Me", so the menu does not open for that name.
            menu.ShowRoleMenu("Me");
            Assert.False(menu.m_rootUI.activeSelf);
        }

        // From the start: the player menu's look button asks for the player, whom the look shows as the server answers.
        [Fact]
        public void RoleLookShowsThePlayerAndInvitesToTheGuildWithTheRight()
        {
            // EnterTheMainCity loads the city's UI, so the role menu and the look panel exist as
            // singletons.
            EnterTheMainCity();
            GameUILook look = GameUILook.Instance;
            // Thrown collects exceptions raised in the block, so any exception inside the UI flow
            // fails the test.
            Assert.Empty(Thrown(() =>
            {
                GameUIRoleMenu.Instance.ShowRoleMenu("Bob");
                Prepared<MainMenuButton>(b => b.mType = MainMenuButton.E_MPBUTTON_TYPE.ROLEMENULOOK).OnClick();
                // The look button sends op 239 with the player's name as parameter 2.
                Assert.True(RunUntil(() => LastSent(239) != null));
                Assert.Equal("Bob", LastSent(239).Parameters[2]);
                Host.Run(3); // the stand-in's own echo first
                Hashtable bob = new Hashtable
                {
                    { (int)ERoomhead.ER_RoomUserActorID, 9 }, { (int)ERoomhead.ER_RoomUserNickName, "Bob" }, { (int)ERoomhead.ER_RoomUserType, 2 },
                    { (int)ERoomhead.ER_RoomUserSex, 0 }, { (int)ERoomhead.ER_RoomUserLevel, 33 }, { (int)ERoomhead.ER_GuildName, "Owls" },
                    { (int)ERoomhead.ER_RoomUserEquipment, new Hashtable() }
                };
                // Bob's profile is keyed by ERoomhead values; the look panel opens once the answer
                // is handled.
                Answer(239, new Dictionary<byte, object> { { 1, (byte)1 }, { 3, bob } }, 1);
                Assert.True(RunUntil(() => look.m_rootUI.activeSelf));
            }));

            Assert.Equal("Bob", look.UIname.text);
            Assert.Equal("Lv33", look.level.text);
            // The guild name is coloured and may be followed by more text, hence StartsWith.
            Assert.StartsWith("[41b10a]Owls[-]", look.sociatyInfo.text);
            // Bob is not a friend yet, so the add-friend control is at full alpha.
            Assert.Equal(1.0f, look.friendBg.alpha);
            Assert.True(look.friendLabel.transform.parent.GetComponent<BoxCollider>().enabled); // not a friend yet

            // Adds 6 to the hero's guild rights, which the test relies on for the guild invite.
            // The invite then goes out as op 163 with MOI_INVITE_GUILD under the OpCode key.
            Hero.MyHero.RoleGuildInfo.PlayerRolePurviewList.Add(6);
            look.OnBtnSociaty();
            Dictionary<byte, object> sent = SocialChatTests.Sent(163);
            Assert.Equal((byte)MAIL_OPERTAION_ID.MOI_INVITE_GUILD, sent[GameDefine.Key.OpCode]);
        }
    }
}
