using System;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Renrorio.Actors.Creatures;
using Renrorio.GameModes;
using Renrorio.Graphics;
using Renrorio.MapData;
using Renrorio.Menus;

namespace Renrorio
{
    /// <summary>
    /// Base of the Renrorio game. Initialize sets up the content, the controller, the user's
    /// settings and unlocks, the action mode and the default scenes; LoadContent loads the
    /// engine's own assets through LoadAssets. The game is drawn on a screen of
    /// ScreenWidthInTiles by ScreenHeightInTiles 16-pixel tiles plus one HUD row, scaled into the
    /// window.
    /// </summary>
    public abstract class SoulcasterGame : Game
    {
        const int TileSize = 16;
        const int WindowScale = 3;

        static readonly Random _random = new Random();
        static Rectangle _screenDestination;

        readonly GraphicsDeviceManager _graphics;
        RenderTarget2D _screen;

        /// <summary>
        /// Sound names the engine plays, each loaded from the file of the same name.
        /// </summary>
        static readonly string[] EngineSoundEffects =
        {
            "ArcherFire", "BombToss", "BombExplode", "TankAttack", "PhaseDodge", "EnemyDamage",
            "EnemyDieRat", "EnemyAttackRat", "EnemyDieBat", "EnemyAttackBat", "EnemyDieZombie",
            "EnemyAttackZombie", "EnemyDieReaper", "EnemyAttackReaper", "SummonDamage",
            "SummonDieArcher", "SummonDieTank", "SummonDieBomber", "PlayerDamage", "MagicWandFire",
            "UseWizardScroll", "DispelSummons", "RetriveSoulOrb", "SummonDie", "GateDestroyed",
            "SpawnerDestroyed", "UiCursorMove", "UiAccept", "UiCancel", "UiTextDraw",
            "UiObtainHealthPotion", "UiObtainSoulOrb", "UiObtainUpgrade", "UiObtainWizardScroll",
            "UiObtainGold", "UiRestoreHealth", "UiCannotSummon", "UiGameStart", "UiCycleSummonType",
            "EnemyAttackDeathReaper", "EnemyDieDeathReaper", "EnemyAppearDeathReaper", "Secret",
            "DemonLaugh", "WaterSplash", "MechanicalChunk", "BloodDrip", "Splatt", "Faceplant",
            "Groan", "DarkMagic", "Spittle", "GoldImpact", "GoldToss"
        };

        /// <summary>
        /// Without a screen (SDL's offscreen driver) EGL is loaded once for the whole process,
        /// so that a second game after this one, the crash screen, can start its graphics.
        /// </summary>
        static SoulcasterGame()
        {
#if NETCOREAPP
            IntPtr egl;
            if (Environment.GetEnvironmentVariable("SDL_VIDEODRIVER") == "offscreen")
                NativeLibrary.TryLoad("libEGL.so.1", out egl);
#endif
        }

        protected SoulcasterGame()
        {
            Instance = this;
            _graphics = new GraphicsDeviceManager(this);
            _graphics.PreferredBackBufferWidth = 320 * WindowScale;
            _graphics.PreferredBackBufferHeight = 240 * WindowScale;
            _graphics.HardwareModeSwitch = false;
            Window.AllowUserResizing = true;
        }

        #region Settings given by the game

        public static int ScreenWidthInTiles { get; set; }
        public static int ScreenHeightInTiles { get; set; }
        public static string StorageContainerName { get; set; }
        public static string ContentProjectName { get; set; }
        public static bool CanPlayAsMerchant { get; set; }
        public static int StartingLevelSpecialModes { get; set; }
        public static int MaxWeaponLevel { get; set; }
        public static string ContentEditorSaveDirectory { get; set; }
        public static SpiritWorld SpiritWorld { get; set; }

        #endregion

        /// <summary>
        /// The running game, for the few parts that need the XNA game itself.
        /// </summary>
        public static SoulcasterGame Instance { get; private set; }

        public static ContentManager ContentManager { get; private set; }
        public static SpriteFont MainFont { get; private set; }
        public static Texture2D whiteTile;
        internal static SpriteBatch SpriteBatch { get; private set; }
        public static EntityController PlayerOneController { get; private set; }

        public static Color FontColor { get { return Color.White; } }
        public static Color FontColorHud { get { return Color.White; } }
        public static bool IsBrowser { get { return false; } }
        public static string[] CreditsSharedPCVersion { get { return new[] { "Everyone who played the PC version" }; } }

        public static int SpriteSize { get { return TileSize; } }
        public static int ScreenWidth { get { return ScreenWidthInTiles * TileSize; } }
        /// <summary>
        /// The map rows plus the HUD row beneath them.
        /// </summary>
        public static int ScreenHeight { get { return (ScreenHeightInTiles + 1) * TileSize; } }

        /// <summary>
        /// A whole number from min to max, both included.
        /// </summary>
        public static int RandomNumber(int min, int max)
        {
            return _random.Next(min, max + 1);
        }

        public static bool RandomCoinToss()
        {
            return _random.Next(2) == 0;
        }

        /// <summary>
        /// Every sprite batch of the game begins this way: pixels stay sharp when scaled.
        /// </summary>
        public static void BeginSpriteBatch(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null);
        }

        /// <summary>
        /// The screen tile under a point of the window; tiles left of or above the screen are
        /// negative.
        /// </summary>
        public static MapGridPosition GridPositionFromMousePosition(int x, int y)
        {
            Point screen = ScreenPositionFromWindowPosition(x, y);
            return new MapGridPosition((int)Math.Floor(screen.X / (float)TileSize), (int)Math.Floor(screen.Y / (float)TileSize));
        }

