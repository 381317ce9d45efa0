using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // Every test starts from an empty scene, fresh PlayerPrefs and the login server on this machine,
    // and ends with the game disconnected from the Photon stand-in.
    [CollectionDefinition("Host", DisableParallelization = true)]
    public class HostCollection { }

    [Collection("Host")]
    public abstract class HostTest : IDisposable
    {
        protected HostTest()
        {
            Host.Reset();
            Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt"));
            Environment.SetEnvironmentVariable("LOGIN_SERVER_ADDRESS", "127.0.0.1:4530");
        }

        // What outlives a scene in the game's singletons: the connection, the login flags and queued answers.
        public virtual void Dispose()
        {
            Game.Instance.Disconnect();
            Game.Instance.IsEnterLoginYYY = Game.Instance.IsEnterLoginServer = Game.Instance.IsEnterGameServer = false;
            GameUILogin.ms_savedPassword = string.Empty;
            GameUISettings.mAutoAim = 0; // as the settings panel reads it at login
            RoleLoginDataHandle.Instance.ClearData(); // the account's roles
            Host.Reset();
            MsgReceiveQueue.Instance.ClearData();
            MultiplayManager.Instance.UpdateEvent();
        }

        // The scenes and prefabs with their scripts, as the start (examples/UnityHost) registers them.
        protected static void RegisterScenes()
        {
            Program.RegisterScenes();
        }

        protected static T Place<T>() where T : Component
        {
            return Host.Place(typeof(T)).GetComponent<T>();
        }

        // Game connected to the Photon stand-in on this machine.
        protected static void Connect()
        {
            Game.Instance.StartNewConnect("127.0.0.1:4530", "Lite");
            Assert.True(RunUntil(() => Game.Instance.Connected));
        }

        // The message box with its yes/no buttons as the start's scenes hold it, past its Start.
        protected internal static GameUIMessageBox PlaceMessageBox()
        {
            RegisterScenes();
            GameUIMessageBox box = Place<GameUIMessageBox>();
            Host.Run(1);
            return box;
        }

        // A script as its prefab holds it: its scene references filled, then prepared, before it wakes.
        protected static T Prepared<T>(Action<T> prepare) where T : Component
        {
            GameObject go = new GameObject(typeof(T).Name);
            go.SetActive(false);
            T script = Host.FillSceneReferences(go.AddComponent<T>());
            prepare(script);
            go.SetActive(true);
            return script;
        }

        // The stand-in peer that Game talks to (null before its first connect).
        protected static PhotonPeer Peer
        {
            get { return (PhotonPeer)typeof(Game).GetField("peer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Game.Instance); }
        }

        // Runs frames, giving Game's network thread time to pump, until done() or the frame count.
        protected static bool RunUntil(Func<bool> done, int frames = 300)
        {
            for (int i = 0; i < frames && !done(); i++)
            {
                Host.Frame();
                Thread.Sleep(5);
            }
            return done();
        }

        protected static void Answer(byte code, Dictionary<byte, object> parameters, short returnCode = 0)
        {
            Peer.ServerRespond(new OperationResponse { OperationCode = code, ReturnCode = returnCode, Parameters = parameters });
        }

        // From the splash into the main city as a player goes, the servers' answers given by hand: an account typed on the
        // PC login panel, a server chosen, the role list (one role, Ann), at the role screen atTheRoleScreen, the role chosen.
        protected static void EnterTheMainCity(Action atTheRoleScreen = null)
        {
            RegisterScenes();
            GameLoginRoot.ms_finishLoad = false;
            Host.Place(typeof(SplashController));
            Assert.True(RunUntil(() => SplashController.Instance.m_SplashPicsPanel.activeSelf, 90));
            SplashController.Instance.m_SplashPics[0].SendMessage("OnClick"); // the splash picture tapped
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
            if (atTheRoleScreen != null) atTheRoleScreen();

            GameUICharacter.Instance.SelectCharacter(RoleLoginDataHandle.Instance.GetRoleData(0));
            Assert.True(RunUntil(() => LastSent(245) != null));
            Host.Run(3);
            Answer(245, new Dictionary<byte, object> { { 6, 0 }, { 7, 100 }, { 24, 1 }, { 12, 4 }, { 10, "" }, { 26, 4 } });
            Answer(170, new Dictionary<byte, object> { { 245, 1000 } }, 6); // the role's max HP and HP
            Answer(170, new Dictionary<byte, object> { { 245, 1000 } }, 3);
            Assert.True(RunUntil(() => LastSent(179) != null)); // the town; the stand-in's echo of op 179 names map 101
            Assert.True(RunUntil(() => Application.loadedLevelName == "PublicZone_new" && LoadGameScene.ms_loadStatus, 600));
            Assert.True(RunUntil(() => LastSent(143) != null)); // the menu's hint ticker asks for the day's events
            Host.Run(3); // and reads the stand-in's echoes
        }

        // From where the hero stands into another map as the game goes there: op 179 asked, the stand-in's echo names the
        // map, the loading scene, then the map's scene set up.
        protected static void EnterMap(int mapId)
        {
            Game.Instance.RequestEnterRoom(mapId);
            Assert.True(RunUntil(() => Application.loadedLevelName == "Loading"));
            Assert.True(RunUntil(() => Application.loadedLevelName != "Loading" && LoadGameScene.ms_loadStatus, 600));
        }

        // Where the scripts threw (class.method, the first frame in the game's code) while act ran, as the host logged it, but
        // for the network handlers (those that NetMsgHandler hands an answer to) reading the stand-in's echo of a request.
        protected internal static string[] Thrown(Action act)
        {
            TextWriter console = Console.Out;
            StringWriter log = new StringWriter();
            Console.SetOut(log);
            try { act(); }
            finally { Console.SetOut(console); }
            return Regex.Matches(log.ToString(), @"^Exception: .*\n(?:   at System\..*\n)*   at ([\w.`]+)\(.*\n(?:   at ([\w.`]+))?", RegexOptions.Multiline)
                .Cast<Match>().Where(m => !m.Groups[1].Value.Contains("MsgHandle") && m.Groups[2].Value != "NetMsgHandler.DoOperationResponse")
                .Select(m => m.Groups[1].Value).Distinct().ToArray();
        }

        protected static SentOperation LastSent(byte operationCode)
        {
            return Peer == null ? null : Peer.SentOperations.LastOrDefault(o => o.OperationCode == operationCode);
        }
    }
}
