using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Renrorio.MapData;

namespace Renrorio
{
    /// <summary>
    /// One player's input: keys, mouse buttons and a game pad read each frame and turned into
    /// PlayerActions through the mappings kept in the user's settings. Menus use the arrow keys
    /// (or the move keys), Enter or Space to accept and Escape to go back.
    /// </summary>
    public class EntityController
    {
        static readonly Dictionary<PlayerActions, Buttons> GamePadButtons = new Dictionary<PlayerActions, Buttons>
        {
            { PlayerActions.MoveUp, Buttons.DPadUp },
            { PlayerActions.MoveDown, Buttons.DPadDown },
            { PlayerActions.MoveLeft, Buttons.DPadLeft },
            { PlayerActions.MoveRight, Buttons.DPadRight },
            { PlayerActions.SummonArcher, Buttons.A },
            { PlayerActions.SummonTank, Buttons.X },
            { PlayerActions.SummonBomber, Buttons.B },
            { PlayerActions.DispelSummons, Buttons.Y },
            { PlayerActions.UseScroll, Buttons.RightShoulder }
        };

        KeyboardState _keys, _lastKeys;
        MouseState _mouse, _lastMouse;
        GamePadState _pad, _lastPad;

        /// <summary>
        /// Reads this frame's input; call once per frame before anything asks.
        /// </summary>
        public void Update()
        {
            _lastKeys = _keys;
            _lastMouse = _mouse;
            _lastPad = _pad;
            _keys = Keyboard.GetState();
            _mouse = Mouse.GetState();
            _pad = GamePad.GetState(PlayerIndex.One);
        }

        bool KeyPressed(Keys key)
        {
            return _keys.IsKeyDown(key) && !_lastKeys.IsKeyDown(key);
        }

        bool PadPressed(Buttons button)
        {
            return _pad.IsButtonDown(button) && !_lastPad.IsButtonDown(button);
        }

        static bool IsDown(MouseState state, MouseButtons button)
        {
            if (button == MouseButtons.LeftButton)
                return state.LeftButton == ButtonState.Pressed;
            if (button == MouseButtons.RightButton)
                return state.RightButton == ButtonState.Pressed;
            return false;
        }

