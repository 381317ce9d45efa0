using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // The start: from the splash screen to the login scene, and on into the main city.
    public class StartTests : HostTest
    {
        public override void Dispose()
        {
            RoleLoginDataHandle.Instance.ClearData();
            Hero.mInstance = null;
            base.Dispose();
        }

        [Fact]
        public void SplashShowsTheLogoThenLoadsTheLoginScene()
        {
            GameObject splash = Host.Place(typeof(SplashController));
            SplashController script = splash.GetComponent<SplashController>();
            Assert.True(script.m_LogoPanel.activeSelf);
            Assert.False(script.m_SplashPicsPanel.activeSelf);

            Host.Run(30); // one second: still the logo
            Assert.Equal("", Application.loadedLevelName);

            Host.Run(40); // past two seconds: no splash pictures, so on to the login scene
            Assert.Equal("Ayala", Application.loadedLevelName);
            Assert.Equal(1, PlayerPrefs.GetInt("SAV_FIRSTSPLASH", 0));
        }

        static void Answer(byte code, Dictionary<byte, object> parameters, short returnCode = 0)
        {
            Peer.ServerRespond(new OperationResponse { OperationCode = code, ReturnCode = returnCode, Parameters = parameters });
        }

        // An account typed on the PC login panel, a server chosen, a role chosen: the servers' answers given by hand.
        [Fact]
        public void StartGoesFromTheSplashThroughTheRoleScreenIntoTheMainCity()
        {
            RegisterScenes();
            GameLoginRoot.ms_finishLoad = false;
            Host.Place(typeof(SplashController));
            Assert.True(RunUntil(() => GameUILogin.Instance != null && GameLoginRoot.Instance != null, 120));
            Host.Run(5);
            GameUILogin.Instance.mTxtAcount.text = "hero01";
            GameUILogin.Instance.mTxtPassword.text = "secret";
            LoginButtonLogin login = new GameObject("LoginButton").AddComponent<LoginButtonLogin>();
            login.m_type = LoginButtonLogin.BUTTON_TYPE.ACCOUNTLOGIN;
            login.SendMessage("OnClick");
            Assert.True(RunUntil(() => GameLoginRoot.Instance.m_curStatus == GameLoginRoot.E_STATUS.E_SERVER_SELECTOR));

            GameLoginRoot.Instance.EnterGameServer("127.0.0.1:4530", "S1", 1);
            Assert.True(RunUntil(() => LastSent(218) != null));
            Answer(218, new Dictionary<byte, object> { { 0, 0 }, { 1, 0 }, { 2, 8 } });
            Assert.True(RunUntil(() => LastSent(248) != null));
            Host.Run(3); // the stand-in's own echo first
            Answer(248, new Dictionary<byte, object>(), 1);
            Assert.True(RunUntil(() => LastSent(247) != null));
            Host.Run(3);
            Answer(247, new Dictionary<byte, object>
            {
                { 1, 3 }, { 2, 0 }, { 4, 1 },
                { 0, new Hashtable { { 0, new Hashtable
                    {
                        { (byte)ROLE_INFO.ROLEID, 55 }, { (byte)ROLE_INFO.ROLENAME, "Ann" }, { (byte)ROLE_INFO.ROLETYPE, 1 },
                        { (byte)ROLE_INFO.ROLESEX, 0 }, { (byte)ROLE_INFO.ROLELEVEL, 7 }
                    } } } }
            });
            Assert.True(RunUntil(() => GameLoginRoot.Instance.m_curStatus == GameLoginRoot.E_STATUS.E_CHARACTER_SELECTOR));
            Assert.True(GameConfigLoader.IsFinish);
            Assert.NotEqual(GameConfig.GetString("GAME_RES_LOAD_ERR"), GameUIMessageBox.Instance.m_txtOkBox.text);

            GameUICharacter.Instance.SelectCharacter(RoleLoginDataHandle.Instance.GetRoleData(0));
            Assert.True(RunUntil(() => LastSent(245) != null));
            Host.Run(3);
            Answer(245, new Dictionary<byte, object> { { 6, 0 }, { 7, 100 }, { 24, 1 }, { 12, 30 }, { 10, "" }, { 26, 4 } });
            List<MPETypes> events = new List<MPETypes>();
            MultiplayManager.Instance.onMPEvent += args => events.Add(args.Type);
            Assert.True(RunUntil(() => LastSent(179) != null)); // the town; the stand-in's echo of op 179 names map 101
            Assert.True(RunUntil(() => LoadGameScene.ms_loadStatus, 600));

            Assert.Equal("PublicZone_new", Application.loadedLevelName);
            Assert.NotNull(Hero.MyHero.heroObj);
            Assert.Same(Hero.MyHero.heroObj.GetComponent<PlayerController>(), Hero.MyHero.heroController);
            Assert.True(Hero.MyHero.heroObj.GetComponent<RoleData>().IsMaster);
            Assert.True(RunUntil(() => GameObject.Find("Joystick(Clone)") != null, 90)); // shown two seconds in
            Assert.True(RunUntil(() => events.Contains(MPETypes.SCENE_PRE_LOAD_FINISH), 2));
            Assert.Null(LastSent(174)); // the public zone is no room map
            Assert.NotNull(LastSent(232)); // the talents, tasks and friends asked for
            Assert.NotNull(LastSent(223));
            Assert.NotNull(LastSent(165));
        }
    }
}
