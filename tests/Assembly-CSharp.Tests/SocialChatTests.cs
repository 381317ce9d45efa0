/*
 * Drives the HUD chat box through the test host and checks both sides of each exchange. Most tests
 * build a connected main menu with its chat box through PlaceChat. They then act through OnClick
 * messages or the box's own methods. Finally they read the op-171 request the peer recorded, the
 * text the box shows, or the hero's per-channel histories. Sent and SentBy wait on the host's
 * network loop for a recorded request. Dispose drops the static hero instance after the base
 * teardown, so histories on it do not carry into the next test.
 */
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // Chat: the HUD chat box, the op-171 handler, whisper, the dungeon-time notice and the chat settings.
    public class SocialChatTests : HostTest
    {
        /// <summary>
        /// Set by PlaceChat, which every fact calls first, so it is non-null inside the tests.
        /// </summary>
        GameUIHUDChatBox box;

        public override void Dispose()
        {
            base.Dispose();
            // Cleared only after the base teardown has run, so that teardown still sees this
            // test's hero.
            Hero.mInstance = null;
        }

        // The chat box of the city's UI root (with the chat system), connected, started.
        void PlaceChat()
        {
            // Config is loaded first because the box's messages and several asserts read their
            // text through GameConfig.GetString.
            GameConfig.Instance.Init();
            Connect();
            // The message handler must be in the scene for the server answers and events fed by
            // the later tests to reach the box.
            Place<NetMsgHandler>();
            box = PlaceChatBoxOnly();
        }

        /// <summary>
        /// Shared with other test classes that need the box without a connection; the box is the
        /// static instance left behind by the main menu setup.
        /// </summary>
        internal static GameUIHUDChatBox PlaceChatBoxOnly()
        {
            HudMenuTests.PlaceMainMenu();
            return GameUIHUDChatBox.Instance;
        }

        // The parameters of the last request with this code once the network thread has sent it.
        internal static Dictionary<byte, object> Sent(byte op)
        {
            // Fails the test if no request with this code is recorded within 100 host steps.
            // Because it returns the latest such request, calling it twice without a new send
            // returns the same parameters.
            Assert.True(RunUntil(() => LastSent(op) != null, 100));
            return LastSent(op).Parameters;
        }

        // The parameters of the request with this code that act sends.
        internal static Dictionary<byte, object> SentBy(byte op, System.Action act)
        {
            // The peer keeps every request, so the count taken before act is what ties the result
            // to act. For example, with one op-204 request already recorded, before is 1 and the
            // wait ends only when a second one appears.
            int before = Peer.SentOperations.Count(o => o.OperationCode == op);
            act();
            Assert.True(RunUntil(() => Peer.SentOperations.Count(o => o.OperationCode == op) > before, 100));
            return LastSent(op).Parameters;
        }

        /// <summary>
        /// Unity's SendMessage calls OnClick on every component of the object, the same entry point
        /// a UI tap uses.
        /// </summary>
        static void Click<T>(T button) where T : Component { button.gameObject.SendMessage("OnClick"); }

        /// <summary>
        /// Each call makes a fresh object; only m_type is set, and that decides what the click
        /// does.
        /// </summary>
        static HUDTextButton Button(HUDTextButton.E_TYPE type)
        {
            HUDTextButton b = new GameObject("btn").AddComponent<HUDTextButton>();
            b.m_type = type;
            return b;
        }

        [Fact]
        public void TypedLocalLineIsSentAsOp171AndShownInTheBox()
        {
            PlaceChat();
            // The channel 5 button selects the local channel before typing.
            Click(Button(HUDTextButton.E_TYPE.CHANNEL_5));
            // The opening bracket is the case under test: the sent and shown text has it turned
            // into an asterisk, "hi [all]" becoming "hi *all]".
            box.m_NormalInputText.text = "hi [all]";
            Click(Button(HUDTextButton.E_TYPE.SENDTEXT));

            Dictionary<byte, object> sent = Sent(171);
            // Key 0 carries the channel, key 1 the text and key 2 the sender's name.
            Assert.Equal(5, sent[0]);
            Assert.Equal("hi *all]", sent[1]);
            Assert.Equal("Player", sent[2]);
            // A successful send clears the input field.
            Assert.Equal("", box.m_NormalInputText.text);
            Assert.Contains("[g00000]Player[-]:[-][ffffff]hi *all]", box.m_lblShowText.textLabel.text);
            Assert.Single(Hero.MyHero.m_Chat5History.Historys);
        }

        [Fact]
        public void SecondLocalLineWithinOneAndAHalfSecondsIsRefused()
        {
            PlaceChat();
            box.Select_5();
            box.m_NormalInputText.text = "one";
            box.SendText();
            Sent(171);
            int sent = Peer.SentOperations.Count(o => o.OperationCode == 171);
            box.m_NormalInputText.text = "two";
            box.SendText();
            // Lets ten host steps pass with no stop condition, so a request the box wrongly queued
            // would have time to be recorded.
            RunUntil(() => false, 10);

            Assert.Equal(sent, Peer.SentOperations.Count(o => o.OperationCode == 171));
            Assert.Contains(GameConfig.GetString("ID_ChatSystem_Message_Warning"), box.m_lblShowText.textLabel.text);
            // A refused line stays in the input field, so the player can send it once the wait is
            // over.
            Assert.Equal("two", box.m_NormalInputText.text);
        }

        [Fact]
        public void LineOverSeventyCharactersIsCutAndNotSent()
        {
            PlaceChat();
            box.Select_5();
            // 75 characters, five over the limit.
            box.m_NormalInputText.text = new string('a', 75);
            box.SendText();
            RunUntil(() => false, 10);

            Assert.Null(LastSent(171));
            // The field is cut to the first 70 characters and nothing goes out, so the player can
            // review the shortened line before sending it.
            Assert.Equal(70, box.m_NormalInputText.text.Length);
            Assert.Contains(GameConfig.GetString("CHAT_TOO_LONG"), box.m_lblShowText.textLabel.text);
        }

        [Fact]
        public void ServerChatAnswerIsShownOnItsChannel()
        {
            PlaceChat();
            // An answer with the same shape as a sent line: channel 6 under key 0, text under key
            // 1, sender under key 2.
            Peer.ServerRespond(new OperationResponse
            {
                OperationCode = 171,
                Parameters = new Dictionary<byte, object> { { 0, 6 }, { 1, "sell sword" }, { 2, "Bob" } }
            });
            Assert.True(RunUntil(() => Hero.MyHero.m_Chat6History.Historys.Count > 0));

            string line = Hero.MyHero.m_Chat6History.Historys[0];
            // Lines kept in the history carry a colour tag for their channel ahead of the sender
            // and text.
            Assert.StartsWith("[d4c912]", line);
            Assert.EndsWith("[g00000]Bob[-]:[-][ffffff]sell sword", line);
            Assert.Contains(line, box.m_lblShowText.textLabel.text);
        }

        [Fact]
        public void ClickedNameOpensTheWhisperChannelAndTheWhisperGoesToIt()
        {
            PlaceChat();
            // A name label as it would appear in a chat line; clicking it is what opens a whisper.
            OneselfButton name = new GameObject("name").AddComponent<OneselfButton>();
            name.SelfName = name.gameObject.AddComponent<UILabel>();
            name.SelfName.text = "Bob";
            Click(name);

            // The whisper input panel replaces the normal one, and the popup list holds the
            // target's name.
            Assert.True(box.m_OneselfPanel.activeSelf);
            Assert.False(box.m_NormalPanel.activeSelf);
            Assert.Equal("Bob", box.m_popupList.selection);
            Assert.Equal("[31ddef]Bob[-]", box.oneSelfLabel.text);

            box.m_OneselfInputText.text = "psst";
            box.SendText();
            Dictionary<byte, object> sent = Sent(171);
            // Whispers go out on channel 7, with the target's name under key 3, which normal lines
            // do not use.
            Assert.Equal(7, sent[0]);
            Assert.Equal("Bob", sent[3]);
            Assert.Contains("Bob", Hero.MyHero.m_Chat7History.Historys[0]);
        }

        [Fact]
        public void UpButtonRecallsTheLastSentLine()
        {
            PlaceChat();
            box.Select_5();
            box.m_NormalInputText.text = "first";
            box.SendText();
            // The up button is placed after the first send, and one host frame runs before it is
            // clicked.
            Chat_up_scripts up = Place<Chat_up_scripts>();
            Host.Run(1);
            Click(up);

            // The recalled line is the one sent last, even though the input field was cleared by
            // the send.
            Assert.Equal("first", box.m_NormalInputText.text);
        }

        [Fact]
        public void DungeonTimeEventShowsMinutesLeftAsASystemLine()
        {
            PlaceChat();
            // A server event rather than an answer: the channel, remaining time and type come
            // under the keys named by EPTSystemChanne.
            EventData ev = new EventData { Code = 191 };
            ev.Parameters[(byte)PacketDefine.EPTSystemChanne.EPT_CHANNAL] = (byte)0;
            ev.Parameters[(byte)PacketDefine.EPTSystemChanne.EPT_REMAINTIME] = 125;
            ev.Parameters[(byte)PacketDefine.EPTSystemChanne.EPT_STYPE] = (byte)8;
            Peer.ServerEvent(ev);

            // 125 under the remaining-time key shows as 2 in the formatted notice, so the notice
            // counts whole minutes.
            string expected = string.Format(GameConfig.GetString("FORMATCHAT_WILDM"), 2);
            Assert.True(RunUntil(() => box.m_lblShowText.textLabel.text.Contains(expected)));
            // The notice goes into the channel 1 history with its own colour tag.
            Assert.StartsWith("[ff0000]", Hero.MyHero.m_Chat1History.Historys[0]);
        }

        [Fact]
        public void SaveButtonStoresTheChannelSwitchesAndClosesTheSettings()
        {
            PlaceChat();
            // The settings component must be in the scene before the show button is clicked,
            // because the click opens its panel.
            SettingChat settings = Place<SettingChat>();
            ButtonClick show = new GameObject("show").AddComponent<ButtonClick>();
            show.m_type = ButtonClick.BUTTONCLICK_TYPE.SETTINGCHATSHOW;
            Click(show);
            Assert.True(settings.m_settingPanel.activeSelf);

            // Only the checkbox at index 1 is ticked. After saving, the team key holds 1 and the
            // world key 0, so index 1 is the team switch.
            box.m_controlChatCheckbox[1].isChecked = true;
            ButtonClick save = new GameObject("save").AddComponent<ButtonClick>();
            save.m_type = ButtonClick.BUTTONCLICK_TYPE.SAVESETTINGCHAT;
            Click(save);

            Assert.False(settings.m_settingPanel.activeSelf);
            Assert.Equal(1, PlayerPrefs.GetInt("SAV_CONTROLCHAT_TEAM"));
            Assert.Equal(0, PlayerPrefs.GetInt("SAV_CONTROLCHAT_WORLD"));
        }
    
        [Fact]
        public void WorldChannelNeedsTheVipRightUnlessGm()
        {
            PlaceChat();
            int wait;
            // Confirms the precondition: VIP level 0 lacks the world-chat right, so the first send
            // must be refused.
            Assert.False(GameConfig.Instance.VipConfiger.GetVipPow(0, EVipPowType.EVPT_WORLDCHAT, out wait));
            box.Select_1();
            box.m_NormalInputText.text = "hello world";
            // The refused line stays in the input field, so the second SendText after the GM level
            // is set sends the same text.
            box.SendText();
            RunUntil(() => false, 10);
            Assert.Null(LastSent(171));
            Assert.Contains(GameConfig.GetString("ID_ChatSystem_World_Vip"), box.m_lblShowText.textLabel.text);

            Hero.MyHero.nGMLevel = 1; // a GM speaks on the world channel without the VIP right
            box.SendText();
            // Sent returns the latest op-171 request, so both asserts read the one request made by
            // the GM send.
            Assert.Equal(1, Sent(171)[0]);
            Assert.Equal("hello world", Sent(171)[1]);
        }
    }
}
