/*
 * Runs a floor as a list of actors that it updates, resolves and draws each frame. It loads floors
 * from a story list or the challenge-room list and autosaves at the start of each story floor. It
 * keeps a copy of the inventory so a floor can be restarted as it began. Actors are added only
 * through a staging list that is merged after each update pass. A floor change is deferred to the
 * end of the frame. The world only updates while this control has exclusive focus, so the pause,
 * shop, game-over and story dialogs freeze play.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Renrorio.Actors;
using Renrorio.Actors.Attacks;
using Renrorio.Actors.Creatures;
using Renrorio.Actors.Creatures.Heroes;
using Renrorio.Graphics;
using Renrorio.MapData;
using Renrorio.Menus;

namespace Renrorio.GameModes
{
    /// <summary>
    /// The game itself: the current floor with its actors, the summoner and its inventory, the
    /// HUD, and the menus and dialogs of play. It is the world the actors live in, finds their
    /// foes and answers where they may move.
    /// </summary>
    public partial class ActionMode : Control, IGameWorld, ISummonProvider, IScrollPositionProvider
    {
        const string AutosaveFileName = "Autosave.txt";
        const int ScrollStrikeDamage = 50;

        /// <summary>
        /// These are the live actors that are updated, resolved and drawn. They are changed only
        /// between update passes.
        /// </summary>
        readonly List<Actor> _actors = new List<Actor>();
        /// <summary>
        /// AddActor puts new actors here; AddNewActors moves them into the live list. Anything
        /// added during a pass first updates on the next frame.
        /// </summary>
        readonly List<Actor> _newActors = new List<Actor>();
        readonly List<Summon> _summons = new List<Summon>();
        /// <summary>
        /// This holds the non-creature actors overlapping the summoner, so each is activated once
        /// per contact and not on every frame.
        /// </summary>
        readonly HashSet<Actor> _touching = new HashSet<Actor>();
        /// <summary>
        /// These are the gate groups whose scripts have already run on this floor. StartFloor
        /// clears it.
        /// </summary>
        readonly HashSet<GateGroups> _scriptsRun = new HashSet<GateGroups>();
        readonly FloorNameDisplay _floorName = new FloorNameDisplay();

        Floor _floor;
        Floor _nextFloor;
        /// <summary>
        /// LeaveFloor sets this, and UpdateWorld acts on it last, so a floor change never happens
        /// partway through a frame.
        /// </summary>
        bool _floorChangePending;
        string[] _floorList = new string[0];
        /// <summary>
        /// The value is -1 when the current floor is not in the list; StageNumberOneBased and
        /// LeaveFloor depend on that.
        /// </summary>
        int _floorIndex = -1;
        WorldViewer _worldViewer;
        Summoner _mainCharacter;
        /// <summary>
        /// This is a copy of the inventory as it was when the floor began, and RestartFloor
        /// restores it.
        /// </summary>
        Inventory _floorStartInventory;
        /// <summary>
        /// This tutorial waits here until the story dialog closes.
        /// </summary>
        TutorialToolTips _pendingTutorial;

        Hud _hud;
        ToolTip _toolTip;
        PauseMenu _pauseMenu;
        NewGameOverMenu _gameOverMenu;
        MerchantMenuMode _merchantMenu;
        StoryDialog _storyDialog;

        public ActionMode()
        {
            CurrentUnlockedMode = Unlockables.NormalMode;
        }

        public static ActionMode Instance { get; internal set; }

        public static bool IsHardMode
        {
            // The value is false while no instance exists.
            get { return Instance != null && Instance.CurrentUnlockedMode == Unlockables.HardMode; }
        }

        public Songs MerchantSong { get; set; }

        public bool ChanceToSummonFriendlyMonsterOnScrollUse { get; set; }

        public Unlockables CurrentUnlockedMode { get; private set; }

        public Inventory Inventory { get; private set; }

        public PlayStatistics Statistics { get; private set; }

        public bool ChallengeRoomMode { get; private set; }

        public bool PlayingAsMerchant
        {
            get { return CurrentUnlockedMode == Unlockables.MerchantMode; }
        }

        /// <summary>
        /// The floor's place in the story, from 1; 0 in the challenge rooms and on floors outside
        /// the list.
        /// </summary>
        public int StageNumberOneBased
        {
            get { return ChallengeRoomMode ? 0 : _floorIndex + 1; }
        }

        public Floor CurrentFloor
        {
            get { return _floor; }
        }

        public Point ScrollPosition
        {
            get { return _worldViewer != null ? _worldViewer.ScrollPosition : Point.Zero; }
        }

        public Creature MainCharacter
        {
            get { return _mainCharacter; }
        }

        public int ActiveSummonsCount
        {
            // Only living summons use up souls; dead ones stay in the list until they expire.
            get { return _summons.Count(s => s.Alive); }
        }

        public int MaxSummons
        {
            get { return Inventory.SoulsTotal; }
        }

        /// <summary>
        /// The actors on the floor now.
        /// </summary>
        internal IEnumerable<Actor> Actors
        {
            get { return _actors; }
        }

        #region Modes

        public static string GetGameModeName(Unlockables mode)
        {
            switch (mode)
            {
                case Unlockables.NormalMode: return "Normal";
                case Unlockables.HardMode: return "Hard";
                case Unlockables.ChallengeRooms: return "Challenge Rooms";
                case Unlockables.ShaeduOnly: return "Shaedu Only";
                case Unlockables.MaxedOut: return "Maxed Out";
                case Unlockables.AeoxOnly: return "Aeox Only";
                case Unlockables.MaxedOutBloodfireOnly: return "Maxed Bloodfire Only";
                case Unlockables.NoBloodfire: return "No Bloodfire";
                case Unlockables.NoShaedu: return "No Shaedu";
                case Unlockables.NoAeox: return "No Aeox";
                case Unlockables.MerchantMode: return "Merchant";
                case Unlockables.VeryHard: return "Very Hard";
                case Unlockables.BeastMode: return "Beast Mode";
                case Unlockables.Summoner: return "Summoner";
                case Unlockables.Explosives: return "Explosives";
                case Unlockables.TrueEnding: return "True Ending";
                case Unlockables.Tank: return "Aeox";
                case Unlockables.Bomber: return "Bloodfire";
                // Any mode without its own name is shown by its enum name.
                default: return mode.ToString();
            }
        }

        /// <summary>
        /// Each mode's icon is its own tile on row 13 of the misc sheet.
        /// </summary>
        public Sprite GetIconForMode(Unlockables mode)
        {
            // The column is the mode's value modulo 16, so a mode with value 5 uses column 5 and
            // one with value 21 would also use column 5.
            return TileFactory.CreateMiscTile((int)mode % 16, 13);
        }

        #endregion

        #region Starting play

        public override void Initialize()
        {
            _hud = new Hud();
            _hud.SummonProvider = this;

            _toolTip = new ToolTip();
            _toolTip.Enabled = true;
            _toolTip.Visible = true;
            // The tooltip, story dialog, shop, pause menu and game-over menu are child controls.
            // The Closed handler of each one resumes or redirects play when it closes.
            AddChildControl(_toolTip);
            _storyDialog = new StoryDialog();
            _storyDialog.Closed += storyDialog_Closed;
            AddChildControl(_storyDialog);
            _merchantMenu = new MerchantMenuMode();
            _merchantMenu.Closed += merchantMenu_Closed;
            AddChildControl(_merchantMenu);
            _pauseMenu = new PauseMenu();
            _pauseMenu.Closed += pauseMenu_Closed;
            AddChildControl(_pauseMenu);
            _gameOverMenu = new NewGameOverMenu();
            _gameOverMenu.Closed += gameOverMenu_Closed;
            AddChildControl(_gameOverMenu);

            base.Initialize();
        }

        public override void Focus()
        {
            MouseCursor.Instance.Hidden = false;
            base.Focus();
        }

        /// <summary>
        /// A fresh run in normal mode with an empty inventory, on the story floors.
        /// </summary>
        public void NewGame()
        {
            // NewGame replaces the inventory and statistics and sets the mode back to normal, so
            // callers change the mode only after calling it.
            if (!IsInitialized)
                Initialize();
            Statistics = new PlayStatistics();
            // The statistics screen is given the same object, so it shows this run's numbers.
            PlayStatisticsMode.Statistics = Statistics;
            Inventory = new Inventory();
            CurrentUnlockedMode = Unlockables.NormalMode;
            ChallengeRoomMode = false;
            _floorList = FloorList.Floors;
        }

        /// <summary>
        /// A new game in the mode, on the first story floor.
        /// </summary>
        public void StartCampaign(Unlockables mode)
        {
            NewGame();
            CurrentUnlockedMode = mode;
            SoundPlayer.PlaySoundEffect(SoundEffects.UiGameStart);
            // Loading a floor only stages it; SetNextFloorNow then builds it.
            SetNextFloor(Floor.FromFile(_floorList[0]));
            SetNextFloorNow();
        }

        /// <summary>
        /// The challenge rooms, one after another, from the first.
        /// </summary>
        public void StartChallengeRooms()
        {
            NewGame();
            ChallengeRoomMode = true;
            _floorList = FloorList.ChallengeRooms;
            SetNextFloor(Floor.FromFile(_floorList[0]));
            SetNextFloorNow();
        }

        static string AutosavePath
        {
            get { return System.IO.Path.Combine(User.Settings.StorageFolder, AutosaveFileName); }
        }

        public static bool AutosaveExists
        {
            get { return File.Exists(AutosavePath); }
        }

        /// <summary>
        /// Resumes the autosaved run on its floor with its mode, inventory and statistics.
        /// </summary>
        public void ContinueFromAutosave()
        {
            Dictionary<string, string> save = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(AutosavePath))
            {
                // Each line is split at its first '=', so a value may itself contain '='. Lines
                // with no key are skipped, and a repeated key keeps its last value.
                int split = line.IndexOf('=');
                if (split > 0)
                    save[line.Substring(0, split)] = line.Substring(split + 1);
            }
            // NewGame is called first because it replaces the inventory, statistics and mode that
            // are then read from the save. It also sets the story list, so the saved floor's name
            // finds its place in it.
            NewGame();
            // All four keys written by Autosave must be present, or the dictionary lookup throws.
            CurrentUnlockedMode = (Unlockables)Enum.Parse(typeof(Unlockables), save["Mode"]);
            Inventory = Inventory.FromPassword(Password.Parse(save["Password"]));
            Statistics = PlayStatistics.Parse(save["Statistics"]);
            PlayStatisticsMode.Statistics = Statistics;
            SetNextFloor(Floor.FromFile(save["Floor"]));
            SetNextFloorNow();
        }

        void Autosave()
        {
            Directory.CreateDirectory(User.Settings.StorageFolder);
            // The four Key=value lines written here are the ones ContinueFromAutosave reads.
            File.WriteAllLines(AutosavePath, new[]
            {
                "Mode=" + CurrentUnlockedMode,
                "Floor=" + _floor.Name,
                "Password=" + Password.FromInventory(Inventory),
                "Statistics=" + Statistics
            });
        }

        public void SetNextFloor(Floor floor)
        {
            _nextFloor = floor;
        }

        public void SetNextFloorNow()
        {
            // The flag is cleared before the floor is built, so a leave request left over from the
            // old floor cannot fire again.
            _floorChangePending = false;
            StartFloor(_nextFloor);
        }

        /// <summary>
        /// Builds the floor's world with the summoner at its start; the inventory as it is now is
        /// kept for a restart, and a story floor is autosaved.
        /// </summary>
        void StartFloor(Floor floor)
        {
            _floor = floor;
            _floorIndex = Array.IndexOf(_floorList, floor.Name);
            // The copy is taken before anything on the floor can change the inventory.
            _floorStartInventory = (Inventory)Inventory.Clone();
            _actors.Clear();
            _newActors.Clear();
            _summons.Clear();
            _touching.Clear();
            _scriptsRun.Clear();
            _pendingTutorial = TutorialToolTips.None;

            // The cache is flushed and the sheet name set before the viewer and actors are built,
            // so sprites made from here on use this floor's sheet.
            LayerCacheManager.Flush();
            TileFactory.CurrentTileSheetName = floor.TileSheetName;
            _worldViewer = new WorldViewer(floor);

            _mainCharacter = new Summoner();
            _mainCharacter.Glide.MapPosition = floor.PlayerStartPosition;
            Inventory.MainCharacter = _mainCharacter;
            // The summoner is staged first, ahead of the floor's own actors.
            AddActor(_mainCharacter);
            foreach (Actor actor in WorldViewer.AllActorsInFloor(floor))
            {
                // The placeholder floor art has no stairs, merchant or gate of its own, so the exit
                // and shop icons show and a closed gate is shaded darker than the floor.
                if (actor is Exit)
                    ((Exit)actor).ShowIcon = true;
                if (actor is Shop)
                    ((Shop)actor).ShowIcon = true;
                if (actor is Gate)
                    actor.DrawColor = Color.Gray;
                AddActor(actor);
            }
            // AddActor only stages, so everything is merged into the live list here.
            // LinkSpawnersToGates scans that list and would find nothing without this step.
            AddNewActors();
            LinkSpawnersToGates();

            _hud.Hero = _mainCharacter;
            _hud.SpecialModeIcon = CurrentUnlockedMode == Unlockables.NormalMode ? null : GetIconForMode(CurrentUnlockedMode);
            SoundPlayer.PlayMusic(floor.Song);
            FollowMainCharacter();
            _floorName.Show(floor.Name);

            // Challenge rooms and floors outside the list are never autosaved.
            if (!ChallengeRoomMode && _floorIndex >= 0)
                Autosave();
        }

        /// <summary>
        /// The floor again, with the inventory it began with.
        /// </summary>
        public void RestartFloor()
        {
            // A copy is cloned again, so the kept copy stays unchanged for any later restart.
            Inventory = (Inventory)_floorStartInventory.Clone();
            StartFloor(_floor);
        }

        /// <summary>
        /// Leaves the floor for the named one, or for the next of the list; after the last story
        /// floor comes the statistics screen, after the last challenge room the title.
        /// </summary>
        public void LeaveFloor(string floorName)
        {
            // The first request of a frame wins, for example when two exits are touched at once.
            if (_floorChangePending)
                return;
            // A named floor takes priority over the list order.
            if (!string.IsNullOrEmpty(floorName))
            {
                _nextFloor = Floor.FromFile(floorName);
                _floorChangePending = true;
            }
            else if (_floorIndex >= 0 && _floorIndex + 1 < _floorList.Length)
            {
                _nextFloor = Floor.FromFile(_floorList[_floorIndex + 1]);
                _floorChangePending = true;
            }
            else if (ChallengeRoomMode)
            {
                SceneManager.SetScene(Scenes.TitleScreen);
            }
            else
            {
                // The run is over, so there is nothing left to continue; finishing it opens Hard.
                File.Delete(AutosavePath);
                User.UnlockableData.Unlock(Unlockables.HardMode);
                SceneManager.SetScene(Scenes.PlayStatistics);
            }
        }

        #endregion

        #region The world

        public void AddActor(Actor actor)
        {
            // Each actor gets its world and scroll source before it is staged, so it can query
            // them from its first Update.
            actor.GameWorld = this;
            actor.ScrollProvider = this;
            _newActors.Add(actor);
        }

        void AddNewActors()
        {
            _actors.AddRange(_newActors);
            _newActors.Clear();
        }

        /// <summary>
        /// One frame of play: every actor moves, attacks land, what the summoner steps on acts,
        /// and expired actors go.
        /// </summary>
        void UpdateWorld()
        {
            Statistics.CountFrame();
            _worldViewer.Update();
            // The loop runs over a copy, and expired actors are skipped. Removal waits until after
            // attacks and touches have been resolved.
            foreach (Actor actor in _actors.ToArray())
            {
                if (!actor.IsExpired)
                    actor.Update();
            }
            // The merge comes before ResolveAttacks, so an attack created this frame can already
            // hit.
            AddNewActors();
            ResolveAttacks();
            ActivateTouchedActors();
            _actors.RemoveAll(a => a.IsExpired);
            _summons.RemoveAll(s => s.IsExpired);
            FollowMainCharacter();

            // Focusing the game-over menu takes exclusive focus away, which stops later
            // UpdateWorld calls.
            if (_mainCharacter.State == CreatureStates.Decomposed && !_gameOverMenu.HasFocus)
                _gameOverMenu.Focus();
            // The floor switch comes last, so this frame finishes entirely on the old floor.
            if (_floorChangePending)
                SetNextFloorNow();
        }

        /// <summary>
        /// Attacks stop at what blocks them; a showing attack damages each creature it hits, and
        /// a monster killed pays its gold.
        /// </summary>
        void ResolveAttacks()
        {
            List<Creature> creatures = _actors.OfType<Creature>().ToList();
            foreach (Attack attack in _actors.OfType<Attack>())
            {
                if (attack.IsExpired)
                    continue;
                if (!CanMoveIgnoreCreatures(attack.CollisionArea, attack.ClipType))
                {
                    // An attack that reaches a blocking tile or gate is destroyed before it can
                    // damage anything.
                    attack.Destroy();
                    continue;
                }
                if (attack.Sprite == null)
                    continue;
                foreach (Creature creature in creatures)
                {
                    // A creature already dead is skipped, so a kill pays gold only to the attack
                    // that caused it.
                    if (!creature.Alive || !attack.CheckCreatureHit(creature))
                        continue;
                    creature.TakeDamage(attack);
                    // Kills of the summoner's own faction pay nothing.
                    if (!creature.Alive && creature.Faction != Factions.PlayerOne)
                        Inventory.AddGold(creature.GoldForKill);
                }
            }
        }

        /// <summary>
        /// An actor the summoner starts to touch is activated, once until they part.
        /// </summary>
        void ActivateTouchedActors()
        {
            // While the summoner is dead, contacts are neither added nor cleared.
            if (!_mainCharacter.Alive)
                return;
            Rectangle area = _mainCharacter.CollisionArea;
            foreach (Actor actor in _actors.ToArray())
            {
                if (actor is Creature || actor is Attack || actor.IsExpired)
                    continue;
                // Parting removes the actor from the set, so touching it again later activates it
                // again. HashSet.Add returns true only on a new entry.
                if (!area.Intersects(actor.CollisionArea))
                    _touching.Remove(actor);
                else if (_touching.Add(actor))
                    actor.Activate(_mainCharacter);
            }
        }

        void FollowMainCharacter()
        {
            // Adding 8 gives the centre of the summoner's 16-pixel tile, and subtracting half the
            // screen width (tiles × 8) centres the view on it. For example, with 20 tiles across
            // and the summoner at x 200, 208 − 160 = 48. The bounds check then keeps the view
            // within its limits.
            _worldViewer.ScrollTo(new Point(_mainCharacter.Glide.X + 8 - SoulcasterGame.ScreenWidthInTiles * 8,
                _mainCharacter.Glide.Y + 8 - SoulcasterGame.ScreenHeightInTiles * 8));
            _worldViewer.BoundsCheckScroll();
        }

        /// <summary>
        /// A spawner whose walkable area is closed off from the summoner's start by gates waits
        /// until one of those gates opens.
        /// </summary>
        void LinkSpawnersToGates()
        {
            List<Gate> gates = _actors.OfType<Gate>().ToList();
            foreach (Spawner spawner in _actors.OfType<Spawner>())
            {
                // A flood fill runs from the spawner's tile over walkable floor. A gate that
                // blocks walkers stops the fill at its tile and is recorded. Gates that walkers
                // can pass are filled through like open floor.
                HashSet<MapGridPosition> area = new HashSet<MapGridPosition>();
                HashSet<Gate> closingGates = new HashSet<Gate>();
                Queue<MapGridPosition> queue = new Queue<MapGridPosition>();
                // The spawner's own tile always starts the fill, even if its collision blocks
                // walking.
                area.Add(spawner.Glide.MapPosition);
                queue.Enqueue(spawner.Glide.MapPosition);
                while (queue.Count > 0)
                {
                    MapGridPosition tile = queue.Dequeue();
                    foreach (Directions step in PathMap.Steps)
                    {
                        MapGridPosition next = PathMap.Move(tile, step);
                        if (area.Contains(next) || !_floor.Contains(next) || BlocksWalking(_floor.GetCollision(next)))
                            continue;
                        Gate gate = gates.Find(g => g.Glide.MapPosition == next && BlocksWalking(g.CollisionType));
                        if (gate != null)
                        {
                            closingGates.Add(gate);
                            continue;
                        }
                        area.Add(next);
                        queue.Enqueue(next);
                    }
                }
                // If the summoner's start can be reached without passing a gate, the spawner is
                // left unlinked.
                if (!area.Contains(_floor.PlayerStartPosition))
                {
                    foreach (Gate gate in closingGates)
                        gate.LinkToSpawner(spawner);
                }
            }
        }

        #endregion

        #region What the summoner does

        public override void HandleInput()
        {
            if (_floor == null)
                return;
            // Backing out pauses the audio, and pauseMenu_Closed resumes it; nothing else is
            // handled that frame.
            if (MyController.NavigateBack)
            {
                SoundPlayer.PauseAudio();
                _pauseMenu.Focus();
                return;
            }
            if (!_mainCharacter.Alive)
                return;
            // Each action is checked on its own, so several can happen in the same frame.
            if (MyController.IsActionPressed(PlayerActions.SummonArcher))
                TrySummon(CreatureTypes.Archer);
            if (MyController.IsActionPressed(PlayerActions.SummonTank))
                TrySummon(CreatureTypes.Tank);
            if (MyController.IsActionPressed(PlayerActions.SummonBomber))
                TrySummon(CreatureTypes.Bomber);
            if (MyController.IsActionPressed(PlayerActions.DispelSummons))
                DispelSummons();
            if (MyController.IsActionPressed(PlayerActions.UseScroll))
            {
                if (Inventory.TryUseScroll())
                    UseScroll();
                else
                    SoundPlayer.PlaySoundEffect(SoundEffects.UiCannotSummon);
            }
            if (MyController.ClickToMove)
                WalkToClickedTile();
        }

        /// <summary>
        /// Calls a held hero onto a free tile beside the summoner, the faced one first, while
        /// there are souls to spare.
        /// </summary>
        internal void TrySummon(CreatureTypes heroType)
        {
            // Each living summon uses one soul out of the inventory's total.
            if (ActiveSummonsCount >= MaxSummons)
            {
                _toolTip.Show("Not enough souls.");
                SoundPlayer.PlaySoundEffect(SoundEffects.UiCannotSummon);
                return;
            }
            MapGridPosition? tile = FreeTileBesideSummoner();
            // The inventory is asked for a summon only once a free tile has been found.
            Summon summon = tile.HasValue ? Inventory.TrySummon(heroType) : null;
            if (summon == null)
            {
                SoundPlayer.PlaySoundEffect(SoundEffects.UiCannotSummon);
                return;
            }
            summon.Glide.MapPosition = tile.Value;
            summon.Facing = _mainCharacter.Facing;
            AddActor(summon);
            _summons.Add(summon);
            Statistics.CountSummon(heroType);
            SoundPlayer.PlaySoundEffect(SoundEffects.Summon);
            // Four birth effects are added to follow the new summon.
            for (int i = 0; i < 4; i++)
                AddActor(new SoulBirthSprite(summon.Glide.PositionVector, summon));
        }

        MapGridPosition? FreeTileBesideSummoner()
        {
            MapGridPosition here = _mainCharacter.Glide.MapPosition;
            // The faced direction is tried first, then every direction in PathMap order. The first
            // walkable tile that no creature occupies is used.
            foreach (Directions step in new[] { _mainCharacter.Facing }.Concat(PathMap.Steps))
            {
                MapGridPosition tile = PathMap.Move(here, step);
                Rectangle area = TileArea(tile);
                // A null mover means the summoner itself counts as an occupant. A step that leaves
                // the position unchanged is rejected.
                if (tile != here && CanMoveIgnoreCreatures(area, ClipTypes.Walking) && !IsOccupied(area, null))
                    return tile;
            }
            return null;
        }

        internal void DispelSummons()
        {
            // The sound plays only if a living summon exists, but every summon in the list is told
            // to dispel. The loop runs over a copy of the list.
            if (ActiveSummonsCount > 0)
                SoundPlayer.PlaySoundEffect(SoundEffects.DispelSummons);
            foreach (Summon summon in _summons.ToArray())
                summon.Dispel();
        }

        /// <summary>
        /// Strikes land on every tile within two of the summoner, a little apart in time.
        /// </summary>
        public void UseScroll()
        {
            SoundPlayer.PlaySoundEffect(SoundEffects.UseWizardScroll);
            for (int x = -2; x <= 2; x++)
            {
                for (int y = -2; y <= 2; y++)
                {
                    // The 5×5 block around the summoner, less its own tile, gives 24 strikes, each
                    // 16 pixels apart.
                    if (x == 0 && y == 0)
                        continue;
                    Vector2 position = _mainCharacter.Glide.PositionVector + new Vector2(x * 16, y * 16);
                    ScrollAttack strike = new ScrollAttack(_mainCharacter, ScrollStrikeDamage, position,
                        TileFactory.CreateMiscTile(new TileIndex(8, 0), 4, 0.25f));
                    // Each strike waits a random number of frames from RandomNumber(0, 20), which
                    // scatters the hits in time.
                    strike.Wait(SoulcasterGame.RandomNumber(0, 20));
                    AddActor(strike);
                }
            }
        }

        void WalkToClickedTile()
        {
            Point mouse = MyController.MousePosition;
            Point screen = SoulcasterGame.ScreenPositionFromWindowPosition(mouse.X, mouse.Y);
            // Clicks outside the screen width or below the tile rows are ignored.
            if (screen.X < 0 || screen.Y < 0 || screen.X >= SoulcasterGame.ScreenWidth || screen.Y >= SoulcasterGame.ScreenHeightInTiles * 16)
                return;
            // Adding the scroll turns a screen pixel into a floor pixel before it is converted to
            // a tile.
            MapGridPosition target = MapGridPosition.FromPixelPosition(screen.X + ScrollPosition.X, screen.Y + ScrollPosition.Y);
            if (!_floor.Contains(target))
                return;
            // The path map is built toward the clicked tile and then walked from the summoner's
            // tile. When no walkable path exists the result is null and the click does nothing.
            Actors.Creatures.Path path = WalkingPathsTo(target).GetPath(_mainCharacter.Glide.MapPosition, target);
            if (path == null)
                return;
            _mainCharacter.ClickPath = path;
            AddActor(new MoveTarget(target));
        }

        #endregion

        #region Floor things

        /// <summary>
        /// Opens every gate of the group and, the first time only, runs the group's script.
        /// </summary>
        public void ActivateGateGroup(GateGroups group)
        {
            // The matching gates are copied to a list first, so activating them cannot disturb the
            // enumeration.
            foreach (Gate gate in _actors.OfType<Gate>().Where(g => g.GateGroup == group && !g.IsExpired).ToList())
                gate.Activate();
            // The script runs only the first time the group fires on a floor, but the gates are
            // activated every time.
            if (_scriptsRun.Add(group))
                RunScript(_floor.GetScript(group));
        }

        /// <summary>
        /// Plays the script's song and sound, shows its story and then its tutorial.
        /// </summary>
        void RunScript(ScriptDefinition script)
        {
            if (script == null)
                return;
            if (script.ActivatedSong != Songs.None)
                SoundPlayer.PlayMusic(script.ActivatedSong);
            // Stone gate opening uses the gate-destroyed sound. Any other value is matched by
            // name, so each name must also exist in SoundEffects or Enum.Parse throws.
            if (script.ActivatedSoundEffect == ScriptSoundEffects.StoneGateOpen)
                SoundPlayer.PlaySoundEffect(SoundEffects.GateDestroyed);
            else if (script.ActivatedSoundEffect != ScriptSoundEffects.None)
                SoundPlayer.PlaySoundEffect((SoundEffects)Enum.Parse(typeof(SoundEffects), script.ActivatedSoundEffect.ToString()));
            if (script.StorySequence != null && !script.StorySequence.IsEmpty)
            {
                // When there is a story, its tutorial waits for storyDialog_Closed so the two are
                // not shown at once.
                _pendingTutorial = script.ActivatedTutorial;
                _storyDialog.Show(script.StorySequence);
            }
            else if (script.ActivatedTutorial != TutorialToolTips.None)
            {
                _toolTip.ShowTutorial(script.ActivatedTutorial);
            }
        }

        void storyDialog_Closed(object sender, EventArgs e)
        {
            if (_pendingTutorial != TutorialToolTips.None)
                _toolTip.ShowTutorial(_pendingTutorial);
            _pendingTutorial = TutorialToolTips.None;
        }

        public void OpenShop()
        {
            _merchantMenu.Inventory = Inventory;
            _merchantMenu.Focus();
        }

        void merchantMenu_Closed(object sender, EventArgs e)
        {
            // When the shop closes, the floor's own song is started again.
            SoundPlayer.PlayMusic(_floor.Song);
        }

        void pauseMenu_Closed(object sender, EventArgs e)
        {
            SoundPlayer.ResumeAudio();
            if (_pauseMenu.RestartLevelSelected)
                RestartFloor();
            else if (_pauseMenu.QuitToTitleSelected)
                SceneManager.SetScene(Scenes.TitleScreen);
        }

        void gameOverMenu_Closed(object sender, EventArgs e)
        {
            if (_gameOverMenu.RestartLevelSelected)
                RestartFloor();
            else if (_gameOverMenu.QuitToTitleSelected)
                SceneManager.SetScene(Scenes.TitleScreen);
        }

        #endregion

        #region Frame

        public override void Update()
        {
            // The world moves only while no menu or dialog holds focus, but the HUD and floor name
            // keep updating regardless.
            if (_floor != null && HasExclusiveFocus)
                UpdateWorld();
            if (_floor != null)
            {
                _hud.Update();
                _floorName.Update();
            }
            base.Update();
        }

        public override void Draw()
        {
            if (_floor == null)
            {
                base.Draw();
                return;
            }
            if (DebugSettings.DrawCollisionBackground)
                DrawCollisionTiles(1f);
            else
                _worldViewer.DrawGroundLevel(SpriteBatch);
            if (DebugSettings.DrawColoredBorderArea)
                DrawBorderArea();

            // Actors are drawn in DrawOrder and then by ActorComparer within the same order. Those
            // above the sky are drawn after the sky layer so they cover it.
            List<Actor> actors = _actors.Where(a => !a.IsExpired).OrderBy(a => a.DrawOrder).ThenBy(a => a, new ActorComparer()).ToList();
            foreach (Actor actor in actors.Where(a => a.DrawOrder != DrawOrders.AboveSky))
                actor.Draw();
            _worldViewer.DrawSkyLevel(SpriteBatch);
            foreach (Actor actor in actors.Where(a => a.DrawOrder == DrawOrders.AboveSky))
                actor.Draw();

            if (DebugSettings.DrawFloorCollisions)
                DrawCollisionTiles(0.5f);
            if (DebugSettings.DrawCollisionActors)
            {
                foreach (Actor actor in actors)
                    actor.DrawCollisionArea(SpriteBatch);
            }

            _floorName.Draw(SpriteBatch);
            _hud.Draw(SpriteBatch);
            if (DebugSettings.ShowTimer)
                SpriteBatch.DrawString(SoulcasterGame.MainFont, Statistics.TotalTimeString, new Vector2(4, 4), Color.White);
            base.Draw();
        }

        /// <summary>
        /// Fills the screen beyond the floor's edges.
        /// </summary>
        void DrawBorderArea()
        {
            Color color = Color.DarkSlateGray;
            int screenWidth = SoulcasterGame.ScreenWidth;
            int screenHeight = SoulcasterGame.ScreenHeightInTiles * 16;
            Rectangle floor = new Rectangle(-ScrollPosition.X, -ScrollPosition.Y, _floor.GridWidth * 16, _floor.GridHeight * 16);
            // Four strips cover the areas above, below, left and right of the floor. Math.Max
            // keeps a strip at zero size where the floor reaches the screen edge. For example,
            // with a scroll X of -32 the floor starts 32 pixels in, so the left strip is 32 pixels
            // wide.
            SpriteBatch.Draw(SoulcasterGame.whiteTile, new Rectangle(0, 0, screenWidth, Math.Max(0, floor.Top)), color);
            SpriteBatch.Draw(SoulcasterGame.whiteTile, new Rectangle(0, floor.Bottom, screenWidth, Math.Max(0, screenHeight - floor.Bottom)), color);
            SpriteBatch.Draw(SoulcasterGame.whiteTile, new Rectangle(0, floor.Top, Math.Max(0, floor.Left), floor.Height), color);
            SpriteBatch.Draw(SoulcasterGame.whiteTile, new Rectangle(floor.Right, floor.Top, Math.Max(0, screenWidth - floor.Right), floor.Height), color);
        }

        /// <summary>
        /// Shades every tile by its collision: walls red, trenches and water blue, open green.
        /// </summary>
        void DrawCollisionTiles(float alpha)
        {
            for (int y = 0; y < _floor.GridHeight; y++)
            {
                for (int x = 0; x < _floor.GridWidth; x++)
                {
                    CollisionTypes collision = _floor.GetCollision(new MapGridPosition(x, y));
                    Color color = collision == CollisionTypes.None ? Color.DarkGreen
                        : BlocksFlying(collision) ? Color.DarkRed : Color.DarkBlue;
                    SpriteBatch.Draw(SoulcasterGame.whiteTile, new Rectangle(x * 16 - ScrollPosition.X, y * 16 - ScrollPosition.Y, 16, 16), color * alpha);
                }
            }
        }

        #endregion
    }
}
