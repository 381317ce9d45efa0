using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // Party invites (op 187) as GameUITeamGame handles them.
    public class SocialTeamTests : HostTest
    {
        GameUITeamGame team;

        public override void Dispose()
        {
            base.Dispose();
            Hero.mInstance = null;
        }

        void PlaceTeamGame()
        {
            SocialFriendTests.Connect();
            team = Place<GameUITeamGame>();
            Host.Run(1);
        }

        static void Answer(short returnCode, Dictionary<byte, object> parameters)
        {
            RunUntil(() => false, 10); // the stand-in's echo of a request comes first
            Peer.ServerRespond(new OperationResponse { OperationCode = 187, ReturnCode = returnCode, Parameters = parameters });
        }

        [Fact]
        public void InvitingAPlayerAsksFirstThenSendsTheInvite()
        {
            PlaceTeamGame();
            team.InvitePlayer("Bob");
            Assert.Equal(string.Format(GameConfig.GetString("TEAM_INVITE"), "Bob"), GameUIMessageBox.Instance.m_txtContent.text);
            GameUIMessageBox.Instance.DoBtnYes();

            Dictionary<byte, object> sent = SocialChatTests.Sent(187);
            Assert.Equal((byte)CODE_TEAM_TYPE.TEAM_INVITE, sent[1]);
            Assert.Equal("Bob", sent[4]);
        }

        [Fact]
        public void InviteToAnOfflinePlayerShowsTheOfflineBox()
        {
            PlaceTeamGame();
            Answer((short)E_TEAM_ERRORS.E_TEAMERR_ROLE_OFFLINE, new Dictionary<byte, object> { { 1, (byte)CODE_TEAM_TYPE.TEAM_INVITE } });
            Assert.True(RunUntil(() => GameUIMessageBox.Instance.m_txtOkBox.text == GameConfig.GetString("TEAM_OFFLINE")));
        }

        [Fact]
        public void ReceivedInviteCountsDownAndAcceptJoinsTheTeam()
        {
            PlaceTeamGame();
            Answer(0, new Dictionary<byte, object> { { 1, (byte)CODE_TEAM_TYPE.TEAM_INVITE }, { 3, 12 }, { 4, "Leader" } });
            Assert.True(RunUntil(() => team.m_rootUI.activeSelf));
            Assert.Equal(string.Format(GameConfig.GetString("TEAM_BE_INVITED"), "Leader"), team.m_lblContent.text);

            Host.Run(31);
            Assert.Equal(string.Format(GameConfig.GetString("TEAM_LEFTSEC"), 60), team.m_lblTimeCounter.text);

            Dictionary<byte, object> sent = SocialChatTests.SentBy(187, team.ButtonAccept);
            Assert.Equal((byte)1, sent[1]);
            Assert.Equal(12, sent[3]);
            Assert.False(team.m_rootUI.activeSelf);
        }
    
        [Fact]
        public void NewTeamFillsThePartyHudAndDismissHidesIt()
        {
            SocialFriendTests.Connect();
            GameUITeamMembers hud = SocialFriendTests.Prepared<GameUITeamMembers>(h =>
            {
                h.m_slots = SocialChatTests.Rows<UITeamMemberSlot>(h, 4);
                for (int i = 0; i < 4; i++)
                {
                    h.m_slots[i].m_nIndex = i;
                    Host.FillSceneReferences(h.m_slots[i]);
                }
            });
            Host.Run(1);
            Assert.False(hud.m_rootUI.activeSelf);

            System.Collections.Hashtable members = new System.Collections.Hashtable
            {
                { 0, new System.Collections.Hashtable { { (byte)3, 5 }, { (byte)4, "Leader" }, { (byte)5, 30 }, { (byte)12, 0 } } },
                { 1, new System.Collections.Hashtable { { (byte)3, 9 }, { (byte)4, "Bob" }, { (byte)5, 20 }, { (byte)12, 0 } } },
            };
            Answer(0, new Dictionary<byte, object> { { 1, (byte)CODE_TEAM_TYPE.TEAM_NEW }, { 6, 5 }, { 7, members } });
            Assert.True(RunUntil(() => hud.m_rootUI.activeSelf));

            string[] names = { hud.m_slots[0].m_playerName.text, hud.m_slots[1].m_playerName.text };
            Assert.Contains("Leader", names);
            Assert.Contains("Bob", names);
            Assert.False(hud.m_slots[2].m_playerName.enabled);
            Assert.Equal(2, Hero.MyHero.GetHeroTeam().GetMemberCount());

            Answer(0, new Dictionary<byte, object> { { 1, (byte)CODE_TEAM_TYPE.TEAM_DISMISS } });
            Assert.True(RunUntil(() => !hud.m_rootUI.activeSelf));
            Assert.Null(Hero.MyHero.GetHeroTeam());
        }
    }
}
