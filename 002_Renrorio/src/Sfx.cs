using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace Renrorio
{
    /// <summary>
    /// One loaded sound effect with its own volume, played at that volume times the player's
    /// sound setting.
    /// </summary>
    public class Sfx
    {
        /// <summary>
        /// Folder of the sound files under the content folder, e.g. "Sfx/".
        /// </summary>
        public static string SfxPath = string.Empty;

        public SoundEffect sound;
        readonly float _volume;

        public Sfx(string assetName, float volume)
        {
            sound = SoundPlayer.Content.Load<SoundEffect>(SfxPath + assetName);
            _volume = volume;
        }

        public void Play(float pan)
        {
            sound.Play(MathHelper.Clamp(_volume * SoundPlayer.GetSfxVolume(), 0f, 1f), 0f, pan);
        }
    }
}
