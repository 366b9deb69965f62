/*
 * Music and sound effects. There is no audio device here: it keeps the volume and mute state and
 * writes one log line for each sound or music it plays. A muted sound or music is not played.
 */
using System;
using UnityEngine;

namespace Belsaro
{
    public class AudioManager : SingletonBehaviour<AudioManager>
    {
        public float MusicVolume { get; set; } = 1f;

        public bool MusicMuted { get; set; }

        public bool SoundMuted { get; set; }

        public void PlaySound(string file, bool loop = false, float volume = 1f, float fadeTime = 0f, Transform follow = null, Action onFinished = null, float delay = 0f)
        {
            if (SoundMuted)
                return;
            Debug.Log(string.Format("[AudioManager] PlaySound {0} loop={1} volume={2}", file, loop, volume));
        }

        public void PlayMusic(string file, bool loop)
        {
            if (MusicMuted)
                return;
            Debug.Log(string.Format("[AudioManager] PlayMusic {0} loop={1}", file, loop));
        }

        public void PauseMusic()
        {
        }

        public void UnPauseMusic()
        {
        }
    }
}
