/*
 * Shows a modal progress window that runs a job taken from a ProgressDialog on a thread-pool task
 * and reflects its progress, pause, cancel and error state. Setters called by the job only store
 * values and mark dirty view parts in needUpdateParts. A 100 ms render timer then draws those
 * parts through UpdateView, which re-enters itself on the UI thread with Invoke when called from
 * elsewhere. OnShown starts RunTaskAsync, which sets up the stopwatch, timers and cancellation
 * token, awaits the job, records completion or cancellation and finally calls ActionDone.
 * OnFormClosing turns a close into a cancel request, and WaitForCancelled polls until the run
 * reports Cancelled before painting the final state.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Sims4TrayImporter.Properties;
using SeldaZa.Drawing;
using SeldaZa.IO;
using SeldaZa.UI;
using Timer = System.Windows.Forms.Timer;

namespace Sims4TrayImporter.ProgressTest {
    /// <summary>
    /// Holds all view state in private fields. Rendering reads only these fields, so each change
    /// has to go through a setter or an UpdateView call before it shows on screen.
    /// </summary>
    internal class ProgressForm : Form {
        /// <summary>
        /// wParam is declared as bool so the on/off flag of WM_SETREDRAW can be passed directly.
        /// SuspendDrawing and ResumeDrawing are the only callers here.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int SendMessage(IntPtr hWnd, Int32 wMsg, bool wParam, Int32 lParam);

        /// <summary>
        /// Reads the dialog's settings once. Later changes to the dialog are not seen, because the
        /// job and the view talk only to this form.
        /// </summary>
        public ProgressForm(ProgressDialog dlg) {
            InitializeComponent();

            // Several of these texts are format strings that receive a number through
            // String.Format: the percent for the complete texts and the maximum for the item-count
            // texts.
            _text_cancel = StringsLocale.Progress_Cancel;
            _text_cancelled = StringsLocale.Progress_Cancelled;
            _text_cancelling = StringsLocale.Progress_Cancelling;
            _text_complete = StringsLocale.Progress_Complete;
            _text_completepaused = StringsLocale.Progress_CompletePaused;
            _text_completeerror = StringsLocale.Progress_CompleteError;
            _text_itemname = StringsLocale.Progress_ItemName;
            _text_itemsremaining = StringsLocale.Progress_ItemsRemaining;
            _text_pause = StringsLocale.Progress_Pause;
            _text_pleaseWait = StringsLocale.Progress_PleaseWait;
            _text_preparingitems = StringsLocale.Progress_PrepareItems;
            _text_preparingitem = StringsLocale.Progress_PrepareItem;
            _text_processingitem = StringsLocale.Progress_ProcessItem;
            _text_processingitems = StringsLocale.Progress_ProcessItems;
            _text_timeelapsed = StringsLocale.Progress_TimeElapsed;

            // These replace the designer's fixed tooltip and caption texts with localized ones.
            toolTip1.SetToolTip(btnCancel, _text_cancel);
            toolTip1.SetToolTip(btnPauseResume, _text_pause);
            lbNameCaption.Text = _text_itemname;
            lbTimeElapsedCaption.Text = _text_timeelapsed;
            lbRemainCaption.Text = _text_itemsremaining;

            _dlg = dlg;
            // Either ActionToRunAsync or ActionToRun is run. RunTaskAsync prefers the async one
            // whenever it is not null.
            ActionToRun = dlg.ActionToRun;
            ActionToRunAsync = dlg.ActionToRunAsync;
            ActionDone = dlg.ActionDone;
            // These go through the setters, so the buttons follow the flags. With false they stay
            // as the designer left them: cancel disabled, pause hidden.
            CanCancel = dlg.CanCancel;
            CanPause = dlg.CanPause;
            // This assigns the field directly, bypassing the CurrentTask setter, so nothing is
            // queued here. The All render at the end of the constructor draws the task anyway.
            _currentTask = dlg.CurrentTask;
            // The value is clamped against the dialog's maximum before _maximum is assigned.
            _value = Constraints((dlg).Value, 0, dlg.Maximum);
            _maximum = dlg.Maximum;
            // The percent is truncated, not rounded. For example, value 37 of 150 gives 37 ×
            // 0.666… = 24.67, shown as 24.
            _valuePercent = Constraints((int)(_value * (100.0 / _maximum)), 0, 100);
            // An empty name makes the first ItemName render clear the designer's placeholder text
            // from lbNameValue.
            _currentItemName = "";
            _totalSizeRemaining = dlg.TotalSizeRemaining;

            // The render timer is created here but started only in OnShown, so no timed render
            // happens before the form is visible.
            _renderTimer = new Timer {
                Interval = 100
            };
            _renderTimer.Tick += _renderTimer_Tick;

            // Hooked to HandleCreated so the style call repeats whenever the native bar is created
            // again, not only once.
            progressBar.HandleCreated += ProgressBar_HandleCreated;

            // Renders every part once, so all labels hold the localized texts before the form is
            // first shown.
            UpdateViewNow(ViewNeedUpdateParts.All);
        }

        /// <summary>
        /// Runs on the UI thread each time progressBar gets a new window handle.
        /// </summary>
        private void ProgressBar_HandleCreated(object sender, EventArgs e) {
            progressBar.AddStyle(16);
        }

        #region [Variables]

        private ProgressDialog _dlg;
        private bool _canCancel;
        private bool _canPause;
        private int _value;
        /// <summary>
        /// Kept between 0 and 100 by every assignment, because each one passes through Constraints.
        /// </summary>
        private int _valuePercent;
        private ProgressTask _currentTask;
        /// <summary>
        /// Flag set combining Errors, Cancelling, Cancelled and Paused. The State render checks
        /// Cancelling first, then Cancelled, then Paused, so the earlier flag wins when several are
        /// set.
        /// </summary>
        private ProgressStates _progressStates;

        private int _maximum = 100;
        /// <summary>
        /// Set when the bar's error or normal colour has to be applied again: on a change of
        /// HasErrors and on each switch to marquee. It is cleared by the Cancelled render or by a
        /// Progress render once the bar is Continuous.
        /// </summary>
        private bool STATE_resetProgressBarState;

        /// <summary>
        /// Created lazily in RunTaskAsync, and only in details mode. It stays null otherwise, hence
        /// the null-conditional calls on it.
        /// </summary>
        private Timer _timespanTimer;
        private Timer _renderTimer;
        /// <summary>
        /// True once a run has ended without a cancel request. Cancel checks it, so closing a
        /// finished form does not mark the form Cancelled.
        /// </summary>
        private bool STATE_actionCompleted;

        /// <summary>
        /// Index 0 is pause, 1 is play and 2 is cancel. The State render shows play while paused
        /// and pause otherwise.
        /// </summary>
        private Image[] _images = new Image[3] {
            Resources.pause_x56,
            Resources.play_x56,
            Resources.cancel_x56
        };

        private string _text_cancel;
        private string _text_cancelled;
        private string _text_cancelling;
        private string _text_complete;
        private string _text_completepaused;
        private string _text_completeerror;
        private string _text_itemname;
        private string _text_itemsremaining;
        private string _text_pause;
        private string _text_pleaseWait;
        private string _text_preparingitem;
        private string _text_preparingitems;
        private string _text_processingitem;
        private string _text_processingitems;
        private string _text_timeelapsed;

        /// <summary>
        /// _cancelSource is created only when cancelling is allowed. Otherwise the token is
        /// CancellationToken.None, and Cancel checks _canCancel before touching the source.
        /// </summary>
        private CancellationTokenSource _cancelSource;
        private CancellationToken _cancelToken;

        /// <summary>
        /// When false, the item index, name and elapsed-time sections are skipped, and their dirty
        /// bits are cleared without being drawn.
        /// </summary>
        private bool _isDetailsMode = true;

        private string _currentItemName;
        private long _totalSizeRemaining;

        /// <summary>
        /// Created on the first run and never reset. A second run therefore keeps counting from the
        /// time the first run left.
        /// </summary>
        private System.Diagnostics.Stopwatch _stopwatch;

        private const int WM_SETREDRAW = 11;

        /// <summary>
        /// Cached so that cross-thread calls to UpdateView reuse one delegate instead of allocating
        /// a new Action on each call.
        /// </summary>
        private Action updateView_Callback;

        #endregion

        #region [Props]

        /// <summary>
        /// True from the start of RunTaskAsync until the job has returned and the timers have
        /// stopped. Cancel, Pause, Resume and the close handling all depend on it.
        /// </summary>
        public bool IsRunning { get; private set; }

        public bool IsCompleted { get { return STATE_actionCompleted; } }

        /// <summary>
        /// Changing the task also queues ItemCount, because the title switches between the
        /// preparing and processing texts.
        /// </summary>
        public ProgressTask CurrentTask {
            get { return _currentTask; }
            set {
                if (_currentTask != value) {
                    _currentTask = value;
                    UpdateViewDelayed(ViewNeedUpdateParts.ItemCount | ViewNeedUpdateParts.Task);
                }
            }
        }

        /// <summary>
        /// Assigning this queues no redraw. The new state appears with the next render that
        /// includes State.
        /// </summary>
        public ProgressStates ProgressStates {
            get { return _progressStates; }
            set {
                _progressStates = value;
            }
        }

        public Action ActionToRun { get; set; }

        public Func<Task> ActionToRunAsync { get; set; }

        public Action ActionDone { get; set; }

        /// <summary>
        /// Indicates if the operation can be canceled.
        /// </summary>
        public bool CanCancel {
            get { return _canCancel; }
            // RunTaskAsync applies _canCancel to btnCancel again when a run starts and disables
            // the button when the run ends, whatever this setter did.
            set {
                if (_canCancel != value) {
                    _canCancel = value;
                    btnCancel.Enabled = value;
                }
            }
        }

        public bool CanPause {
            get { return _canPause; }
            // This toggles Visible, not Enabled. A form that cannot pause hides the button
            // entirely.
            set {
                if (_canPause != value) {
                    _canPause = value;
                    btnPauseResume.Visible = value;
                }
            }
        }

        /// <summary>
        /// Always false when cancelling is not allowed, whatever the token says.
        /// </summary>
        public bool IsCancellationRequested {
            get {
                return _canCancel && _cancelToken.IsCancellationRequested;
            }
        }

        /// <summary>
        /// Set by Cancel as soon as a cancel is requested, while the job may still be running. The
        /// Cancelled bit in ProgressStates is set only later, once the job has returned.
        /// </summary>
        public bool Cancelled { get; private set; }

        /// <summary>
        /// Only a flag. Nothing in this form blocks the job, so a job that honours pause has to
        /// poll Paused itself.
        /// </summary>
        public bool Paused { get; private set; }

        /// <summary>
        /// RunTaskAsync sets this to true when the job throws anything other than
        /// OperationCanceledException.
        /// </summary>
        public bool HasErrors {
            get { return (_progressStates & ProgressStates.Errors) == ProgressStates.Errors; }
            // A real change marks the bar colour for re-application on the next State or Progress
            // render.
            set {
                if (value != ((_progressStates & ProgressStates.Errors) == ProgressStates.Errors)) {
                    if (value) {
                        _progressStates |= ProgressStates.Errors;
                    } else {
                        _progressStates &= ~ProgressStates.Errors;
                    }
                    STATE_resetProgressBarState = true;
                    UpdateViewDelayed(ViewNeedUpdateParts.State);
                }
            }
        }

        public int Value {
            get { return _value; }
            // Queues ItemIndex as well, since the remaining count shown there is maximum minus
            // value.
            set {
                if (_value != value) {
                    _value = Constraints(value, 0, _maximum);
                    // The percent comes from the incoming value, so an overshoot is capped by the
                    // clamp. For example, with maximum 200, assigning 250 stores 200, and the
                    // percent 250 × 0.5 = 125 is clamped to 100.
                    _valuePercent = Constraints((int)(value * (100.0 / _maximum)), 0, 100);

                    UpdateViewDelayed(ViewNeedUpdateParts.ItemIndex | ViewNeedUpdateParts.Progress);
                }
            }
        }

        public int Maximum {
            get { return _maximum; }
            // Lowering the maximum re-clamps the current value. For example, with value 60 and
            // maximum lowered from 100 to 40, the value becomes 40 and the percent is 40 × 2.5 =
            // 100.
            set {
                if (_maximum != value) {
                    _maximum = value;
                    _value = Constraints((int)_value, 0, value);
                    _valuePercent = Constraints((int)(_value * (100.0 / value)), 0, 100);

                    UpdateViewDelayed(ViewNeedUpdateParts.ItemCount | ViewNeedUpdateParts.ItemIndex | ViewNeedUpdateParts.Progress);
                }
            }
        }

        public int ValuePercent {
            get { return _valuePercent; }
            // Private, so outside code changes the percent only through Value or Maximum.
            private set {
                if (_valuePercent != value) {
                    _valuePercent = Constraints(value, 0, 100);
                    UpdateViewDelayed(ViewNeedUpdateParts.Progress);
                }
            }
        }

        /// <summary>
        /// Shown only in details mode. Outside it, the ItemName bit is cleared without drawing.
        /// </summary>
        public string CurrentItemName {
            get { return _currentItemName; }
            set {
                if (_currentItemName != value) {
                    _currentItemName = value;
                    UpdateViewDelayed(ViewNeedUpdateParts.ItemName);
                }
            }
        }

        /// <summary>
        /// A value of 0 drops the size part from the remaining line, leaving only the item count.
        /// </summary>
        public long TotalSizeRemaining {
            get { return _totalSizeRemaining; }
            set {
                if (_totalSizeRemaining != value) {
                    _totalSizeRemaining = value;
                    UpdateViewDelayed(ViewNeedUpdateParts.ItemIndex);
                }
            }
        }

        #endregion

        #region [Methods]

        /// <summary>
        /// The job starts only once the form is shown, so the window has a handle before background
        /// updates call Invoke.
        /// </summary>
        protected override async void OnShown(EventArgs e) {
            // The base call comes first, so Shown handlers run before the render timer and the job
            // start.
            base.OnShown(e);
            _renderTimer.Start();

            await RunTaskAsync();
        }

        /// <summary>
        /// Methods declared async carry AsyncStateMachineAttribute, which tells an async body apart
        /// from a plain one.
        /// </summary>
        private bool IsAsyncAppliedToDelegate(Delegate d) {
            return d.Method.GetCustomAttribute(typeof(AsyncStateMachineAttribute)) != null;
        }

        /// <summary>
        /// Because it is first awaited from OnShown on the UI thread, each continuation after an
        /// await resumes there. The button, timer and state changes in this method are therefore
        /// made on the UI thread.
        /// </summary>
        private async Task RunTaskAsync() {
            // Guards against starting a second run while one is in progress.
            if (IsRunning) { return; }
            IsRunning = true;

            STATE_actionCompleted = false;
            // The button is re-enabled on every start, because the end of a previous run disables
            // it.
            btnCancel.Enabled = _canCancel;
            // The close box follows CanCancel, so a job that cannot be cancelled offers no way to
            // close from the title bar.
            ControlBox = _canCancel;
            if (_canPause) {
                btnPauseResume.Enabled = true;
                btnPauseResume.Visible = true;
            }

            // The stopwatch is paused and resumed by the pause button and stopped by Cancel, so
            // the elapsed time excludes paused time.
            if (_stopwatch == null) {
                _stopwatch = new System.Diagnostics.Stopwatch();
            }
            _stopwatch.Start();
            // The elapsed-time timer exists only in details mode, where lbTimeElapsedValue is
            // shown.
            if (_isDetailsMode) {
                if (_timespanTimer == null) {
                    _timespanTimer = new Timer {
                        Interval = 1000
                    };
                    _timespanTimer.Tick += _timespanTimer_Tick;
                }
                _timespanTimer.Start();
            }

            // A fresh source for each run means a cancel from an earlier run does not carry over.
            if (_canCancel) {
                _cancelSource = new CancellationTokenSource();
                _cancelToken = _cancelSource.Token;
            } else {
                _cancelToken = CancellationToken.None;
            }

            // The render timer is already ticking at 100 ms, so the initial state is painted
            // several times before the job starts after this half-second pause.
            await Task.Delay(500);

            try {
                if (ActionToRunAsync != null) {
                    // The token is checked only before the task starts. A job that is already running
                    // stops early only if it polls IsCancellationRequested itself.
                    await Task.Run(async () => {
                        await ActionToRunAsync();
                    }, _cancelToken);
                } else {
                    // With ActionToRun also null, Task.Run throws, and the catch below reports
                    // that as an error.
                    await Task.Run(ActionToRun, _cancelToken);
                }
            } catch (OperationCanceledException) {
            } catch (Exception) {
                // The exception object is not kept. Only the Errors flag and the error colour of
                // the bar reflect the failure.
                HasErrors = true;
            }

            // A run counts as completed only when no cancel was requested, even if the action ran
            // to its end.
            if (!_cancelToken.IsCancellationRequested) {
                // IsCompleted reads this flag. Cancel stops doing anything once it is set.
                STATE_actionCompleted = true;
            }

            // The Cancelled flag is set only here, after the job has returned. WaitForCancelled
            // polls for it before it finishes the cancel display.
            if (_canCancel && _cancelToken.IsCancellationRequested) {
                _progressStates |= ProgressStates.Cancelled;
                _progressStates &= ~ProgressStates.Cancelling;
            }

            // With the render timer stopped, parts queued afterwards with UpdateViewDelayed stay
            // pending. Only UpdateViewNow calls draw them.
            _renderTimer.Stop();
            _stopwatch?.Stop();
            _timespanTimer?.Stop();

            // IsRunning is cleared before the buttons are disabled, so from here on OnFormClosing
            // lets user closes go through.
            IsRunning = false;
            btnCancel.Enabled = false;
            btnPauseResume.Enabled = false;

            // The guard keeps the +1 from overflowing when Maximum is Int32.MaxValue. The round
            // trip re-applies the range to the native bar without changing it.
            if (progressBar.Maximum < Int32.MaxValue) {
                progressBar.Maximum = progressBar.Maximum + 1;
                progressBar.Maximum = progressBar.Maximum - 1;
            }

            // The final state stays on screen for two seconds before ActionDone runs.
            await Task.Delay(2000);

            // ActionDone runs whether the job completed, failed or was cancelled.
            if (ActionDone != null) {
                // ActionDone runs on a pool thread, so any UI work inside it has to be marshalled.
                await Task.Run(ActionDone);
            }
        }

        /// <summary>
        /// Only marks the part as dirty. The next render tick draws it, so the clock updates up to
        /// 100 ms after each second.
        /// </summary>
        private void _timespanTimer_Tick(object sender, EventArgs e) {
            UpdateViewDelayed(ViewNeedUpdateParts.TimeElapsed);
        }

        /// <summary>
        /// With no update batch open, every pending part is flushed. While a batch is open, only
        /// elapsed time keeps ticking.
        /// </summary>
        private void _renderTimer_Tick(object sender, EventArgs e) {
            if (_beginUpdateViewCount == 0) {
                UpdateView();
                return;
            }
            if ((needUpdateParts & ViewNeedUpdateParts.TimeElapsed) == ViewNeedUpdateParts.TimeElapsed) {
                UpdateView(ViewNeedUpdateParts.TimeElapsed);
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e) {
            // The cancel button has DialogResult.Cancel and is the form's CancelButton, so a click
            // or Esc closes the modal form with CloseReason.None. That is why None is handled like
            // a user close, and why the cancel request for the button starts here.
            if (e.CloseReason == CloseReason.UserClosing || e.CloseReason == CloseReason.None) {
                // While running and cancellable, the first close is refused and becomes a cancel
                // request. Later closes, once cancelling has begun, are allowed. While running
                // without cancel support, every user close is refused.
                if (IsRunning) {
                    if (_canCancel) {
                        if (!Cancelled && !IsCancellationRequested) {
                            e.Cancel = true;
                            Cancel();
                        }
                    } else {
                        e.Cancel = true;
                    }
                } else if ((_progressStates & ProgressStates.Cancelling) == ProgressStates.Cancelling) {
                    // With the run over but the Cancelling flag still set, user closes are
                    // refused. RunTaskAsync clears that flag when it marks the run Cancelled.
                    e.Cancel = true;
                }
            } else {
                // For any other reason, such as application exit or the owner closing, the job is
                // asked to stop and the close goes ahead.
                Cancel();
            }
            // Called after e.Cancel has been decided, so FormClosing handlers see the final
            // decision.
            base.OnFormClosing(e);
        }

        /// <summary>
        /// Adds nothing to the base behaviour.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e) {
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Nothing is done here on purpose: the button's DialogResult closes the form, and
        /// OnFormClosing turns that close into a cancel request.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e) {
        }

        /// <summary>
        /// Pause and Resume check the same conditions again, and the Paused flag in ProgressStates
        /// drives the icon and the caption.
        /// </summary>
        private void btnPauseResume_Click(object sender, EventArgs e) {
            if (!_canPause || !IsRunning) { return; }
            if (Paused) {
                Resume();
                _progressStates &= ~ProgressStates.Paused;
                _stopwatch?.Start();
                _timespanTimer?.Start();
            } else {
                Pause();
                _progressStates |= ProgressStates.Paused;
                _stopwatch?.Stop();
                _timespanTimer?.Stop();
            }
            // Drawn at once instead of on the next tick, so the icon and the paused caption swap
            // as soon as the button is clicked.
            UpdateViewNow(ViewNeedUpdateParts.State | ViewNeedUpdateParts.Progress);
        }

        /// <summary>
        /// The upper bound is tested first, so when max is below min the result is max. For
        /// example, with max 0 every value returns 0.
        /// </summary>
        private int Constraints(int value, int min, int max) {
            if (value >= max) return max;
            if (value <= min) return min;
            return value;
        }

        /// <summary>
        /// This does nothing once the run has completed or when cancelling is not allowed. The
        /// Cancelling state is painted right away, before the token is signalled, so the marquee is
        /// up while the job winds down.
        /// </summary>
        public void Cancel() {
            if (STATE_actionCompleted) { return; }
            // CanBeCanceled is false for CancellationToken.None, which a run without cancel
            // support uses.
            if (_canCancel && IsRunning && _cancelToken.CanBeCanceled) {
                _stopwatch?.Stop();
                _timespanTimer?.Stop();
                _progressStates |= ProgressStates.Cancelling;
                UpdateViewNow(ViewNeedUpdateParts.State);

                // Cancelled is set before the token is signalled. CancelAsync starts polling
                // without being awaited, so Cancel returns at once.
                Cancelled = true;
                CancelAsync();
                _cancelSource.Cancel();
            }
        }

        /// <summary>
        /// Pause and Resume only set the flag, and only while a pausable run is active. Calls
        /// outside a run are ignored.
        /// </summary>
        public void Pause() {
            if (_canPause && IsRunning) {
                Paused = true;
            }
        }

        public void Resume() {
            if (_canPause && IsRunning) {
                Paused = false;
            }
        }

        /// <summary>
        /// Called from any thread; off the UI thread it re-enters itself through Invoke. The update
        /// batch keeps the render timer from doing a full render while the native bar changes
        /// state. Any failure is swallowed.
        /// </summary>
        private void SetProgressBarState(ProgressBarState state) {
            try {
                if (!Disposing && !IsDisposed && InvokeRequired) {
                    Invoke(new Action(() => {
                        SetProgressBarState(state);
                    }));
                    return;
                }
                BeginUpdateView();
                // The cast relies on both enums sharing numeric values.
                progressBar.SetState((SeldaZa.UI.ProgressBarState)state);
                progressBar.AddStyle(0);
                // With false, closing the batch does not call Refresh. The bar repaints itself.
                EndUpdateView(false);

            } catch { }
        }

        /// <summary>
        /// WM_SETREDRAW with false stops the window from repainting until drawing is resumed.
        /// </summary>
        public static void SuspendDrawing(Control parent) {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                SendMessage(parent.Handle, WM_SETREDRAW, false, 0);
        }

        /// <summary>
        /// Meant to follow SuspendDrawing on the same control. On platforms other than Win32NT,
        /// only the Refresh runs.
        /// </summary>
        public static void ResumeDrawing(Control parent) {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                SendMessage(parent.Handle, WM_SETREDRAW, true, 0);
            // Re-enabling redraw does not repaint by itself, so Refresh shows whatever changed
            // while drawing was off.
            parent.Refresh();
        }

        #region [Async methods]

        /// <summary>
        /// Fire-and-forget, so Cancel does not wait for the job to return.
        /// </summary>
        private async void CancelAsync() {
            await WaitForCancelled();
        }

        /// <summary>
        /// Polls every 500 ms until RunTaskAsync marks the run Cancelled, then repaints State.
        /// UpdateView marshals that repaint back to the UI thread with Invoke.
        /// </summary>
        private async Task WaitForCancelled() {
            await Task.Delay(500);
            while ((_progressStates & ProgressStates.Cancelled) == 0) {
                await Task.Delay(500);
            }
            // Task.Run moves the repaint off the UI thread, so UpdateViewNow reaches the controls
            // through Invoke.
            await Task.Run(() => {
                _progressStates |= ProgressStates.Cancelled;
                _progressStates &= ~ProgressStates.Cancelling;
                UpdateViewNow(ViewNeedUpdateParts.State);
            });
            await Task.Delay(500);
        }

        /// <summary>
        /// The "hh" format shows only the hours part, which runs from 0 to 23, and drops days. For
        /// example, 25 h 3 min 4 s shows as 01:03:04.
        /// </summary>
        private string ElapsedTime() {
            if (_stopwatch != null) {
                return _stopwatch.Elapsed.ToString("hh\\:mm\\:ss");
            }
            // Shown before the first run, when no stopwatch exists yet.
            return "00:00:00";
        }

        #endregion

        #region [Render methods]

        /// <summary>
        /// While this is above zero, render-timer ticks draw only the elapsed time, leaving other
        /// parts pending.
        /// </summary>
        int _beginUpdateViewCount = 0;

        /// <summary>
        /// Calls nest: only the outermost EndUpdateView can trigger Refresh, and only when refresh
        /// is true. An End without a matching Begin leaves the count at zero.
        /// </summary>
        public void BeginUpdateView() {
            _beginUpdateViewCount++;
        }

        public void EndUpdateView(bool refresh) {
            if (_beginUpdateViewCount > 0) {
                --_beginUpdateViewCount;
                if (_beginUpdateViewCount == 0 && refresh) {
                    Refresh();
                }
            } else if (_beginUpdateViewCount < 0) {
                _beginUpdateViewCount = 0;
            }
        }

        /// <summary>
        /// Draws only the parts that are pending, not all of them.
        /// </summary>
        public void RefreshView() {
            UpdateView();
        }

        /// <summary>
        /// One bit per view section. TimeRemaining shares its bit with TimeElapsed, so both names
        /// select the same section, and All covers all seven bits.
        /// </summary>
        [Flags]
        enum ViewNeedUpdateParts {
            None = 0b0000000,
            ItemCount = 0b0000001,
            ItemIndex = 0b0000010,
            ItemName = 0b0000100,
            Progress = 0b0001000,
            Task = 0b0010000,
            State = 0b0100000,
            TimeElapsed = 0b1000000,
            TimeRemaining = 0b1000000,
            All = 0b1111111
        }

        /// <summary>
        /// Written through setters on whatever thread the job uses, and cleared section by section
        /// on the UI thread as each section is drawn.
        /// </summary>
        ViewNeedUpdateParts needUpdateParts;

        /// <summary>
        /// The render timer draws the parts later. Several changes between ticks merge into one
        /// render.
        /// </summary>
        private void UpdateViewDelayed(ViewNeedUpdateParts parts) {
            needUpdateParts |= parts;
        }

        /// <summary>
        /// Draws at once, together with any other parts already pending.
        /// </summary>
        private void UpdateViewNow(ViewNeedUpdateParts parts) {
            needUpdateParts |= parts;
            UpdateView();
        }

        private void UpdateView() {
            UpdateView(needUpdateParts);
        }

        /// <summary>
        /// Off the UI thread, the cached callback redraws every pending part, not just the ones
        /// passed in. An ObjectDisposedException from a form closing mid-call is ignored.
        /// </summary>
        private void UpdateView(ViewNeedUpdateParts parts) {
            // An empty mask returns before any Invoke, so idle ticks cost no cross-thread call.
            if (parts == ViewNeedUpdateParts.None) { return; }
            if (Disposing || IsDisposed) {
                return;
            }
            if (InvokeRequired) {
                try {
                    Invoke(updateView_Callback ?? (updateView_Callback = new Action(() => {
                        UpdateView();
                    })));
                } catch (ObjectDisposedException) {
                }
                return;
            }

            try {
                // Layout is suspended so that a render changing many labels lays out once. The
                // finally block resumes it even when a State branch returns early.
                SuspendLayout();
                rootLayout.SuspendLayout();
                progressLayout.SuspendLayout();
                nameLayout.SuspendLayout();
                timespanLayout.SuspendLayout();
                remainLayout.SuspendLayout();

                #region [State]

                // Each section clears its own bit once drawn. Cancelling, Cancelled and Paused
                // return early, so any other parts still pending are drawn on a later render tick.
                if ((parts & ViewNeedUpdateParts.State) == ViewNeedUpdateParts.State) {
                    needUpdateParts &= ~ViewNeedUpdateParts.State;
                    if ((_progressStates & ProgressStates.Cancelling) == ProgressStates.Cancelling) {
                        if (progressBar.Style != ProgressBarStyle.Marquee) {
                            progressBar.Style = ProgressBarStyle.Marquee;
                        }
                        // Marks the colour for re-application, so the error or normal colour comes
                        // back once the bar is Continuous again.
                        STATE_resetProgressBarState = true;
                        lbProgress.Visible = false;
                        lbPleaseWait.Text = _text_cancelling;
                        lbPleaseWait.Visible = true;
                        Text = _text_cancelling;
                        btnCancel.Enabled = false;
                        btnPauseResume.Enabled = false;
                        return;
                    }

                    // Shown after the job has returned from a cancel: the bar is filled to the
                    // maximum, whatever the real progress was.
                    if ((_progressStates & ProgressStates.Cancelled) == ProgressStates.Cancelled) {
                        if (progressBar.Style != ProgressBarStyle.Continuous) {
                            progressBar.Style = ProgressBarStyle.Continuous;
                        }
                        if (STATE_resetProgressBarState) {
                            STATE_resetProgressBarState = false;
                            if ((_progressStates & ProgressStates.Errors) == ProgressStates.Errors) {
                                SetProgressBarState(ProgressBarState.Error);
                            } else {
                                SetProgressBarState(ProgressBarState.Normal);
                            }
                        }

                        progressBar.Value = _maximum;
                        lbProgress.Visible = false;
                        lbPleaseWait.Text = _text_cancelled;
                        lbPleaseWait.Visible = true;
                        Text = _text_cancelled;
                        btnCancel.Enabled = false;
                        btnPauseResume.Enabled = false;
                        return;
                    }

                    // While paused, the caption and the window title show the paused text with the
                    // current percent. The Progress section waits for a later render.
                    if ((_progressStates & ProgressStates.Paused) == ProgressStates.Paused) {
                        string s = String.Format(_text_completepaused, _valuePercent);
                        btnPauseResume.Image = _images[1];
                        lbProgress.Text = s;
                        lbProgress.Visible = true;
                        lbPleaseWait.Visible = false;
                        Text = s;
                        return;
                    }

                    // The normal running path: pause icon and the complete caption. The visibility
                    // of lbProgress is left to the Task section.
                    btnPauseResume.Image = _images[0];
                    lbProgress.Text = string.Format(_text_complete, _valuePercent);
                    lbPleaseWait.Visible = false;
                }

                #endregion

                #region [Task]

                // Preparing switches the bar to marquee with the please-wait text. Any other task
                // shows the Continuous bar and the percent caption.
                if ((parts & ViewNeedUpdateParts.Task) == ViewNeedUpdateParts.Task) {
                    if (CurrentTask == ProgressTask.Preparing) {
                        if (progressBar.Style != ProgressBarStyle.Marquee) {
                            progressBar.Style = ProgressBarStyle.Marquee;
                        }
                        STATE_resetProgressBarState = true;
                        lbProgress.Visible = false;
                        lbPleaseWait.Text = _text_pleaseWait;
                        lbPleaseWait.Visible = true;
                        Text = _text_pleaseWait;
                    } else {
                        if (progressBar.Style != ProgressBarStyle.Continuous) {
                            progressBar.Style = ProgressBarStyle.Continuous;
                        }
                        lbPleaseWait.Visible = false;
                        lbProgress.Visible = true;
                    }
                    needUpdateParts &= ~ViewNeedUpdateParts.Task;
                }

                #endregion

                #region [Item count]

                if ((parts & ViewNeedUpdateParts.ItemCount) == ViewNeedUpdateParts.ItemCount) {
                    if (CurrentTask == ProgressTask.Preparing) {
                        // The singular text is used whenever the maximum is 1 or less, including
                        // 0.
                        lbTitle.Text = String.Format(_maximum > 1 ? _text_preparingitems : _text_preparingitem, _maximum);
                    } else {
                        lbTitle.Text = String.Format(_maximum > 1 ? _text_processingitems : _text_processingitem, _maximum);
                    }                    
                    needUpdateParts &= ~ViewNeedUpdateParts.ItemCount;
                }

                #endregion

                #region [Progress]

                if ((parts & ViewNeedUpdateParts.Progress) == ViewNeedUpdateParts.Progress) {
                    // The error or normal colour is re-applied only once the bar is Continuous
                    // again. The reset flag stays set through marquee phases.
                    if (STATE_resetProgressBarState && progressBar.Style == ProgressBarStyle.Continuous) {
                        STATE_resetProgressBarState = false;
                        if ((_progressStates & ProgressStates.Errors) == ProgressStates.Errors) {
                            SetProgressBarState(ProgressBarState.Error);
                        } else {
                            SetProgressBarState(ProgressBarState.Normal);
                        }
                    }
                    var s = string.Format(_text_complete, _valuePercent);
                    lbProgress.Text = s;
                    // The window title follows the percent only when CurrentTask has the enum's
                    // zero value.
                    if (CurrentTask == 0) {
                        this.Text = s;
                    }
                    // A marquee bar with no positive maximum gets a range of 1, so its range is
                    // never empty. The value is clamped to whatever range the bar ends up with.
                    progressBar.Maximum = _maximum <= 0 && progressBar.Style == ProgressBarStyle.Marquee ? 1 : _maximum;
                    // For example, maximum 0 on a marquee bar gives the bar a maximum of 1, and a
                    // value of 0 stays 0.
                    progressBar.Value = Constraints(_value, 0, progressBar.Maximum);
                    needUpdateParts &= ~ViewNeedUpdateParts.Progress;
                }

                #endregion

                // Outside details mode, the name, elapsed and remaining rows are not drawn.
                if (_isDetailsMode) {

                    #region [Item index]

                    if ((parts & ViewNeedUpdateParts.ItemIndex) == ViewNeedUpdateParts.ItemIndex) {
                        if (_totalSizeRemaining == 0) {
                            // Items left is maximum minus value, for example 150 − 37 = 113. The
                            // SI size is appended only when some size remains.
                            lbRemainValue.Text = $"{_maximum - _value}";
                        } else {
                            // Shows maximum minus value followed by the remaining size, formatted
                            // by FileSizeConverter with the Si and Fraction options.
                            lbRemainValue.Text = $"{_maximum - _value} ({FileSizeConverter.ToString(_totalSizeRemaining, FileSizeConverter.ByteUnit.Unknown, FileSizeConverterOptions.Si | FileSizeConverterOptions.Fraction)})";
                        }
                        needUpdateParts &= ~ViewNeedUpdateParts.ItemIndex;
                    }

                    #endregion

                    #region [Item name]

                    if ((parts & ViewNeedUpdateParts.ItemName) == ViewNeedUpdateParts.ItemName) {
                        lbNameValue.Text = _currentItemName;
                        needUpdateParts &= ~ViewNeedUpdateParts.ItemName;
                    }

                    #endregion

                    #region [Time Elapsed]

                    // While not running, the bit stays pending, so every render writes the zero
                    // text again.
                    if ((parts & ViewNeedUpdateParts.TimeElapsed) == ViewNeedUpdateParts.TimeElapsed) {
                        // The elapsed time is read from the stopwatch, so paused time and time
                        // after a cancel are left out.
                        if (IsRunning) {
                            lbTimeElapsedValue.Text = ElapsedTime();
                            needUpdateParts &= ~ViewNeedUpdateParts.TimeElapsed;
                        } else {
                            lbTimeElapsedValue.Text = "00:00:00";
                        }
                    }

                    #endregion

                } else {
                    // Clearing these bits stops undrawn parts from staying pending and triggering
                    // renders on every tick.
                    needUpdateParts &= ~(ViewNeedUpdateParts.ItemIndex | ViewNeedUpdateParts.ItemName | ViewNeedUpdateParts.TimeElapsed | ViewNeedUpdateParts.TimeRemaining);
                }

            } catch {
            } finally {
                // Inner panels resume first, then rootLayout, then the form, so each level lays
                // out with its children's final sizes.
                progressLayout.ResumeLayout(true);
                nameLayout.ResumeLayout(true);
                timespanLayout.ResumeLayout(true);
                remainLayout.ResumeLayout(true);
                rootLayout.ResumeLayout(true);
                ResumeLayout(true);
            }
        }

        #endregion

        #region [Dispose]

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // components holds toolTip1, which the designer registered in it.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #endregion

        #region [Custom controls]

        /// <summary>
        /// A borderless button that paints only a background, its image and a focus cue. The pause
        /// and cancel buttons use it.
        /// </summary>
        internal class FlatButton : Button {
            /// <summary>
            /// The base property is set here, so every instance starts flat with no border.
            /// </summary>
            public FlatButton() : base() {
                FlatStyle = FlatStyle.Flat;
                FlatAppearance.BorderSize = 0;
            }

            /// <summary>
            /// With this DefaultValue, the designer does not write Flat into generated code.
            /// </summary>
            [DefaultValue(FlatStyle.Flat)]
            public new FlatStyle FlatStyle {
                get {
                    return base.FlatStyle;
                }
                set {
                    base.FlatStyle = value;
                }
            }
            /// <summary>
            /// Tracked by the button itself, since the custom OnPaint needs it for the hover
            /// background.
            /// </summary>
            private bool _mouseInside;

            /// <summary>
            /// True while the mouse is over the button (set by MouseEnter, cleared by MouseLeave).
            /// </summary>
            public bool IsMouseTracked() {
                return _mouseInside;
            }

            /// <summary>
            /// Invalidate makes the hover background appear without waiting for another repaint.
            /// </summary>
            protected override void OnMouseEnter(EventArgs e) {
                _mouseInside = true;
                Invalidate();
                base.OnMouseEnter(e);
            }

            protected override void OnMouseLeave(EventArgs e) {
                _mouseInside = false;
                Invalidate();
                base.OnMouseLeave(e);
            }

            /// <summary>
            /// base.OnPaint is not called, so Text and the standard button chrome are never drawn.
            /// Only the background, the image and the focus cue are.
            /// </summary>
            protected override void OnPaint(PaintEventArgs e) {
                Rectangle r = ClientRectangle;
                // Rectangle is a struct, so inflating r2 leaves r intact for the focus cue.
                Rectangle r2 = r;

                // An enabled button under the mouse gets a WhiteSmoke background as hover
                // feedback.
                e.Graphics.Clear(Enabled && this.IsMouseTracked() ? Color.WhiteSmoke : BackColor);

                // The state is saved so the high-quality modes can be dropped again before the
                // focus rectangle is drawn.
                var g = e.Graphics.Save();
                e.Graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                e.Graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;

                // The image area is inset 5 px on each side. A 20×20 button leaves 10×10 for the
                // image.
                r2.Inflate(-5, -5);
                if (Enabled) {
                    e.Graphics.DrawImageCentered(Image, r2);
                } else {
                    using (var imageAttr = new ImageAttributes()) {
                        // A disabled button draws its image in grayscale at half brightness.
                        imageAttr.SetColorMatrix(ColorMatrixPresets.SetBrigthness(ColorMatrixPresets.GrayScale3, 0.5f));
                        e.Graphics.DrawImageCentered(Image, r2, System.Drawing.GraphicsExtensions.DrawImageCenteredDirection.None, imageAttr);
                    }
                }

                if (Focused && ShowFocusCues) {
                    // The graphics state is restored first, so the focus rectangle is drawn with
                    // the default quality modes.
                    e.Graphics.Restore(g);
                    // Moved in by 1 px so the focus rectangle sits inside the button's edges.
                    r.Inflate(-1, -1);
                    ControlPaint.DrawFocusRectangle(e.Graphics, r);
                }
            }
        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.TableLayoutPanel rootLayout;
        private System.Windows.Forms.TableLayoutPanel progressLayout;
        private ProgressForm.FlatButton btnPauseResume;
        private ProgressForm.FlatButton btnCancel;
        private System.Windows.Forms.Label lbProgress;
        private System.Windows.Forms.Label lbTitle;
        private System.Windows.Forms.Label lbNameValue;
        private System.Windows.Forms.Label lbNameCaption;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.TableLayoutPanel remainLayout;
        private System.Windows.Forms.Label lbRemainCaption;
        private System.Windows.Forms.Label lbRemainValue;
        private System.Windows.Forms.TableLayoutPanel nameLayout;
        private System.Windows.Forms.Label lbPleaseWait;
        private System.Windows.Forms.TableLayoutPanel timespanLayout;
        private System.Windows.Forms.Label lbTimeElapsedCaption;
        private System.Windows.Forms.Label lbTimeElapsedValue;

        /// <summary>
        /// Builds a single-column rootLayout with six rows: title, the progress row (percent label,
        /// please-wait label, pause and cancel buttons), the bar, name, elapsed time and items
        /// remaining. The form auto-sizes to this panel. The pause button starts hidden and the
        /// cancel button disabled, and the cancel button doubles as the form's CancelButton with
        /// DialogResult.Cancel. Placeholder texts such as "{0}" and "--" are replaced by the
        /// constructor's first render.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.lbNameCaption = new System.Windows.Forms.Label();
            this.lbNameValue = new System.Windows.Forms.Label();
            this.lbTitle = new System.Windows.Forms.Label();
            this.rootLayout = new System.Windows.Forms.TableLayoutPanel();
            this.progressLayout = new System.Windows.Forms.TableLayoutPanel();
            this.btnPauseResume = new ProgressForm.FlatButton();
            this.btnCancel = new ProgressForm.FlatButton();
            this.lbProgress = new System.Windows.Forms.Label();
            this.lbPleaseWait = new System.Windows.Forms.Label();
            this.remainLayout = new System.Windows.Forms.TableLayoutPanel();
            this.lbRemainCaption = new System.Windows.Forms.Label();
            this.lbRemainValue = new System.Windows.Forms.Label();
            this.nameLayout = new System.Windows.Forms.TableLayoutPanel();
            this.timespanLayout = new System.Windows.Forms.TableLayoutPanel();
            this.lbTimeElapsedCaption = new System.Windows.Forms.Label();
            this.lbTimeElapsedValue = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.rootLayout.SuspendLayout();
            this.progressLayout.SuspendLayout();
            this.remainLayout.SuspendLayout();
            this.nameLayout.SuspendLayout();
            this.timespanLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.Location = new System.Drawing.Point(6, 46);
            this.progressBar.Margin = new System.Windows.Forms.Padding(6);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(397, 23);
            this.progressBar.TabIndex = 2;
            // 
            // lbNameCaption
            // 
            this.lbNameCaption.AutoSize = true;
            this.lbNameCaption.Location = new System.Drawing.Point(3, 0);
            this.lbNameCaption.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.lbNameCaption.Name = "lbNameCaption";
            this.lbNameCaption.Size = new System.Drawing.Size(38, 13);
            this.lbNameCaption.TabIndex = 0;
            this.lbNameCaption.Text = "Name:";
            // 
            // lbNameValue
            // 
            this.lbNameValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbNameValue.AutoSize = true;
            this.lbNameValue.Location = new System.Drawing.Point(41, 0);
            this.lbNameValue.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.lbNameValue.Name = "lbNameValue";
            this.lbNameValue.Size = new System.Drawing.Size(365, 13);
            this.lbNameValue.TabIndex = 1;
            this.lbNameValue.Text = "{0}";
            // 
            // lbTitle
            // 
            this.lbTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lbTitle.AutoSize = true;
            this.lbTitle.Location = new System.Drawing.Point(3, 0);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Size = new System.Drawing.Size(403, 13);
            this.lbTitle.TabIndex = 0;
            this.lbTitle.Text = "Processing {0} item(s).";
            // 
            // rootLayout
            // 
            // Not anchored Right: the form sizes itself to this panel, and on Mono a right anchor
            // shrinks both a little more on every layout until the Cancel button is cut off.
            this.rootLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.rootLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.rootLayout.ColumnCount = 1;
            this.rootLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.rootLayout.Controls.Add(this.progressLayout, 0, 1);
            this.rootLayout.Controls.Add(this.lbTitle, 0, 0);
            this.rootLayout.Controls.Add(this.progressBar, 0, 2);
            this.rootLayout.Controls.Add(this.remainLayout, 0, 5);
            this.rootLayout.Controls.Add(this.nameLayout, 0, 3);
            this.rootLayout.Controls.Add(this.timespanLayout, 0, 4);
            this.rootLayout.Location = new System.Drawing.Point(20, 13);
            this.rootLayout.Margin = new System.Windows.Forms.Padding(11, 4, 11, 11);
            this.rootLayout.Name = "rootLayout";
            this.rootLayout.RowCount = 6;
            this.rootLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.rootLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.rootLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.rootLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.rootLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.rootLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.rootLayout.Size = new System.Drawing.Size(407, 132);
            this.rootLayout.TabIndex = 0;
            // 
            // progressLayout
            // 
            this.progressLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.progressLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.progressLayout.ColumnCount = 5;
            this.progressLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.progressLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.progressLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.progressLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.progressLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.progressLayout.Controls.Add(this.btnPauseResume, 3, 0);
            this.progressLayout.Controls.Add(this.btnCancel, 4, 0);
            this.progressLayout.Controls.Add(this.lbProgress, 0, 0);
            this.progressLayout.Controls.Add(this.lbPleaseWait, 1, 0);
            this.progressLayout.Location = new System.Drawing.Point(0, 13);
            this.progressLayout.Margin = new System.Windows.Forms.Padding(0);
            this.progressLayout.Name = "progressLayout";
            this.progressLayout.Padding = new System.Windows.Forms.Padding(0, 0, 6, 0);
            this.progressLayout.RowCount = 1;
            this.progressLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.progressLayout.Size = new System.Drawing.Size(409, 27);
            this.progressLayout.TabIndex = 1;
            // 
            // btnPauseResume
            // 
            this.btnPauseResume.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPauseResume.FlatAppearance.BorderSize = 0;
            this.btnPauseResume.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ControlLight;
            this.btnPauseResume.Image = global::Sims4TrayImporter.Properties.Resources.pause_x56;
            this.btnPauseResume.Location = new System.Drawing.Point(334, 4);
            this.btnPauseResume.Name = "btnPauseResume";
            this.btnPauseResume.Size = new System.Drawing.Size(20, 20);
            this.btnPauseResume.TabIndex = 1;
            this.toolTip1.SetToolTip(this.btnPauseResume, "Pause/Resume");
            this.btnPauseResume.UseMnemonic = false;
            this.btnPauseResume.UseVisualStyleBackColor = false;
            this.btnPauseResume.Visible = false;
            this.btnPauseResume.Click += new System.EventHandler(this.btnPauseResume_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Enabled = false;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ControlLight;
            this.btnCancel.Image = global::Sims4TrayImporter.Properties.Resources.cancel_x56;
            this.btnCancel.Location = new System.Drawing.Point(380, 4);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(23, 3, 3, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(20, 20);
            this.btnCancel.TabIndex = 2;
            this.toolTip1.SetToolTip(this.btnCancel, "Cancel");
            this.btnCancel.UseMnemonic = false;
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lbProgress
            // 
            this.lbProgress.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbProgress.AutoSize = true;
            this.lbProgress.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbProgress.Location = new System.Drawing.Point(3, 5);
            this.lbProgress.Name = "lbProgress";
            this.lbProgress.Size = new System.Drawing.Size(93, 17);
            this.lbProgress.TabIndex = 0;
            this.lbProgress.Text = "0% complete";
            // 
            // lbPleaseWait
            // 
            this.lbPleaseWait.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbPleaseWait.AutoSize = true;
            this.lbPleaseWait.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbPleaseWait.Location = new System.Drawing.Point(102, 5);
            this.lbPleaseWait.Name = "lbPleaseWait";
            this.lbPleaseWait.Size = new System.Drawing.Size(95, 17);
            this.lbPleaseWait.TabIndex = 0;
            this.lbPleaseWait.Text = "Please wait...";
            this.lbPleaseWait.Visible = false;
            // 
            // remainLayout
            // 
            this.remainLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.remainLayout.AutoSize = true;
            this.remainLayout.ColumnCount = 2;
            this.remainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.remainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.remainLayout.Controls.Add(this.lbRemainCaption, 0, 0);
            this.remainLayout.Controls.Add(this.lbRemainValue, 1, 0);
            this.remainLayout.Location = new System.Drawing.Point(0, 113);
            this.remainLayout.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.remainLayout.Name = "remainLayout";
            this.remainLayout.RowCount = 1;
            this.remainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.remainLayout.Size = new System.Drawing.Size(409, 13);
            this.remainLayout.TabIndex = 4;
            // 
            // lbRemainCaption
            // 
            this.lbRemainCaption.AutoSize = true;
            this.lbRemainCaption.Location = new System.Drawing.Point(3, 0);
            this.lbRemainCaption.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.lbRemainCaption.Name = "lbRemainCaption";
            this.lbRemainCaption.Size = new System.Drawing.Size(83, 13);
            this.lbRemainCaption.TabIndex = 0;
            this.lbRemainCaption.Text = "Items remaining:";
            // 
            // lbRemainValue
            // 
            this.lbRemainValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbRemainValue.AutoSize = true;
            this.lbRemainValue.Location = new System.Drawing.Point(86, 0);
            this.lbRemainValue.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.lbRemainValue.Name = "lbRemainValue";
            this.lbRemainValue.Size = new System.Drawing.Size(320, 13);
            this.lbRemainValue.TabIndex = 1;
            this.lbRemainValue.Text = "{0} ({1})";
            // 
            // nameLayout
            // 
            this.nameLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.nameLayout.AutoSize = true;
            this.nameLayout.ColumnCount = 2;
            this.nameLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.nameLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.nameLayout.Controls.Add(this.lbNameCaption, 0, 0);
            this.nameLayout.Controls.Add(this.lbNameValue, 1, 0);
            this.nameLayout.Location = new System.Drawing.Point(0, 81);
            this.nameLayout.Margin = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.nameLayout.Name = "nameLayout";
            this.nameLayout.RowCount = 1;
            this.nameLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.nameLayout.Size = new System.Drawing.Size(409, 13);
            this.nameLayout.TabIndex = 10;
            // 
            // timespanLayout
            // 
            this.timespanLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.timespanLayout.AutoSize = true;
            this.timespanLayout.ColumnCount = 2;
            this.timespanLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.timespanLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.timespanLayout.Controls.Add(this.lbTimeElapsedCaption, 0, 0);
            this.timespanLayout.Controls.Add(this.lbTimeElapsedValue, 1, 0);
            this.timespanLayout.Location = new System.Drawing.Point(0, 97);
            this.timespanLayout.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.timespanLayout.Name = "timespanLayout";
            this.timespanLayout.RowCount = 1;
            this.timespanLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.timespanLayout.Size = new System.Drawing.Size(409, 13);
            this.timespanLayout.TabIndex = 11;
            // 
            // lbTimeElapsedCaption
            // 
            this.lbTimeElapsedCaption.AutoSize = true;
            this.lbTimeElapsedCaption.Location = new System.Drawing.Point(3, 0);
            this.lbTimeElapsedCaption.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.lbTimeElapsedCaption.Name = "lbTimeElapsedCaption";
            this.lbTimeElapsedCaption.Size = new System.Drawing.Size(73, 13);
            this.lbTimeElapsedCaption.TabIndex = 0;
            this.lbTimeElapsedCaption.Text = "Time elapsed:";
            // 
            // lbTimeElapsedValue
            // 
            this.lbTimeElapsedValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbTimeElapsedValue.AutoSize = true;
            this.lbTimeElapsedValue.Location = new System.Drawing.Point(76, 0);
            this.lbTimeElapsedValue.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.lbTimeElapsedValue.Name = "lbTimeElapsedValue";
            this.lbTimeElapsedValue.Size = new System.Drawing.Size(330, 13);
            this.lbTimeElapsedValue.TabIndex = 1;
            this.lbTimeElapsedValue.Text = "--";
            // 
            // ProgressForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(447, 160);
            this.Controls.Add(this.rootLayout);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressForm";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Progress";
            this.rootLayout.ResumeLayout(false);
            this.rootLayout.PerformLayout();
            this.progressLayout.ResumeLayout(false);
            this.progressLayout.PerformLayout();
            this.remainLayout.ResumeLayout(false);
            this.remainLayout.PerformLayout();
            this.nameLayout.ResumeLayout(false);
            this.nameLayout.PerformLayout();
            this.timespanLayout.ResumeLayout(false);
            this.timespanLayout.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
