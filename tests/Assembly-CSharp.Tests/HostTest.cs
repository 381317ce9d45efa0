using System;
using System.IO;
using System.Linq;
using System.Reflection;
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

        // The message box with its yes/no buttons as its prefab holds them, past its Start.
        protected static GameUIMessageBox PlaceMessageBox()
        {
            GameUIMessageBox box = Place<GameUIMessageBox>();
            Host.FillSceneReferences(box.m_Yes.AddComponent<MessageBoxButton>()).btnType = MessageBoxButton.MSGBOXBUTTONTYPE.BUTTONYES;
            Host.FillSceneReferences(box.m_No.AddComponent<MessageBoxButton>()).btnType = MessageBoxButton.MSGBOXBUTTONTYPE.BUTTONNO;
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

        protected static SentOperation LastSent(byte operationCode)
        {
            return Peer == null ? null : Peer.SentOperations.LastOrDefault(o => o.OperationCode == operationCode);
        }
    }
}
