/*
 * Keeps one looping instance for the current song and at most one older instance that is fading
 * out. Each Update moves the current song's fade toward 1 and the old one's toward 0. Every volume
 * goes through the player's music setting and the ceiling given to the constructor. Songs must be
 * loaded by LoadSongAsset before PlaySong can start them, and Update must be called each frame for
 * fades to progress.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Renrorio;
using Renrorio.MapData;

namespace Auxiliary
{
    /// <summary>
    /// Plays one looping song at a time, fading between songs, at the player's music volume.
    /// Nothing plays while DebugSettings.PlayMusic is off.
    /// </summary>
    class CustomSongPlayer
    {
        /// <summary>
        /// With one Update per frame, a full fade in or out takes 60 calls.
        /// </summary>
        const float FadeStep = 1f / 60f;

        readonly float _musicVolumeMax;
        /// <summary>
        /// PlaySong indexes this dictionary directly, so a song that was never loaded makes the
        /// lookup throw.
        /// </summary>
        readonly Dictionary<Songs, SoundEffect> _songs = new Dictionary<Songs, SoundEffect>();

        SoundEffectInstance _current;
        SoundEffectInstance _fadingOut;
        Songs _currentSong = Songs.None;
        float _currentFade;
        float _fadingOutFade;
        bool _paused;

        public CustomSongPlayer(float musicVolumeMax)
        {
            _musicVolumeMax = musicVolumeMax;
        }

        /// <summary>
        /// The song playing now, or None.
        /// </summary>
        public Songs CurrentSong
        {
            get { return _currentSong; }
        }

        public void LoadSongAsset(Songs song, SoundEffect sound)
        {
            _songs[song] = sound;
        }

        /// <summary>
        /// Starts the song, unless it is already playing; None stops the music.
        /// </summary>
        public void PlaySong(Songs song, bool fade)
        {
            if (!DebugSettings.PlayMusic)
                return;
            if (song == Songs.None)
            {
                StopMusic(fade);
                return;
            }
            // Asking again for the playing song neither restarts it nor changes its fade.
            if (song == _currentSong && _current != null)
                return;
            StopMusic(fade);
            _currentSong = song;
            _current = _songs[song].CreateInstance();
            _current.IsLooped = true;
            // A faded start begins silent and rises in Update; an unfaded start is at full volume
            // at once.
            _currentFade = fade ? 0f : 1f;
            _current.Volume = Volume(_currentFade);
            _current.Play();
            // A song started while paused is paused straight away, so it waits for Resume along
            // with the rest.
            if (_paused)
                _current.Pause();
        }

        public void StopMusic(bool fade)
        {
            if (_current == null)
                return;
            // Only one instance can fade out at a time, so an earlier fading song is cut off
            // before the current one takes its place.
            if (_fadingOut != null)
                _fadingOut.Stop();
            _fadingOut = null;
            if (fade)
            {
                _fadingOut = _current;
                _fadingOutFade = _currentFade;
            }
            else
            {
                _current.Stop();
            }
            _current = null;
            _currentSong = Songs.None;
        }

        public void Pause()
        {
            _paused = true;
            if (_current != null)
                _current.Pause();
            if (_fadingOut != null)
                _fadingOut.Pause();
        }

        public void Resume()
        {
            _paused = false;
            if (_current != null)
                _current.Resume();
            if (_fadingOut != null)
                _fadingOut.Resume();
        }

        public void Update()
        {
            // Fades are frozen while paused, so a fade resumes where it stopped.
            if (_paused)
                return;
            if (_current != null)
            {
                _currentFade = MathHelper.Min(1f, _currentFade + FadeStep);
                _current.Volume = Volume(_currentFade);
            }
            if (_fadingOut != null)
            {
                _fadingOutFade -= FadeStep;
                if (_fadingOutFade <= 0f)
                {
                    _fadingOut.Stop();
                    _fadingOut = null;
                }
                else
                {
                    _fadingOut.Volume = Volume(_fadingOutFade);
                }
            }
        }

        /// <summary>
        /// The setting from 0 to 10 is squared like the sound volume, then scaled by the ceiling.
        /// </summary>
        float Volume(float fade)
        {
            float setting = Renrorio.User.Settings.MusicVolume / 10f;
            // For example, a setting of 5, a ceiling of 0.8 and a fade of 1 give 0.5 × 0.5 × 0.8 =
            // 0.2.
            return MathHelper.Clamp(setting * setting * _musicVolumeMax * fade, 0f, 1f);
        }
    }
}
