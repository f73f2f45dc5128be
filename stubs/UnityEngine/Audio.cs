// Stand-in for the Unity engine: audio sources, clips, the mixer and the animator. No sound is
// played and nothing is animated; the state is kept so it can be seen.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class Animator : Behaviour
    {
        public Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        public Dictionary<string, float> floats = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            floats[name] = value;
            return true;
        }
    }
}

// UpgradesMenu names this namespace and calls nothing in it; a namespace needs a type to exist.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
