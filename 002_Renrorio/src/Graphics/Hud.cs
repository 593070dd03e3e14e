/*
 * Draws the status strip below the map area, showing hit points, gold, summon slots, scrolls,
 * potions and an optional mode icon. Every element sits on the row whose top is at
 * ScreenHeightInTiles * 16, at fixed pixel offsets that the constructor shifts right on screens
 * wider than 20 tiles. Draw reads Hero, SummonProvider and ActionMode.Instance's inventory on
 * every frame, so Hero and SummonProvider must be assigned before anything appears. A static flash
 * timer, stepped by Update, drives the blinking low-health warning and is shared by every Hud
 * instance.
 */
namespace Renrorio.Graphics {
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Renrorio.Actors.Creatures;
    using Renrorio.GameModes;

    /// <summary>
    /// HUD of in-game information.
    /// </summary>
    public class Hud {

        #region Field region

        readonly SpriteFont Font;
        readonly Color TextColor = SoulcasterGame.FontColorHud;

        /// <summary>
        /// X offsets are multiples of 8 pixels. Y is the first pixel row below the map, which is
        /// ScreenHeightInTiles tiles of 16 pixels.
        /// </summary>
        private readonly Point potionsScreenPosition = new Point(7 * 8, SoulcasterGame.ScreenHeightInTiles * 16);
        private readonly Point hardModeScreenPosition = new Point(13 * 8, SoulcasterGame.ScreenHeightInTiles * 16);
        private readonly Point soulsScreenPosition = new Point(15 * 8, SoulcasterGame.ScreenHeightInTiles * 16);
        private readonly Point scrollsScreenPosition = new Point(27 * 8, SoulcasterGame.ScreenHeightInTiles * 16);
        private readonly Vector2 goldScreenPosition = new Vector2(33 * 8, SoulcasterGame.ScreenHeightInTiles * 16);
        private readonly Vector2 healthScreenPosition = new Vector2(1 * 8, SoulcasterGame.ScreenHeightInTiles * 16);
        /// <summary>
        /// The two numbers pick a tile from the misc tile set. Each item has a filled and an empty
        /// variant, so a slot always draws one of the pair.
        /// </summary>
        private Sprite potionTile = TileFactory.CreateMiscTile(4, 10);
        private Sprite missingPotionTile = TileFactory.CreateMiscTile(5, 10);
        private Sprite scrollTile = TileFactory.CreateMiscTile(6, 10);
        private Sprite missingScrollTile = TileFactory.CreateMiscTile(7, 10);
        private Sprite unusedSoulIcon = TileFactory.CreateMiscTile(1, 10);
        private Sprite usedSoulIcon = TileFactory.CreateMiscTile(0, 10);
        private Sprite emptySlotIcon = TileFactory.CreateMiscTile(3, 10);

        /// <summary>
        /// Spans the full screen width and one 16-pixel tile row, so the map cannot show through
        /// behind the HUD.
        /// </summary>
        private readonly Rectangle blackRect = new Rectangle(0, SoulcasterGame.ScreenHeightInTiles * 16,
            SoulcasterGame.ScreenWidthInTiles * 16, 16);
        public Texture2D dialogBackgroundTexture = SoulcasterGame.ContentManager.Load<Texture2D>("WhiteTile");

        public Sprite SpecialModeIcon { get; set; }

        #endregion

        public Hud() {
            // Assigning readonly fields is allowed only here in the constructor. The shift moves
            // most items right by 16 pixels, gold by 32 and health by 8.
            if (SoulcasterGame.ScreenWidthInTiles > 20) {
                this.potionsScreenPosition.X += 16;
                this.hardModeScreenPosition.X += 16;
                this.soulsScreenPosition.X += 16;
                this.scrollsScreenPosition.X += 16;
                this.goldScreenPosition.X += 2 * 8 * 2;
                this.healthScreenPosition.X += 1 * 8;
            }
            this.Font = SoulcasterGame.MainFont;
            // SpriteFont is a reference type, so this changes the shared MainFont object for every
            // other user too.
            this.Font.Spacing = 0;
        }

        #region Property region

        /// <summary>
        /// Property to make sure error messages persist beyond just a single frame.
        /// </summary>
        static int _flashTimer;
        /// <summary>
        /// Update runs the timer from 8 down to -9 and then resets it, so the flag is true for 8 of
        /// every 17 updates and false for the other 9.
        /// </summary>
        public static bool FlashTimerOn {
            get {
                return _flashTimer > 0;
            }
        }

        #endregion

        #region XNA method region

        public void Update() {
            // Starting from 0, the decrements reach -9, which is below -8, and the timer is set
            // back to 8.
            if (--_flashTimer < -8)
                _flashTimer = 8;
        }

