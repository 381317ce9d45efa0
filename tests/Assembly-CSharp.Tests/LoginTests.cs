/*
 * Loads the login scene "Ayala" with its root scripts and walks the login path. The typed account
 * is sent with the login button, which reports CONNECTSERVER_OK and moves the root to the server
 * selector. Choosing a game server sends op 218, its answer brings the op 248 login, and the 248
 * return code decides between moving on and the wrong-password box. Record keeps the event types
 * MultiplayManager raises. It is attached only once the scene has run and is detached in Dispose.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // The login scene as the start places it: PC login, the login server, the game server and its login answer.
    public class LoginTests : HostTest
    {
        /// <summary>
        /// Filled by Record and cleared by Answer248, so the event checks after an answer see only
        /// what that answer raised.
        /// </summary>
        readonly List<MPETypes> events = new List<MPETypes>();

        void Record(MPEventArgs args) { events.Add(args.Type); }

        public override void Dispose()
        {
            // MultiplayManager.Instance outlives the test, so without this line later tests would
            // still add to this list.
            MultiplayManager.Instance.onMPEvent -= Record;
            base.Dispose();
        }

        // the login scene's root scripts, as the start registers them
        static void RegisterLoginScene()
        {
            // LoadLevel of "Ayala" creates these components. SplashController and the login steps
            // below rely on them being registered first.
            Host.RegisterScene("Ayala", typeof(NetMsgHandler), typeof(GameUIUpdater), typeof(GameUILogin),
                typeof(GameUIServerSelector), typeof(GameUICharacter), typeof(GameUIMessageBox), typeof(GameLoginRoot));
        }

        void PlaceLoginScene()
        {
            RegisterLoginScene();
            Application.LoadLevel("Ayala");
            Host.Run(10);
            // Recording starts only after the ten frames of scene start.
            MultiplayManager.Instance.onMPEvent += Record;
        }

        // Typed account and password, sent with the login button, up to the game server's login operation.
        void LogInToGameServer(string account, string password, bool saveAccount = false)
        {
            PlaceLoginScene();
            GameUILogin.Instance.mTxtAcount.text = account;
            GameUILogin.Instance.mTxtPassword.text = password;
            GameUILogin.Instance.m_saveAccount.isChecked = saveAccount;
            // The button is built by hand with the ACCOUNTLOGIN type and gets the same OnClick the
            // UI sends it.
            GameObject button = new GameObject("LoginButton");
            button.AddComponent<LoginButtonLogin>().m_type = LoginButtonLogin.BUTTON_TYPE.ACCOUNTLOGIN;
            button.SendMessage("OnClick");
            Assert.True(RunUntil(() => events.Contains(MPETypes.CONNECTSERVER_OK)));
            Assert.Equal(GameLoginRoot.E_STATUS.E_SERVER_SELECTOR, GameLoginRoot.Instance.m_curStatus);

            // Picks a game server named "S1" with id 1, which leads to op 218 being sent.
            GameLoginRoot.Instance.EnterGameServer("127.0.0.1:4530", "S1", 1);
            Assert.True(RunUntil(() => LastSent(218) != null));
            // The reply to 218 lets the client go on to the op 248 login sent with the typed
            // account.
            Peer.ServerRespond(new OperationResponse
            {
                OperationCode = 218,
                Parameters = new Dictionary<byte, object> { { 0, 0 }, { 1, 0 }, { 2, 8 } }
            });
            Assert.True(RunUntil(() => LastSent(248) != null));
        }

        void Answer248(short returnCode)
        {
            // The test waits for the AUTH_FAIL that comes before the real answer, then clears the
            // list.
            RunUntil(() => events.Contains(MPETypes.AUTH_FAIL)); // the stand-in's own echo comes first
            events.Clear();
            // Only the return code is set. Tests pass 1 for success and 2 for a wrong password.
            Peer.ServerRespond(new OperationResponse { OperationCode = 248, ReturnCode = returnCode });
        }

        [Fact]
        public void StartReachesThePcLoginScreenWithTheTablesLoaded()
        {
            RegisterLoginScene();
            Host.Place(typeof(SplashController));
            // The splash may take up to 120 frames to load the tables and the scene.
            Assert.True(RunUntil(() => GameLoginRoot.Instance != null && GameUILogin.Instance != null, 120));
            Host.Run(5);

            Assert.Equal("Ayala", Application.loadedLevelName);
            Assert.Equal(GameLoginRoot.E_STATUS.E_LOGIN_PC, GameLoginRoot.Instance.m_curStatus);
            Assert.True(GameUILogin.Instance.mInputAccountPanel.activeSelf);
            // A real text for this key shows that the config tables were loaded.
            Assert.NotEqual("UNKNOWN", GameConfig.GetString("LOGIN_ERR_PSW"));
        }

        [Fact]
        public void SettingsButtonOpensTheSettingsPanelOfTheLoginScene()
        {
            RegisterScenes();
            Application.LoadLevel("Ayala");
            Host.Run(10);
            GameObject button = new GameObject("SettingsButton");
            button.AddComponent<LoginButtonLogin>().m_type = LoginButtonLogin.BUTTON_TYPE.SHOWSETTINGS;
            button.SendMessage("OnClick");

            Assert.True(GameUISettings.Instance.m_rootUI.activeSelf);
        }

        [Fact]
        public void LoginButtonConnectsAndSendsTheTypedAccount()
        {
            LogInToGameServer("hero01", "secret", true);

            Dictionary<byte, object> login = LastSent(248).Parameters;
            Assert.Equal("hero01", login[0]);
            Assert.Equal("secret", login[1]);
            Assert.Equal("hero01", PlayerPrefs.GetString("SAV_AC")); // the account kept as asked
            Assert.Equal("", PlayerPrefs.GetString("SAV_PS")); // the password never on the device
            Application.LoadLevel("Ayala"); // back at the login scene in this run
            Host.Run(10);
            // The password stays in memory for this run even though it is not written to the
            // device.
            Assert.Equal("secret", GameUILogin.Instance.mTxtPassword.text);
            Assert.Equal("secret", GameLoginRoot.Instance.accountPassword);
        }

        [Fact]
        public void LoginAnswerOneMovesTheLoginOn()
        {
            LogInToGameServer("hero01", "secret");
            Answer248(1);

            // Return code 1 raises AUTH_OK and marks the login as done.
            Assert.True(RunUntil(() => events.Contains(MPETypes.AUTH_OK)));
            Assert.True(MultiplayManager.Instance.IsLoginOK);
            // After a successful login the account is also saved as the last one used.
            Assert.Equal("hero01", PlayerPrefs.GetString("SAV_LAST_AC"));
        }

        [Fact]
        public void LoginAnswerTwoShowsTheWrongPasswordBox()
        {
            LogInToGameServer("hero01", "wrong");
            Answer248(2);

            string expected = GameConfig.GetString("LOGIN_ERR_PSW");
            // The box text is the table text for a wrong password, read the same way the scene
            // reads it.
            Assert.True(RunUntil(() => GameUIMessageBox.Instance.m_txtOkBox.text == expected));
            Assert.True(GameUIMessageBox.Instance.m_MsgOkBox.activeSelf);
        }
    }
}
