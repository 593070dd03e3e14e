namespace Renrorio.Actors {
    using System;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Renrorio.Graphics;
    using Renrorio.MapData;

    /// <summary>
    /// Object that lives on a map as decoration. Not very reactive to anything.
    /// </summary>
    public class Decoration : Actor {

        #region Method region

        /// <summary>
        /// Use this instead of the constructor to turn a decoration definition
        /// into an actual decoration with an appropriate sprite and position.
        /// </summary>
        public static Decoration CreateFromDefinition(DecorationDefinition def) {
            var result = new Decoration();
            var tileIndex = def.TileIndex;
            tileIndex.FrameCount = def.Frames;
            // The speed enum is turned into a fraction first, then into the tile's frame delay.
            tileIndex.FrameDelay = TileIndex.GetFrameRateFromFloat(GetFrameRateFromAnimationSpeed(def.AnimationSpeed));
            result.Sprite = TileFactory.CreateMapTile(tileIndex);
            result.Glide.MapPosition = def.GridPosition;
            return result;
        }

        /// <summary>
        /// Slow1 gives the smallest fraction (1/32) and each step raises it, up to 1/4 at Slow7.
        /// Any other value falls back to 1/4.
        /// </summary>
        private static float GetFrameRateFromAnimationSpeed(AnimationSpeeds speed) {
            switch (speed) {
                case AnimationSpeeds.Slow1: return 1.0f / 32.0f;
                case AnimationSpeeds.Slow2: return 1.0f / 24.0f;
                case AnimationSpeeds.Slow3: return 1.0f / 16.0f;
                case AnimationSpeeds.Slow4: return 1.0f / 12.0f;
                case AnimationSpeeds.Slow5: return 1.0f / 8.0f;
                case AnimationSpeeds.Slow6: return 1.0f / 6.0f;
                case AnimationSpeeds.Slow7: return 1.0f / 4.0f;
                default: return 1.0f / 4.0f;
            }
        }

        #endregion
    }
}
