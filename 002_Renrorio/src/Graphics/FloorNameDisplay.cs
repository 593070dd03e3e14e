using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Renrorio.Graphics
{
    /// <summary>
    /// Shows a floor's name across the screen for a few seconds as the floor starts.
    /// </summary>
    class FloorNameDisplay
    {
        const int ShowFrames = 150;
        const int FadeFrames = 30;

        string _text = string.Empty;
        int _timer;

        /// <summary>
        /// The x pixel at which the text, 8 pixels a character, sits centred on the screen.
        /// </summary>
        public static int GetCenterDrawPosition(string text)
        {
            return (SoulcasterGame.ScreenWidth - text.Length * 8) / 2;
        }

        public void Show(string text)
        {
            _text = text;
            _timer = ShowFrames;
        }

        public void Update()
        {
            if (_timer > 0)
                _timer--;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            if (_timer <= 0)
                return;
            float alpha = _timer < FadeFrames ? _timer / (float)FadeFrames : 1f;
            Vector2 position = new Vector2(GetCenterDrawPosition(_text), 64);
            spriteBatch.DrawString(SoulcasterGame.MainFont, _text, position + Vector2.One, Color.Black * alpha);
            spriteBatch.DrawString(SoulcasterGame.MainFont, _text, position, Color.White * alpha);
        }
    }
}
