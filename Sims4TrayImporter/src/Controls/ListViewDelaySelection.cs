/*
 * Debounces a ListView's SelectedIndexChanged event. Each change restarts a 150 ms Windows Forms
 * timer, and only when no further change arrives within that interval does the tick raise
 * SelectionChanged and then run the optional action. The timer is created on the first change and
 * reused after that. The helper disposes itself when the list view is disposed.
 */
using System;
using System.Windows.Forms;

namespace Sims4TrayImporter.Controls
{
    /// <summary>
    /// 延迟选择发生变化
    /// 参考ToolStripTS
    /// </summary>
    internal class ListViewDelaySelection : IDisposable
    {
        private Timer timer = null;
        private ListView _lv = null;
        private Action _action = null;

        public ListViewDelaySelection(ListView lv, Action action=null) 
        {
            _lv = lv ?? throw new ArgumentNullException("lv");
            _action = action;
            lv.Disposed += new EventHandler(listview_Disposed);
            lv.SelectedIndexChanged += new EventHandler(listview_SelectedIndexChanged);
        }
        public ListView ListView { get { return _lv; } }

        public event EventHandler SelectionChanged;
        private void OnSelectionChanged(EventArgs e)
        {
            SelectionChanged?.Invoke(this, e);
        }

        private void listview_SelectedIndexChanged(object sender, EventArgs e)
        {
            StartDelay();
        }
        private void listview_Disposed(object sender, EventArgs e)
        {
            Dispose();
        }

        private void StartDelay()
        {
            if (timer == null)
            {
                // The timer is created only on the first change. A Windows Forms timer raises Tick
                // on the thread whose message loop created it, so the handlers run on the UI
                // thread.
                timer = new Timer()
                {
                    Interval = 150
                };
                timer.Tick += new EventHandler(delayedSelection_Tick);
            }
            else
            {
                // Stopping before Start restarts the 150 ms countdown. For example, three changes
                // within 100 ms produce a single tick 150 ms after the last one.
                timer.Stop();
            }
            timer.Start();
        }
        private void StopDelay()
        {
            if (timer != null)
            {
                timer.Stop();
            }
        }

        private void delayedSelection_Tick(object sender, EventArgs e)
        {
            try
            {
                if ((sender as Timer).Enabled)
                {
                    // Stopping first makes each countdown fire at most once; the next selection
                    // change starts it again.
                    StopDelay();
                    // The list may be disposing while a tick is still pending, and in that case
                    // nothing is raised.
                    if (_lv != null && !_lv.Disposing && !_lv.IsDisposed)
                    {
                        // Subscribers to SelectionChanged are notified before the
                        // constructor-supplied action runs.
                        OnSelectionChanged(EventArgs.Empty);
                        if (_action != null)
                        {
                            _action();
                        }
                    }
                }
            }
            catch { }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (timer != null && timer.Enabled)
            {
                timer.Dispose();
            }
            if (disposing)
            {
                if (timer != null)
                {
                    timer.Dispose();
                    timer = null;
                }
                // With the references cleared, the null check in the tick handler prevents any
                // further notification.
                _lv = null;
                _action = null;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
