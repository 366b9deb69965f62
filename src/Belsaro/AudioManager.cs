/*
 * Music and sound effects. There is no audio device here: it keeps the volume and mute state and
 * writes one log line for each sound or music it plays, and for the music it mutes, brings back,
 * pauses and resumes. A muted sound is not played; music asked for while muted starts when unmuted.
 */
using System;
using UnityEngine;

namespace Belsaro
{
    public class AudioManager : SingletonBehaviour<AudioManager>
    {
        public float MusicVolume { get; set; } = 1f;

        private string music;

        private bool musicMuted;

        public bool MusicMuted
        {
            get { return musicMuted; }
            set
            {
                if (value != musicMuted && music != null)
                    Debug.Log(string.Format("[AudioManager] {0} {1}", value ? "MuteMusic" : "UnMuteMusic", music));
                musicMuted = value;
            }
        }

        public bool SoundMuted { get; set; }

        public void PlaySound(string file, bool loop = false, float volume = 1f, float fadeTime = 0f, Transform follow = null, Action onFinished = null, float delay = 0f)
        {
            if (SoundMuted)
                return;
            Debug.Log(string.Format("[AudioManager] PlaySound {0} loop={1} volume={2}", file, loop, volume));
        }

        public void PlayMusic(string file, bool loop)
        {
            music = file;
            if (MusicMuted)
                return;
            Debug.Log(string.Format("[AudioManager] PlayMusic {0} loop={1}", file, loop));
        }

        public void PauseMusic()
        {
            Debug.Log(string.Format("[AudioManager] PauseMusic {0}", music));
        }

        public void UnPauseMusic()
        {
            Debug.Log(string.Format("[AudioManager] UnPauseMusic {0}", music));
        }
    }
}
