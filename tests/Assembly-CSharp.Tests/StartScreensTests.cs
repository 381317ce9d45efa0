/*
 * Tests the login scene's screens in a hosted game loop: account and channel SDK login, the
 * updater, the login queue, the server lists and selection, role creation, and the labels and
 * settings read from GameConfig. PlaceLoginScene loads a scene with the login components and only
 * then subscribes Record. As a result, events holds just the MultiplayManager events raised after
 * the scene is up, and tests poll it with RunUntil. Channel callbacks are driven through
 * AppServerController, server answers through Peer.ServerRespond, and buttons by sending them
 * OnClick. Dispose puts the Game channel fields, the version and the ServerManager singleton back,
 * since they are static and would carry over into the next test.
 */
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // The login scene's screens past the PC login: SDK login, updater, queue, server and role selection.
    public class StartScreensTests : HostTest
    {
        /// <summary>
        /// MultiplayManager event types seen since PlaceLoginScene subscribed Record, in arrival
        /// order.
        /// </summary>
        readonly List<MPETypes> events = new List<MPETypes>();

        void Record(MPEventArgs args) { events.Add(args.Type); }

        /// <summary>
        /// Record is removed first: MultiplayManager outlives this test object, and its event would
        /// otherwise keep a reference to it.
        /// </summary>
        public override void Dispose()
        {
            MultiplayManager.Instance.onMPEvent -= Record;
            Game.Instance.yyy_clientsdk = null;
            Game.Instance.yyy_uid = 0;
            Game.Instance.yyy_clientver = 0;
            Game.Instance.isKorea = false;
            Game.Instance.gs_unityVer = 1;
            ServerManager.mInstance = null;
            base.Dispose();
        }

        void PlaceLoginScene()
        {
            // The scene is registered with the component types it holds, then loaded and run for
            // five frames so that each component has started before a test uses it.
            Host.RegisterScene("Ayala", typeof(NetMsgHandler), typeof(GameUIUpdater), typeof(GameUILogin),
                typeof(GameUIServerSelector), typeof(GameUICharacter), typeof(GameUIMessageBox), typeof(GameLoginRoot));
            Application.LoadLevel("Ayala");
            Host.Run(5);
            MultiplayManager.Instance.onMPEvent += Record;
        }

        static void ConnectGameServer()
        {
            Connect();
        }

        /// <summary>
        /// SendMessage reaches every component on the button's object that has an OnClick method.
        /// </summary>
        static void Click(MonoBehaviour button)
        {
            button.gameObject.SendMessage("OnClick");
        }

        static LoginButtonLogin LoginButton(LoginButtonLogin.BUTTON_TYPE type)
        {
            LoginButtonLogin button = new GameObject(type.ToString()).AddComponent<LoginButtonLogin>();
            button.m_type = type;
            return button;
        }

        // a server as op 243 hands it over, keyed by SC_PROTOCAL_ACCOUNT
        static Hashtable Server(int id, string name, int index, bool recommended, int zone)
        {
            // The gate address is the same for every server, and the recommended flag is sent as 1
            // or 0.
            return new Hashtable
            {
                { (byte)SC_PROTOCAL_ACCOUNT.SERVERID, id }, { (byte)SC_PROTOCAL_ACCOUNT.NAME, name },
                { (byte)SC_PROTOCAL_ACCOUNT.GATE_IP, "127.0.0.1:4530" }, { (byte)SC_PROTOCAL_ACCOUNT.COMMENDATION, recommended ? 1 : 0 },
                { (byte)SC_PROTOCAL_ACCOUNT.SERVARID, index }, { (byte)SC_PROTOCAL_ACCOUNT.REAL_ZONEID, zone }
            };
        }

        /// <summary>
        /// Queues an op 243 answer with the command under key 255 and its data under key 252. Key
        /// 255 is also where the client's own op 243 requests put their command.
        /// </summary>
        static void AnswerServerCommand(byte command, object data)
        {
            Peer.ServerRespond(new OperationResponse
            {
                OperationCode = 243,
                Parameters = new Dictionary<byte, object> { { 255, command }, { 252, data } }
            });
        }

        // The server item grid as the prefab wires it: a UIGrid, and a template slot with its labels and sprites.
        static void WireServerSlotTemplate()
        {
            ServerItemGrid grid = GameUIServerSelector.Instance.m_serverItemGrid;
            // The template gets its slot component, with labels and sprites filled in, before any
            // clone is made from it.
            Host.FillSceneReferences(grid.m_template.AddComponent<UIServerItemSlot>());
            grid.gameObject.AddComponent<UIGrid>();
            grid.SendMessage("Awake"); // the grid finds its UIGrid on waking
        }

        [Fact]
        public void LoginPanelPrefillsTheSavedAccountAndShowsTheChannelPanel()
        {
            // The saved account and password are in PlayerPrefs before the scene loads, because
            // the panel reads them as it starts.
            PlayerPrefs.SetString("SAV_AC", "saved01");
            PlayerPrefs.SetString("SAV_PS", "pw01");
            PlaceLoginScene();
            GameUILogin login = GameUILogin.Instance;
            Assert.Equal("saved01", login.mTxtAcount.text);
            Assert.Equal("", login.mTxtPassword.text); // a password stored on the device is not read

            // A channel SDK value together with the Korea flag switches the mobile-input state to
            // the channel's own login panel and hides the normal and account panels.
            Game.Instance.yyy_clientsdk = "Sogou";
            Game.Instance.isKorea = true;
            login.SetCurStatue(GameUILogin.E_UISTATUS.E_INPUTMOBILE);
            Assert.True(login.m_sogouverLoginPanel.activeSelf);
            Assert.False(login.m_normalLoginPanel.activeSelf);
            Assert.False(login.mInputAccountPanel.activeSelf);

            Click(LoginButton(LoginButtonLogin.BUTTON_TYPE.WEBLOGIN)); // Korea: the terms first
            Assert.True(login.m_rulesPanel.activeSelf);
            // Agreeing ticks the checkbox and closes the terms.
            Click(LoginButton(LoginButtonLogin.BUTTON_TYPE.RULE_AGREE));
            Assert.True(login.m_rulesAgree.isChecked);
            Assert.False(login.m_rulesPanel.activeSelf);
        }

        [Fact]
        public void LoginButtonsSetTheTestLoginAndRefusePayment()
        {
            PlaceLoginScene();

            // The test login sets the PC channel and the fixed user id 12345678.
            Click(LoginButton(LoginButtonLogin.BUTTON_TYPE.TESTYYYLOGIN));
            Assert.Equal("PC", Game.Instance.yyy_clientsdk);
            Assert.Equal(12345678, Game.Instance.yyy_uid);

            // Payment is not offered, so the OK box shows UI_NOFUNCTION.
            Click(LoginButton(LoginButtonLogin.BUTTON_TYPE.PAY));
            Assert.True(GameUIMessageBox.Instance.m_MsgOkBox.activeSelf);
            Assert.Equal(GameConfig.GetString("UI_NOFUNCTION"), GameUIMessageBox.Instance.m_txtOkBox.text);

            // The register button asks the host to quit.
            new GameObject("Register").AddComponent<LoginButtonRegister>().SendMessage("OnClick");
            Assert.True(Host.QuitRequested);
        }

        [Fact]
        public void SdkButtonShowsTheChannelUserCentreOrHides()
        {
            Place<GameUIMessageBox>();
            Game.Instance.yyy_clientsdk = "UMI";
            SDKButton community = Place<SDKButton>();
            community.m_type = SDKButton.E_TYPE.E_COMMUNITY;
            Game.Instance.yyy_clientsdk = "UMI";
            Host.Run(1);
            // The community button's sprite is "sdk" followed by the channel value, and its label
            // is the user-centre text.
            Assert.Equal("sdkUMI", community.m_background.spriteName);
            Assert.Equal(GameConfig.GetString("LBL_USERCENTER"), community.m_label.text);

            // With a channel value outside those it knows, the community button hides itself, and
            // the app button only answers with UI_NOFUNCTION.
            Game.Instance.yyy_clientsdk = "AppStore";
            SDKButton other = Place<SDKButton>();
            other.m_type = SDKButton.E_TYPE.E_COMMUNITY;
            SDKButton app = Place<SDKButton>();
            app.m_type = SDKButton.E_TYPE.E_APP;
            Host.Run(1);
            Assert.False(other.gameObject.activeSelf);
            Click(app);
            Assert.Equal(GameConfig.GetString("UI_NOFUNCTION"), GameUIMessageBox.Instance.m_txtOkBox.text);
        }

        [Fact]
        public void ChannelSdkLoginCallbackSetsTheUserAndConnectsToTheLoginServer()
        {
            PlaceLoginScene();

            // The callback text holds the user id before the semicolon, here 87654321, followed by
            // the token.
            AppServerController.Instance.YYYLogin("87654321;token");
            Assert.Equal(87654321, Game.Instance.yyy_uid);
            // The login-OK event arrives within five frames. The client then connects to the login
            // server, and the login root moves to server selection.
            Assert.True(RunUntil(() => events.Contains(MPETypes.YYY_LOGIN_OK), 5));

            Assert.True(Game.Instance.IsEnterLoginYYY);
            Assert.True(RunUntil(() => events.Contains(MPETypes.CONNECTSERVER_OK)));
            Assert.Equal(GameLoginRoot.E_STATUS.E_SERVER_SELECTOR, GameLoginRoot.Instance.m_curStatus);
        }

        [Fact]
        public void UpdaterShowsProgressAndCountsDownToARetryAfterAFailure()
        {
            PlaceLoginScene();
            GameUIUpdater updater = GameUIUpdater.Instance;
            // The updater starts with the UP_START text.
            updater.SetShow(true);
            Assert.Equal(GameConfig.GetString("UP_START"), updater.m_lblContent.text);

            // Each phase name maps to its own line of text.
            AppServerController.Instance.YYYUP_Phase("DOWN_START");
            Assert.Equal("Downloading the update...", updater.m_lblContent.text);
            // The progress string is a percentage: "42" becomes the label 42% and the slider value
            // 0.42.
            AppServerController.Instance.YYYUP_Progress("42");
            Assert.Equal("42%", updater.m_lblPercent.text);
            Assert.Equal(0.42f, updater.m_sliderBar.sliderValue, 3);

            // A failure shows a 5 s countdown with the error code, clears the percentage and
            // schedules Retry with Invoke.
            AppServerController.Instance.YYYUP_Failed("E7");
            Host.Run(1);
            Assert.Equal("Update failed. Retrying in 5 s (E7)", updater.m_lblContent.text);
            Assert.Equal("", updater.m_lblPercent.text);
            // 210 frames, written as 30 * 7, outlast the countdown.
            Host.Run(30 * 7);
            Assert.False(updater.IsInvoking("Retry")); // countdown over: the updater was run again

            // FINISH shows the completion text and raises YYYUPDATER_FINISH within five frames.
            AppServerController.Instance.YYYUP_Phase("FINISH");
            Assert.Equal("Update complete.", updater.m_lblContent.text);
            Assert.True(RunUntil(() => events.Contains(MPETypes.YYYUPDATER_FINISH), 5));
        }

        [Fact]
        public void CancellingThePatchDownloadAsksThenQuits()
        {
            PlaceMessageBox();
            DownloadCancelButton cancel = new GameObject("Cancel").AddComponent<DownloadCancelButton>();

            // Cancelling first asks; the host only quits after Yes.
            Click(cancel);
            Assert.True(GameUIMessageBox.Instance.m_MsgBoxPanel.activeSelf);
            Assert.Equal(GameConfig.GetString("UPDATE_DOWNLOAD_CANCEL"), GameUIMessageBox.Instance.m_txtContent.text);
            Assert.False(Host.QuitRequested);

            GameUIMessageBox.Instance.DoBtnYes();
            Assert.True(Host.QuitRequested);
        }

        [Fact]
        public void QueueAnswerShowsTheWaitingCount()
        {
            PlaceLoginScene();
            ConnectGameServer();

            // Op 159 carries the waiting count under key 2 and opens the load panel.
            Peer.ServerRespond(new OperationResponse { OperationCode = 159, Parameters = new Dictionary<byte, object> { { 2, 37 } } });
            Assert.True(RunUntil(() => GameLoginRoot.Instance.m_loadLabel.text == "Players waiting in the queue: 37"));
            Assert.True(GameLoginRoot.Instance.m_loadPanel.activeSelf);

            // Op 164 gives the wait in seconds under key 1 and the queue position under key 2. 125
            // s is shown as 2m5s, since 125 = 2 × 60 + 5.
            Peer.ServerRespond(new OperationResponse { OperationCode = 164, Parameters = new Dictionary<byte, object> { { 1, 125 }, { 2, 9 } } });
            Assert.True(RunUntil(() => GameLoginRoot.Instance.m_loadLabel.text == "Server is full. Position in queue: 9  Waiting time: 2m5s"));
        }

        [Fact]
        public void GameServerNewerThanTheClientAsksForTheUpdateAndQuits()
        {
            PlaceLoginScene();
            GameUILogin.Instance.mTxtAcount.text = "hero01";
            GameUILogin.Instance.mTxtPassword.text = "secret";
            // Account login connects to the login server; entering the game server afterwards
            // sends op 218.
            Click(LoginButton(LoginButtonLogin.BUTTON_TYPE.ACCOUNTLOGIN));
            Assert.True(RunUntil(() => events.Contains(MPETypes.CONNECTSERVER_OK)));
            GameLoginRoot.Instance.EnterGameServer("127.0.0.1:4530", "S1", 1);
            Assert.True(RunUntil(() => LastSent(218) != null));

            Peer.ServerRespond(new OperationResponse
            {
                OperationCode = 218,
                Parameters = new Dictionary<byte, object> { { 0, 0 }, { 1, 0 }, { 2, 9 } } // unity version 9 > 8
            });
            string expected = GameConfig.GetString("GAME_VERSION_INVALID");
            Assert.True(RunUntil(() => GameUIMessageBox.Instance.m_txtOkBox.text == expected));
            Assert.NotEqual("UNKNOWN", expected);
            Host.Run(3);
            Assert.Null(LastSent(248)); // no login with an old client

            // Pressing OK on the version box asks the host to quit.
            GameUIMessageBox.Instance.DoBtnOk();
            Assert.True(Host.QuitRequested);
        }

        [Fact]
        public void ServerManagerKeepsListsRecommendationsAndTheLastServer()
        {
            ServerManager servers = ServerManager.Instance;
            // Two plain servers, then two recommended ones given out of index order, then the last
            // server on its own.
            servers.LoadServerList(new Hashtable { { 0, Server(11, "S11", 0, false, 1) }, { 1, Server(12, "S12", 1, true, 1) } });
            servers.LoadServerListRecommand(new Hashtable { { 0, Server(22, "R22", 5, true, 2) }, { 1, Server(21, "R21", 2, false, 2) } });
            servers.LoadLastServer(Server(30, "Last", 9, false, 3));

            Assert.Equal("S12", servers.GetServerByIndex(1).strServerName);
            Assert.True(servers.GetServerByIndex(1).isNew);
            Assert.Equal(2, servers.GetMaxServerCount());
            Assert.Equal("R21", servers.GetRecommendItemByIndex(0).strServerName); // sorted by index
            // Only two recommended servers exist, so index 2 is past the end and gives null. R21
            // came first because its index, 2, is below R22's 5.
            Assert.Null(servers.GetRecommendItemByIndex(2));
            // GetCurServerName finds the id whether it came from the last server (30) or from the
            // recommended list (22).
            servers.CurServerID = 30;
            Assert.Equal("Last", servers.GetCurServerName());
            servers.CurServerID = 22;
            Assert.Equal("R22", servers.GetCurServerName());
            // The zone comes from REAL_ZONEID, which is 3 for the last server.
            Assert.Equal(3, servers.GetServerItemByID(30).ZoneID);
        }

        [Fact]
        public void ServerSelectorAsksForTheListAndSelectsTheLastServer()
        {
            PlaceLoginScene();
            ConnectGameServer();
            WireServerSlotTemplate();
            GameUIServerSelector selector = GameUIServerSelector.Instance;

            // Showing the selector asks for the server list over op 243, with CL_GET_SERVERLIST
            // under key 255 and 0 under key 250. Until an answer arrives, the area title is
            // LBL_NEWSERVER.
            selector.SetShow(true);
            Assert.True(RunUntil(() => LastSent(243) != null && (byte)(E_CLG_COMMAND_TYPE)LastSent(243).Parameters[255] == (byte)E_CLG_COMMAND_TYPE.CL_GET_SERVERLIST));
            Assert.Equal(0, LastSent(243).Parameters[250]);
            Assert.Equal(GameConfig.GetString("LBL_NEWSERVER"), selector.m_CurServerArea.text);

            // Entering without a selected server shows LOGIN_SELECTSERVER_FIRST.
            Click(LoginButton(LoginButtonLogin.BUTTON_TYPE.ENTERGAMESERVER));
            Assert.Equal(GameConfig.GetString("LOGIN_SELECTSERVER_FIRST"), GameUIMessageBox.Instance.m_txtOkBox.text);

            // Command 6 brings one server, and it becomes the selection. Its recommended flag
            // gives the server_state_new sprite, and its zone, 4, becomes the game's ZoneID.
            AnswerServerCommand(6, Server(7, "Dawn", 3, true, 4));
            Assert.True(RunUntil(() => selector.m_selectedItem.text == "Dawn"));
            Assert.Equal("server_state_new", selector.m_imgSelectServerStatus.spriteName);
            Assert.Equal(4, Game.Instance.ZoneID);
        }

        [Fact]
        public void ServerSlotsShowTheListAndSelectOnClick()
        {
            PlaceLoginScene();
            ConnectGameServer();
            WireServerSlotTemplate();
            GameUIServerSelector selector = GameUIServerSelector.Instance;
            selector.SetShow(true);
            Host.Run(2);

            // Command 3 brings the server list.
            AnswerServerCommand(3, new Hashtable { { 0, Server(11, "North", 0, false, 1) }, { 1, Server(12, "South", 1, true, 1) } });
            Transform grid = selector.m_serverItemGrid.transform;
            string prefix = selector.m_serverItemGrid.m_template.name;
            // The slot is polled until the list answer has been applied and South's name is drawn.
            Assert.True(RunUntil(() => grid.Find(prefix + "1001") != null && grid.Find(prefix + "1001").GetComponent<UIServerItemSlot>().m_serverName.text == "South"));
            UIServerItemSlot south = grid.Find(prefix + "1001").GetComponent<UIServerItemSlot>();
            // South is recommended, so its status sprite is server_state_new.
            Assert.Equal("server_state_new", south.m_imgServerStatus.spriteName);
            Assert.False(grid.Find(prefix + "1002").GetComponent<UIServerItemSlot>().m_imgServerStatus.enabled);

            // Clicking a slot marks it selected and puts its name into the selector.
            Click(south);
            Assert.True(south.m_imgSelect.enabled);
            Assert.Equal("South", selector.m_selectedItem.text);

            selector.m_AreaCount = 5; // op 243 sub 8
            GameObject areaGrid = new GameObject("AreaGrid");
            areaGrid.AddComponent<UIGrid>();
            ServerAreaGrid areas = Host.FillSceneReferences(areaGrid.AddComponent<ServerAreaGrid>());
            Host.FillSceneReferences(areas.m_template.AddComponent<UIServerAreaSlot>());
            // The first area slot after the refresh is titled with LBL_NEWSERVER.
            areas.RefreshSlots(3);
            Assert.Equal(GameConfig.GetString("LBL_NEWSERVER"), areas.transform.Find(areas.m_template.name + "1000").GetComponent<UIServerAreaSlot>().m_areaName.text);
            Assert.Equal("Servers 4", areas.transform.Find(areas.m_template.name + "1002").GetComponent<UIServerAreaSlot>().m_areaName.text);
        }

        [Fact]
        public void CreateRoleChecksTheNameThenSendsIt()
        {
            PlaceLoginScene();
            ConnectGameServer();
            GameUICharacter screen = GameUICharacter.Instance;
            LockerRoomButton accept = new GameObject("Accept").AddComponent<LockerRoomButton>();
            accept.btnType = LockerRoomButton.LRButtonType.CREATEROLEACCEPT;

            // A name of thirteen letters is refused as too long, and nothing is sent.
            screen.mRoleName.text = "abcdefghijklm";
            Click(accept);
            Assert.Equal(GameConfig.GetString("CREATEROLENAMETOOLONG"), GameUIMessageBox.Instance.m_txtOkBox.text);

            Host.Run(125); // the button waits 4 s between tries
            // A space in the name makes it illegal.
            screen.mRoleName.text = "Art hur";
            Click(accept);
            Assert.Equal(GameConfig.GetString("CREATEROLE_ILLEGAL"), GameUIMessageBox.Instance.m_txtOkBox.text);

            Host.Run(125);
            // A valid name is sent with op 246, as parameter 1.
            screen.mRoleName.text = "Arthur";
            Click(accept);
            Assert.True(RunUntil(() => LastSent(246) != null));
            Assert.Equal("Arthur", LastSent(246).Parameters[1]);
        }

        [Fact]
        public void RoleNameWithABannedWordIsRefused()
        {
            PlaceLoginScene();
            ConnectGameServer();
            // The name is refused even though GM sits between other letters.
            GameUICharacter.Instance.mRoleName.text = "xGMx";

            GameUICharacter.Instance.OnBtnCreateRole();

            Assert.Equal(GameConfig.GetString("CREATEROLE_ILLEGAL"), GameUIMessageBox.Instance.m_txtOkBox.text);
            Host.Run(3);
            Assert.Null(LastSent(246));
        }

        [Fact]
        public void CancelOnRoleSelectQuitsExceptOnThe91Channel()
        {
            GameObject cancel = new GameObject("Cancel");
            cancel.AddComponent<SelectButtonCancel>();

            Game.Instance.yyy_clientsdk = "91";
            cancel.SendMessage("OnClick");
            Assert.False(Host.QuitRequested); // the 91 SDK closes the app itself

            // Any other channel, here PC, quits on cancel.
            Game.Instance.yyy_clientsdk = "PC";
            cancel.SendMessage("OnClick");
            Assert.True(Host.QuitRequested);
        }

        [Fact]
        public void LabelsTakeTheirTextFromTheStringsTable()
        {
            // LabelLocalization looks up its ConfigKey, while UILanguage uses the name of its
            // label's object as the key.
            LabelLocalization localised = Place<LabelLocalization>();
            localised.ConfigKey = "LBL_NEWSERVER";
            UILanguage named = Place<UILanguage>();
            named.showLabel.gameObject.name = "UI_NOFUNCTION";
            UILanguage unknown = Place<UILanguage>();
            unknown.showLabel.text = "as drawn";

            Host.Run(1);
            Assert.Equal("Recommended", localised.targetLabel.text);
            // Once the text is applied, the LabelLocalization may be destroyed, disabled or
            // removed; any of these passes.
            Assert.True(localised == null || !localised.enabled || localised.gameObject.GetComponent<LabelLocalization>() == null);
            Assert.Equal(GameConfig.GetString("UI_NOFUNCTION"), named.showLabel.text);
            Assert.Equal("as drawn", unknown.showLabel.text); // no "showLabel" key: kept
        }

        [Fact]
        public void QualityAndFpsComeFromThePrefsAndAreSaved()
        {
            // Low quality and a 40 fps limit are saved before GameConfig is rebuilt, so
            // CreateInstance reads them from PlayerPrefs.
            PlayerPrefs.SetInt("SAV_GRAPHIC", (int)GameConfig.E_GRAPHIC_QUALITY.E_LOW);
            PlayerPrefs.SetInt("SAV_FPS", (int)GameConfig.E_FPS_LIMIT.E_40);
            GameConfig.DestroyInstance();
            try
            {
                GameConfig.CreateInstance();
                // Low quality means a texture limit of 2, which in Unity skips the two largest mip
                // levels, and turns hit flashes off.
                Assert.Equal(2, QualitySettings.masterTextureLimit);
                Assert.False(HitFlash.ms_bWork);
                Assert.Equal(40, Application.targetFrameRate);

                // High quality with no frame limit restores full textures, sets 2x anti-aliasing,
                // turns hit flashes back on and sets targetFrameRate to -1. Both choices are
                // written to PlayerPrefs.
                GameConfig.Instance.SetCurQuality(GameConfig.E_GRAPHIC_QUALITY.E_HIGH);
                GameConfig.Instance.SetCurFps(GameConfig.E_FPS_LIMIT.E_INFINITE);
                Assert.Equal(0, QualitySettings.masterTextureLimit);
                Assert.Equal(2, QualitySettings.antiAliasing);
                Assert.True(HitFlash.ms_bWork);
                Assert.Equal(-1, Application.targetFrameRate);
                Assert.Equal(2, PlayerPrefs.GetInt("SAV_GRAPHIC"));
                Assert.Equal(2, PlayerPrefs.GetInt("SAV_FPS"));
            }
            finally
            {
                // HitFlash and the frame rate are static, so they are reset whether or not an
                // assertion failed.
                HitFlash.ms_bWork = true;
                Application.targetFrameRate = -1;
            }
        }

        [Fact]
        public void LoadingTipShowsARowOfTheTipsTable()
        {
            // CreateInstance loads the tips table the tip label draws from.
            GameConfig.CreateInstance();
            UIShowTips tips = Place<UIShowTips>();

            // The label holds one row of that table, and the row shown starts with "Tip:".
            Assert.Contains(tips.tip.text, UITIPS.m_Tips);
            Assert.StartsWith("Tip:", tips.tip.text);
        }
    }
}
