using System.Collections;
using System.Collections.Generic;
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
            KakaoManager.Instance.m_lstCSPRecvData.Clear();
            KakaoManager.Instance.m_lstCSPSendData.Clear();
            base.Dispose();
            Hero.mInstance = null;
        }

        [Fact]
        public void ReceivedGiftListIsStoredAndTakingOneRemovesIt()
        {
            SocialFriendTests.Connect();
            KakaoMsgHandler.Instance.KaKaoRequestRecvData();
            Assert.Equal((byte)KakaoOpType.KAKAO_REQUEST_RECV_DATA, SocialChatTests.Sent(204)[(byte)OperationParameterCode.Index]);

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
            Assert.True(RunUntil(() => KakaoManager.Instance.m_lstCSPRecvData.Count == 2));

            Dictionary<byte, object> sent = SocialChatTests.SentBy(204, () => KakaoMsgHandler.Instance.KaKaoRecvCsp(31, "Bob"));
            Assert.Equal((byte)KakaoOpType.KAKAO_RECV_CSP, sent[(byte)OperationParameterCode.Index]);
            Assert.Equal("Bob", sent[(byte)OperationParameterCode.RoleName]);
            Peer.ServerRespond(new OperationResponse
            {
                OperationCode = 204,
                Parameters = new Dictionary<byte, object> { { 1, (byte)KakaoOpType.KAKAO_RECV_CSP }, { 5, 31 } }
            });
            Assert.True(RunUntil(() => KakaoManager.Instance.m_lstCSPRecvData.Count == 1));
            Assert.Equal("Ann", KakaoManager.Instance.m_lstCSPRecvData[0].RoleName);

            Peer.ServerRespond(new OperationResponse
            {
                OperationCode = 204,
                Parameters = new Dictionary<byte, object> { { 1, (byte)KakaoOpType.KAKAO_LOG }, { 5, (byte)KAKAO_ERROR_RLT.KAKAO_KER_RECV_CSP_MAX } }
            });
            Assert.True(RunUntil(() => GameUIMessageBox.Instance.m_txtOkBox.text == "You cannot receive more stamina today."));
        }

        [Fact]
        public void VoucherButtonSendsTheTypedCodeAndShowsTheUnknownCodeBox()
        {
            SocialFriendTests.Connect();
            Place<GameUIKakao>();
            Host.Run(1);
            UIKakaoButton voucher = new GameObject("voucher").AddComponent<UIKakaoButton>();
            voucher.mType = UIKakaoButton.E_BTNTYPE.VOUCHER_CODE;
            voucher.gameObject.SendMessage("OnClick");
            Assert.Equal(GameConfig.GetString("KAKAO_VOUCHER_INPUT"), GameUIMessageBox.Instance.m_txtInputBox.text);

            GameUIMessageBox.Instance.m_inputBox.text = "123456";
            GameUIMessageBox.Instance.DoInputBox(true);
            Dictionary<byte, object> sent = SocialChatTests.Sent(204);
            Assert.Equal((byte)KakaoOpType.KAKAO_INVITE_CODE, sent[(byte)OperationParameterCode.Index]);
            Assert.Equal(123456, sent[(byte)OperationParameterCode.Amount]);

            RunUntil(() => false, 10); // the stand-in's echo (code 0) comes first
            Peer.ServerRespond(new OperationResponse
            {
                OperationCode = 204,
                ReturnCode = (short)IC_RESULT.NONEXIST_CODE,
                Parameters = new Dictionary<byte, object> { { 1, (byte)KakaoOpType.KAKAO_INVITE_CODE } }
            });
            Assert.True(RunUntil(() => GameUIMessageBox.Instance.m_txtOkBox.text == GameConfig.GetString("KAKAO_INVAILD_CODE")));
        }
    }
}
