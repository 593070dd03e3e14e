using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Renrorio.Graphics;

namespace Renrorio.GameModes
{
    /// <summary>
    /// One block of the credits: heading lines, then names, each line centred and 16 pixels
    /// below the last.
    /// </summary>
    public class GameCredit
    {
        readonly string[] _headings;
        readonly string[] _names;

        public GameCredit(string[] headings, string[] names)
        {
            _headings = headings;
            _names = names;
        }

        /// <summary>
        /// Each row is 16 pixels in Draw, so 2 headings and 3 names give 5 rows, which span 80
        /// pixels.
        /// </summary>
        public int GetLineCount()
        {
            return _headings.Length + _names.Length;
        }

        /// <summary>
        /// y is a value copy, so advancing it here leaves the caller's position unchanged.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, int y)
        {
            foreach (string heading in _headings)
            {
                DrawLine(spriteBatch, heading, y, Color.Gold);
                y += 16;
            }
            foreach (string name in _names)
            {
                DrawLine(spriteBatch, name, y, Color.White);
                y += 16;
            }
        }

        static void DrawLine(SpriteBatch spriteBatch, string text, int y, Color color)
        {
            // A 16-pixel line whose top is above -16 cannot show, and neither can one below the
            // bottom edge, so both are skipped.
            if (y < -16 || y > SoulcasterGame.ScreenHeight)
                return;
            spriteBatch.DrawString(SoulcasterGame.MainFont, text, new Vector2(FloorNameDisplay.GetCenterDrawPosition(text), y), color);
        }
    }
}
