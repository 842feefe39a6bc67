/*
 * Provides a settings page whose only content is a link that opens an about box, and a wrapper
 * that shows the settings form modally. The page builds its label text from a string where each
 * bracketed span becomes a clickable link range. SettingsDialog passes itself to SettingsForm,
 * shows it inside a SnapController and reports whether the close reason was user closing. Restart
 * needs are tracked per instance and in one static flag shared by every instance. ShowDialogAuto
 * configures an instance, shows it and may restart the application afterwards.
 */
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Sims4TrayImporter.Dialogs
{
    [SettingsPage(SettingsPageId.About, 4)]
    internal class SettingsAboutView : SettingsPageView
    {
        #region Designer

        private System.ComponentModel.IContainer components = null;
        private LinkLabelv3 lkPlaceholder;
        private TableLayoutPanel rootLayout;
        #endregion

        public SettingsAboutView() : base() { InitializeComponent();

            // Replaces the designer text and its link with localized text; the menu caption fills
            // format placeholders inside the bracketed span.
            FormatLink(lkPlaceholder, StringsLocale.Settings_Placeholder, StringsLocale.Main_MenuAbout);
        }

        public SettingsAboutView(SettingsForm parentView) : this() { ParentView = parentView; }

        /// <summary>
        /// Copies characters outside brackets literally; each bracket pair's inner text goes
        /// through AppendFormat with args and is recorded as a start/end offset pair in the output.
        /// Example: "See [{0}] now" with "About" yields "See About now" with one link at start 4,
        /// length 5. A '[' with no later ']' is dropped.
        /// </summary>
        private void FormatLink(LinkLabel label, string markdown, params string[] args)
        {
            // Empty or whitespace markup leaves the designer text and link untouched.
            if (string.IsNullOrWhiteSpace(markdown))
                return;

            var sb = new System.Text.StringBuilder(markdown.Length);
            var markdownLength = markdown.Length;
            var links = new System.Collections.Generic.List<int[]>(1);
            for (var i = 0; i < markdownLength; i++)
            {
                if (markdown[i] == '[')
                {
                    var closeIndex = markdown.IndexOf(']', i + 1);
                    if (closeIndex != -1)
                    {
                        links.Add(new[] { sb.Length, sb.Length });
                        sb.AppendFormat(markdown.Substring(i + 1, closeIndex - (i + 1)), args);
                        // The end offset can only be filled after formatting, because the
                        // formatted length is unknown beforehand.
                        links[(links.Count - 1)][1] = sb.Length;
                        // Jumps to the ']' so the loop's increment resumes just after it.
                        i = closeIndex;
                    }
                }
                else sb.Append(markdown[i]);
            }

            label.Text = sb.ToString();
            // Existing links are cleared only when at least one bracket pair was found; otherwise
            // they stay on the new text.
            if (links.Count > 0)
            {
                // The designer-added link's offsets refer to the designer text, so they are
                // removed before the new ranges are added.
                label.Links.Clear();


                foreach (var link in links)
                    label.Links.Add(link[0], link[1] - link[0]);
            }
        }

        private void lkPlaceholder_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) => RunPlaceholder(true);

        public override bool IsPlaceholder => true;
        /// <summary>
        /// Shows the about box modally, with the SnapController alive for the whole dialog, and
        /// returns false in every case.
        /// </summary>
        public override bool RunPlaceholder(bool shownByUser = false)
        {
            using (var dialog = new AboutBox())
            using (new SnapController(dialog))
            {
                // When this view is not hosted in a form, the application's main form becomes the
                // owner.
                dialog.ShowDialog(ParentForm ?? SeldaZa.Windows.Forms.ApplicationExtensions.GetMainForm());
                return false;
            }
        }





        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }


            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lkPlaceholder = new LinkLabelv3();
            this.rootLayout = new System.Windows.Forms.TableLayoutPanel();
            this.rootLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // lkPlaceholder
            // 
            this.lkPlaceholder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top))); 
            this.lkPlaceholder.AutoSize = true;
            this.lkPlaceholder.Links.Add(new System.Windows.Forms.LinkLabel.Link(39, 82));
            this.lkPlaceholder.Location = new System.Drawing.Point(156, 20);
            this.lkPlaceholder.Name = "lkPlaceholder";
            this.lkPlaceholder.Size = new System.Drawing.Size(183, 30);
            this.lkPlaceholder.TabIndex = 0;
            this.lkPlaceholder.TabStop = true;
            this.lkPlaceholder.Text = "Currently this is just a placeholder.\r\nClick here to open the \'about\' dialog";
            this.lkPlaceholder.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lkPlaceholder.UseCompatibleTextRendering = true;
            this.lkPlaceholder.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lkPlaceholder_LinkClicked);
            // 
            // rootLayout
            // 
            this.rootLayout.ColumnCount = 1;
            this.rootLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.rootLayout.Controls.Add(this.lkPlaceholder, 0, 0);
            this.rootLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rootLayout.Location = new System.Drawing.Point(0, 0);
            this.rootLayout.Name = "rootLayout";
            this.rootLayout.Padding = new System.Windows.Forms.Padding(0, 20, 0, 20);
            this.rootLayout.RowCount = 1;
            this.rootLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.rootLayout.Size = new System.Drawing.Size(495, 253);
            this.rootLayout.TabIndex = 1;
            // 
            // SettingsAboutView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rootLayout);
            this.Name = "SettingsAboutView";
            this.Size = new System.Drawing.Size(495, 253);
            this.rootLayout.ResumeLayout(false);
            this.rootLayout.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }

    internal sealed class SettingsDialog : IDialogBase<DialogResult, bool>
    {
        public SettingsDialog() : base() { }

        [DefaultValue(true)]
        public bool AllowRestart { get; set; } = true;


        /// <summary>
        /// Static, so once any instance flags a restart, every instance reports it until
        /// IsGlobalRestartRequired is set to false.
        /// </summary>
        private static bool s_isGlobalRestartRequired = false;
        private bool _isRestartRequired = false;
        [DefaultValue(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsRestartRequired
        {
            get => s_isGlobalRestartRequired || _isRestartRequired;
            // Setting true also sets the shared flag; setting false clears only this instance, so
            // the getter can still return true.
            set
            {
                if (_isRestartRequired != value)
                {
                    _isRestartRequired = value;
                    if (value)
                        s_isGlobalRestartRequired = value;
                }
            }
        }
        [DefaultValue(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public static bool IsGlobalRestartRequired { get => s_isGlobalRestartRequired; set { s_isGlobalRestartRequired = value; } }



        [DefaultValue(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsShownByUser { get; set; } = false;


        [DefaultValue(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsInitialPageLocked { get; set; }


        [DefaultValue(DialogResult.None), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DialogResult DialogResult { get; set; } = DialogResult.None;
        [DefaultValue(CloseReason.None), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CloseReason CloseReason { get; set; } = CloseReason.None;


        [DefaultValue(SettingsPageId.None)]
        public SettingsPageId InitialPage { get; set; }

        public bool ShowDialog(IWin32Window owner) => ShowDialogCore(owner, out var _);
        public bool ShowDialog(IWin32Window owner, out DialogResult dialogResult) => ShowDialogCore(owner, out dialogResult);


        /// <summary>
        /// The initial page is stored on the instance and stays set for later ShowDialog calls.
        /// </summary>
        public bool ShowDialog(IWin32Window owner, SettingsPageId initialPage) { InitialPage = initialPage; return ShowDialogCore(owner, out var _); }
        public bool ShowDialog(IWin32Window owner, SettingsPageId initialPage, out DialogResult dialogResult) { InitialPage = initialPage; return ShowDialogCore(owner, out dialogResult); }


        /// <summary>
        /// CloseReason is not assigned here; the result is true only if it was set to UserClosing
        /// while the form was open.
        /// </summary>
        private bool ShowDialogCore(IWin32Window owner, out DialogResult dialogResult)
        {
            using (var dialog = new SettingsForm(this))
            using (new SnapController(dialog))
            {
                DialogResult = dialogResult = dialog.ShowDialog(owner);
                return CloseReason == CloseReason.UserClosing;
            }
        }

        /// <summary>
        /// The allowRestart parameter defaults to false, unlike the AllowRestart property's default
        /// of true.
        /// </summary>
        public static bool ShowDialogAuto(IWin32Window owner, SettingsPageId initialPage, bool lockInitialPage = false, bool allowRestart = false, bool shownByUser = false)
        {
            var dialog = new SettingsDialog()
            {
                AllowRestart = allowRestart,
                IsInitialPageLocked = lockInitialPage,
                IsShownByUser = shownByUser
            };

            if (dialog.ShowDialog(owner, initialPage))
            {
                // Unregisters the monitor and saves settings before Application.Restart so pending
                // changes are written first; the caller gets false.
                if (allowRestart && dialog.IsRestartRequired)
                {
                    MessageBox.Show(owner, StringsLocale.RestartNeeded);
                    AppMonitor.Unregister();
                    Sims4TrayImporter.Properties.Settings.Default.Save();
                    Application.Restart();
                    return false;
                }
                return true;
            }
            return false;
        }
    }
}
