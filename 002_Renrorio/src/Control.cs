using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;

namespace Renrorio
{
    /// <summary>
    /// Base of every screen and dialog. A control that has focus and no focused child has
    /// exclusive focus, and only it handles input; every enabled child is updated and every
    /// visible child drawn after its parent. Focusing enables and shows a control; closing hides
    /// it, raises Closed and leaves the focus with the parent.
    /// </summary>
    public class Control
    {
        static int _lastFocusStamp;

        readonly List<Control> _children = new List<Control>();
        bool _hasFocus;
        int _focusStamp;

        public event EventHandler Closed;

        public SpriteBatch SpriteBatch
        {
            get { return SoulcasterGame.SpriteBatch; }
        }

        public EntityController MyController
        {
            get { return SoulcasterGame.PlayerOneController; }
        }

        public SoulcasterGame HostGame
        {
            get { return SoulcasterGame.Instance; }
        }

        public bool Enabled { get; set; }

        public bool Visible { get; set; }

        public bool HasFocus
        {
            get { return _hasFocus; }
        }

        public bool HasExclusiveFocus
        {
            get { return _hasFocus && !_children.Exists(c => c._hasFocus); }
        }

        internal bool IsInitialized { get; private set; }

        public virtual void Initialize()
        {
            IsInitialized = true;
        }

        public virtual void Focus()
        {
            _hasFocus = true;
            Enabled = true;
            Visible = true;
            _focusStamp = ++_lastFocusStamp;
        }

        public void Close()
        {
            if (!_hasFocus)
                return;
            ClearFocus();
            if (Closed != null)
                Closed(this, EventArgs.Empty);
        }

        void ClearFocus()
        {
            _hasFocus = false;
            Enabled = false;
            Visible = false;
            foreach (Control child in _children)
            {
                if (child._hasFocus)
                    child.ClearFocus();
            }
        }

        public virtual void HandleInput()
        {
        }

        public virtual void Update()
        {
            foreach (Control child in _children.ToArray())
            {
                if (child.Enabled)
                    child.Update();
            }
        }

        public virtual void Draw()
        {
            foreach (Control child in _children.ToArray())
            {
                if (child.Visible)
                    child.Draw();
            }
        }

        /// <summary>
        /// Adds and initializes a child.
        /// </summary>
        public void AddChildControl(Control child)
        {
            _children.Add(child);
            child.Initialize();
        }

        /// <summary>
        /// Hands the frame's input to the control with exclusive focus, the focused child last
        /// focused winning.
        /// </summary>
        internal void DispatchInput()
        {
            Control focused = null;
            foreach (Control child in _children)
            {
                if (child._hasFocus && (focused == null || child._focusStamp > focused._focusStamp))
                    focused = child;
            }
            if (focused != null)
                focused.DispatchInput();
            else
                HandleInput();
        }
    }
}
