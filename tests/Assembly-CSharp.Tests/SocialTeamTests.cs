/*
 * Tests the party invite panel, the party HUD and the team finder over ops 187 and 155. Most tests
 * start from EnterTheMainCity so that the city's UI singletons exist. The HUD test instead
 * connects without a message box and loads the UIRootHUD prefab. Server answers are queued after a
 * ten-frame pause, and the checks that follow wait with RunUntil. Dispose drops every team in
 * TeamSystemManager, clears its in-system-team flag and the hero, so one test's party never
 * reaches the next.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // Party invites (op 187) as GameUITeamGame handles them.
    public class SocialTeamTests : HostTest
    {
        /// <summary>
        /// Set by PlaceTeamGame.
        /// </summary>
        GameUITeamGame team;

        public override void Dispose()
        {
            TeamSystemManager.Instance.DeleteAll();
            TeamSystemManager.Instance.isInSystemTeam = false;
            base.Dispose();
            Hero.mInstance = null;
        }

        // The main city's party invite panel, from the start.
        void PlaceTeamGame()
        {
            EnterTheMainCity();
            team = GameUITeamGame.Instance;
        }

        // The main city's team finder with its list, create and my-team panels, from the start.
        static GameUITeamSystem PlaceFinder()
        {
            EnterTheMainCity();
            return GameUITeamSystem.Instance;
        }

        /// <summary>
        /// The predicate is never true, so RunUntil runs to its ten-frame limit before the op 187
        /// response is queued with the given return code.
        /// </summary>
        static void Answer(short returnCode, Dictionary<byte, object> parameters)
        {
            RunUntil(() => false, 10); // the stand-in's echo of a request comes first
            Peer.ServerRespond(new OperationResponse { OperationCode = 187, ReturnCode = returnCode, Parameters = parameters });
        }

        [Fact]
        public void InvitingAPlayerAsksFirstThenSendsTheInvite()
        {
            PlaceTeamGame();
            // InvitePlayer only asks; nothing is sent until Yes.
            team.InvitePlayer("Bob");
            Assert.Equal(string.Format(GameConfig.GetString("TEAM_INVITE"), "Bob"), GameUIMessageBox.Instance.m_txtContent.text);
            GameUIMessageBox.Instance.DoBtnYes();

            Dictionary<byte, object> sent = SocialChatTests.Sent(187);
            // The invite carries TEAM_INVITE as parameter 1 and the player's name as parameter 4.
            Assert.Equal((byte)CODE_TEAM_TYPE.TEAM_INVITE, sent[1]);
            Assert.Equal("Bob", sent[4]);
        }

        [Fact]
        public void InviteToAnOfflinePlayerShowsTheOfflineBox()
        {
            PlaceTeamGame();
            // An error return code for a TEAM_INVITE answer becomes the TEAM_OFFLINE box.
            Answer((short)E_TEAM_ERRORS.E_TEAMERR_ROLE_OFFLINE, new Dictionary<byte, object> { { 1, (byte)CODE_TEAM_TYPE.TEAM_INVITE } });
            Assert.True(RunUntil(() => GameUIMessageBox.Instance.m_txtOkBox.text == GameConfig.GetString("TEAM_OFFLINE")));
        }

        [Fact]
        public void ReceivedInviteCountsDownAndAcceptJoinsTheTeam()
        {
            PlaceTeamGame();
            // A successful TEAM_INVITE answer is an invite to the hero, with 12 under key 3 and
            // the inviter's name under key 4.
            Answer(0, new Dictionary<byte, object> { { 1, (byte)CODE_TEAM_TYPE.TEAM_INVITE }, { 3, 12 }, { 4, "Leader" } });
            Assert.True(RunUntil(() => team.m_rootUI.activeSelf));
            Assert.Equal(string.Format(GameConfig.GetString("TEAM_BE_INVITED"), "Leader"), team.m_lblContent.text);

            // After 31 frames the counter has been redrawn and reads 60 seconds left.
            Host.Run(31);
            Assert.Equal(string.Format(GameConfig.GetString("TEAM_LEFTSEC"), 60), team.m_lblTimeCounter.text);

            // SentBy runs the accept handler and returns the op 187 parameters it sent. The 12
            // from the invite comes back under key 3, and the panel closes.
            Dictionary<byte, object> sent = SocialChatTests.SentBy(187, team.ButtonAccept);
            Assert.Equal((byte)1, sent[1]);
            Assert.Equal(12, sent[3]);
            Assert.False(team.m_rootUI.activeSelf);
        }
    
        [Fact]
        public void NewTeamFillsThePartyHudAndDismissHidesIt()
        {
            SocialFriendTests.Connect(false);
            RegisterScenes();
            Object.Instantiate(Resources.Load("UIRootHUD")); // the HUD with its party members
            Host.Run(1);
            GameUITeamMembers hud = GameUITeamMembers.Instance;
            // The HUD stays hidden while the hero has no team.
            Assert.False(hud.m_rootUI.activeSelf);

            // Members are keyed by slot, with each member's name under key 4.
            System.Collections.Hashtable members = new System.Collections.Hashtable
            {
                { 0, new System.Collections.Hashtable { { (byte)3, 5 }, { (byte)4, "Leader" }, { (byte)5, 30 }, { (byte)12, 0 } } },
                { 1, new System.Collections.Hashtable { { (byte)3, 9 }, { (byte)4, "Bob" }, { (byte)5, 20 }, { (byte)12, 0 } } },
            };
            // TEAM_NEW builds the hero's team from these members and shows the HUD.
            Answer(0, new Dictionary<byte, object> { { 1, (byte)CODE_TEAM_TYPE.TEAM_NEW }, { 6, 5 }, { 7, members } });
            Assert.True(RunUntil(() => hud.m_rootUI.activeSelf));

            // The first two names are checked as a set, so the test does not depend on the order
            // in which the Hashtable yields its members.
            string[] names = { hud.m_slots[0].m_playerName.text, hud.m_slots[1].m_playerName.text };
            Assert.Contains("Leader", names);
            Assert.Contains("Bob", names);
            // With two members, the third slot's name label is turned off.
            Assert.False(hud.m_slots[2].m_playerName.enabled);
            Assert.Equal(2, Hero.MyHero.GetHeroTeam().GetMemberCount());

            // TEAM_DISMISS hides the HUD and removes the hero's team, so GetHeroTeam returns null.
            Answer(0, new Dictionary<byte, object> { { 1, (byte)CODE_TEAM_TYPE.TEAM_DISMISS } });
            Assert.True(RunUntil(() => !hud.m_rootUI.activeSelf));
            Assert.Null(Hero.MyHero.GetHeroTeam());
        }
    
        [Fact]
        public void TeamFinderListsTheServersTeamsAndTheHudShowsTheMembersOfOneJoined()
        {
            PlaceFinder();
            GameUITeamSystem_List list = GameUITeamSystem_List.Instance;

            // The SHOWTEAM menu button opens the list panel, which then asks for the first page
            // over op 155.
            Prepared<MainMenuButton>(b => b.mType = MainMenuButton.E_MPBUTTON_TYPE.SHOWTEAM).OnClick();
            Assert.True(list.m_RootUI.activeSelf);
            Host.Run(1);
            Dictionary<byte, object> asked = SocialChatTests.Sent(155);
            // Page 1 is requested under key 101, with a nested dictionary under key 100.
            Assert.Equal(1, asked[101]);
            Assert.Equal(false, ((Dictionary<byte, object>)asked[100])[6]);

            // The leader entry has the leader flag true under key 0, the name under key 2 and
            // level 31 under key 3.
            Dictionary<byte, object> leader = new Dictionary<byte, object> { { 0, true }, { 1, 5 }, { 2, "Leader" }, { 3, 31 }, { 5, 2 } };
            // A team card with its title under key 1, room number 88 under key 5 and its member
            // dictionary under key 0.
            Dictionary<byte, object> team = new Dictionary<byte, object>
            {
                { 1, "Come along" }, { 2, "[00FF00]Normal[-]" }, { 3, "Pass" }, { 4, "Forest Road I" }, { 5, 88 },
                { 0, new Dictionary<byte, object> { { 0, leader } } }
            };
            // A ten-frame pause before the list answer, as in Answer.
            RunUntil(() => false, 10);
            TeamSystemOne first = list.m_Team[0].GetComponent<TeamSystemOne>();
            Assert.Empty(Thrown(() =>
            {
                // One team on the page and 2 under key 2, which the page label shows as 1 / 2. The
                // first card is filled and the second stays hidden.
                Peer.ServerRespond(new OperationResponse
                {
                    OperationCode = 155,
                    Parameters = new Dictionary<byte, object> { { 3, 1 }, { 2, 2 }, { 1, new Dictionary<byte, object> { { 0, team } } } }
                });
                Assert.True(RunUntil(() => first.m_Title.text == "Come along"));
            }));

            Assert.True(first.m_RootUI.activeSelf);
            Assert.Equal("88", first.m_RoomId.text);
            Assert.Equal("31", first.m_Lv[0].text);
            Assert.True(first.m_Leader[0].gameObject.activeSelf);
            Assert.False(list.m_Team[1].GetComponent<TeamSystemOne>().m_RootUI.activeSelf);
            Assert.Equal("1 / 2", list.m_Page.text);

            Peer.ServerRespond(new OperationResponse { OperationCode = 155, Parameters = new Dictionary<byte, object> { { 9, (byte)3 } } }); // join refused: in a team
            Assert.True(RunUntil(() => GameUIMessageBox.Instance.m_txtOkBox.text == "You are already in a team."));

            GameUITeamMembers hud = GameUITeamMembers.Instance;
            Assert.Empty(Thrown(() =>
            {
                // A Choose0 row refers to the first card. The first click focuses it, and the
                // second sends the join request with the card's room number, 88, under key 106.
                ButtonTeamSystem_List row = new GameObject("row").AddComponent<ButtonTeamSystem_List>();
                row.style = ButtonTeamSystem_List.STYLE.Choose0;
                row.OnClick(); // the row in focus, then joined
                row.OnClick();
                Assert.True(RunUntil(() => LastSent(155).Parameters.ContainsKey(106)));
                Assert.Equal(88, LastSent(155).Parameters[106]);
                RunUntil(() => false, 10);
                // The join is accepted under key 5. The team itself then arrives as TEAM_NEW on op
                // 187 and fills the HUD.
                Peer.ServerRespond(new OperationResponse { OperationCode = 155, Parameters = new Dictionary<byte, object> { { 5, true } } });
                System.Collections.Hashtable members = new System.Collections.Hashtable
                {
                    { 0, new System.Collections.Hashtable { { (byte)3, 5 }, { (byte)4, "Leader" }, { (byte)5, 31 }, { (byte)12, 0 } } },
                    { 1, new System.Collections.Hashtable { { (byte)3, 1 }, { (byte)4, "Ann" }, { (byte)5, 7 }, { (byte)12, 0 } } },
                };
                Answer(0, new Dictionary<byte, object> { { 1, (byte)CODE_TEAM_TYPE.TEAM_NEW }, { 6, 5 }, { 7, members } });
                Assert.True(RunUntil(() => hud.m_rootUI.activeSelf));
            }));
            // Every HUD slot's name is collected, since the slot order is not fixed.
            string[] names = System.Array.ConvertAll(hud.m_slots, slot => slot.m_playerName.text);
            Assert.Contains("Leader", names);
            Assert.Contains("Ann", names);
            Assert.True(GameUITeamSystem_Team.Instance.IsShow()); // the finder shows the team joined

            // An empty list with 1 under key 2 hides the first card, and the label drops to 1 / 1.
            Peer.ServerRespond(new OperationResponse
            {
                OperationCode = 155,
                Parameters = new Dictionary<byte, object> { { 3, 1 }, { 2, 1 }, { 1, new Dictionary<byte, object>() } } // no team left
            });
            Assert.True(RunUntil(() => !first.m_RootUI.activeSelf));
            Assert.Equal("1 / 1", list.m_Page.text);
        }

        [Fact]
        public void CreatingATeamWithoutChoosingAStageShowsTheIncompleteBox()
        {
            PlaceFinder();
            GameUITeamSystem_Creat create = GameUITeamSystem_Creat.Instance;
            // Showing the create panel fills in a title and a five-entry difficulty list, with
            // nothing chosen yet.
            create.SetShow(true);
            Assert.NotEqual("", create.m_TeamTitle.text);
            Assert.Equal(5, create.m_DifficultyPopup.items.Count);
            Assert.Equal("[FF0000]Nightmare[-]", create.m_DifficultyPopup.items[4]);
            Assert.Equal(GameConfig.GetString("PleaseChoose"), create.m_DifficultyPopup.selection);

            ButtonTeamSystem_Creat button = new GameObject("create").AddComponent<ButtonTeamSystem_Creat>();
            button.style = ButtonTeamSystem_Creat.STYLE.Creat;
            // Without a chosen stage, the create button shows TeamSystemError1. Even after ten
            // more frames, no op 155 has gone out.
            button.OnClick();
            Assert.Equal(GameConfig.GetString("TeamSystemError1"), GameUIMessageBox.Instance.m_txtOkBox.text);
            RunUntil(() => false, 10);
            Assert.Null(LastSent(155));
        }

        [Fact]
        public void CloseButtonShutsTheFinderAndItsListRefresh()
        {
            GameUITeamSystem finder = PlaceFinder();
            // Showing the finder opens the list panel and starts its repeating AutoGetList
            // refresh.
            finder.SetShow(true);
            Assert.True(GameUITeamSystem_List.Instance.m_RootUI.activeSelf);

            ButtonTeamSystem close = new GameObject("close").AddComponent<ButtonTeamSystem>();
            // A ButtonTeamSystem with its style left unset closes the finder, hides the list and
            // cancels the pending refresh.
            close.OnClick();
            Assert.False(finder.IsShow());
            Assert.False(GameUITeamSystem_List.Instance.m_RootUI.activeSelf);
            Assert.False(GameUITeamSystem_List.Instance.IsInvoking("AutoGetList"));
        }
    
        [Fact]
        public void MyTeamShowsItsMembersAndGivesTheLeaderKickButtons()
        {
            GameUITeamSystem finder = PlaceFinder();
            // While in a system team, showing the finder opens the my-team panel instead and asks
            // for it with the eReqSysTeam.My key.
            TeamSystemManager.Instance.isInSystemTeam = true;
            finder.SetShow(true);
            GameUITeamSystem_Team mine = GameUITeamSystem_Team.Instance;
            Assert.True(mine.IsShow());
            Assert.True(SocialChatTests.Sent(155).ContainsKey((byte)eReqSysTeam.My));

            // Row 0 is the leader (true under key 0); row 1 is Bob, a member with level 25.
            Dictionary<byte, object> me = new Dictionary<byte, object> { { 0, true }, { 1, 1 }, { 2, "Ann" }, { 3, 30 }, { 4, 900 }, { 5, 1 } };
            Dictionary<byte, object> bob = new Dictionary<byte, object> { { 0, false }, { 1, 2 }, { 2, "Bob" }, { 3, 25 }, { 4, 700 }, { 5, 2 } };
            Dictionary<byte, object> team = new Dictionary<byte, object>
            {
                { 1, "Ours" }, { 2, "Hard" }, { 3, "Pass" }, { 4, "Cave" }, { 5, 88 },
                { 0, new Dictionary<byte, object> { { 0, me }, { 1, bob } } }
            };
            RunUntil(() => false, 10);
            // The answer is keyed by eSysTeam.My, and the panel counts as filled once its title
            // reads "Ours".
            Peer.ServerRespond(new OperationResponse { OperationCode = 155, Parameters = new Dictionary<byte, object> { { (byte)eSysTeam.My, team } } });
            Assert.True(RunUntil(() => mine.m_Title.text == "Ours"));

            Assert.Equal("Bob", mine.m_UserName[1].text);
            Assert.Equal("LV: 25", mine.m_Lv[1].text);
            // The leader gets the dismiss button, Leave on the own row and Kick on the others.
            Assert.True(mine.m_Dismiss.activeSelf);
            Assert.Equal("Leave", mine.m_ButtonText[0].text);
            Assert.Equal("Kick", mine.m_ButtonText[1].text);

            ButtonTeamSystem_Team own = new GameObject("Button0").AddComponent<ButtonTeamSystem_Team>();
            own.style = ButtonTeamSystem_Team.STYLE.Button0;
            Dictionary<byte, object> sent = SocialChatTests.SentBy(155, () => own.OnClick());
            Assert.True(sent.ContainsKey((byte)eReqSysTeam.Exit)); // my own row leaves the team, it doesn't kick me
            Assert.False(sent.ContainsKey((byte)eReqSysTeam.Kick));

            // Cid is the only friend the invite list can show.
            Hero.MyHero.AddOneFriend(new cFriendInfo { m_Name = "Cid", m_Online = 1, m_RoleId = 3 });
            ButtonTeamSystemFriendSlot friend = null;
            Assert.Empty(Thrown(() =>
            {
                ButtonTeamSystem_Team invite = new GameObject("Invite").AddComponent<ButtonTeamSystem_Team>();
                invite.style = ButtonTeamSystem_Team.STYLE.Invite;
                // The invite button builds friend slots in m_friendlistGrids; clicking one opens
                // the TEAM_INVITE confirmation for that friend.
                invite.OnClick(); // the friend list to invite from
                friend = mine.m_friendlistGrids.GetComponentInChildren<ButtonTeamSystemFriendSlot>();
                friend.SendMessage("OnClick");
            }));
            Assert.Equal("Cid", friend.lbl_name.text);
            Assert.Equal(string.Format(GameConfig.GetString("TEAM_INVITE"), "Cid"), GameUIMessageBox.Instance.m_txtContent.text);
        }
    }
}