        /// <summary>
        /// True while any key, button or mouse button mapped to the action is held.
        /// </summary>
        public bool IsActionDown(PlayerActions action)
        {
            Keys key = GetKeyMappedToAction(action);
            Buttons button;
            if (key != Keys.None && _keys.IsKeyDown(key))
                return true;
            if (GamePadButtons.TryGetValue(action, out button) && _pad.IsButtonDown(button))
                return true;
            foreach (KeyValuePair<MouseButtons, PlayerActions> mapping in User.Settings.MouseMappings)
            {
                if (mapping.Value == action && IsDown(_mouse, mapping.Key))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True on the frame a key, button or mouse button mapped to the action goes down.
        /// </summary>
        public bool IsActionPressed(PlayerActions action)
        {
            Keys key = GetKeyMappedToAction(action);
            Buttons button;
            if (key != Keys.None && KeyPressed(key))
                return true;
            if (GamePadButtons.TryGetValue(action, out button) && PadPressed(button))
                return true;
            foreach (KeyValuePair<MouseButtons, PlayerActions> mapping in User.Settings.MouseMappings)
            {
                if (mapping.Value == action && IsDown(_mouse, mapping.Key) && !IsDown(_lastMouse, mapping.Key))
                    return true;
            }
            return false;
        }

        public bool NavigateBack
        {
            get { return KeyPressed(Keys.Escape) || PadPressed(Buttons.Back) || PadPressed(Buttons.Start); }
        }

        public bool MenuAccept
        {
            get { return KeyPressed(Keys.Enter) || KeyPressed(Keys.Space) || PadPressed(Buttons.A); }
        }

        public bool MenuUp
        {
            get { return KeyPressed(Keys.Up) || IsActionPressed(PlayerActions.MoveUp); }
        }

        public bool MenuDown
        {
            get { return KeyPressed(Keys.Down) || IsActionPressed(PlayerActions.MoveDown); }
        }

        public bool MenuLeft
        {
            get { return KeyPressed(Keys.Left) || IsActionPressed(PlayerActions.MoveLeft); }
        }

        public bool MenuRight
        {
            get { return KeyPressed(Keys.Right) || IsActionPressed(PlayerActions.MoveRight); }
        }

        /// <summary>
        /// True on the frame the mouse button mapped to ClickToMove goes down.
        /// </summary>
        public bool ClickToMove
        {
            get { return IsActionPressed(PlayerActions.ClickToMove); }
        }

        /// <summary>
        /// Where the mouse is, in window pixels.
        /// </summary>
        public Point MousePosition
        {
            get { return new Point(_mouse.X, _mouse.Y); }
        }

        public bool IsGamePadConnected
        {
            get { return _pad.IsConnected; }
        }

        /// <summary>
        /// Left or Right while a horizontal move is held, else None.
        /// </summary>
        public Directions WalkDirectionX
        {
            get
            {
                if (IsActionDown(PlayerActions.MoveLeft))
                    return Directions.Left;
                if (IsActionDown(PlayerActions.MoveRight))
                    return Directions.Right;
                return Directions.None;
            }
        }

        /// <summary>
        /// Up or Down while a vertical move is held, else None.
        /// </summary>
        public Directions WalkDirectionY
        {
            get
            {
                if (IsActionDown(PlayerActions.MoveUp))
                    return Directions.Up;
                if (IsActionDown(PlayerActions.MoveDown))
                    return Directions.Down;
                return Directions.None;
            }
        }

        /// <summary>
        /// Left or Right while that arrow key is held, whatever the move keys are.
        /// </summary>
        public Directions CursorDirectionX
        {
            get { return _keys.IsKeyDown(Keys.Left) ? Directions.Left : _keys.IsKeyDown(Keys.Right) ? Directions.Right : Directions.None; }
        }

        /// <summary>
        /// Up or Down while that arrow key is held, whatever the move keys are.
        /// </summary>
        public Directions CursorDirectionY
        {
            get { return _keys.IsKeyDown(Keys.Up) ? Directions.Up : _keys.IsKeyDown(Keys.Down) ? Directions.Down : Directions.None; }
        }

        /// <summary>
        /// F5 asks to play the floor being edited.
        /// </summary>
        public PlayerActions CheatDebugAction
        {
            get { return KeyPressed(Keys.F5) ? PlayerActions.DebugRestartLevel : PlayerActions.Nothing; }
        }

        public Keys GetKeyMappedToAction(PlayerActions action)
        {
            Keys key;
            return User.Settings.KeyMappings.TryGetValue(action, out key) ? key : Keys.None;
        }

        /// <summary>
        /// Maps the key to the action and saves; refused when another action holds that key.
        /// </summary>
        public bool TrySetMappedKey(PlayerActions action, Keys key)
        {
            foreach (KeyValuePair<PlayerActions, Keys> mapping in User.Settings.KeyMappings)
            {
                if (mapping.Value == key && mapping.Key != action)
                    return false;
            }
            User.Settings.KeyMappings[action] = key;
            User.Settings.Save();
            return true;
        }

        public void RestoreKeyBindingsToDefault()
        {
            User.Settings.RestoreDefaultKeys();
            User.Settings.Save();
        }

        public void SetMappedMouseButton(MouseButtons button, PlayerActions action)
        {
            User.Settings.MouseMappings[button] = action;
            User.Settings.Save();
        }

        public PlayerActions GetActionMappedToMouseButton(MouseButtons button)
        {
            PlayerActions action;
            return User.Settings.MouseMappings.TryGetValue(button, out action) ? action : PlayerActions.Nothing;
        }
    }
}
