/*
 * Reuses the pause menu's behaviour with a smaller window that offers only restart and
 * quit-to-title. It does this by overriding BuildMenu, so Initialize still adds the settings menu
 * and tooltip around it.
 */
namespace Renrorio.Menus
{
    class NewGameOverMenu: PauseMenu
    {
        

        protected override void BuildMenu()
        {        
            Window.SetDimensionsCentered(12, 4);

            _mainMenu = new Menu();
            MenuItem restartItem = new MenuItem("Restart Level", MenuActions.OK);
            restartItem.Selected += restartItem_Selected;
            _mainMenu.Items.Add(restartItem);              

            MenuItem quitMenuItem = new MenuItem("Quit to Title", MenuActions.OK);
            quitMenuItem.Selected += quitMenuItem_Selected;
            _mainMenu.Items.Add(quitMenuItem);

            // Unlike the pause menu, no Back handler is attached here, so backing out never
            // reaches _mainMenu_Back.
            _mainMenu.SetCancelMenuItem(null);
          
            _confirmationMenu = new ConfirmationMenu("Really quit?");
            _confirmationMenu.SelectedOK += quitGame_Confirmation;
            _confirmationMenu.SelectedCancel += quitGame_Cancel;
            AddChildControl(_confirmationMenu);

        }        
    }
}
