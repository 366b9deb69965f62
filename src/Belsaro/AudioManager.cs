/*
 * Music and sound effects. There is no audio device here: it keeps the volume, mute and pause state
 * and writes one log line for each sound or music it plays. A muted sound or music is not played.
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

        public bool MusicPaused { get; private set; }

        public string CurrentMusic { get; private set; }

        public void PlaySound(string file, bool loop = false, float volume = 1f, float fadeTime = 0f, Transform follow = null, Action onFinished = null, float delay = 0f)
        {
            if (SoundMuted)
                return;
            Debug.Log(string.Format("[AudioManager] PlaySound {0} loop={1} volume={2}", file, loop, volume));
        }

        public void PlayMusic(string file, bool loop)
        {
            CurrentMusic = file;
            MusicPaused = false;
            if (MusicMuted)
                return;
            Debug.Log(string.Format("[AudioManager] PlayMusic {0} loop={1}", file, loop));
        }

        public void PauseMusic()
        {
            MusicPaused = true;
        }

        public void UnPauseMusic()
        {
            MusicPaused = false;
        }
    }
}
