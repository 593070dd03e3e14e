/*
 * Reveals a string one character at a time as a typewriter effect, with an optional 32x32 portrait
 * at a fixed spot. SetText must come before Update, Draw or the properties, since they all read
 * the stored text. Update then runs once per frame and Draw shows the revealed prefix.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Renrorio.GameModes;

namespace Renrorio.Graphics
{
public class TextAnimator
{
	private readonly Rectangle PortraitRect;

	private int _textAnimationTimer;

	private int _textAnimationCurrentLength;

	private string _text;

	private Texture2D _portrait;

	private int _textAnimationDelay = 2;

	public string CurrentStoryTextString
	{
		get
		{
			return this._text.Substring(0, this._textAnimationCurrentLength);
		}
	}

	public bool TextAnimating
	{
		get
		{
			return this._textAnimationCurrentLength < this._text.Length;
		}
	}

	public TextAnimator(Vector2 portraitPosition)
	{
		this.PortraitRect = new Rectangle((int) portraitPosition.X, (int) portraitPosition.Y, 32, 32);
	}

	public void RestartTextAnimation()
	{
		this._textAnimationTimer = 0;
		this._textAnimationCurrentLength = 0;
	}

	public void SetText(string text)
	{
		this._text = text;
		this.RestartTextAnimation();
		// Setting text with this phrase unlocks MerchantMode unless the current unlocked mode is
		// NormalMode.
		if (ActionMode.Instance.CurrentUnlockedMode != Unlockables.NormalMode && this._text.Contains("new game mode"))
			User.UnlockableData.Unlock(Unlockables.MerchantMode);
	}

	public void SetPortrait(Texture2D portrait)
	{
		this._portrait = portrait;
	}

	public void ShowAllText()
	{
		this._textAnimationCurrentLength = this._text.Length;
	}

	public void Update()
	{
		// The timer starts at 0, so the first Update after a restart reveals a character at once.
		// After that one character appears every two calls, since the timer resets to
		// _textAnimationDelay.
		if (--this._textAnimationTimer > 0 || !this.TextAnimating)
			return;
		this._textAnimationTimer = this._textAnimationDelay;
		++this._textAnimationCurrentLength;
	}

	public void Draw(SpriteBatch spriteBatch, Vector2 position)
	{
		if (this._portrait != null)
			spriteBatch.Draw(this._portrait, this.PortraitRect, Color.White);
		spriteBatch.DrawString(SoulcasterGame.MainFont, this.CurrentStoryTextString, position, SoulcasterGame.FontColor);
	}
}

}
