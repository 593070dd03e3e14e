/*
 * Runs a paged story dialog. Show loads the formatted pages and the portrait, sets the first page,
 * opens the window and takes focus. HandleInput then turns each key press into one of three steps:
 * reveal the whole page, go to the next page, or close the window. The window's Closed event then
 * closes the control itself. Update advances the letter-by-letter text only while the window is
 * fully open, and Draw shows the text only then, so the window's opening and closing animations
 * are drawn without text.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Renrorio.Graphics;
using Renrorio.MapData;
using Renrorio.Menus;

namespace Renrorio.GameModes
{
    /// <summary>
    /// Shows a story sequence page by page beside its portrait, the text appearing a letter at a
    /// time: a key shows the whole page, then turns to the next, and closes after the last.
    /// </summary>
    class StoryDialog : Control
    {
        readonly Window _window = new Window();
        TextAnimator _textAnimator;
        List<string> _pages;
        int _page;

        public override void Initialize()
        {
            // Show uses _textAnimator, which only exists once Initialize has run, so Initialize
            // must come first.
            _window.SetDimensionsCentered(SoulcasterGame.ScreenWidthInTiles, 7, 1);
            _window.Closed += window_Closed;
            _textAnimator = new TextAnimator(_window.TopLeft + new Vector2(16, 16));
            base.Initialize();
        }

        public void Show(StorySequence story)
        {
            _pages = story.GetFormattedText();
            _page = 0;
            _textAnimator.SetPortrait(TileFactory.GetPortrait(story.Portrait));
            // Show assumes the story has at least one page; an empty list throws here.
            _textAnimator.SetText(_pages[0]);
            _window.Open();
            Focus();
        }

        void window_Closed(object sender, System.EventArgs e)
        {
            Close();
        }

        public override void HandleInput()
        {
            if (_window.AnimationState != MenuAnimationStates.Open)
                return;
            if (MyController.MenuAccept || MyController.NavigateBack || MyController.ClickToMove)
            {
                // A press finishes a page that is still typing. Otherwise it pre-increments _page
                // and shows that page, or closes the window once _page reaches the count. With 3
                // pages, the press after the third page is fully shown closes the dialog.
                if (_textAnimator.TextAnimating)
                {
                    _textAnimator.ShowAllText();
                }
                else if (++_page < _pages.Count)
                {
                    _textAnimator.SetText(_pages[_page]);
                }
                else
                {
                    _window.Close();
                }
            }
        }

        public override void Update()
        {
            _window.Update();
            if (_window.AnimationState == MenuAnimationStates.Open && _textAnimator.TextAnimating)
            {
                // The shown length is compared before and after the update, so the typing sound
                // plays only on frames where a letter was actually added.
                int shown = _textAnimator.CurrentStoryTextString.Length;
                _textAnimator.Update();
                if (_textAnimator.CurrentStoryTextString.Length != shown)
                    SoundPlayer.PlaySoundEffect(SoundEffects.UiTextDraw);
            }
            base.Update();
        }

        public override void Draw()
        {
            _window.Draw(SpriteBatch);
            if (_window.AnimationState == MenuAnimationStates.Open)
                _textAnimator.Draw(SpriteBatch, _window.TopLeft + new Vector2(64, 16));
            base.Draw();
        }
    }
}
