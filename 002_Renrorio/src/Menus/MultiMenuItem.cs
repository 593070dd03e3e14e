using System.Collections.Generic;

namespace Renrorio.Menus
{
    /// <summary>
    /// An entry that shows one of several texts; left, right or choosing it steps to another and
    /// raises Nudged.
    /// </summary>
    class MultiMenuItem : MenuItem
    {
        readonly List<string> _options;

        public MultiMenuItem(List<string> options)
            : base(string.Empty, MenuActions.OK)
        {
            _options = options;
        }

        public event MenuEventHandler Nudged;

        public int CurrentStringIndex { get; set; }

        public override string Text
        {
            get { return CurrentStringIndex >= 0 && CurrentStringIndex < _options.Count ? _options[CurrentStringIndex] : string.Empty; }
        }

        /// <summary>
        /// Steps by the given amount, wrapping round the options.
        /// </summary>
        public void Nudge(int step)
        {
            CurrentStringIndex = ((CurrentStringIndex + step) % _options.Count + _options.Count) % _options.Count;
            if (Nudged != null)
                Nudged(this, new MenuEventArgs(this));
        }

        internal override void RaiseSelected()
        {
            Nudge(1);
            base.RaiseSelected();
        }
    }
}
