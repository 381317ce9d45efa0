// Stand-in for the Unity engine (ParticleSystem, ParticleEmitter, ParticleSystemRenderer): written from the calls in src/; keeps the values set on it and emits nothing.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public float startLifetime { get; set; } = 5f;
        public Color startColor { get; set; } = Color.white;

        public void Play() { Play(true); }
        public void Play(bool withChildren) { isPlaying = true; ForChildren(withChildren, p => p.isPlaying = true); }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { isPlaying = false; ForChildren(withChildren, p => p.isPlaying = false); }
        public void Clear() { }
        public void Clear(bool withChildren) { }

        void ForChildren(bool withChildren, System.Action<ParticleSystem> action)
        {
            if (!withChildren) return;
            foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) if (p != this) action(p);
        }
    }

    public class ParticleEmitter : Component
    {
        public bool emit { get; set; } = true;
        public void Emit() { }
    }

    public class ParticleSystemRenderer : Renderer
    {
        public float lengthScale { get; set; }
    }
}
