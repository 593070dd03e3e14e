/*
 * Shows end-of-run statistics. Initialize builds a fader and three creature tile sprites at fixed
 * positions. Focus runs the subclass's unlock check, saves the campaign best time from the shared
 * static Statistics, and starts a fade-in. Once the fader is open, a back or click input starts a
 * fade-out, and the fade-out's completion event switches to the title screen. Update advances the
 * fader before the base update.
 */
#region Using Statements
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Renrorio.Graphics;

#endregion

namespace Renrorio.GameModes {
    public abstract class PlayStatisticsMode : Control, IControllable {
        protected Sprite archerTile;
        protected Sprite tankTile;
        protected Sprite bomberTile;
        
        protected readonly Vector2 singleLine = new Vector2(0, 16);
        protected readonly Vector2 textTopLeft = new Vector2(16, 16);
        /// <summary>
        /// Static and shared, and Focus reads TotalTime from it, so it must be set before this
        /// screen gains focus.
        /// </summary>
        public static PlayStatistics Statistics;

        protected string _totalText = String.Empty;
        protected Fader _fader;

        /// <summary>
        /// Subclasses decide what to unlock; Focus calls this before saving the best time.
        /// </summary>
        protected abstract void CheckAndSaveUnlockables();

        public override void Initialize() {
            _fader = new Fader();
            _fader.FadeOutComplete += new EventHandler(_fader_FadeOutComplete);
            archerTile = TileFactory.CreateCreatureTile(new MapData.TileIndex(6, 1));
            tankTile = TileFactory.CreateCreatureTile(new MapData.TileIndex(2, 2));
            bomberTile = TileFactory.CreateCreatureTile(new MapData.TileIndex(2, 3));

            // The rows are 16 pixels apart, the same step as singleLine's height.
            archerTile.DrawPosition = new Point(40, 160);
            tankTile.DrawPosition = new Point(40, 176);
            bomberTile.DrawPosition = new Point(40, 192);

            base.Initialize();
        }
        public override void Focus() {
            CheckAndSaveUnlockables();
            User.UnlockableData.SaveCampaignBestTime(ActionMode.Instance.CurrentUnlockedMode, Statistics.TotalTime);

            _fader.FadeIn(30);
            base.Focus();
        }

        void _fader_FadeOutComplete(object sender, EventArgs e) {
            SceneManager.SetScene(Scenes.TitleScreen);
        }

        public override void HandleInput() {
            // Input is ignored until the fader is open, so presses made during a fade do not start
            // another fade-out.
            if (_fader.AnimationState == FaderAnimationStates.Open) {
                if (MyController.NavigateBack || MyController.ClickToMove) {
                    _fader.FadeOut(90);
                }
            }
            

            base.HandleInput();
        }

        public override void Update() {
            _fader.Update();
            base.Update();
        }


    }
}
