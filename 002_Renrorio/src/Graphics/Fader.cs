/*
 * Keeps a darkness level from 0 to 1 and a state, and Update advances them one frame at a time.
 * Fading in lowers the darkness by a per-frame step. Fading out raises it and then holds on black
 * for a default wait, and the black state counts a timer down. Each finished phase raises its
 * event, and after a SetToBlack wait the screen fades in by itself unless a handler has already
 * changed the state. Draw lays a black rectangle over the screen, scaled by the darkness.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Renrorio.Graphics
{
    /// <summary>
    /// Covers the screen with black. FadeIn uncovers it, FadeOut covers it and then waits a
    /// moment on black; SetToBlack waits on black and then fades in.
    /// </summary>
    public class Fader
    {
        const int DefaultFadeFrames = 60;
        const int DefaultWaitFrames = 30;

        float _darkness;
        float _step;
        int _waitTimer;
        bool _fadeInAfterWait;

        public event EventHandler FadeInComplete;
        public event EventHandler FadeOutComplete;
        public event EventHandler WaitOnBlackComplete;

        public FaderAnimationStates AnimationState { get; private set; }

        public void FadeIn(int frames)
        {
            _darkness = 1f;
            // Math.Max turns zero or negative frame counts into 1. With 60 frames the step is
            // 1/60, so the fade takes 60 Updates.
            _step = 1f / Math.Max(1, frames);
            AnimationState = FaderAnimationStates.FadingIn;
        }

        public void FadeOut()
        {
            FadeOut(DefaultFadeFrames);
        }

        public void FadeOut(int frames)
        {
            // The darkness is not reset here, so a partly dark screen reaches black sooner. The
            // flag is cleared so that the wait after this fade does not start a fade-in.
            _step = 1f / Math.Max(1, frames);
            _fadeInAfterWait = false;
            AnimationState = FaderAnimationStates.FadingOut;
        }

        public void SetToBlack(int frames)
        {
            _darkness = 1f;
            // If frames is zero or less, the timer never counts down to zero in Update, so the
            // screen stays black and no event is raised.
            _waitTimer = frames;
            _fadeInAfterWait = true;
            AnimationState = FaderAnimationStates.Black;
        }

        public void Update()
        {
            switch (AnimationState)
            {
                case FaderAnimationStates.FadingIn:
                    _darkness -= _step;
                    if (_darkness <= 0f)
                    {
                        _darkness = 0f;
                        AnimationState = FaderAnimationStates.Open;
                        Raise(FadeInComplete);
                    }
                    break;
                case FaderAnimationStates.FadingOut:
                    _darkness += _step;
                    if (_darkness >= 1f)
                    {
                        _darkness = 1f;
                        _waitTimer = DefaultWaitFrames;
                        AnimationState = FaderAnimationStates.Black;
                        Raise(FadeOutComplete);
                    }
                    break;
                case FaderAnimationStates.Black:
                    // The timer is decremented only while it is positive, so the event fires once,
                    // on the Update where it reaches zero; a timer of 30 fires on the 30th Update.
                    if (_waitTimer > 0 && --_waitTimer == 0)
                    {
                        Raise(WaitOnBlackComplete);
                        // The state is checked again because a WaitOnBlackComplete handler may
                        // already have started another fade, and that fade then takes precedence.
                        if (_fadeInAfterWait && AnimationState == FaderAnimationStates.Black)
                            FadeIn(DefaultFadeFrames);
                    }
                    break;
            }
        }

        void Raise(EventHandler handler)
        {
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            if (_darkness <= 0f)
                return;
            spriteBatch.Draw(SoulcasterGame.whiteTile,
                new Rectangle(0, 0, SoulcasterGame.ScreenWidth, SoulcasterGame.ScreenHeight), Color.Black * _darkness);
        }
    }
}
