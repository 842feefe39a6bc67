/*
 * Exposes Close and Refresh to COM clients through an AutoDual class interface; each one only
 * raises the matching CloseView or RefreshView event to its current subscribers and does nothing
 * when there are none.
 */
using System;
using System.Runtime.InteropServices;

namespace Sims4TrayImporter
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class WebObject
    {
        public event EventHandler CloseView;

        public event EventHandler RefreshView;

        public void Close()
        {
            this.OnCloseView(EventArgs.Empty);
        }

        public void Refresh()
        {
            this.OnRefreshView(EventArgs.Empty);
        }

        protected void OnCloseView(EventArgs e)
        {
            this.CloseView?.Invoke(this, e);
        }

        protected void OnRefreshView(EventArgs e)
        {
            this.RefreshView?.Invoke(this, e);
        }
    }
}
