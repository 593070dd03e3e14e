/*
 * Lets the player rebind keyboard keys for nine player actions. KeyMapperMenu lists each action
 * with its current key. Choosing one focuses KeyMapperDialog, which waits until nothing is held
 * and then records the next key or mouse button and closes. The dialog's Closed event returns to
 * the menu, which applies any captured key to the still-selected item's action and refocuses.
 * Refocusing re-reads every binding for display.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Renrorio.MapData;
using Renrorio.Graphics;

namespace Renrorio.Menus
{
    class KeyMapperDialog : Control, IControllable
    {
        Window Window = new Window();
        public string HeaderText = "Press New Key:";
        Vector2 HeaderTextPos;
        /// <summary>
        /// Stays false until a frame in which no key and no mouse button is down. This keeps the
        /// press that opened the dialog from being captured as the new key.
        /// </summary>
        bool _readyToCaptureKey;

        public override void Initialize()
        {
            this.Window.SetDimensionsCentered(14, 4);
            // When the window finishes closing, the dialog closes itself, and that is what the
            // owning menu listens for.
            this.Window.Closed += Window_Closed;

            base.Initialize();
        }

        void Window_Closed(object sender, EventArgs e)
        {
            Close();
        }

        public override void Focus()
        {
            // Clears any earlier capture, so reopening and then cancelling does not rebind to the
            // previous key.
            CapturedKey = Keys.None;
            CapturedMouseButton = MouseButtons.None;
            _readyToCaptureKey = false;

            Window.Open();

            // The header is centred horizontally and placed 16 px below the window's top edge.
            int x = FloorNameDisplay.GetCenterDrawPosition(HeaderText);
            HeaderTextPos = new Vector2(x, Window.TopLeft.Y + 16);
            base.Focus();
        }

        public Keys CapturedKey { get; private set; }
        public MouseButtons CapturedMouseButton { get; private set; }

        public override void HandleInput()
        {
            if (MyController.NavigateBack)
            {
                Window.Close();
            }

            base.HandleInput();
        }

        public override void Update()
        {
            bool checkKeys = false;
            
            KeyboardState kstate = Keyboard.GetState();

            // When several keys are down, only the first one reported by GetPressedKeys is used.
            if (kstate.GetPressedKeys().Length > 0)
            {
                if (_readyToCaptureKey)
                {
                    Keys capturedKey = kstate.GetPressedKeys()[0];

                    switch (capturedKey)
                    {
                        // Escape closes the dialog without setting CapturedKey, so it stays None
                        // and the menu makes no change.
                        case Keys.Escape:
                            break;
                        default:
                            CapturedKey = capturedKey;
                            break;
                    }

                    Window.Close();
                }
            }
            else
            {
                checkKeys = true;
            }

            bool checkMouse = false;
            
            MouseState mstate = Mouse.GetState();

            // The left button is tested first, so if both buttons are down the left one is
            // recorded.
            if (mstate.LeftButton == ButtonState.Pressed)
            {
                if (_readyToCaptureKey)
                {
                    CapturedMouseButton = MouseButtons.LeftButton;
                    Window.Close();
                }
            }
            else if (mstate.RightButton == ButtonState.Pressed)
            {
                if (_readyToCaptureKey)
                {
                    CapturedMouseButton = MouseButtons.RightButton;
                    Window.Close();
                }
            }
            else
            {
                checkMouse = true;
            }

            // Capture is armed only when keyboard and mouse were both idle in this same frame.
            if (checkKeys && checkMouse)
            {
                _readyToCaptureKey = true;
            }

            Window.Update();

            base.Update();
        }

        public override void Draw()
        {
            base.Draw();
            Window.Draw(SpriteBatch);

            // The header text is hidden while the window is still opening or closing.
            if (Window.AnimationState == MenuAnimationStates.Open)
            {
                SpriteBatch.DrawString(SoulcasterGame.MainFont, HeaderText, HeaderTextPos, Color.Green);
            }
        }

    }
    
    class KeyMapperMenu : MenuMode
    {
        Menu _mainMenu;
        /// <summary>
        /// One display string per rebindable action, in the same order as the menu items, so index
        /// i is drawn on row i.
        /// </summary>
        string[] _keyboardBindings = new string[9];
        Vector2 _headerTextPosition;

        KeyMapperDialog _keyMapperDialog;

        public override void Initialize()
        {
            _mainMenu = new Menu();
            _mainMenu.HeaderText = "Keyboard Settings:";

            MenuItem setKey;
            setKey = new MenuItem("Summon ~:", MenuActions.OK);
            setKey.Icon = TileFactory.CreateCreatureTile(new TileIndex(4, 1));
            // The Tag carries the action that the dialog's Closed handler casts back to decide
            // which binding to change.
            setKey.Tag = PlayerActions.SummonArcher;
            setKey.Selected += miKeySelected;
            _mainMenu.AddItem(setKey);

            setKey = new MenuItem("Summon |:", MenuActions.OK);
            setKey.Icon = TileFactory.CreateCreatureTile(new TileIndex(2, 2));
            setKey.Tag = PlayerActions.SummonTank;
            setKey.Selected += miKeySelected;
            _mainMenu.AddItem(setKey);

            setKey = new MenuItem("Summon {:", MenuActions.OK);
            setKey.Icon = TileFactory.CreateCreatureTile(new TileIndex(2, 3));
            setKey.Tag = PlayerActions.SummonBomber;
            setKey.Selected += miKeySelected;
            _mainMenu.AddItem(setKey);

            setKey = new MenuItem("Recall }:", MenuActions.OK);
            setKey.Icon = TileFactory.CreateMiscTile(0, 4);
            setKey.Tag = PlayerActions.DispelSummons;
            setKey.Selected += miKeySelected;
            _mainMenu.AddItem(setKey);

            setKey = new MenuItem("Scroll &:", MenuActions.OK);
            setKey.Icon = TileFactory.CreateMiscTile(0, 6);
            setKey.Tag = PlayerActions.UseScroll;
            setKey.Selected += miKeySelected;
            _mainMenu.AddItem(setKey);

            setKey = new MenuItem("Move Up:", MenuActions.OK);
            setKey.Icon = TileFactory.CreateCreatureTile(new TileIndex(0, 10));
            setKey.Tag = PlayerActions.MoveUp;
            setKey.Selected += miKeySelected;
            _mainMenu.AddItem(setKey);

            setKey = new MenuItem("Move Down:", MenuActions.OK);
            setKey.Icon = TileFactory.CreateCreatureTile(new TileIndex(4, 10));
            setKey.Tag = PlayerActions.MoveDown;
            setKey.Selected += miKeySelected;
            _mainMenu.AddItem(setKey);

            setKey = new MenuItem("Move Left:", MenuActions.OK);
            setKey.Icon = TileFactory.CreateCreatureTile(new TileIndex(8, 10));
            setKey.Tag = PlayerActions.MoveLeft;
            setKey.Selected += miKeySelected;
            _mainMenu.AddItem(setKey);

            setKey = new MenuItem("Move Right:", MenuActions.OK);
            setKey.Icon = TileFactory.CreateCreatureTile(new TileIndex(12, 10));
            setKey.Tag = PlayerActions.MoveRight;
            setKey.Selected += miKeySelected;
            _mainMenu.AddItem(setKey);
            
            // The (OK) entry has the Cancel action and closes the window when chosen.
            MenuItem okItem = new MenuItem("(OK)", MenuActions.Cancel);
            okItem.Icon = TileFactory.CreateMiscTile(0, 7);
            okItem.Selected += backItem_Selected;
            _mainMenu.AddItem(okItem);

            Window.SetDimensionsCentered(16, 14);
            // The menu items are drawn 16 px lower, leaving room for the header, which is drawn 16
            // px below the window top.
            DrawOffset = new Vector2(0, 16);
            
            int x = FloorNameDisplay.GetCenterDrawPosition(_mainMenu.HeaderText);
            _headerTextPosition = new Vector2(x, Window.TopLeft.Y + 16);

            _keyMapperDialog = new KeyMapperDialog();
            // The dialog runs as a child control, and its Closed event is how control returns
            // here.
            _keyMapperDialog.Closed += _keyMapperDialog_Closed;
            AddChildControl(_keyMapperDialog);

            base.Initialize();
        }

        private void restoreItem_Selected(object sender, MenuEventArgs e)
        {
            SoulcasterGame.PlayerOneController.RestoreKeyBindingsToDefault();
            Focus();
        }

        public override void HandleInput()
        {
            if (MyController.NavigateBack)
            {
                _mainMenu.SelectCancelItem();
            }

            base.HandleInput();
        }


        void _keyMapperDialog_Closed(object sender, EventArgs e)
        {
            // Only keyboard captures lead to a rebind. SelectedItem is still the item that opened
            // the dialog, so its Tag names the action to change.
            if (_keyMapperDialog.CapturedKey != Keys.None)
            {
                SoulcasterGame.PlayerOneController.TrySetMappedKey((PlayerActions) _mainMenu.SelectedItem.Tag, _keyMapperDialog.CapturedKey);
            }

            // Refocusing rebuilds _keyboardBindings, so the list shows whatever the controller now
            // holds whether or not the set succeeded.
            Focus();
        }

        private void miKeySelected(object sender, MenuEventArgs e)
        {
            _keyMapperDialog.Focus();
        }

        private void backItem_Selected(object sender, MenuEventArgs e)
        {
            Window.Close();
        }

        /// <summary>
        /// Pulls the current key for each action from player one's controller, in the same order as
        /// the menu items.
        /// </summary>
        public override void Focus()
        {
                EntityController ec = SoulcasterGame.PlayerOneController;
                _keyboardBindings[0] = ec.GetKeyMappedToAction(PlayerActions.SummonArcher).ToString();
                _keyboardBindings[1] = ec.GetKeyMappedToAction(PlayerActions.SummonTank).ToString();
                _keyboardBindings[2] = ec.GetKeyMappedToAction(PlayerActions.SummonBomber).ToString();
                _keyboardBindings[3] = ec.GetKeyMappedToAction(PlayerActions.DispelSummons).ToString();
                _keyboardBindings[4] = ec.GetKeyMappedToAction(PlayerActions.UseScroll).ToString();
                _keyboardBindings[5] = ec.GetKeyMappedToAction(PlayerActions.MoveUp).ToString();
                _keyboardBindings[6] = ec.GetKeyMappedToAction(PlayerActions.MoveDown).ToString();
                _keyboardBindings[7] = ec.GetKeyMappedToAction(PlayerActions.MoveLeft).ToString();
                _keyboardBindings[8] = ec.GetKeyMappedToAction(PlayerActions.MoveRight).ToString();

            SetCurrentMenu(_mainMenu);
            base.Focus();
        }

        public override void Draw()
        {
            base.Draw();
            
            // The key column sits 160 px right of and 32 px below the window's top-left. Rows are
            // 16 px apart, so index 8 (Move Right) is drawn at y+160.
            Vector2 keysDrawPosition = Window.TopLeft + new Vector2(160, 32);
            // The bindings and header are drawn only while this menu holds exclusive focus, so
            // they disappear while the dialog is open.
            if (Window.AnimationState == MenuAnimationStates.Open && HasExclusiveFocus)
            {
                for (int i = 0; i < _keyboardBindings.Length; i++)
                {
                    SpriteBatch.DrawString(SoulcasterGame.MainFont, _keyboardBindings[i],
                        keysDrawPosition + new Vector2(0, 16 * i), Color.Yellow);
                }

                SpriteBatch.DrawString(SoulcasterGame.MainFont, _mainMenu.HeaderText, 
                    _headerTextPosition, Color.White);
            }
        }
               
    }

}
