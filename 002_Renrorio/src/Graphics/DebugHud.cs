/*
 * Draws one line of red debug text at screen position (22, 22) when Mode is TotalActors. Other
 * code replaces the string through the write-only Text property.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Renrorio.Graphics
{
    public static class DebugHud
    {
        public static DebugHudModes Mode = DebugHudModes.TotalActors;
        private static readonly Color TextColor = Color.Red;
        private static readonly Vector2 textScreenPosition = new Vector2(22, 22);

        private static string text = "debug info";
        /// <summary>
        /// The font is loaded when the class is first used, so SoulcasterGame.ContentManager must
        /// be ready before any DebugHud member is touched.
        /// </summary>
        private static readonly SpriteFont Font = SoulcasterGame.ContentManager.Load<SpriteFont>("DebugFont");

        private static int[,] numberOverlay;

        public static string Text
        {
            set { text = value; }
        }

        public static int[,] NumberOverlay
        {
            set { numberOverlay = value; }
        }

        public static void Draw(SpriteBatch spriteBatch)
        {
            // TotalActors is the only mode that has a case here, so in any other mode nothing is
            // drawn.
            switch (Mode)
            {
                case DebugHudModes.TotalActors:
                    spriteBatch.DrawString(Font, text, textScreenPosition, TextColor);
                    break;
            }
        }
    }
}
