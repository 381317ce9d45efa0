/*
 * Covers the CSP gift exchange over op 204 and the GameUIKakao window built from the platform's
 * lists and the server's answers. Every op-204 request carries its sub-operation under
 * OperationParameterCode.Index, and each answer carries it under key 1. That sub-operation routes
 * the payload: a gift list fills KakaoManager.m_lstCSPRecvData, taking a gift removes it by id,
 * and a log answer opens a message box. The window test starts from the main city and waits for
 * each request before answering it. Dispose resets the Kakao data first, so gift lists do not leak
 * into other tests.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // Kakao friends and CSP gifts (op 204).
    public class SocialKakaoTests : HostTest
    {
        public override void Dispose()
        {
            // Runs before the base teardown, which resets the gift and friend data the handler
            // filled during the test.
            KakaoManager.Instance.InitKakaoData();
            base.Dispose();
            Hero.mInstance = null;
        }

        [Fact]
        public void ReceivedGiftListIsStoredAndTakingOneRemovesIt()
        {
            // The friend tests' connection is enough here: only the handler and the peer are used,
            // not the window.
            SocialFriendTests.Connect();
            KakaoMsgHandler.Instance.KaKaoRequestRecvData();
            Assert.Equal((byte)KakaoOpType.KAKAO_REQUEST_RECV_DATA, SocialChatTests.Sent(204)[(byte)OperationParameterCode.Index]);

            // Gifts are keyed by gift id; each entry holds the sender under 0 and a time string
            // under 1.
            Hashtable gifts = new Hashtable
            {
                { 31, new Hashtable { { 0, "Bob" }, { 1, "2014-02-01 12:00:00" } } },
                { 32, new Hashtable { { 0, "Ann" }, { 1, "2014-02-02 12:00:00" } } },
            };
            Peer.ServerRespond(new OperationResponse
            {
                OperationCode = 204,
                Parameters = new Dictionary<byte, object> { { 1, (byte)KakaoOpType.KAKAO_REQUEST_RECV_DATA }, { 2, gifts } }
            });
            // Both entries are stored, one per key of the answered table.
            Assert.True(RunUntil(() => KakaoManager.Instance.m_lstCSPRecvData.Count == 2));

            // SentBy, not Sent, because the earlier list request has the same code; only a request
            // made by KaKaoRecvCsp is returned.
            Dictionary<byte, object> sent = SocialChatTests.SentBy(204, () => KakaoMsgHandler.Instance.KaKaoRecvCsp(31, "Bob"));
            Assert.Equal((byte)KakaoOpType.KAKAO_RECV_CSP, sent[(byte)OperationParameterCode.Index]);
            Assert.Equal("Bob", sent[(byte)OperationParameterCode.RoleName]);
            // Key 5 names the taken gift; the handler removes the entry with id 31 and keeps the
            // other.
            Peer.ServerRespond(new OperationResponse
            {
                OperationCode = 204,
                Parameters = new Dictionary<byte, object> { { 1, (byte)KakaoOpType.KAKAO_RECV_CSP }, { 5, 31 } }
            });
            Assert.True(RunUntil(() => KakaoManager.Instance.m_lstCSPRecvData.Count == 1));
            // The remaining entry is the gift with id 32.
            Assert.Equal("Ann", KakaoManager.Instance.m_lstCSPRecvData[0].RoleName);

            // A log answer carries a result code under key 5 instead of data; this code maps to
            // the daily-limit message.
            Peer.ServerRespond(new OperationResponse
            {
                OperationCode = 204,
                Parameters = new Dictionary<byte, object> { { 1, (byte)KakaoOpType.KAKAO_LOG }, { 5, (byte)KAKAO_ERROR_RLT.KAKAO_KER_RECV_CSP_MAX } }
            });
            Assert.True(RunUntil(() => GameUIMessageBox.Instance.m_txtOkBox.text == "You cannot receive more stamina today."));
        }

        static void Click(UIKakaoButton.E_BTNTYPE type)
        {
            // A fresh tab button per click; mType alone decides which list the window shows.
            UIKakaoButton button = new GameObject("tab").AddComponent<UIKakaoButton>();
            button.mType = type;
            button.gameObject.SendMessage("OnClick");
        }

        static string[] Shown<T>(Component grid, System.Func<T, UILabel> label) where T : Component
        {
            // Collects the label text of each row in hierarchy order. GetComponentsInChildren
            // without includeInactive skips inactive rows, so hidden rows are not counted.
            return System.Array.ConvertAll(grid.GetComponentsInChildren<T>(), row => label(row).text);
        }

        // From the start: the Kakao window's lists fill from the platform's lists and the server's answers, and the
        // voucher button sends the typed code.
        [Fact]
        public void KakaoWindowListsItsPlayersFriendsAndGiftsAndTheVoucherButtonSendsTheTypedCode()
        {
            EnterTheMainCity();
            GameUIKakao kakao = GameUIKakao.Instance;
            // Thrown gathers exceptions raised while the flow runs, and Assert.Empty makes any
            // exception fail the test.
            Assert.Empty(Thrown(() =>
            {
                GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_KAKAO);
                // A platform player list in XML; its brirovoID is what the window asks the server
                // about in the player-info request that follows.
                AppServerController.Instance.YYYKakaoGamePlayerList("<list><friend nickname=\"Kim\" kakaoID=\"k1\" brirovoID=\"71\"/></list>");
                Assert.True(RunUntil(() => LastSent(204) != null && LastSent(204).Parameters.ContainsValue((byte)KakaoOpType.KAKAO_REQUEST_PLAYER_INFO)));
                Host.Run(3); // the stand-in's own echo first
                // The role table is keyed by the same id as a long, 71L. The slot label joins the
                // level under key 5 with the name under key 1.
                Hashtable roles = new Hashtable { { 71L, new Hashtable { { (byte)1, "Lee" }, { (byte)5, 30 }, { (byte)3, (byte)2 }, { (byte)29, 900 } } } };
                Answer(204, new Dictionary<byte, object> { { 1, (byte)KakaoOpType.KAKAO_REQUEST_PLAYER_INFO }, { 3, roles } });
                Assert.True(RunUntil(() => Shown<UIKakaoGamePlayerSlot>(kakao.m_gridGamePlayer, r => r.m_txtPlayerName).Contains("Lv.30 Lee")));
                // The platform nickname is shown separately from the in-game name on the same row.
                Assert.Equal(new[] { "Kim" }, Shown<UIKakaoGamePlayerSlot>(kakao.m_gridGamePlayer, r => r.m_txtKakaoName));

                Click(UIKakaoButton.E_BTNTYPE.KAKAO_FRIEND);
                // Rows keep the order of the platform list.
                AppServerController.Instance.YYYKakaoFriendList("<list><friend nickname=\"Park\" kakaoID=\"k2\"/><friend nickname=\"Choi\" kakaoID=\"k3\"/></list>");
                Assert.True(RunUntil(() => Shown<UIKakaoFriendSlot>(kakao.m_gridKakaoFriend, r => r.m_txtName).Length == 2));
                Assert.Equal(new[] { "Park", "Choi" }, Shown<UIKakaoFriendSlot>(kakao.m_gridKakaoFriend, r => r.m_txtName));

                // A friend held on the hero rather than the platform. The in-game tab writes the
                // level as "Lv12-" before the name, unlike the "Lv." form on the player slots.
                Hero.MyHero.AddOneFriend(new cFriendInfo { m_Name = "Bob", m_Level = 12, m_RoleId = 5, m_yunyoyoID = 72 });
                Click(UIKakaoButton.E_BTNTYPE.LIESHEN_FRIEND);
                Assert.Equal(new[] { "Lv12-Bob" }, Shown<UIKakaoInGameSlot>(kakao.m_gridInGame, r => r.m_txtName));

                Click(UIKakaoButton.E_BTNTYPE.GET_CSP);
                // Opening the gift tab asks the server for the received list again.
                Assert.True(RunUntil(() => LastSent(204).Parameters.ContainsValue((byte)KakaoOpType.KAKAO_REQUEST_RECV_DATA)));
                Host.Run(3);
                Hashtable gifts = new Hashtable { { 31, new Hashtable { { 0, "Bob" }, { 1, "2014-02-01 12:00:00" } } } };
                Answer(204, new Dictionary<byte, object> { { 1, (byte)KakaoOpType.KAKAO_REQUEST_RECV_DATA }, { 2, gifts } });
                // The row text is the configured gift format with the sender's name filled in.
                string gift = string.Format(GameConfig.GetString("KAKAO_CSPCONTENT"), "Bob");
                Assert.True(RunUntil(() => Shown<UIKakaoCSPSlot>(kakao.m_gridCSP, r => r.m_txtContent).Contains(gift)));

                Click(UIKakaoButton.E_BTNTYPE.VOUCHER_CODE);
                // The voucher button opens the shared input box with its prompt.
                Assert.Equal(GameConfig.GetString("KAKAO_VOUCHER_INPUT"), GameUIMessageBox.Instance.m_txtInputBox.text);
                GameUIMessageBox.Instance.m_inputBox.text = "123456";
                GameUIMessageBox.Instance.DoInputBox(true);
                Assert.True(RunUntil(() => LastSent(204).Parameters.ContainsValue((byte)KakaoOpType.KAKAO_INVITE_CODE)));
                // The typed text goes out as the number 123456 under Amount, not as a string.
                Assert.Equal(123456, LastSent(204).Parameters[(byte)OperationParameterCode.Amount]);
                Host.Run(3);
                // The third argument is the answer's result code; an unknown code shows the
                // invalid-code message.
                Answer(204, new Dictionary<byte, object> { { 1, (byte)KakaoOpType.KAKAO_INVITE_CODE } }, (short)IC_RESULT.NONEXIST_CODE);
                Assert.True(RunUntil(() => GameUIMessageBox.Instance.m_txtOkBox.text == GameConfig.GetString("KAKAO_INVAILD_CODE")));
            }));
        }
    }
}
