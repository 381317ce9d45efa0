// Stand-in for the Unity engine (Animation, AnimationClip, AnimationState): written from the calls in src/; keeps the values set on it and animates nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default, Once, Loop, PingPong, ClampForever }
    public enum QueueMode { CompleteOthers, PlayNow }
    public enum PlayMode { StopSameLayer, StopAll }

    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public class AnimationState
    {
        public string name { get; internal set; }
        public AnimationClip clip { get; internal set; }
        public bool enabled { get; set; }
        public WrapMode wrapMode { get; set; }
        public int layer { get; set; }
        public float speed { get; set; } = 1f;
        public float normalizedSpeed { get; set; } = 1f;
        public float time { get; set; }
        public float normalizedTime { get; set; }
        public float length { get { return clip == null ? 0f : clip.length; } }
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationClip clip { get; set; }
        public WrapMode wrapMode { get; set; }
        // The clip most recently played or cross-faded, by name.
        public string playing { get; private set; }
        public bool isPlaying { get { return playing != null; } }

        // The clips come from the editor, so a state is made for any name asked for.
        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                if (!states.TryGetValue(name, out state))
                {
                    state = new AnimationState { name = name, wrapMode = wrapMode };
                    if (clip != null && clip.name == name) state.clip = clip;
                    states[name] = state;
                }
                return state;
            }
        }

        public bool Play() { return clip != null && Play(clip.name); }
        /// <summary>
        /// Any name plays and gives true, and the other states stay enabled; Unity gives false for
        /// a name with no clip and stops the other animations of the same layer.
        /// </summary>
        public bool Play(string animation) { playing = animation; this[animation].enabled = true; return true; }
        /// <summary>
        /// Switches at once, with no fade over time as in Unity.
        /// </summary>
        public void CrossFade(string animation) { Play(animation); }
        public AnimationState PlayQueued(string animation, QueueMode queue) { if (playing == null) Play(animation); return this[animation]; }
        public void SyncLayer(int layer) { }
        public void Stop()
        {
            playing = null;
            foreach (AnimationState state in states.Values) { state.enabled = false; state.time = 0f; }
        }
    }
}
