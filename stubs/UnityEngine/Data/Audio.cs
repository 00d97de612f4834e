// Stand-in of the Unity engine (UnityEngine.AudioClip, AudioSource): silent playback that only tracks its state.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public float pitch = 1f;
        /// <summary>
        /// No code here reads this, so no clip starts on awake, unlike Unity; pitch also leaves the
        /// play time in isPlaying unchanged.
        /// </summary>
        public bool playOnAwake = true;

        [System.NonSerialized]
        private bool played;
        [System.NonSerialized]
        private float playStart;

        public bool isPlaying
        {
            get
            {
                if (!played || !isActiveAndEnabled)
                {
                    return false;
                }
                return loop || clip == null || clip.length <= 0f || Time.time < playStart + clip.length;
            }
        }

        public void Play()
        {
            played = true;
            playStart = Time.time;
        }

        public void Stop()
        {
            played = false;
        }
    }
}
