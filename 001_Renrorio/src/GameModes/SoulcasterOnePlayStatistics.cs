/*
 * Runs a play statistics screen and records unlocks. Initialize loads four character icons, lets
 * the base class set up, then pins the three summon tiles to fixed points. CheckAndSaveUnlockables
 * grants unlocks from the hard-mode flag and the current unlocked mode, then saves them. Draw
 * clears the screen, paints the icons in the corners, writes a text column that steps down by the
 * inherited singleLine offset, and draws the fader last.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Renrorio.GameModes;
using Renrorio.MapData;
using Renrorio.User;

namespace Renrorio.GameModes
{
    class SoulcasterOnePlayStatistics : PlayStatisticsMode
    {
        #region Variables

        /// <summary>
        /// Corners of a 2x2 icon layout: the right column sits 224 pixels right of the left one,
        /// and the bottom row sits 144 pixels below the top.
        /// </summary>
        readonly Vector2 iconTopLeft = new Vector2(16, 16);
        readonly Vector2 iconTopRight = new Vector2(240, 16);
        readonly Vector2 iconBottomLeft = new Vector2(16, 160);
        readonly Vector2 iconBottomRight = new Vector2(240, 160);

        Texture2D ArcherIcon;
        Texture2D TankIcon;
        Texture2D SummonerIcon;
        Texture2D BomberIcon;

        #endregion

        public override void Initialize()
        {
            ArcherIcon = SoulcasterGame.ContentManager.Load<Texture2D>(@"CharacterIcons/archer_resample");
            TankIcon = SoulcasterGame.ContentManager.Load<Texture2D>(@"CharacterIcons/tank_resample");
            SummonerIcon = SoulcasterGame.ContentManager.Load<Texture2D>(@"CharacterIcons/summoner_resample");
            BomberIcon = SoulcasterGame.ContentManager.Load<Texture2D>(@"CharacterIcons/bomber_resample");

            base.Initialize();

            // These are set after base.Initialize, so they replace any positions the base
            // assigned. The tiles stand 16 pixels apart in one column at x 120 and do not follow
            // curPosition in Draw.
            archerTile.DrawPosition = new Point(120, 176);
            tankTile.DrawPosition = new Point(120, 192);
            bomberTile.DrawPosition = new Point(120, 208);
        }

        /// <summary>
        /// The three checks are separate ifs, not else-ifs, so one call can grant several tiers.
        /// All results are persisted by the single Save at the end.
        /// </summary>
        protected override void CheckAndSaveUnlockables()
        {
            // Tank and Bomber are unlocked on every call, whatever the mode.
            UnlockableData.Unlock(Unlockables.Tank);
            UnlockableData.Unlock(Unlockables.Bomber);

            if (ActionMode.IsHardMode)
            {
                UnlockableData.Unlock(Unlockables.Hard);
                UnlockableData.Unlock(Unlockables.VeryHard);
                UnlockableData.Unlock(Unlockables.BeastMode);
            }
            // Any of the three hard tiers as the current mode opens Summoner and Explosives.
            if (ActionMode.Instance.CurrentUnlockedMode == Unlockables.Hard ||
                ActionMode.Instance.CurrentUnlockedMode == Unlockables.VeryHard ||
                ActionMode.Instance.CurrentUnlockedMode == Unlockables.BeastMode)
            {
                UnlockableData.Unlock(Unlockables.Summoner);
                UnlockableData.Unlock(Unlockables.Explosives);
            }
            // Explosives or Summoner as the current mode opens TrueEnding.
            if (ActionMode.Instance.CurrentUnlockedMode == Unlockables.Explosives ||
                ActionMode.Instance.CurrentUnlockedMode == Unlockables.Summoner)
            {
                UnlockableData.Unlock(Unlockables.TrueEnding);
            }

            UnlockableData.Save();
        }

        public override void Draw()
        {
            SpriteBatch.GraphicsDevice.Clear(Color.Black); //XNA is retarded about Game.Window.BeginScreenDeviceChange()not erasing the damn screen, so we have to clear it ourselves.

            #region Class Icons

            SpriteBatch.Draw(ArcherIcon, iconTopLeft, Color.White);
            SpriteBatch.Draw(SummonerIcon, iconTopRight, Color.White);
            SpriteBatch.Draw(TankIcon, iconBottomLeft, Color.White);
            SpriteBatch.Draw(BomberIcon, iconBottomRight, Color.White);

            #endregion

            // Text rows, counted in singleLine steps from here: time label 0, time value 1, mode
            // name 3, deaths 5, summon label 7, and the archer, tank and bomber counts 9, 10 and
            // 11.
            Vector2 curPosition = new Vector2(96, 32);

            SpriteBatch.DrawString(SoulcasterGame.MainFont, "  Total Time:", curPosition, Color.Gray);
            curPosition += singleLine;
            SpriteBatch.DrawString(SoulcasterGame.MainFont, "    " + Statistics.TotalTimeString, curPosition, Color.White);
            curPosition += singleLine;
            curPosition += singleLine;

            string curMode = ActionMode.GetGameModeName(ActionMode.Instance.CurrentUnlockedMode);
            // Only the x coordinate is centered; the row still comes from curPosition.Y.
            int centerPosition = Graphics.FloorNameDisplay.GetCenterDrawPosition(curMode);
            SpriteBatch.DrawString(SoulcasterGame.MainFont, curMode, new Vector2(centerPosition, curPosition.Y), Color.White);
            curPosition += singleLine;
            curPosition += singleLine;

            // Uses the singular only for exactly one death, so 0 gives "Died: 0 times" and 1 gives
            // "Died: 1 time".
            SpriteBatch.DrawString(SoulcasterGame.MainFont, " Died: " + Statistics.TotalDeathCount + (Statistics.TotalDeathCount == 1 ? " time" : " times"), curPosition, Color.Red);
            curPosition += singleLine;
            curPosition += singleLine;

            SpriteBatch.DrawString(SoulcasterGame.MainFont, " Summon Count:", curPosition, Color.Gray);
            curPosition += singleLine;
            curPosition += singleLine;

            archerTile.Draw();
            // The leading spaces leave room on the line for the tile, which is drawn at its own
            // fixed position.
            SpriteBatch.DrawString(SoulcasterGame.MainFont, "      x " + Statistics.TotalSummonCountsFor(CreatureTypes.Archer), curPosition, Color.White);
            curPosition += singleLine;

            tankTile.Draw();
            SpriteBatch.DrawString(SoulcasterGame.MainFont, "      x " + Statistics.TotalSummonCountsFor(CreatureTypes.Tank), curPosition, Color.White);
            curPosition += singleLine;

            bomberTile.Draw();
            SpriteBatch.DrawString(SoulcasterGame.MainFont, "      x " + Statistics.TotalSummonCountsFor(CreatureTypes.Bomber), curPosition, Color.White);
            curPosition += singleLine;
            curPosition += singleLine;

            // Drawn after all icons and text so the fade overlays the whole screen.
            _fader.Draw(SpriteBatch);
            base.Draw();
        }
    }
}