        /// <summary>
        /// The screen pixel under a point of the window.
        /// </summary>
        public static Point ScreenPositionFromWindowPosition(int x, int y)
        {
            if (_screenDestination.Width == 0 || _screenDestination.Height == 0)
                return new Point(x, y);
            return new Point((int)Math.Floor((x - _screenDestination.X) * (float)ScreenWidth / _screenDestination.Width),
                (int)Math.Floor((y - _screenDestination.Y) * (float)ScreenHeight / _screenDestination.Height));
        }

        protected override void Initialize()
        {
            Content.RootDirectory = "Content";
            ContentManager = Content;

            User.Settings.Load();
            User.UnlockableData.Load();
            PlayerOneController = new EntityController();

            _graphics.IsFullScreen = DebugSettings.FullScreenWindows || User.Settings.FullScreen;
            _graphics.ApplyChanges();

            ActionMode.Instance = new ActionMode();
            SceneManager.SetSceneTableEntry(Scenes.SplashScreen, new SplashScreen());
            SceneManager.SetSceneTableEntry(Scenes.TitleScreen, new TitleMenu());
            SceneManager.SetSceneTableEntry(Scenes.Action, ActionMode.Instance);

            base.Initialize();
        }

        protected override void LoadContent()
        {
            SpriteBatch = new SpriteBatch(GraphicsDevice);
            _screen = new RenderTarget2D(GraphicsDevice, ScreenWidth, ScreenHeight, false,
                SurfaceFormat.Color, DepthFormat.None, 0, RenderTargetUsage.PreserveContents);

            TileFactory.Initialize(Content, SpriteBatch);
            SoundPlayer.Content = Content;
            SoundPlayer.ScrollPositionProvider = ActionMode.Instance;
            LayerCacheManager.Initialize(new Screen(), SpriteBatch);

            LoadAssets();
        }

        /// <summary>
        /// Loads what the engine itself uses; a game loads its own assets on top.
        /// </summary>
        protected virtual void LoadAssets()
        {
            MainFont = Content.Load<SpriteFont>("MainFont");
            Content.Load<SpriteFont>("DebugFont");
            whiteTile = Content.Load<Texture2D>("WhiteTile");

            for (TileSheets sheet = TileSheets.MajesticRuins; sheet <= TileSheets.StoneGarden; sheet++)
            {
                TileFactory.CurrentTileSheet = sheet;
                TileFactory.LoadTileSheet(sheet, "Tilesets/" + TileFactory.CurrentTileSheetName);
            }
            TileFactory.CurrentTileSheet = TileSheets.MajesticRuins;
            TileFactory.LoadTileSheet(TileSheets.SoulcasterCreatureTileSheet, "Tilesets/SoulcasterCreatureTileSheet");
            TileFactory.LoadTileSheet(TileSheets.SoulcasterMiscTileSheet, "Tilesets/SoulcasterMiscTileSheet");
            TileFactory.LoadTileSheet(TileSheets.SoulcasterItemTileSheet, "Tilesets/SoulcasterItemTileSheet");

            SoundPlayer.LoadSongAsset(Songs.CreditsTheme, "Music/Credits");
            SoundPlayer.LoadSongAsset(Songs.TelraNix, "Music/TelraNix");
            SoundPlayer.LoadSongAsset(Songs.EditorTheme, "Music/Editor");

            foreach (string name in EngineSoundEffects)
            {
                SoundPlayer.LoadSfxAsset((SoundEffects)Enum.Parse(typeof(SoundEffects), name), name, 0.5f);
            }
        }

        protected override void Update(GameTime gameTime)
        {
            // The game opens on the splash screen once everything is set up.
            if (SceneManager.CurrentScene == null)
                SceneManager.SetScene(Scenes.SplashScreen);
#if EDITOR
            // "--editor [floor]" opens the level editor on the floor, by default the first.
            string[] arguments = Environment.GetCommandLineArgs();
            int editor = Array.IndexOf(arguments, "--editor");
            if (editor >= 0 && SceneManager.GetScene(Scenes.Editor) == null)
            {
                SceneManager.SetSceneTableEntry(Scenes.Editor, new EditMode());
                SceneManager.SetScene(Scenes.Editor);
                EditMode.Instance.SetFloor(Floor.FromFile(editor + 1 < arguments.Length ? arguments[editor + 1] : FloorList.Floors[0]));
            }
            // Mono's Windows Forms keeps its own messages: the editor's Form paints and takes input only when they are pumped.
            if (SceneManager.GetScene(Scenes.Editor) != null)
                System.Windows.Forms.Application.DoEvents();
#endif
            PlayerOneController.Update();
            SceneManager.Update();
            SoundPlayer.Update();
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.SetRenderTarget(_screen);
            GraphicsDevice.Clear(Color.Black);
            BeginSpriteBatch(SpriteBatch);
            SceneManager.Draw();
            SpriteBatch.End();

            GraphicsDevice.SetRenderTarget(null);
            GraphicsDevice.Clear(Color.Black);
            Rectangle window = GraphicsDevice.PresentationParameters.Bounds;
            float scale = Math.Min((float)window.Width / ScreenWidth, (float)window.Height / ScreenHeight);
            int width = (int)(ScreenWidth * scale);
            int height = (int)(ScreenHeight * scale);
            _screenDestination = new Rectangle((window.Width - width) / 2, (window.Height - height) / 2, width, height);
            BeginSpriteBatch(SpriteBatch);
            SpriteBatch.Draw(_screen, _screenDestination, Color.White);
            SpriteBatch.End();

            base.Draw(gameTime);
        }

        /// <summary>
        /// Switches between a window and the full screen.
        /// </summary>
        public void SetFullScreen(bool fullScreen)
        {
            _graphics.IsFullScreen = fullScreen;
            _graphics.ApplyChanges();
        }
    }
}