        public void Draw(SpriteBatch spriteBatch) {
            // Without a hero, nothing is drawn, including the black background.
            if (this.Hero == null)
                return;

            // Draw background black for the HUD to avoid annoying horizontal scrolling
            spriteBatch.Draw(dialogBackgroundTexture, blackRect, Color.Black);

            { // Health
                // Low health counts only when the hero also has no potions left. At 0 HP the text
                // is solid red instead of blinking.
                var drawingLowHealth = Hero.Health <= 30 && ActionMode.Instance.Inventory.PotionsTotal == 0;
                var healthString = Hero.Health.ToString();
                // Pads single digits so the number keeps a two-character width. For example, 7
                // becomes "HP: 7".
                if (Hero.Health < 10)
                    healthString = " " + healthString;
                var colorToUse = TextColor;
                if (Hero.Health == 0)
                    colorToUse = Color.Red;
                else if (drawingLowHealth && FlashTimerOn)
                    colorToUse = Color.Red;
                else
                    colorToUse = TextColor;
                spriteBatch.DrawString(this.Font, "HP:" + healthString, healthScreenPosition, colorToUse);
            }

            { // Gold
                var goldString = "";
                var goldAmount = ActionMode.Instance.Inventory.Gold;
                // Right-aligns the amount in five characters, so 42 becomes "   42". Amounts of
                // five digits or more are not padded.
                if (goldAmount < 10)
                    goldString = "    " + goldAmount;
                else if (goldAmount < 100)
                    goldString = "   " + goldAmount;
                else if (goldAmount < 1000)
                    goldString = "  " + goldAmount;
                else if (goldAmount < 10000)
                    goldString = " " + goldAmount;
                else
                    goldString = goldAmount.ToString();
                spriteBatch.DrawString(this.Font, goldString, goldScreenPosition, Color.White);
                // The dollar sign is placed 40 pixels to the right, after the five-character
                // amount field.
                spriteBatch.DrawString(this.Font, "$", goldScreenPosition + new Vector2(40, 0), Color.White);
            }

            Sprite tile;
            // Merchant play hides the soul and scroll rows, but potions are still drawn.
            if (!ActionMode.Instance.PlayingAsMerchant) {
                for (var slot = 0; slot < 5; slot++) {
                    // With 2 active summons and a maximum of 3, the five slots show used, used,
                    // unused, empty, empty.
                    if (slot < SummonProvider.ActiveSummonsCount)
                        tile = usedSoulIcon; // Active
                    else if (slot < SummonProvider.MaxSummons)
                        tile = unusedSoulIcon; // Max but not active
                    else
                        tile = emptySlotIcon; // Not available
                    tile.DrawPosition = new Point(soulsScreenPosition.X + slot * 16, soulsScreenPosition.Y);
                    tile.Draw();
                }

                // Draw scrolls/bombs
                for (var slot = 0; slot < 3; slot++) {
                    // Slots below the scroll count are filled, and the rest of the 3 slots show
                    // the empty tile. One sprite is moved and drawn once for each slot.
                    if (slot < ActionMode.Instance.Inventory.ScrollsTotal) {
                        scrollTile.DrawPosition = new Point(scrollsScreenPosition.X + slot * 16, scrollsScreenPosition.Y);
                        scrollTile.Draw();
                    } else {
                        missingScrollTile.DrawPosition = new Point(scrollsScreenPosition.X + slot * 16, scrollsScreenPosition.Y);
                        missingScrollTile.Draw();
                    }
                }
            }

            // Draw potions or missingPotions as necessary
            for (var slot = 0; slot < 3; slot++) {
                // Potions fill 3 fixed slots in the same way, spaced 16 pixels apart.
                if (slot < ActionMode.Instance.Inventory.PotionsTotal) {
                    potionTile.DrawPosition = new Point(potionsScreenPosition.X + slot * 16, potionsScreenPosition.Y);
                    potionTile.Draw();
                } else {
                    missingPotionTile.DrawPosition = new Point(potionsScreenPosition.X + slot * 16, potionsScreenPosition.Y);
                    missingPotionTile.Draw();
                }
            }

            // Draw special mode icon
            if (SpecialModeIcon != null) {
                // The icon is repositioned each frame because the property can be replaced by
                // another sprite from outside.
                SpecialModeIcon.DrawPosition = hardModeScreenPosition;
                SpecialModeIcon.Draw();
            }
        }

        #endregion

        /// <summary>
        /// Read by Draw without a null check whenever the hero is not playing as a merchant.
        /// </summary>
        public ISummonProvider SummonProvider;
        public Creature Hero;
    }
}
