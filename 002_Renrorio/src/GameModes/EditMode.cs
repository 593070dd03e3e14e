/*
 * Runs the in-game map editor screen. SetFloor binds a Floor, builds a WorldViewer over it,
 * subscribes to the floor's change events and shows the companion MainEditor form. After that,
 * each frame HandleInput scrolls the view or jumps into play mode, and Update ticks the floor's
 * actors and turns mouse clicks into LeftClick/RightClick calls on the form's current layer
 * editor. Draw stacks the ground, actors, sky, overlays and highlights according to the form's
 * layer selector toggles. SetFloor must run before Update or Draw, and Initialize must run before
 * Draw, because those create the view, actor list, form and static textures they use.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using Renrorio.Actors;
using Renrorio.Actors.Creatures;
using Renrorio.Editor;
using Renrorio.Graphics;
using Renrorio.Menus;
using Renrorio.MapData;

namespace Renrorio.GameModes
{
    /// <summary>
    /// Acts as the scroll provider for the actors and icons it draws, so they are positioned
    /// relative to this editor's view.
    /// </summary>
    public class EditMode : Control, IScrollPositionProvider, IControllable
    {
        /// <summary>
        /// Replaced with a new viewer on every SetFloor call.
        /// </summary>
        private WorldViewer _worldView;

        /// <summary>
        /// Copied from the view at the end of every Update and re-applied in SetFloor, so a newly
        /// loaded floor opens at the same offset.
        /// </summary>
        private Point _savedScrollPosition;

        private MainEditor _editorForm;

        /// <summary>
        /// Null until SetFloor runs. CurrentFloor_ThingsListChanged replaces the whole list.
        /// </summary>
        private List<Actor> _actors;
        /// <summary>
        /// Rebuilt together with the actor list. The icons are only drawn in Collision edit mode.
        /// </summary>
        List<TriggerOrGateIcon> _scriptItemIcons = new List<TriggerOrGateIcon>();

        /// <summary>
        /// The cell under the mouse in screen tiles, not map tiles. CheckMouseClick adds the scroll
        /// offset itself.
        /// </summary>
        private MapGridPosition _mouseGridPosition;

        /// <summary>
        /// Remembers whether a button was down at the previous check, so a held button does not
        /// fire again on the same cell.
        /// </summary>
        private ButtonState _lastMouseClickState;

        private static Texture2D mouseBox;

        private static Texture2D grayBlock;

        private static Sprite startPositionTile;

        /// <summary>
        /// Half-alpha white, used both to wash out the ground and to tint gates.
        /// </summary>
        static Color FadedColor = new Color(1, 1, 1, 0.5f);

        /// <summary>
        /// Starts far off the map, so the very first click never matches a previous cell.
        /// </summary>
        private MapGridPosition lastDrawnPosition = new MapGridPosition(-100, -100);

        public Point ScrollPosition
        {
            get
            {
                return _worldView.ScrollPosition;
            }
        }

        /// <summary>
        /// The floor currently being edited.
        /// </summary>
        public Floor CurrentFloor { get; private set; }

        /// <summary>
        /// Set the floor to be worked on.
        /// </summary>
        /// <param name="f"></param>
        public void SetFloor(Floor f)
        {
            CurrentFloor = f;

            // Both handlers read CurrentFloor, so they act on the floor just assigned above.
            CurrentFloor.ThingsListChanged += new EventHandler(CurrentFloor_ThingsListChanged);
            CurrentFloor.BaseLayerChanged += new EventHandler(CurrentFloor_BaseLayerChanged);

            _worldView = new WorldViewer(CurrentFloor);
            _worldView.ScrollSpeed = 8;

            // Called directly to build the initial actor list and icons, because the event only
            // fires on later changes. The handler ignores its sender and args, so passing nulls is
            // fine.
            CurrentFloor_ThingsListChanged(null, null);

            SoundPlayer.PlayMusic(Songs.EditorTheme);

            // The form is created once and reused for later floors. Its combo-box event loads
            // another floor and calls back into SetFloor.
            if (_editorForm == null)
            {
                _editorForm = new MainEditor();
                _editorForm.FloorScreenWidthInTiles = SoulcasterGame.ScreenWidthInTiles;
                _editorForm.FloorScreenHeightInTiles = SoulcasterGame.ScreenHeightInTiles;
                _editorForm.FloorComboBoxIndexChanged += MainEditor_OnFloorComboBoxIndexChanged;
            }
            _editorForm.SetFloor(CurrentFloor);

            _editorForm.Show();

            // Restores the offset saved by the last Update. The next Update then bounds-checks it
            // against this floor.
            _worldView.ScrollTo(_savedScrollPosition);
        }


        /// <summary>
        /// Handle a change to the base layer.
        /// </summary>
        private void CurrentFloor_BaseLayerChanged(object sender, EventArgs e)
        {
            // Replaces the view's base layer with one built from the floor's current tile,
            // auto-scroll speed and scroll lock.
            _worldView.SetBaseLayer(new BaseLayerBackgroundView(CurrentFloor.BaseLayerTile, CurrentFloor.BaseLayerAutoScrollSpeed, CurrentFloor.BaseLayerScrollLock));
        }

        /// <summary>
        /// Rebuild the actors list when something in the floor has changed.
        /// </summary>
        void CurrentFloor_ThingsListChanged(object sender, EventArgs e)
        {
            // Each actor gets this editor as its scroll provider, so it draws offset by the
            // editor's scroll.
            _actors = WorldViewer.AllActorsInFloor(CurrentFloor);
            foreach (Actor a in _actors)
            {
                a.ScrollProvider = this;
            }
            _scriptItemIcons = CreateScriptItemIcons(CurrentFloor);
        }


        /// <summary>
        /// Find all of the triggers and gates on the Floor, and create lightweight instances to put on the EditMode screen
        /// so the design can better see when a script action occurs.
        /// </summary>
        static List<TriggerOrGateIcon> CreateScriptItemIcons(Floor floor)
        {
            // Only trigger and gate definitions produce icons. A floor without any returns an
            // empty list.
            List<TriggerOrGateIcon> scriptItemIcons = new List<TriggerOrGateIcon>();

            foreach (ThingDefinition item in floor.GetThings())
            {
                if (item is TriggerDefinition || item is GateDefinition)
                {
                    scriptItemIcons.Add(new TriggerOrGateIcon(item));
                }
            }

            return scriptItemIcons;
        }



        #region IControllable

        /// <summary>
        /// Handle any input this instance expects.  
        /// </summary>
        public override void HandleInput()
        {
            // Only one direction is applied per call, and vertical input overrides horizontal. For
            // example, holding East and North scrolls North only. Cursor and walk inputs are
            // treated alike.
            Directions moveDirection = Directions.None;

            if (MyController.CursorDirectionX == Directions.East || MyController.WalkDirectionX == Directions.East)
            {
                moveDirection = Directions.East;
            }
            else if (MyController.CursorDirectionX == Directions.West || MyController.WalkDirectionX == Directions.West)
            {
                moveDirection = Directions.West;
            }
            if (MyController.CursorDirectionY == Directions.North || MyController.WalkDirectionY == Directions.North)
            {
                moveDirection = Directions.North;
            }
            else if (MyController.CursorDirectionY == Directions.South || MyController.WalkDirectionY == Directions.South)
            {
                moveDirection = Directions.South;
            }

            if (moveDirection != Directions.None)
            {
                // Moves the scroll target by one tile's width in pixels.
                _worldView.Scroll.MoveTargetPosition(moveDirection, SoulcasterGame.SpriteSize);
            }

            // The debug restart plays the floor being edited. It hides the form, closes this
            // control, starts a new game in action mode, queues this floor, applies it at once and
            // then switches scenes.
            if (MyController.CheatDebugAction == PlayerActions.DebugRestartLevel)
            {
                _editorForm.HideMe();
                Close();
                SceneManager.ActionMode.NewGame();
                SceneManager.ActionMode.SetNextFloor(CurrentFloor);
                SceneManager.ActionMode.SetNextFloorNow();
                SceneManager.SetScene(Scenes.Action);
            }

            base.HandleInput();
        }

        /// <summary>
        /// Update in-edit mode.
        /// </summary>
        public override void Update()
        {
            // Actors are updated every frame while editing, not only in play.
            foreach (Actor ac in _actors)
            {
                ac.Update();
            }


            MouseState mouseState = Mouse.GetState();
            // Converts the mouse pixel position into a screen-tile cell. The mouse is read here,
            // not in HandleInput.
            _mouseGridPosition = SoulcasterGame.GridPositionFromMousePosition(mouseState.X, mouseState.Y);

            CheckMouseClick(_mouseGridPosition, mouseState);

            // The view is updated and bounds-checked before its position is saved, so the saved
            // scroll is the checked value.
            _worldView.Update();
            _worldView.BoundsCheckScroll();
            _savedScrollPosition = _worldView.ScrollPosition;

            base.Update();
        }

        public void HideForm()
        {
            // The form only exists after the first SetFloor.
            if (_editorForm != null)
            {
                _editorForm.Hide();
            }
        }


        /// <summary>
        /// Handle a change in the floor selected from the Editor.  This requires reloading a new map.
        /// </summary>
        /// <param name="floorName">the newly selected level</param>
        void MainEditor_OnFloorComboBoxIndexChanged(string floorName)
        {
            // Loads the named floor from file. SetFloor then rebuilds the view and actor list and
            // restarts the editor music, while keeping the same form.
            Floor selectedFloor = Floor.FromFile(floorName);
            SetFloor(selectedFloor);
            _editorForm.SetFloor(CurrentFloor);
        }


        /// <summary>
        /// Check if the mouse has been clicked over a map-sized area; if so, perform the action.
        /// </summary>
        /// <param name="mapPosition">the position of the click on a map grid</param>
        /// <param name="mouseState">the state of the mouse (button 1 and 2)</param>
        void CheckMouseClick(MapGridPosition mapPosition, MouseState mouseState)
        {
            // Ignores the mouse while another window, such as the editor form, has focus. Clicks
            // made on the form therefore don't paint the map.
            if (HostGame.IsActive == false)
            {
                return;
            }


            // Layer visibility is copied from the form here, after the activity check, so it only
            // refreshes while the game window is active.
            _worldView.DrawFloorLayer = _editorForm.LayerSelector.ShowFloorBackground;
            _worldView.DrawSkyLayer = _editorForm.LayerSelector.ShowSkyLayer;

            // if the mouse is outside the visible portion of the map, don't do anything
            if (mapPosition.X < 0 || mapPosition.X >= SoulcasterGame.ScreenWidthInTiles || mapPosition.Y < 0 ||
                mapPosition.Y >= SoulcasterGame.ScreenHeightInTiles)
            {
                return;
            }

            // Screen tile plus scroll in tiles, e.g. scroll 40 adds 2 tiles.
            MapGridPosition highlightPosition = new MapGridPosition(mapPosition.X + this.ScrollPosition.X / SoulcasterGame.SpriteSize, mapPosition.Y + this.ScrollPosition.Y / SoulcasterGame.SpriteSize);
            // Rejects cells past the floor's edge, for example when the floor is smaller than the
            // screen.
            if (highlightPosition.X < 0 || highlightPosition.X >= CurrentFloor.GridWidth || highlightPosition.Y < 0 ||
                highlightPosition.Y >= CurrentFloor.GridHeight)
            {
                return;
            }

            // Mouse Button LEFT  =  Draw some thing in the current layer
            if (mouseState.LeftButton == ButtonState.Pressed)
            {
                // A held button fires once per cell. Dragging paints each new cell once, while
                // resting on one cell does nothing further. Left and right share
                // lastDrawnPosition, so switching buttons on the same cell while held does not
                // fire.
                if (_lastMouseClickState == ButtonState.Pressed &&
                    this.lastDrawnPosition == highlightPosition)
                {
                    return;
                }

                _lastMouseClickState = ButtonState.Pressed;
                _editorForm.LayerEditorPanel.CurrentEditor.LeftClick(CurrentFloor, highlightPosition);

            } // Mouse Button RIGHT = Erase the current layer
            else if (mouseState.RightButton == ButtonState.Pressed)
            {
                if (_lastMouseClickState == ButtonState.Pressed && this.lastDrawnPosition == highlightPosition)
                {
                    return;
                }

                _lastMouseClickState = ButtonState.Pressed;
                _editorForm.LayerEditorPanel.CurrentEditor.RightClick(CurrentFloor, highlightPosition);
            }
            else
            {
                // Releasing both buttons resets the state, so the next press on the same cell
                // fires again.
                _lastMouseClickState = ButtonState.Released;
            }

            // Only reached when the click was not skipped. A skipped click leaves the position
            // unchanged, which equals this value anyway.
            this.lastDrawnPosition = highlightPosition;
        }

        /// <summary>
        /// Draw the EditMode screen.
        /// </summary>
        public override void Draw()
        {
            // The order of the sections below is the drawing order, so later layers cover earlier
            // ones.
            if (_editorForm.LayerSelector.ShowFloorBackground)
            {
                _worldView.DrawGroundLevel(SpriteBatch);
            }

            if (_editorForm.LayerSelector.CurrentEditMode == LayerEditModes.Collision ||
                _editorForm.LayerSelector.CurrentEditMode == LayerEditModes.Decorations)
            {
                // A translucent white rectangle over the whole viewport. It is drawn after the
                // ground and before everything else, so only the ground looks faded.
                SpriteBatch.Draw(SoulcasterGame.whiteTile, new Rectangle(0, 0,
                                    SpriteBatch.GraphicsDevice.Viewport.Width,
                                    SpriteBatch.GraphicsDevice.Viewport.Height), FadedColor);

            }

            if (_editorForm.LayerSelector.ShowDecorations)
            {
                // Actors are drawn in separate passes by type, each gated by its own toggle. An
                // actor matching more than one type is drawn once per matching pass.
                foreach (Actor ac in _actors)
                {
                    if (ac is Decoration)
                    {
                        ac.Draw();
                    }
                }
            }

            if (_editorForm.LayerSelector.ShowTriggers)
            {
                foreach (Actor ac in _actors)
                {
                    if (ac is Trigger)
                    {
                        ac.Draw();
                    }
                }
            }

            if (_editorForm.LayerSelector.ShowSpawners)
            {
                foreach (Actor ac in _actors)
                {
                    if (ac is Spawner)
                    {
                        ac.Draw();
                    }
                }
            }

            if (_editorForm.LayerSelector.ShowPickupItems)
            {
                foreach (Actor ac in _actors)
                {
                    if (ac is PickupItem)
                    {
                        ac.Draw();
                    }
                }
            }


            if (_editorForm.LayerSelector.ShowGates)
            {
                foreach (Actor ac in _actors)
                {
                    Gate gate = ac as Gate;
                    if (gate!=null)
                    {
                        // Gates are faded in Gates and DisplayedGates modes and drawn white
                        // otherwise. The colour is set every frame because it stays on the gate
                        // between frames.
                        switch (_editorForm.LayerSelector.CurrentEditMode)
                        {
                            case LayerEditModes.Gates:
                            case LayerEditModes.DisplayedGates:
                                gate.DrawColor = FadedColor;
                                break;
                            default:
                                gate.DrawColor = Color.White;
                                break;
                        }

                        gate.Draw();

                        if (_editorForm.LayerSelector.CurrentEditMode == LayerEditModes.Collision && _editorForm.ShowGateCollision)
                        {
                            // Subtracting the scroll turns the gate's world pixel position into
                            // screen pixels.
                            DrawCollisionOverlayTile(gate.Glide.PositionVector - new Vector2(ScrollPosition.X, ScrollPosition.Y), gate.CollisionType, this.SpriteBatch);
                        }
                    }
                }
            }

            // The grid flag is set every frame, before the sky draws.
            _worldView.SkyLayer.DrawGrid = _editorForm.LayerSelector.ShowGrid;

            if (_editorForm.LayerSelector.ShowSkyLayer)
            {
                _worldView.DrawSkyLevel(SpriteBatch);
            }

            if (_editorForm.LayerSelector.ShowSpecialZoneIcons)
            {
                // Start cell times SpriteSize, minus scroll, gives screen pixels. For example,
                // with SpriteSize 16, start X 5 and scroll X 40, the tile is drawn at x 40.
                startPositionTile.DrawPosition = new Point(SoulcasterGame.SpriteSize * CurrentFloor.PlayerStartPosition.X - _worldView.ScrollPosition.X, SoulcasterGame.SpriteSize * CurrentFloor.PlayerStartPosition.Y - _worldView.ScrollPosition.Y);
                startPositionTile.Draw();

                foreach (Actor ac in _actors)
                {
                    // ShowIcon is set to true on each drawn shop and exit, and this code never
                    // sets it back.
                    if (ac is Shop)
                    {
                        (ac as Shop).ShowIcon = true;
                        ac.Draw();
                    }
                    if (ac is Exit)
                    {
                        (ac as Exit).ShowIcon = true;
                        ac.Draw();
                    }
                }
            }


            if (_editorForm.LayerSelector.ShowCollision)
            {
                DrawCollisionMapOverlay(SpriteBatch);
            }

            // No matter what layer is being shown, the code can always highlight the map square, usually for preview purposes
            MapGridPosition highlightPosition = _editorForm.HighlightPosition;

            // The highlight comes from the form, not the mouse. The box is 24 pixels square and
            // starts 4 pixels up and left of the tile's screen corner. With SpriteSize 16, that
            // frames the tile with a 4-pixel margin.
            Rectangle highlightRectangle = new Rectangle(highlightPosition.X * SoulcasterGame.SpriteSize - _worldView.ScrollPosition.X - 4, highlightPosition.Y * SoulcasterGame.SpriteSize - _worldView.ScrollPosition.Y - 4, 24, 24);

            SpriteBatch.Draw(mouseBox, highlightRectangle, Color.Wheat);


            if (_editorForm.LayerSelector.CurrentEditMode == LayerEditModes.Collision)
            {
                foreach (TriggerOrGateIcon scriptIcon in _scriptItemIcons)
                {
                    // The scroll provider is assigned here because the icons are rebuilt without
                    // one.
                    scriptIcon.ScrollProvider = this;
                    scriptIcon.Draw();
                }
            }

            // Drawn last, so the cursor sits above every layer.
            DrawMouseCursor(SpriteBatch);
        }

        /// <summary>
        /// Instance of this EditMode
        /// </summary>
        public static EditMode Instance
        {
            // Returns null if the editor scene is not an EditMode.
            get { return SceneManager.GetScene(Scenes.Editor) as EditMode; }
        }


        #endregion

        /// <summary>
        /// Standard initialization.  Loads the graphics used by the editor.
        /// </summary>
        public override void Initialize()
        {
            // These are static fields, shared by every EditMode and by MainEditor.
            MainEditor.TilesetsDataPath = SoulcasterGame.ContentEditorSaveDirectory + "/Tilesets/";
            mouseBox = SoulcasterGame.ContentManager.Load<Texture2D>("PurpleBox");
            grayBlock = SoulcasterGame.ContentManager.Load<Texture2D>("grayblock");
            startPositionTile = TileFactory.CreateMiscTile(new TileIndex(13, 15));

            base.Initialize();
        }

        /// <summary>
        /// Draw an indicator of where the mouse is.
        /// </summary>
        private void DrawMouseCursor(SpriteBatch spriteBatch)
        {

            // Uses the screen-tile cell without subtracting scroll, so the cursor snaps to screen
            // tiles whatever the scroll offset.
            Vector2 drawPosition = new Vector2((_mouseGridPosition.X * SoulcasterGame.SpriteSize), (_mouseGridPosition.Y * SoulcasterGame.SpriteSize));
            Color color = new Color(255, 255, 255, 192);
            spriteBatch.Draw(mouseBox, drawPosition, color);
        }


        /// <summary>
        /// Draw the collision map
        /// </summary>
        /// <param name="spriteBatch"></param>
        private void DrawCollisionMapOverlay(SpriteBatch spriteBatch)
        {
            // Rows run from -1 to ScreenHeightInTiles inclusive, to cover part-tiles when the
            // scroll is not tile-aligned. Columns run from -1 to ScreenWidthInTiles - 1.
            for (int y = -1; y < SoulcasterGame.ScreenHeightInTiles + 1; y++)
            {
                // The map row is the screen row plus the whole tiles scrolled. For example, with
                // SpriteSize 16 and scroll Y 40, screen row 0 is map row 2. Rows outside the floor
                // are skipped.
                int yOffset = y + (this.ScrollPosition.Y / SoulcasterGame.SpriteSize);
                if (yOffset >= CurrentFloor.GridHeight || yOffset < 0)
                {
                    continue;
                }

                for (int x = -1; x < SoulcasterGame.ScreenWidthInTiles; x++)
                {
                    int xOffset = x + (this.ScrollPosition.X / SoulcasterGame.SpriteSize);
                    if (xOffset >= CurrentFloor.GridWidth || xOffset < 0)
                    {
                        continue;
                    }
                    Vector2 drawPosition = GetDrawPositionFromCoordinates(x, y);
                    DrawCollisionOverlayTile(drawPosition, CurrentFloor.GetCollision(new MapGridPosition(xOffset, yOffset)), spriteBatch);
                }
            }
        }

        /// <summary>
        /// Compute a draw position based on tile coordinates.
        /// </summary>
        /// <returns>result</returns>
        private Vector2 GetDrawPositionFromCoordinates(int x, int y)
        {
            // Shifts each tile by the part-tile remainder of the scroll. For example, with scroll
            // 40 and SpriteSize 16 the remainder is 8, so column 0 draws at -8 and column -1 at
            // -24.
            return new Vector2((x * SoulcasterGame.SpriteSize - (this.ScrollPosition.X % SoulcasterGame.SpriteSize)), (y * SoulcasterGame.SpriteSize - (this.ScrollPosition.Y % SoulcasterGame.SpriteSize)));
        }

        /// <summary>
        /// Draw a single tile of the collision map.
        /// </summary>
        /// <param name="drawPosition">position to draw</param>
        /// <param name="collision">the collision type to draw</param>
        /// <param name="spriteBatch"></param>
        private void DrawCollisionOverlayTile(Vector2 drawPosition, CollisionTypes collision, SpriteBatch spriteBatch)
        {
            // Yellow at 192 alpha is used for any collision type not listed below. The listed
            // types use half-alpha colours.
            Color col = new Color(255, 255, 0, 192);
            switch (collision)
            {
                case CollisionTypes.Solid:
                    col = new Color(255, 0, 0, 128);
                    break;
                case CollisionTypes.Pit:
                    col = new Color(0, 0, 255, 128);
                    break;
                case CollisionTypes.None:
                    col = new Color(0, 128, 0, 128);
                    break;
                case CollisionTypes.Water:
                    col = new Color(0, 0, 0, 128);
                    break;
            }
            spriteBatch.Draw(SoulcasterGame.whiteTile, new Rectangle((int)drawPosition.X, (int)drawPosition.Y, SoulcasterGame.SpriteSize, SoulcasterGame.SpriteSize), col);
        }
    }

    class TriggerOrGateIcon : Actor
    {
        /// <summary>
        /// A display-only actor with no behaviour of its own. It shows the gate-group icon for a
        /// trigger or gate definition at that definition's grid cell.
        /// </summary>
        public TriggerOrGateIcon(ThingDefinition hostItem)
        {
            this.Sprite = TileFactory.CreateGateGroupIcon(hostItem);
            this.Glide.MapPosition = hostItem.GridPosition;
        }
    }
}
