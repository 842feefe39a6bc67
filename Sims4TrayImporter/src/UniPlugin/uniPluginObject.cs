/*
 * Exposes a COM-visible object whose public methods take no action themselves; each method raises
 * an internal event, and code in the same assembly subscribes to that event to do the work. When
 * nothing has subscribed, a call does nothing. IsTeamMember can be read publicly but can only be
 * set from inside the assembly.
 */
using System;
using System.Runtime.InteropServices;

namespace Sims4TrayImporter.UniPlugin
{
    [ComVisible(true)]
    public class uniPluginObject
    {
        public bool IsTeamMember { get; internal set; }

        public void ShowHelp()
        {
            OnShowHelpClick(EventArgs.Empty);
        }

        /// <summary>
        /// The supplied name is wrapped in the event argument unchanged, with no check for null or
        /// empty input.
        /// </summary>
        public void SwicthViewFromHelp(string name)
        {
            OnSwicthViewFromHelp(new SwitchViewClickEventArg(name));
        }

        public void FixClipboard()
        {
            OnClipboardUpdated(EventArgs.Empty);
        }

        internal event EventHandler ShowHelpClick;

        internal event SwitchViewClickEventHandler SwitchViewClick;

        internal event EventHandler ClipboardUpdated;

        private void OnShowHelpClick(EventArgs e)
        {
            ShowHelpClick?.Invoke(this, e);
        }

        private void OnSwicthViewFromHelp(SwitchViewClickEventArg e)
        {
            SwitchViewClick?.Invoke(this, e);
        }

        private void OnClipboardUpdated(EventArgs e)
        {
            ClipboardUpdated?.Invoke(this, e);
        }

        /// <summary>
        /// Carries the requested view name; it is set once in the constructor and cannot be changed
        /// afterwards.
        /// </summary>
        public class SwitchViewClickEventArg
        {
            public SwitchViewClickEventArg(string name)
            {
                this.Name = name;
            }

            public string Name { get; }
        }

        public delegate void SwitchViewClickEventHandler(object sender, SwitchViewClickEventArg e);
    }
}
