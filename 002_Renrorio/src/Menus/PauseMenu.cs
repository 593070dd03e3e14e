/*
 * Runs the in-level pause window: a main menu whose choices either close the window directly or
 * hand focus to a settings menu or a quit confirmation, plus a tooltip showing the stage and play
 * time. Outcomes are reported through two flags that the handlers set just before closing the
 * window, for the caller to read afterwards. Focus clears these flags each time the menu is shown,
 * and subclasses swap the layout by overriding BuildMenu.
 */
using System;
using Microsoft.Xna.Framework;
using Renrorio.GameModes;
using Renrorio.Graphics;

namespace Renrorio.Menus
{
    class PauseMenu: MenuMode
    {
        BestTimeToolTip _toolTip;

        protected Menu _mainMenu;

        protected ConfirmationMenu _confirmationMenu;

        SettingsMenu _settingsMenu;
       

        public bool QuitToTitleSelected { get; private set; }
        public bool RestartLevelSelected { get; private set; }

        public override void Initialize ()
        {
            // BuildMenu runs first so that _mainMenu and the confirmation child exist before
            // base.Initialize runs and before Focus selects _mainMenu. Because the call is
            // virtual, subclasses can replace the layout.
            BuildMenu();

            _settingsMenu = new SettingsMenu();
            AddChildControl(_settingsMenu);
            
            _toolTip = new BestTimeToolTip(1);
            AddChildControl(_toolTip);

            base.Initialize();
        }

        protected virtual void BuildMenu()
        {            
            Window.SetDimensionsCentered(12, 6);

            _mainMenu = new Menu();
            _mainMenu.Back += _mainMenu_Back;
            MenuItem continueItem = new MenuItem("Continue", MenuActions.Cancel);
            _mainMenu.Items.Add(continueItem);

            MenuItem restartItem = new MenuItem("Restart Level", MenuActions.OK);
            restartItem.Selected += restartItem_Selected;
            _mainMenu.Items.Add(restartItem);

            MenuItem settingsItem = new MenuItem("Settings", MenuActions.OK);
            settingsItem.Selected += settingsItem_Selected;
            _mainMenu.AddItem(settingsItem);

            MenuItem quitMenuItem = new MenuItem("Quit to Title", MenuActions.OK);
            quitMenuItem.Selected += quitMenuItem_Selected;
            _mainMenu.Items.Add(quitMenuItem);

            _mainMenu.SetCancelMenuItem(continueItem);


            _confirmationMenu = new ConfirmationMenu("Progress on this stage will be lost.");
            _confirmationMenu.SelectedOK += quitGame_Confirmation;
            _confirmationMenu.SelectedCancel += quitGame_Cancel;
            AddChildControl(_confirmationMenu);

        }

        void settingsItem_Selected(object sender, MenuEventArgs e)
        {
            _settingsMenu.Focus();
        }

        protected void _mainMenu_Back(object sender, EventArgs e)
        {
            Window.Close();
        }


        protected void quitGame_Cancel(object sender, EventArgs e)
        {
            // Declining the confirmation returns to the main menu without setting any flag.
            SetCurrentMenu(_mainMenu);
        }

        protected void quitGame_Confirmation(object sender, EventArgs e)
        {
            QuitToTitleSelected = true;
            Window.Close();
        }

        protected void restartItem_Selected(object sender, MenuEventArgs e)
        {
            // Restart takes effect at once with no confirmation, unlike quitting, whose flag is
            // set only from the confirmation's OK.
            RestartLevelSelected = true;            
            Window.Close();
        }

        protected void quitMenuItem_Selected(object sender, MenuEventArgs e)
        {            
            _confirmationMenu.Focus();
        }

        public void ResetFlags()
        {
            QuitToTitleSelected = false;
            RestartLevelSelected = false;
        }

        public override void Focus ()
        {
            SetCurrentMenu(_mainMenu);
            _mainMenu.CursorReset();
            // Clearing here stops a choice made during an earlier opening from being read again
            // after this one closes.
            ResetFlags();
            int stageNumber = ActionMode.Instance.StageNumberOneBased;
            // A stage number of 0 or less drops the stage prefix. For example, stage 3 shows
            // "Stage 3 - Time: " followed by the total time string.
            if (stageNumber > 0)
            {
                _toolTip.Text = "Stage " + stageNumber + " - Time: " +
                    PlayStatisticsMode.Statistics.TotalTimeString;
            }
            else
            {
                _toolTip.Text = "Time: " +
                    PlayStatisticsMode.Statistics.TotalTimeString;
            }
            
            base.Focus();
        }

        public override void Update ()
        {
            base.Update();
            // The tooltip is visible only while this mode holds exclusive focus and is hidden on
            // every other update.
            if (HasExclusiveFocus)
            {
                _toolTip.Visible = true;
            }
            else
            {
                _toolTip.Visible = false;
            }
        }
    }
}
