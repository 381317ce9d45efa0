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
            Hero.mInstance = null;
            base.Dispose();
        }

        [Fact]
        public void SplashShowsTheLogoThenItsPictureWhoseTapLoadsTheLoginScene()
        {
            RegisterScenes();
            GameObject splash = Host.Place(typeof(SplashController));
            SplashController script = splash.GetComponent<SplashController>();
            Assert.True(script.m_LogoPanel.activeSelf);
            Assert.False(script.m_SplashPicsPanel.activeSelf);

            Host.Run(30); // one second: still the logo
            Assert.False(script.m_SplashPicsPanel.activeSelf);

            Host.Run(40); // past two seconds: the first time, the splash picture, till it is tapped
            Assert.True(script.m_SplashPics[0].activeSelf);
            Assert.Equal("", Application.loadedLevelName);
            script.m_SplashPics[0].SendMessage("OnClick");
            Host.Run(1);
            Assert.Equal("Ayala", Application.loadedLevelName);
            Assert.Equal(1, PlayerPrefs.GetInt("SAV_FIRSTSPLASH", 0));
        }

        // An account typed on the PC login panel, a server chosen, a role chosen: the servers' answers given by hand.
        [Fact]
        public void StartGoesFromTheSplashThroughTheRoleScreenIntoTheMainCity()
        {
            List<MPETypes> events = new List<MPETypes>();
            MultiplayManager.Instance.onMPEvent += args => events.Add(args.Type);
            EnterTheMainCity(() =>
            {
                Assert.True(GameConfigLoader.IsFinish);
                Assert.NotEqual(GameConfig.GetString("GAME_RES_LOAD_ERR"), GameUIMessageBox.Instance.m_txtOkBox.text);
                // the role's model, dressed, on its slot once the asset holder has loaded
                Assert.True(RunUntil(() => GameUICharacter.Instance.m_charGrid.GetComponentInChildren<PlayerDress>() != null, 150));
            });

            Assert.Equal("PublicZone_new", Application.loadedLevelName);
            Assert.NotNull(Hero.MyHero.heroObj);
            Assert.Same(Hero.MyHero.heroObj.GetComponent<PlayerController>(), Hero.MyHero.heroController);
            Assert.True(Hero.MyHero.heroObj.GetComponent<RoleData>().IsMaster);
            Assert.Null(Hero.MyHero.heroObj.GetComponentInChildren<MonsterAI>()); // a body holds no monster of its own
            Assert.True(RunUntil(() => GameObject.Find("Joystick(Clone)") != null, 90)); // shown two seconds in
            Assert.True(RunUntil(() => events.Contains(MPETypes.SCENE_PRE_LOAD_FINISH), 2));
            Assert.Null(LastSent(174)); // the public zone is no room map
            Assert.NotNull(LastSent(232)); // the talents, tasks and friends asked for
            Assert.NotNull(LastSent(223));
            Assert.NotNull(LastSent(165));

            Hero.MyHero.heroController.m_buffCtrl.AddBuff(3, 5f, 55, true); // the body's buffs go to the room
            Assert.True(RunUntil(() => Peer.SentOperations.Any(o => o.OperationCode == 253 && o.Parameters[244].Equals(E_EV_TYPE.EV_PLAYER_BUFF_ADD)), 5));
        }
    }
}
