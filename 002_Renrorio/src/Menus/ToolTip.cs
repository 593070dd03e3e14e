/*
 * Pops up a one-line message window for a fixed number of frames. Show takes plain text.
 * ShowTutorial builds a control prompt from three lookup tables: tutorial to player action, action
 * to a bound key or gamepad button string, and tutorial to its closing phrase. Update runs the
 * countdown and closes the window, and the window's Closed event clears the text.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using Renrorio.MapData;
using Microsoft.Xna.Framework;
using Renrorio.Graphics;
#endregion

namespace Renrorio.Menus
{
    class ToolTip : Control
    {
        Window _window = new Window();

        Dictionary<TutorialToolTips, string> _tutorialSuffixText = new Dictionary<TutorialToolTips, string>();
        /// <summary>
        /// Single-character strings, keyed by action, that are placed in prompts shown when a
        /// gamepad is connected.
        /// </summary>
        Dictionary<PlayerActions, string> _gamePadTutorialButtons = new Dictionary<PlayerActions, string>();

        string _text;
        int _displayTimer;

        /// <summary>
        /// Every table entry is added with Add, so calling Initialize a second time on one instance
        /// would throw on duplicate keys.
        /// </summary>
        public override void Initialize()
        {
            _window.SetDimensionsCentered(SoulcasterGame.ScreenWidthInTiles, 3,
               SoulcasterGame.ScreenHeightInTiles - 3);

            _window.Closed += new EventHandler(_window_Closed);

            _tutorialSuffixText.Add(TutorialToolTips.SummonArcher, " to summon Shaedu.");
            _tutorialSuffixText.Add(TutorialToolTips.SummonBomber, " to summon Bloodfire.");
            _tutorialSuffixText.Add(TutorialToolTips.SummonTank, " to summon Aeox.");
            _tutorialSuffixText.Add(TutorialToolTips.DispelSummons, " to recall summons.");
            _tutorialSuffixText.Add(TutorialToolTips.UseScroll, " to use scroll.");


            _gamePadTutorialButtons.Add(PlayerActions.SummonArcher, "~");
            _gamePadTutorialButtons.Add(PlayerActions.SummonBomber, "{");
            _gamePadTutorialButtons.Add(PlayerActions.SummonTank, "|");
            _gamePadTutorialButtons.Add(PlayerActions.DispelSummons, "}");
            _gamePadTutorialButtons.Add(PlayerActions.UseScroll, "&");



        }

        /// <summary>
        /// Clearing the text here leaves Draw nothing to show after the window closes.
        /// </summary>
        void _window_Closed(object sender, EventArgs e)
        {
            _text = string.Empty;
        }

        public void Show(string text)
        {
            _text = text;
            _displayTimer = 2 * 60;
            _window.Open();
        }

        /// <summary>
        /// Each tutorial needs an entry here and in both other tables, or ShowTutorial throws
        /// KeyNotFoundException.
        /// </summary>
        Dictionary<TutorialToolTips, PlayerActions> _tutorialToActionTable = new Dictionary<TutorialToolTips, PlayerActions>()
            {
                {TutorialToolTips.SummonArcher, PlayerActions.SummonArcher},
                {TutorialToolTips.SummonBomber, PlayerActions.SummonBomber},
                {TutorialToolTips.SummonTank, PlayerActions.SummonTank},
                {TutorialToolTips.DispelSummons, PlayerActions.DispelSummons},
                {TutorialToolTips.UseScroll, PlayerActions.UseScroll},
                
            };

        public void ShowTutorial(TutorialToolTips tutorial)
        {
            PlayerActions tutorialAction = _tutorialToActionTable[tutorial];

            Microsoft.Xna.Framework.Input.Keys key = SoulcasterGame.PlayerOneController.GetKeyMappedToAction(tutorialAction);

            // With a gamepad, both inputs are named: "Press " + button string + " or A to summon
            // Shaedu." Without one, the prompt is "Press A to summon Shaedu." when the key is
            // Keys.A.
            if (SoulcasterGame.PlayerOneController.IsGamePadConnected)
            {
                    _text = "Press " + _gamePadTutorialButtons[tutorialAction] + " or " + key + _tutorialSuffixText[tutorial];
            }
            else
            {
                _text = "Press " + key + _tutorialSuffixText[tutorial];
            }


            // Tutorial prompts stay up for 160 frames, compared with 120 for plain text.
            _displayTimer = 2 * 80;
            _window.Open();
            
        }

        public override void Update()
        {
            if (--_displayTimer <= 0)
            {
                // The timer is clamped at zero so it does not keep falling while the tooltip is
                // idle.
                _displayTimer = 0;
                _window.Close();
            }

            _window.Update();

            base.Update();
        }
        public override void Draw()
        {

            _window.Draw(SpriteBatch);

            // Text appears only once the window has finished opening, offset 16 pixels from its
            // top-left corner.
            if (_window.AnimationState == MenuAnimationStates.Open)
            {
                if (_text != null)
                {
                    Vector2 textPosition = _window.TopLeft + new Vector2(16, 16);
                    SpriteBatch.DrawString(SoulcasterGame.MainFont, _text, textPosition, Color.White);
                }
            }

            base.Draw();
        }
    }
}
