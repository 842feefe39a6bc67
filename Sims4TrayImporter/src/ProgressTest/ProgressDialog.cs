/*
 * Wraps a ProgressForm so that callers can set progress values before the form exists and while it
 * is shown. Each setter stores its value in a field and also forwards it to the form when one is
 * open. Each getter reads the form while it is shown, and the field otherwise. ShowDialog creates
 * the form with this wrapper and blocks until the form closes, then clears the reference so that
 * later calls fall back to the fields.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Sims4TrayImporter.ProgressTest
{
    /// <summary>
    /// Holds the job and its settings until ShowDialog; while the form is shown, every value goes
    /// straight to the ProgressForm.
    /// </summary>
    internal class ProgressDialog
    {
        private ProgressForm _form;

        private bool _canCancel;
        private bool _canPause;
        private ProgressTask _currentTask;
        private int _value;
        /// <summary>
        /// Defaults to 100 until a caller sets it.
        /// </summary>
        private int _maximum = 100;
        private long _totalSizeRemaining;
        private string _currentItemName;
        private bool _hasErrors;

        public Action ActionToRun { get; set; }

        public Func<Task> ActionToRunAsync { get; set; }

        public Action ActionDone { get; set; }

        public bool CanCancel
        {
            // While the form is shown, this returns the form's value, which can differ from the
            // stored field. The other properties below work the same way.
            get => _form?.CanCancel ?? _canCancel;
            set { _canCancel = value; if (_form != null) _form.CanCancel = value; }
        }

        public bool CanPause
        {
            get => _form?.CanPause ?? _canPause;
            set { _canPause = value; if (_form != null) _form.CanPause = value; }
        }

        public ProgressTask CurrentTask
        {
            get => _form?.CurrentTask ?? _currentTask;
            set { _currentTask = value; if (_form != null) _form.CurrentTask = value; }
        }

        public int Value
        {
            get => _form?.Value ?? _value;
            set { _value = value; if (_form != null) _form.Value = value; }
        }

        public int Maximum
        {
            get => _form?.Maximum ?? _maximum;
            set { _maximum = value; if (_form != null) _form.Maximum = value; }
        }

        public long TotalSizeRemaining
        {
            get => _form?.TotalSizeRemaining ?? _totalSizeRemaining;
            set { _totalSizeRemaining = value; if (_form != null) _form.TotalSizeRemaining = value; }
        }

        public string CurrentItemName
        {
            get => _form?.CurrentItemName ?? _currentItemName;
            set { _currentItemName = value; if (_form != null) _form.CurrentItemName = value; }
        }

        public bool HasErrors
        {
            get => _form?.HasErrors ?? _hasErrors;
            set { _hasErrors = value; if (_form != null) _form.HasErrors = value; }
        }

        /// <summary>
        /// This is false whenever no form is shown, so a job that polls it before or after the
        /// dialog never sees a cancellation.
        /// </summary>
        public bool IsCancellationRequested => _form != null && _form.IsCancellationRequested;

        public void BeginUpdate()
        {
            _form?.BeginUpdateView();
        }

        public void EndUpdate()
        {
            _form?.EndUpdateView(false);
        }

        /// <summary>
        /// May be called from the job's thread (ActionDone runs on a pool thread).
        /// </summary>
        public void Close()
        {
            var form = _form;
            // There is nothing to close if the dialog is not shown yet, or if its form has already
            // been disposed.
            if (form == null || form.IsDisposed) return;
            // BeginInvoke queues Close on the form's UI thread and returns without waiting for it.
            if (form.InvokeRequired)
                form.BeginInvoke(new Action(form.Close));
            else
                form.Close();
        }

        public DialogResult ShowDialog(IWin32Window owner)
        {
            using (var form = new ProgressForm(this))
            {
                _form = form;
                // A null item name is sent to the form as an empty string.
                form.CurrentItemName = _currentItemName ?? "";
                form.HasErrors = _hasErrors;
                try
                {
                    return form.ShowDialog(owner);
                }
                finally
                {
                    // Clearing the reference makes later setters only store values, and makes
                    // Close do nothing; the using block then disposes the form.
                    _form = null;
                }
            }
        }
    }
}
