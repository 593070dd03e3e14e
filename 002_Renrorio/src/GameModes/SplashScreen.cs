/*
 * Shows a centred logo between fades, with music and a logo sound, then switches to the title
 * screen. Focus arms the timer and the fader. Update counts logo time only while the fader is
 * fully open and then starts the fade-out. The fader's wait-on-black event completes the switch.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Renrorio.MapData;
using Renrorio.Graphics;

namespace Renrorio.GameModes
{
    class SplashScreen : Control
    {
        
        readonly Rectangle _logoRect;
        readonly Texture2D _logo = SoulcasterGame.ContentManager.Load<Texture2D>("MTB_Logo");

        int _showLogoTimer;

        protected Fader _fader = new Fader();

        public SplashScreen()
        {
            // The logo is centred, then raised 16 pixels.
            _logoRect = new Rectangle((SoulcasterGame.ScreenWidth - _logo.Width) / 2, (SoulcasterGame.ScreenHeight - _logo.Height) / 2 - 16, _logo.Width, _logo.Height);
        }

        public override void Focus()
        {
            base.Focus();

            MouseCursor.Instance.Hidden = true;

            // Allows 120 updates of logo time once the fader is open.
            _showLogoTimer = 2 * 60;
            _fader.SetToBlack(90);
            _fader.FadeInComplete += _fader_FadeInComplete;
            _fader.WaitOnBlackComplete += _fader_WaitOnBlackComplete;

            SoundPlayer.PlayMusic(Songs.TelraNix);
        }

        void _fader_FadeInComplete(object sender, EventArgs e)
        {
            SoundPlayer.PlaySoundEffect(SoundEffects.TelraNixLogo);
        }
       
        void _fader_WaitOnBlackComplete(object sender, EventArgs e)
        {
            // A wait on black while logo time remains does not leave the splash screen; only the
            // wait after the countdown does.
            if (_showLogoTimer <= 0)
            {
                SceneManager.SetScene(Scenes.TitleScreen);
            }
        }

        public override void Update()
        {
            _fader.Update();


            if (_fader.AnimationState == FaderAnimationStates.Open)
            {           
                if (--_showLogoTimer <= 0)
                {
                    _fader.FadeOut();
                }
            }

            base.Update();
        }

        public override void Draw()
        {
            SpriteBatch.GraphicsDevice.Clear(Color.Black);

            SpriteBatch.Draw(_logo, _logoRect, Color.White);

            // The fader is drawn last so the fade covers the logo.
            _fader.Draw(SpriteBatch);
        }
    }
}
