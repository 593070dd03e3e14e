/*
 * Central static audio hub. Sound effects are registered by enum key, and the two looping ambient
 * streams are also given to the custom song player. An effect's stereo pan comes from an actor's
 * horizontal position relative to the scroll position. Each effect starts at most once between
 * calls to Update, which also advances the song player. Content must be set before any asset is
 * loaded, and ScrollPositionProvider before actor-positioned effects play.
 */
using System;

using Auxiliary;
using Renrorio.Actors;
using Renrorio.Actors.Creatures;
using Renrorio.MapData;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using System.IO;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Input.Touch;
using Renrorio.Graphics;
using Renrorio.GameModes;
using Renrorio.Actors.Attacks;

namespace Renrorio {
    public static class SoundPlayer {
        public static ContentManager Content { get; set; }
    
        private static float _musicVolumeMax = 0.29f; // User settings are from 0 - 10; this influences volume in between.

        /// <summary>
        /// Static initializers run in textual order, so _musicVolumeMax already holds 0.29 when
        /// this player is built; moving this line above it would pass 0.
        /// </summary>
        private static CustomSongPlayer _customSongPlayer = new CustomSongPlayer(_musicVolumeMax);

        private static float _sfxVolumeMax = 0.42f; // User settings are from 0 - 10; this influences volume in between.
        /// <summary>
        /// Effects started since the last Update; a repeat request for the same effect within that
        /// frame is dropped.
        /// </summary>
        private static List<Sfx> _sfxStartedThisFrame = new List<Sfx>();

        /// <summary>
        /// LoadSfxAsset uses Add, so registering a key twice throws, and GetSfx throws for a key
        /// that was never registered.
        /// </summary>
        private static Dictionary<SoundEffects, Sfx> _soundEffectCollection =
            new Dictionary<SoundEffects, Sfx>();

        private static ActionMode _scrollPositionProvider;

        public static ActionMode ScrollPositionProvider {
            set { _scrollPositionProvider = value; }
        }
        public static Sfx GetSfx(SoundEffects sfx) {
            return _soundEffectCollection[sfx];
        }
        public static void LoadSongAsset(MapData.Songs song, string assetName) {
            _customSongPlayer.LoadSongAsset(song, Content.Load<SoundEffect>(assetName));
        }
        public static void LoadSfxAsset(SoundEffects sfx, string assetName, float volume) {
            LoadSfxAsset(sfx, assetName, volume, false);
        }
        public static void LoadSfxAsset(SoundEffects sfx, string assetName, float volume, bool loop) {
            Sfx effect = new Sfx(assetName, volume);
            _soundEffectCollection.Add(sfx, effect);

            // Streams must be registered as a "song"; they will be played using volume:
            if (sfx == SoundEffects.Stream_lp)
                _customSongPlayer.LoadSongAsset(Songs.Stream, effect.sound);
            else if (sfx == SoundEffects.Wind_lp)
                _customSongPlayer.LoadSongAsset(Songs.Wind, effect.sound);
        }
        public static float GetSfxVolume() {
            // Example: setting 5 gives 0.5, squared 0.25, times 0.42 gives 0.105; setting 10
            // reaches the full 0.42.
            float v = User.Settings.SfxVolume / 10.0f;
            // Transform this 0-1 number to an exponential (less subtle) range:
            float vsquared = v * v;           
            vsquared *= _sfxVolumeMax;
            
            return vsquared;
        }

        public static void PauseAudio() {
            _customSongPlayer.Pause();
        }
        public static void ResumeAudio() {
            _customSongPlayer.Resume();
        }
        public static void Update() {
            _customSongPlayer.Update();
            _sfxStartedThisFrame.Clear();
        }

        public static void PlaySoundEffect(SoundEffects sound, Actor actor) {
            float scrollX = _scrollPositionProvider.ScrollPosition.X;
                            
            float actorX = actor.Glide.PositionVector.X;
            // A position 160 past the scroll X counts as center. An actor 320 past it gives 1.0,
            // which is scaled to 0.75. One 400 past gives 1.125 and is clamped to 0.8 below.
            float pan = (actorX - scrollX - 160) / 160;
            pan *= 0.75f; // reduce overall effect
            if (pan > 0.8f)
                pan = 0.8f;
            else if (pan < -0.8f)
                pan = -0.8f;

            PlaySoundEffect(sound, pan);
        }

        public static void PlaySoundEffect(SoundEffects sound) {
            PlaySoundEffect(sound, 0);
        }

        public static void PlaySoundEffect(SoundEffects sound, float pan) {
            // Both checks run before the lookup, so NONE never needs a dictionary entry.
            if (!DebugSettings.PlaySoundEffects)
                return;

            if (sound == SoundEffects.NONE)
                return;

            Sfx effect = GetSfx(sound);
            if (_sfxStartedThisFrame.Contains(effect)) return;            
            effect.Play(pan);
            _sfxStartedThisFrame.Add(effect);
        }

        public static void PlayMusic(Songs songName, bool fade) {
            _customSongPlayer.PlaySong(songName, fade);
        }
        public static void PlayMusic(Songs songName) {
            PlayMusic(songName, true);
        }

        public static void FadeMusicOut() {
            _customSongPlayer.StopMusic(true);
        }
    }
}
