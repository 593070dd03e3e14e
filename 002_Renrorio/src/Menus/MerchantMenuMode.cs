/*
 * Runs a shop session as a stack of menus built from an inventory. Choosing an entry either opens
 * the next menu from its provider or, for a purchase item, tries to buy it. A reaction set by the
 * purchase attempt picks the shopkeeper's header text the next time a menu is made current, and
 * Update returns it to neutral. The portrait text and the item tooltip are drawn only while the
 * window is fully open.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Renrorio;
using Renrorio.Actors.Creatures;
using Renrorio.Actors.Creatures.Heroes;
using Renrorio.Graphics;
using Renrorio.GameModes;

namespace Renrorio.Menus
{
  class MerchantMenuMode : MenuMode
  {
    #region Public Properties

    public Inventory Inventory { get; set; }

    #endregion

    #region Merchant Reactions

    /// <summary>
    /// Set after a purchase attempt and read by SetCurrentMenu; Indecisive has no case there, so it
    /// leaves the header untouched.
    /// </summary>
    enum MerchantReactions
    {
      Neutral,
      JustPurchased,
      NotEnoughCash,
      Indecisive
    }

    /// <summary>
    /// Counts consecutive failed purchases and is reset on focus and on a successful buy. Only the
    /// first failure (value 1) rewrites the header, so a second failure in a row keeps the header
    /// already shown.
    /// </summary>
    int _notEnoughCashPesterCounter;
    MerchantReactions _reactions;

    #endregion
    #region Merchant Tooltip

    class MerchantToolTip
    {
      Window _window;

      public MerchantToolTip()
      {
        _window = new Window();
        _window.SetDimensionsCentered(14, 3, 11);
        _window.Open();
      }

      public string Text
      {
        get { return _text; }
        set { _text = value; }
      }
      string _text = string.Empty;

      public void Update()
      {
        _window.Update();
      }

      public void Draw(SpriteBatch spriteBatch)
      {
        // An empty tooltip hides its window entirely.
        if (_text == string.Empty)
          return;

        _window.Draw(spriteBatch);
        spriteBatch.DrawString(SoulcasterGame.MainFont, _text, _window.TopLeft + new Vector2(16), Color.White);
      }
    }

    #endregion

    /// <summary>
    /// Holds the menus the player has drilled out of; Back pops one, and Back on an empty stack
    /// closes the window.
    /// </summary>
    Stack<Menu> _menuStack = new Stack<Menu>();
    TextAnimator _textAnimator;
    MerchantToolTip _toolTip = new MerchantToolTip();

    public override void Initialize()
    {
      Window.SetDimensionsCentered(16, 11);

      _textAnimator = new TextAnimator(Window.TopLeft + new Vector2(16));
      _textAnimator.SetPortrait(TileFactory.GetPortrait(MapData.Portraits.Complainer));

      DrawOffset = new Vector2(0, 48);

      base.Initialize();
    }

    public override void Focus()
    {
      _textAnimator.RestartTextAnimation();

      Window.Open();
      CreateMenu(Inventory);
      SoundPlayer.PlayMusic(ActionMode.Instance.MerchantSong, false);

      _notEnoughCashPesterCounter = 0;

      base.Focus();
    }

    void menu_Back(object sender, System.EventArgs e)
    {
      if (_menuStack.Count == 0)
      {
        // We're at the end of the merchant session
        Window.Close();
      }
      else
      {
        Menu menu = _menuStack.Pop();
        SetCurrentMenu(menu);
        _textAnimator.SetText(menu.HeaderText);
      }
    }

    protected override void SetCurrentMenu(Menu menu)
    {
      switch (_reactions)
      {
        case MerchantReactions.Neutral:
          menu.RestoreHeaderText();
          break;
        case MerchantReactions.JustPurchased:
          menu.HeaderText = "Bwahahaha!";
          break;
        case MerchantReactions.NotEnoughCash:
          if (_notEnoughCashPesterCounter == 1)
          {
            menu.HeaderText = "Not enough cash!";
          }
          break;
      }

      base.SetCurrentMenu(menu);
    }

    void CreateMenu(IMenuProvider provider)
    {
      Menu menu = provider.CreateMenu();

      menu.ItemSelected += new MenuEventHandler(menu_ItemSelected);
      menu.Back += new System.EventHandler(menu_Back);

      SetCurrentMenu(menu);
      _textAnimator.SetText(menu.HeaderText);
    }

    void menu_ItemSelected(object sender, MenuEventArgs e)
    {
      _menuStack.Push(CurrentMenu);

      Window.Open();

      // Are we purchasing an item?
      if (e.MenuItem.PurchaseItem != null && e.MenuItem.Action == MenuActions.Select)
      {
        bool result = Inventory.TryPurchase(e.MenuItem.PurchaseItem);

        // Replace any merchant sound effects with ui sound effects
        Menu.SuspendSoundEffects = true;

        // Always go back, whether or not the purchase succeeded
        CurrentMenu.GoBack();

        Menu.SuspendSoundEffects = false;

        if (result == true)
        {
          // Holds the user's place so they don't have to find their place again to buy a second time
          int cursorPos = _menuStack.Peek().CursorPosition;

          // Notify the 'inner' menu that we made a purchase
          _reactions = MerchantReactions.JustPurchased;

          Menu.SuspendSoundEffects = true;

          // Trace with stack [R, A] and confirm menu B current: the push gives [R, A, B], and the
          // first GoBack pops B back onto itself, so cursorPos is A's. These two pops reach R, and
          // Select reopens the item menu through CreateMenu, whose header shows the purchase
          // reaction, before the saved cursor is restored.
          CurrentMenu.GoBack();
          CurrentMenu.GoBack();
          CurrentMenu.Select();

          Menu.SuspendSoundEffects = false;

          CurrentMenu.CursorPosition = cursorPos;

          _notEnoughCashPesterCounter = 0; // Reset -- successful purchase
        }
        else
        {
          // Play the 'not enough cash' disappointed noise
          SoundPlayer.PlaySoundEffect(SoundEffects.UiCannotSummon);
          _reactions = MerchantReactions.NotEnoughCash;
          _notEnoughCashPesterCounter++;
          // The earlier GoBack only popped this menu back onto itself, so this one returns to the
          // previous menu, which shows "Not enough cash!" on a first failure.
          CurrentMenu.GoBack();
        }
      }
      else
        CreateMenu(e.MenuProvider);
    }

    public override void Update()
    {
      base.Update();

      if (Window.AnimationState != MenuAnimationStates.Open)
        return;

      _textAnimator.Update();

      // Update the item description tool tip
      _toolTip.Text = SelectedItemToolTip;
      _toolTip.Update();

      // Clears the reaction on the next open-window update, so it only affects menus made current
      // during that selection.
      if (_reactions != MerchantReactions.Neutral)
        _reactions = MerchantReactions.Neutral;
    }

    public override void Draw()
    {
      base.Draw();

      if (Window.AnimationState != MenuAnimationStates.Open)
        return;

      _textAnimator.Draw(SpriteBatch, Window.TopLeft + new Vector2(64, 16));

      _toolTip.Draw(SpriteBatch);
    }
  }
}
