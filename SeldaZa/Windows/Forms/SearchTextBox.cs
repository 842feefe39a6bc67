/*
 * A text box that raises LaunchSearch on Enter, or once typing pauses for the timer interval when
 * AutoLaunchSearch is on, and shows PlaceholderText while empty. Every event that can change
 * whether the placeholder shows runs UpdatePlaceholder: a text change, a focus change, handle
 * creation or setting the property. On Windows it uses the native cue banner; elsewhere it uses a
 * grey label that is created lazily and docked over the box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SeldaZa.Windows.Forms
{
    /// <summary>
    /// A text box for search terms: shows a grey placeholder while empty, and raises
    /// <see cref="LaunchSearch"/> on Enter, or shortly after the user stops typing when
    /// <see cref="AutoLaunchSearch"/> is set.
    /// </summary>
    public class SearchTextBox : TextBox
    {
        /// <summary>
        /// In milliseconds, the Timer's unit.
        /// </summary>
        private const int AutoLaunchDelay = 400;

        private string placeholderText = string.Empty;
        private readonly Timer launchTimer;
        private Label placeholderLabel;

        public SearchTextBox()
        {
            launchTimer = new Timer { Interval = AutoLaunchDelay };
            // The tick stops the timer first, so each pause in typing raises LaunchSearch once,
            // not every 400 ms.
            launchTimer.Tick += (s, e) =>
            {
                launchTimer.Stop();
                OnLaunchSearch(EventArgs.Empty);
            };
        }

        /// <summary>Raised when the search should run with the current text.</summary>
        public event EventHandler LaunchSearch;

        [DefaultValue(false)]
        public bool AutoLaunchSearch { get; set; }

        [DefaultValue("")]
        [Localizable(true)]
        public string PlaceholderText
        {
            get => placeholderText;
            set
            {
                // Null becomes empty so that UpdatePlaceholder can read Length.
                placeholderText = value ?? string.Empty;
                UpdatePlaceholder();
            }
        }

        protected virtual void OnLaunchSearch(EventArgs e)
        {
            LaunchSearch?.Invoke(this, e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            UpdatePlaceholder();
            // Only typing starts the delayed search; text set by code does not.
            if (AutoLaunchSearch && Focused)
            {
                // Stop then Start restarts the countdown: typing "cat" with keys 100 ms apart
                // raises one search 400 ms after the "t".
                launchTimer.Stop();
                launchTimer.Start();
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Enter with Shift, Ctrl or Alt goes to the base handler.
            if (e.KeyCode == Keys.Enter && e.Modifiers == Keys.None)
            {
                e.Handled = true;
                // SuppressKeyPress keeps Enter from reaching the box as a key press.
                e.SuppressKeyPress = true;
                // Stopping a pending delayed search keeps the same text from being searched twice.
                launchTimer.Stop();
                OnLaunchSearch(EventArgs.Empty);
                return;
            }
            base.OnKeyDown(e);
        }

        /// <summary>
        /// The cue banner is a message sent to the window, so a placeholder set before the handle
        /// existed is applied here.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            UpdatePlaceholder();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            UpdatePlaceholder();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            UpdatePlaceholder();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            if (placeholderLabel != null) placeholderLabel.Font = Font;
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            if (placeholderLabel != null) placeholderLabel.BackColor = BackColor;
        }

        private void UpdatePlaceholder()
        {
            // Without a handle there is no window to message and nothing to host the label;
            // OnHandleCreated repeats the call.
            if (!IsHandleCreated)
            {
                return;
            }
            if (NativeMethods.IsWindows)
            {
                // The native cue banner, hidden while the box has the focus.
                NativeMethods.SendMessage(Handle, NativeMethods.EM_SETCUEBANNER, IntPtr.Zero, placeholderText);
                return;
            }
            // Elsewhere a grey label covers the empty box while it does not have the focus.
            bool show = placeholderText.Length > 0 && TextLength == 0 && !Focused;
            if (show && placeholderLabel == null)
            {
                placeholderLabel = new Label
                {
                    AutoSize = false,
                    Dock = DockStyle.Fill,
                    ForeColor = SystemColors.GrayText,
                    BackColor = BackColor,
                    Font = Font,
                    TextAlign = ContentAlignment.MiddleLeft,
                    UseMnemonic = false,
                    Cursor = Cursors.IBeam,
                };
                // The label covers the box, so a click on it hands the focus to the box, and
                // OnGotFocus then hides the label.
                placeholderLabel.MouseDown += (s, e) => Focus();
                Controls.Add(placeholderLabel);
            }
            if (placeholderLabel != null)
            {
                // The text is refreshed even while the label is hidden, so a later show uses the
                // current placeholder.
                placeholderLabel.Text = placeholderText;
                placeholderLabel.Visible = show;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The label needs no line here because it sits in Controls and is disposed with
                // this control.
                launchTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
