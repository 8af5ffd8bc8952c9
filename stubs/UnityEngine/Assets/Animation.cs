// Stand-in for Unity's engine (animation, particles, audio): these keep their state; nothing plays.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        // Settable here so the host's part can give a clip its length (Unity derives it from curves).
        public float length { get; set; }
    }

    public class RuntimeAnimatorController : Object { }

    // Maps an original clip name to the clip that replaces it.
    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public AnimationClip this[string name]
        {
            get => clips.TryGetValue(name, out var c) ? c : null;
            set => clips[name] = value;
        }

        internal override Object CloneInternal()
        {
            var o = (AnimatorOverrideController)base.CloneInternal();
            o.clips = new Dictionary<string, AnimationClip>(clips);
            return o;
        }
    }

    public class Animator : Behaviour
    {
        public float speed { get; set; } = 1;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public void PlayInFixedTime(string stateName, int layer, float fixedTime) { }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }

        public void Play() { isPlaying = true; isPaused = false; }
        public void Pause() { isPlaying = false; isPaused = true; }
        public void Stop() { isPlaying = isPaused = false; }
        // Simulating leaves the system paused at the simulated time, as Unity does.
        public void Simulate(float t, bool withChildren, bool restart) => Pause();
    }

    public class AudioClip : Object { }
}
