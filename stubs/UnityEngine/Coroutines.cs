// Stand-in for the Unity engine (coroutines and the things they wait for): written from the calls in src/.
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get { return isDone ? 1f : 0f; } }
    }

    // A coroutine: a stack of IEnumerators (a yielded IEnumerator runs nested) and what it waits for.
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingFor;
        internal float resumeAt;
        internal int yieldFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.methodName = methodName;
            stack.Push(routine);
        }

        internal void Stop() { done = true; stack.Clear(); }

        // Ready to go on in this phase of the frame? Only WaitForEndOfFrame goes on in the frame that yielded.
        internal bool Ready(Host.Phase phase)
        {
            object w = waitingFor;
            if (w is WaitForEndOfFrame) return phase == Host.Phase.EndOfFrame;
            if (w is WaitForFixedUpdate) return phase == Host.Phase.FixedUpdate && Time.frameCount > yieldFrame;
            if (phase != Host.Phase.Update || Time.frameCount <= yieldFrame) return false;
            if (w is WaitForSeconds) return Time.time >= resumeAt;
            if (w is Coroutine) return ((Coroutine)w).done;
            if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
            if (w is WWW) return ((WWW)w).isDone;
            return true;
        }

        // Runs to the next yield.
        internal void Step()
        {
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (System.Exception e) { Debug.LogException(e); Stop(); return; }
                if (done) return;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) { done = true; return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
                waitingFor = y;
                yieldFrame = Time.frameCount;
                if (y is WaitForSeconds) resumeAt = Time.time + ((WaitForSeconds)y).seconds;
                return;
            }
        }
    }

    // Reaches no network: a file:// URL reads the file (a missing one is a blank placeholder bundle, as art that is not
    // here), any other ends with an error.
    public class WWW : YieldInstruction
    {
        public string url { get; private set; }
        public bool isDone { get; private set; }
        public string error { get; private set; }
        public byte[] bytes { get; private set; }
        public string text { get { return bytes == null ? "" : System.Text.Encoding.UTF8.GetString(bytes); } }
        public float progress { get { return 1f; } }
        // a blank placeholder image named after the address, as no image is decoded here
        public Texture2D texture { get { return error != null ? null : new Texture2D(0, 0, TextureFormat.RGBA32, false) { name = url }; } }
        public AssetBundle assetBundle { get { return error != null ? null : bundle ?? (bundle = new AssetBundle { name = url, bytes = bytes }); } }
        AssetBundle bundle;
        public void Dispose() { }

        public WWW(string url)
        {
            this.url = url;
            isDone = true;
            try
            {
                string path = url.StartsWith("file://") ? new System.Uri(url).LocalPath : null;
                if (path != null) bytes = File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
                else error = "Cannot connect to destination host";
            }
            catch (System.Exception e) { error = e.Message; }
        }
    }
}
