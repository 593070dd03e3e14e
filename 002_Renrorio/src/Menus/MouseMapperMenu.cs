/*
 * Lets the player pick which action each mouse button performs. The action list and each button's
 * display strings share one order, so a multi-item's string index is also the index of its action.
 * Focus reads the controller's current mappings into those indexes, and each nudge writes the
 * newly shown action straight back to the controller. The OK item and the back input both close
 * the window.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

using Renrorio.Graphics;

namespace Renrorio.Menus
{
  class MouseMapperMenu : MenuMode
  {
    /// <summary>
    /// The order must match the label lists in Initialize: index 2 is UseScroll, and both label
    /// lists show Use Scroll at index 2.
    /// </summary>
    static List<PlayerActions> _mappableActionList = new List<PlayerActions>
    {
      PlayerActions.ClickToMove,
      PlayerActions.DispelSummons,
      PlayerActions.UseScroll,
      PlayerActions.Nothing
    };

    Menu _mainMenu;
    Vector2 _headerTextPosition;

    MultiMenuItem _miMouse1;
    MultiMenuItem _miMouse2;

    public override void Initialize()
    {
      _mainMenu = new Menu();
      _mainMenu.HeaderText = "Mouse Settings:";

      _miMouse1 = new MultiMenuItem(new List<string>
      {
        "Left Click:  Move",
        "Left Click:  Recall Summon",
        "Left Click:  Use Scroll",
        "Left Click:  (none)"
      });
      // The tag carries the button this item remaps and is read back in miMouse_Nudged.
      _miMouse1.Tag = MouseButtons.LeftButton;
      _miMouse1.Nudged += new MenuEventHandler(miMouse_Nudged);
      _mainMenu.AddItem(_miMouse1);

      _miMouse2 = new MultiMenuItem(new List<string>
      {
        "Right Click: Move",
        "Right Click: Recall Summon",
        "Right Click: Use Scroll",
        "Right Click: (none)"
      });
      _miMouse2.Tag = MouseButtons.RightButton;
      _miMouse2.Nudged += new MenuEventHandler(miMouse_Nudged);
      _mainMenu.AddItem(_miMouse2);

      MenuItem miOK = new MenuItem("(OK)", MenuActions.Cancel);
      miOK.Selected += new MenuEventHandler(backItem_Selected);
      _mainMenu.AddItem(miOK);

      Window.SetDimensionsCentered(18, 6);

      DrawOffset = new Vector2(0, 16);

      // Center the header text
      int x = FloorNameDisplay.GetCenterDrawPosition(_mainMenu.HeaderText);
      // x centers the header horizontally, and y sits 16 units below the window's top.
      _headerTextPosition = new Vector2(x, Window.TopLeft.Y + 16);

      base.Initialize();
    }

    void miMouse_Nudged(object sender, MenuEventArgs e)
    {
      // Uses the selected item rather than the sender, so both multi-items share this handler; a
      // selection that is not a multi-item only plays the sound.
      MultiMenuItem mi = _mainMenu.SelectedItem as MultiMenuItem;

      if (mi != null)
      {
        MouseButtons pressed = (MouseButtons)mi.Tag;
        PlayerActions action = _mappableActionList[mi.CurrentStringIndex];

        SoulcasterGame.PlayerOneController.SetMappedMouseButton(pressed, action);
      }

      SoundPlayer.PlaySoundEffect(SoundEffects.UiCursorMove);
    }

    public override void HandleInput()
    {
      // Back input selects the cancel item, the OK entry built with MenuActions.Cancel, which
      // closes the window.
      if (MyController.NavigateBack)
        _mainMenu.SelectCancelItem();

      base.HandleInput();
    }

    void backItem_Selected(object sender, MenuEventArgs e)
    {
      this.Window.Close();
    }

    public override void Focus()
    {
      EntityController ctrl = SoulcasterGame.PlayerOneController;

      PlayerActions left = ctrl.GetActionMappedToMouseButton(MouseButtons.LeftButton);
      PlayerActions right = ctrl.GetActionMappedToMouseButton(MouseButtons.RightButton);

      // IndexOf gives -1 for a mapped action that is not in the list.
      _miMouse1.CurrentStringIndex = _mappableActionList.IndexOf(left);
      _miMouse2.CurrentStringIndex = _mappableActionList.IndexOf(right);

      SetCurrentMenu(_mainMenu);
      base.Focus();
    }

    public override void Draw()
    {
      base.Draw();

      if (Window.AnimationState == MenuAnimationStates.Open && HasExclusiveFocus)
        SpriteBatch.DrawString(SoulcasterGame.MainFont, _mainMenu.HeaderText, _headerTextPosition, Color.White);
    }
  }
}
