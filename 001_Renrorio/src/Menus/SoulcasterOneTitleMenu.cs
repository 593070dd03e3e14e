/*
 * Title menu that shows a logo image behind its window. A nested control loads and draws the logo,
 * and Initialize installs it as the menu's animator before the base class initializes, then sizes
 * the window.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Renrorio.MapData;
using Renrorio.GameModes;

namespace Renrorio.Menus
{
    class SoulcasterOneTitleMenu : TitleMenu
    {
        #region Type: TitleUnderlay

        class TitleUnderlay : Control
        {
            Texture2D underlay;

            public override void Initialize()
            {
                underlay = SoulcasterGame.ContentManager.Load<Texture2D>("Soulcaster_Logo_resizedreduced");
                base.Initialize();
            }

            public override void Draw()
            {
                // The logo is scaled to fill a 246x96 rectangle at (37, 20), whatever the
                // texture's own size.
                SpriteBatch.Draw(underlay, new Rectangle(37, 20, 246, 96), Color.White);
                base.Draw();
            }
        }

        #endregion

        public override void Initialize()
        {
            _animator = new TitleUnderlay();
            _animator.Initialize();
            base.Initialize();

            Window.SetDimensions(96, 112, 5, 12, WindowBorderStyles.None);
        }
    }
}
