/*
 * Builds an error window in code and shows it modally. Register hooks the Windows Forms thread
 * exception event and the app domain unhandled exception event to the static Show path. Show fills
 * a new instance with the exception and the support address and calls ShowDialog. ShowDialog picks
 * the buttons and has CreateForm stack the controls top to bottom. It then reads back which button
 * was clicked through SelectedCustomButton, which each button's Click handler sets. The static
 * registered flag keeps Register and UnRegister from attaching or detaching the handlers twice.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SeldaZa.IOShell;

namespace Sims4TrayImporter.Dialogs
{
    /// <summary>
    /// Error dialog: an instruction, a description, a support link, the error details and a row of
    /// command buttons (Continue / Quit unless CustomButtons are given). Register() shows it for
    /// every exception the application does not handle.
    /// </summary>
    internal class ExceptionDialog
    {
        /// <summary>
        /// Shared by all instances; true between Register and UnRegister, so repeated calls never
        /// attach the handlers more than once.
        /// </summary>
        private static bool registered;

        public string Instruction { get; set; }

        public string Description { get; set; }

        public Uri SupportUrl { get; set; }

        /// <summary>
        /// When true and Exception is set, CreateForm adds a hidden details box holding
        /// Exception.ToString(), shown through a check box.
        /// </summary>
        public bool ShowDetails { get; set; } = true;

        public Exception Exception { get; set; }

        /// <summary>
        /// Null or empty means ShowDialog uses the default Continue and Quit pair.
        /// </summary>
        public ExceptionDialogButton[] CustomButtons { get; set; }

        /// <summary>
        /// Set by the Click handler of the pressed button. It stays null when the form closes
        /// another way, such as the title bar close button, and ShowDialog then returns false.
        /// </summary>
        public ExceptionDialogButton SelectedCustomButton { get; private set; }

        /// <summary>
        /// Shows unhandled exceptions of the UI thread (Continue goes on, Quit ends the program)
        /// and of other threads (the runtime ends the program afterwards).
        /// </summary>
        public static void Register()
        {
            if (registered)
            {
                return;
            }
            registered = true;
            // CatchException sends UI-thread exceptions to ThreadException instead of the
            // runtime's default handling; the call throws if the application has already created
            // its first window.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += Application_ThreadException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
        }

        public static void UnRegister()
        {
            if (!registered)
            {
                return;
            }
            registered = false;
            // The exception mode set by Register is left unchanged here.
            Application.ThreadException -= Application_ThreadException;
            AppDomain.CurrentDomain.UnhandledException -= CurrentDomain_UnhandledException;
        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            // Show returns false for Quit, or when the window closed without a button, and the
            // message loop is then asked to exit; otherwise the application carries on.
            if (!Show(e.Exception))
            {
                Application.Exit();
            }
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject need not be an Exception; the cast then yields null, and the window
            // shows the default texts without a message or details.
            Show(e.ExceptionObject as Exception);
        }

        private static bool Show(Exception exception)
        {
            try
            {
                // A fresh instance each time, so Instruction and Description stay null and
                // CreateForm uses the localized defaults plus the exception message.
                var dlg = new ExceptionDialog
                {
                    Exception = exception,
                    SupportUrl = new Uri(AppInfo.AppSupportUri),
                };
                return dlg.ShowDialog();
            }
            catch
            {
                // Any failure while building or showing the window counts as Continue, so the
                // thread handler does not exit the application.
                return true;
            }
        }

        /// <summary>
        /// True when the button that closed the dialog has Result true (Continue by default).
        /// </summary>
        public bool ShowDialog()
        {
            // In the default pair, Continue has the lower priority, so it becomes the accept
            // button and takes the focus. Quit closes with Abort and Result false.
            var buttons = CustomButtons != null && CustomButtons.Length > 0 ? CustomButtons : new[]
            {
                new ExceptionDialogButton { Name = "btnContinue", Text = StringsLocale.Cmd_Continue, DialogResult = DialogResult.OK, Result = true, ActivePriority = 1 },
                new ExceptionDialogButton { Name = "btnQuit", Text = StringsLocale.Cmd_Quit, DialogResult = DialogResult.Abort, Result = false, ActivePriority = 2 },
            };
            // Cleared so a choice from an earlier ShowDialog on the same instance cannot carry
            // over.
            SelectedCustomButton = null;
            using (var form = CreateForm(buttons))
            {
                // The form's own result is ignored; only the button whose Click ran decides the
                // return value.
                form.ShowDialog();
            }
            return SelectedCustomButton != null && SelectedCustomButton.Result;
        }

        private Form CreateForm(ExceptionDialogButton[] buttons)
        {
            var form = new Form
            {
                Text = AppInfo.Title,
                FormBorderStyle = FormBorderStyle.FixedDialog,
                StartPosition = FormStartPosition.CenterScreen,
                MinimizeBox = false,
                MaximizeBox = false,
                ShowInTaskbar = true,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Padding = new Padding(12),
            };
            var layout = new FlowLayoutPanel
            {
                FlowDirection = FlowDirection.TopDown,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Dock = DockStyle.Fill,
                WrapContents = false,
            };
            // Shared width: labels wrap at 460 pixels, the details box is that wide, and the
            // button row is at least that wide.
            var width = 460;
            var instruction = new Label
            {
                Text = Instruction ?? StringsLocale.DlgEx_Oops,
                AutoSize = true,
                MaximumSize = new Size(width, 0),
                Font = Themes.ControlFonts.GetInstructionFont(form.Font),
                ForeColor = Color.FromArgb(0, 51, 153),
                Margin = new Padding(0, 0, 0, 8),
            };
            layout.Controls.Add(instruction);
            var description = Description ?? StringsLocale.DlgEx_Hint;
            // The message is prepended only to the default hint; a caller-supplied Description is
            // shown as it is. For example, the message "Access denied" gives "Access denied", a
            // blank line, then the hint.
            if (Description == null && Exception != null)
            {
                description = Exception.Message + Environment.NewLine + Environment.NewLine + description;
            }
            layout.Controls.Add(new Label { Text = description, AutoSize = true, MaximumSize = new Size(width, 0), Margin = new Padding(0, 0, 0, 8) });
            if (SupportUrl != null)
            {
                var link = new LinkLabel { Text = StringsLocale.DlgEx_Support, AutoSize = true, MaximumSize = new Size(width, 0), Margin = new Padding(0, 0, 0, 8) };
                link.LinkClicked += (s, e) => Browse.OpenUrl(SupportUrl.AbsoluteUri, Browse.HandleError.Warn);
                layout.Controls.Add(link);
            }
            if (ShowDetails && Exception != null)
            {
                var details = new TextBox
                {
                    Multiline = true,
                    ReadOnly = true,
                    ScrollBars = ScrollBars.Both,
                    WordWrap = false,
                    Text = Exception.ToString(),
                    Size = new Size(width, 160),
                    Visible = false,
                };
                var toggle = new CheckBox { Text = StringsLocale.Cmd_ShowDetails, AutoSize = true, Appearance = Appearance.Normal };
                // The details box starts hidden; because the form auto-sizes to its content,
                // checking the box shows the box and the window grows.
                toggle.CheckedChanged += (s, e) => details.Visible = toggle.Checked;
                layout.Controls.Add(toggle);
                layout.Controls.Add(details);
            }
            // Right-to-left flow places the first added control at the right edge. The buttons are
            // therefore added in reverse so they read left to right in array order.
            var buttonRow = new FlowLayoutPanel
            {
                FlowDirection = FlowDirection.RightToLeft,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                MinimumSize = new Size(width, 0),
                Margin = new Padding(0, 8, 0, 0),
            };
            Button active = null;
            // Only a strictly lower priority replaces the current choice. On a tie, the button
            // later in the array, which is met first, keeps the focus. A button with int.MaxValue
            // is never chosen.
            var activePriority = int.MaxValue;
            foreach (var b in Enumerable.Reverse(buttons))
            {
                var info = b;
                var button = new Button
                {
                    Name = info.Name,
                    Text = info.Text,
                    DialogResult = info.DialogResult,
                    AutoSize = true,
                    MinimumSize = new Size(88, 26),
                };
                // Runs during the click, before the modal loop returns, so ShowDialog sees the
                // choice.
                button.Click += (s, e) => SelectedCustomButton = info;
                buttonRow.Controls.Add(button);
                if (info.ActivePriority < activePriority)
                {
                    activePriority = info.ActivePriority;
                    active = button;
                }
            }
            layout.Controls.Add(buttonRow);
            form.Controls.Add(layout);
            if (active != null)
            {
                form.AcceptButton = active;
                // Focus is set once the window is visible, because a hidden control cannot take
                // the focus.
                form.Shown += (s, e) => active.Focus();
            }
            return form;
        }
    }
}
