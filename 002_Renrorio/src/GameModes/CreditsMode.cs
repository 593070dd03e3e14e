/*
 * Scrolls a subclass-supplied credits list upward, then closes. Initialize lays the credits out
 * once and derives the scroll limit, and each Focus restarts the scroll. Passing that limit, or a
 * back or click input, starts a fade-out whose completion event calls Close.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Renrorio.Graphics;

namespace Renrorio.GameModes
{
	public abstract class CreditsMode : Control, IControllable
	{
		protected const int LineSpacing = 6;
		protected const int ScrollStart = 280;

		protected Fader _fader;
		protected int[] _creditStartPositions;
		protected List<GameCredit> _credits;
		protected float _scroll;
		protected int MinimumScroll;

		protected abstract List<GameCredit> BuildCreditsList();

		#region Control Overrides

		public override void Focus()
		{
			base.Focus();

			// The scroll and the fader reset on every Focus, so the credits restart from ScrollStart
			// and the fader, left black by the last visit's fade-out, opens again.
			_scroll = ScrollStart;
			_fader.FadeIn(30);
			MouseCursor.Instance.Hidden = true;
		}

		public override void Initialize()
		{
			_fader = new Fader();
			_fader.FadeOutComplete += _fader_FadeOutComplete;

			_credits = this.BuildCreditsList();

			_creditStartPositions = new int[_credits.Count];
			int startPos = 0;

			// Each credit starts after all earlier credits' lines plus LineSpacing, so two 3-line
			// credits start at 0 and 9, and startPos ends at 18.
			for (int i = 0; i < _credits.Count; ++i)
			{
				_creditStartPositions[i] = startPos;
				startPos += _credits[i].GetLineCount() + LineSpacing;
			}

			// With startPos 18, this gives -288 + 80 = -208.
			MinimumScroll = -startPos * 16 + 140 - 60;

			base.Initialize();
		}

		void _fader_FadeOutComplete(object sender, EventArgs e)
		{
			this.Close();
		}

		public override void HandleInput()
		{
			// Checking Open keeps a fade-out already under way from being restarted.
			if (_fader.AnimationState == FaderAnimationStates.Open)
			{
				if (MyController.NavigateBack || MyController.ClickToMove)
				{
					_fader.FadeOut(90);
				}
			}

			base.HandleInput();
		}

		public override void Update()
		{
			_fader.Update();

			_scroll -= 0.5f;

			if (_scroll < MinimumScroll && _fader.AnimationState == FaderAnimationStates.Open)
			{
				_fader.FadeOut(90);
			}

			base.Update();
		}

		#endregion
	}
}
