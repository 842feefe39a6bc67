/*
 * Shows the search window: a search bar docked on top and two result views in the same bounds, a
 * read-only rich text box for TGI and STBL searches and a binary result control for BINARY
 * searches. The constructor registers the form as AppMain.GUI. Closing or disposing clears that
 * registration only while it still points at this form. ReadUI copies user input into AppMain's
 * search data. UpdateUI goes the other way: it picks the visible view and, once AppMain.State is
 * "SearchDone", renders the ISearchResult it is passed, with the text box's painting held off
 * until the new text is in place.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SeldaZa.Drawing;
using SeldaZa.Utils;
using Sims4.Localization;

namespace FindPackage
{
    internal class MainForm : Form, IAppUI
    {
        /// <summary>
        /// Win32 WM_SETREDRAW message id. It is sent straight to the text box's default window
        /// procedure to stop and restart painting.
        /// </summary>
        const int WM_SETREDRAW = 0xB;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.RichTextBox rtbOutput;
        private SearchBinaryResultControl binaryOutput;
        private SearchBar searchBar;

        public MainForm()
        {
            InitializeComponent();
            try
            {
                // Monospace keeps the space-padded header labels and the 17-space continuation
                // lines aligned. Any exception leaves the designer font in place.
                rtbOutput.Font = FontCache.Monospace(FontHelper.Larger(rtbOutput.Font.Size, 1f));
            }
            catch
            {
            }
            RTBContextMenuGenerator.GenerateSystem(rtbOutput, RTBContextMenuCommands.Default, RTBContextMenuOptions.None);

            // OnFormClosed and Dispose clear this only when it still refers to this instance, so a
            // newer form's registration survives.
            AppMain.GUI = this;
        }
        protected override void OnShown(EventArgs e)
        {
            UpdateUI(null);
            base.OnShown(e);
            // Runs after base.OnShown so the search button's on-screen position is used.
            UpdateMinimumSize(null);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (ReferenceEquals(AppMain.GUI, this))
            {
                AppMain.GUI = null;
            }
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Grows MinimumSize so the form cannot shrink past the search button. The button's
        /// bottom-right corner is mapped into form client coordinates, then its right margin, the
        /// bar's left offset and right padding, and the frame width (outer minus client width) are
        /// added. Example: button edge at 600, margin 3, bar left 0, padding 9, frame 16 gives a
        /// minimum width of 628. Null makes it look the button up by name, and the height is
        /// unchanged.
        /// </summary>
        private void UpdateMinimumSize(Control btnSearch)
        {
            if(btnSearch == null)
            {
                btnSearch = searchBar.Controls.Find("btnSearch", true).FirstOrDefault();
            }
            if (btnSearch != null)
            {
                Size size = MinimumSize;
                Control ctrl = btnSearch;
                var pt = ctrl.PointToScreen(new Point(ctrl.Width, ctrl.Height));
                pt = PointToClient(pt);
                pt.X += ctrl.Margin.Right;
                pt.X += searchBar.Left + searchBar.Padding.Right;
                int sizeFrame = (Size.Width - ClientSize.Width);
                pt.X += sizeFrame;
                size.Width = pt.X;
                MinimumSize = size;
            }
            // Re-centres once the minimum width may have enlarged the window. CenterParent falls
            // back to the screen when there is no owner. Only a modal form with no button found
            // skips this.
            if (!Modal || btnSearch != null)
            {
                if (StartPosition == FormStartPosition.CenterParent)
                {
                    if (Owner == null)
                    {
                        CenterToScreen();
                    }
                    else
                    {
                        CenterToParent();
                    }
                }
                else if (StartPosition == FormStartPosition.CenterScreen)
                {
                    CenterToScreen();
                }
            }
        }

        /// <summary>
        /// The binary fields are copied only when the active search data is SearchDataBINARY; the
        /// search bar always reads its own values.
        /// </summary>
        public void ReadUI()
        {
            if (AppMain.SearchData is SearchDataBINARY binData)
            {
                binData.SearchPath = binaryOutput.SearchPath;
                binData.FilePattern = binaryOutput.FilenamePattern;
                binData.FilterType = binaryOutput.FilterType;
                binData.FilterGroup = binaryOutput.FilterGroup;
            }
            searchBar.ReadUI();
        }

        /// <summary>
        /// data is used only when State is "SearchDone" and data is an ISearchResult; otherwise
        /// only visibility, labels and word wrap change. OnShown passes null, so the first call
        /// renders no results.
        /// </summary>
        public void UpdateUI(object data)
        {
            searchBar.UpdateUI(null);
            if (AppMain.SearchMode == SearchMode.BINARY)
            {
                rtbOutput.Visible = false;
                binaryOutput.Visible = true;
                binaryOutput.Initialize();
            }
            else
            {
                binaryOutput.Visible = false;
                rtbOutput.Visible = true;
            }
            // Each label falls back to English text when the localization table lacks its key.
            var localizations = AppMain.Localizations;
            if (!localizations.TryGetValue("SearchPath", out string searchPath))
            {
                searchPath = "Search Path";
            }
            if (!localizations.TryGetValue("LastSearch", out string lastSearch))
            {
                lastSearch = "Last Search";
            }
            if (!localizations.TryGetValue("Found", out string found))
            {
                found = "Found";
            }
            if (!localizations.TryGetValue("Root", out string root))
            {
                root = "Root";
            }
            // Suspend and resume both return early for a hidden box, as in BINARY mode, so they
            // stay paired.
            SuspendControlDrawing(rtbOutput);
            try
            {
                if (AppMain.State == "SearchDone")
                {
                    ISearchResult searchResult = data as ISearchResult;
                    if (searchResult != null)
                    {
                        StringBuilder builder;
                        int foundIndex;
                        if (AppMain.SearchMode != SearchMode.BINARY)
                        {
                            builder = new StringBuilder();
                            // Indent pads each label to the longest of the three. Example: "Found"
                            // (5) against "Search Path" (11) gets 6 spaces, so the colons line up.
                            builder.Append(lastSearch + Indent(lastSearch, searchPath, found) + " : " + AppMain.SearchStart.ToString()).AppendLine();
                            builder.Append(found + Indent(found, searchPath, lastSearch) + " : ");
                            // The entry total is known only after the loop, so its insertion point
                            // is remembered here.
                            foundIndex = builder.Length;
                            builder.AppendLine();
                        }
                        else
                        {
                            // -1 tells the later step that there is no count to insert.
                            builder = null;
                            foundIndex = -1;
                        }
                        int raw = 0;
                        switch (AppMain.SearchMode)
                        {
                            case SearchMode.TGI:
                                string last = null;
                                // A "[Root: ...]" heading is written only when BasePath differs
                                // from the previous non-empty item, so consecutive items under one
                                // root share one heading.
                                foreach (SearchResultTGIEntry item in ((SearchResultTGI)searchResult).Items)
                                {
                                    int len = item.Entries.Count;
                                    if (len > 0)
                                    {
                                        if (last != item.PathReference.BasePath)
                                        {
                                            last = item.PathReference.BasePath;
                                            builder.AppendLine().AppendLine();
                                            builder.AppendLine("[" + root + ": " + last + "]");
                                        }
                                        builder.AppendLine();
                                        // The package is shown relative to the root: the first
                                        // BasePath.Length characters are cut off, then any leading
                                        // backslash is trimmed.
                                        builder.AppendLine("[Package: " + item.PathReference.FullPath.Substring(last.Length).TrimStart('\\') + "]");
                                        for (int i = 0; i < len; i++)
                                        {
                                            builder.AppendLine(" - " + item.Entries[i].ToString());
                                            // For entries whose type equals this constant, a
                                            // non-blank RawData string at the same index is
                                            // printed on an indented line; RawData is indexed in
                                            // step with Entries.
                                            if ((item.Entries[i].mType == 0x2A8A5E22u) && !string.IsNullOrWhiteSpace(item.RawData[i]))
                                            {
                                                builder.AppendLine("   (" + item.RawData[i] + ")");
                                            }
                                            raw++;
                                        }
                                        builder.AppendLine();
                                    }
                                }
                                break;
                            case SearchMode.STBL:
                                last = null;
                                foreach (SearchResultSTBLEntry item in ((SearchResultSTBL)searchResult).Items)
                                {
                                    int len = item.Entries.Count;
                                    if (len > 0)
                                    {
                                        if (last != item.PathReference.BasePath)
                                        {
                                            last = item.PathReference.BasePath;
                                            builder.AppendLine().AppendLine();
                                            builder.AppendLine("[" + root + ": " + last + "]");
                                        }
                                        builder.AppendLine();
                                        builder.AppendLine("[Package: " + item.PathReference.FullPath.Substring(last.Length).TrimStart('\\') + "]");
                                        // Start values for change detection. A TableId or Locale
                                        // heading is written whenever an entry's value differs
                                        // from the previous entry's, so the first entry normally
                                        // gets both.
                                        ulong lastId = ulong.MaxValue;
                                        int lastLocale = -1;
                                        for (int i = 0; i < len; i++)
                                        {
                                            if (lastId != item.Entries[i].TableId)
                                            {
                                                lastId = item.Entries[i].TableId;
                                                builder.AppendLine(" - [TableId:  0x" + lastId.ToString("X16") + "]");
                                            }
                                            if (lastLocale != item.Entries[i].Locale)
                                            {
                                                lastLocale = (int)item.Entries[i].Locale;
                                                // An enum's ToString gives the LocaleCode name, or
                                                // the number when it is undefined.
                                                builder.AppendLine(" - [Locale :  0x" + lastLocale.ToString("X2") + " (" + ((LocaleCode)lastLocale).ToString() + ")]");
                                            }
                                            builder.Append(string.Format(" - [0x{0:x8}]: ", item.Entries[i].Key));
                                            // The key prefix " - [0x????????]: " is 17 characters
                                            // long, so continuation lines of multi-line values are
                                            // indented to start under the value text.
                                            if (item.Entries[i].Value.IndexOf('\n') != -1)
                                            {
                                                builder.Append(item.Entries[i].Value.Replace("\n", "\n" + new string(' ', 17)));
                                            }
                                            else
                                            {
                                                builder.Append(item.Entries[i].Value);
                                            }
                                            builder.AppendLine();
                                            raw++;
                                        }
                                    }
                                }
                                break;
                            case SearchMode.BINARY:
                                var sr = (SearchResultBINARY)searchResult;
                                // EndUpdate still runs when clearing or adding throws, because
                                // those exceptions are swallowed.
                                binaryOutput.BeginUpdate();
                                try
                                {
                                    binaryOutput.ClearItems();
                                    binaryOutput.AddItems(sr.Items);
                                }
                                catch { }
                                binaryOutput.EndUpdate();
                                break;
                        }
                        if (AppMain.SearchMode != SearchMode.BINARY)
                        {
                            if (foundIndex != -1)
                                builder.Insert(foundIndex, raw);

                            rtbOutput.Clear();
                            rtbOutput.AppendText(builder.ToString());
                            rtbOutput.Select(0, 0);
                            rtbOutput.Font = new Font(rtbOutput.Font.FontFamily, rtbOutput.Font.Size, rtbOutput.Font.Style);
                        }
                    }
                }
                rtbOutput.WordWrap = AppMain.Flags.HasFlag("global.WordWrap");
            }
            catch
            {
            }
            // Placed after the catch, so redraw comes back on even when rendering failed.
            ResumeControlDrawing(rtbOutput);
        }

        /// <summary>
        /// Returns spaces equal to the largest positive length difference between any non-null
        /// entry of others and current. It returns empty when current is already the longest or
        /// others is null. Example: current "Root" (4) against "Search Path" (11) gives 7 spaces.
        /// </summary>
        private string Indent(string current, params string[] others)
        {
            if (others != null)
            {
                int longest = 0;
                for (int i = 0; i < others.Length; i++)
                {
                    if (others[i] != null)
                    {
                        int delta = others[i].Length - current.Length;
                        if (delta > longest)
                        {
                            longest = delta;
                        }
                    }
                }
                if (longest > 0)
                {
                    return new string(' ', longest);
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Posts WM_SETREDRAW with wParam 0 to the default window procedure, skipping the control's
        /// own WndProc. Visibility must not change between this and ResumeControlDrawing.
        /// </summary>
        private void SuspendControlDrawing(Control control)
        {
            if (!control.Visible)
            {
                return;
            }
            Message msgSuspendUpdate = Message.Create(control.Handle, WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero);
            NativeWindow window = NativeWindow.FromHandle(control.Handle);
            window.DefWndProc(ref msgSuspendUpdate);
        }

        private void ResumeControlDrawing(Control control)
        {
            if (!control.Visible)
            {
                return;
            }
            // Create a C "true" boolean as an IntPtr
            IntPtr wparam = new IntPtr(1);
            Message msgResumeUpdate = Message.Create(control.Handle, WM_SETREDRAW, wparam, IntPtr.Zero);
            NativeWindow window = NativeWindow.FromHandle(control.Handle);
            window.DefWndProc(ref msgResumeUpdate);
            // Re-enabling redraw does not repaint by itself, so the control is invalidated.
            control.Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (ReferenceEquals(AppMain.GUI, this))
            {
                AppMain.GUI = null;
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.rtbOutput = new System.Windows.Forms.RichTextBox();
            this.searchBar = new FindPackage.SearchBar();
            this.binaryOutput = new FindPackage.SearchBinaryResultControl();
            this.SuspendLayout();
            // 
            // rtbOutput
            // 
            this.rtbOutput.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rtbOutput.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbOutput.CausesValidation = false;
            this.rtbOutput.DetectUrls = false;
            this.rtbOutput.HideSelection = false;
            this.rtbOutput.Location = new System.Drawing.Point(12, 103);
            this.rtbOutput.Name = "rtbOutput";
            this.rtbOutput.ReadOnly = true;
            this.rtbOutput.Size = new System.Drawing.Size(930, 427);
            this.rtbOutput.TabIndex = 1;
            this.rtbOutput.Text = "";
            this.rtbOutput.WordWrap = false;
            // 
            // searchBar
            // 
            this.searchBar.AutoSize = true;
            this.searchBar.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.searchBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.searchBar.Location = new System.Drawing.Point(0, 0);
            this.searchBar.Name = "searchBar";
            this.searchBar.Padding = new System.Windows.Forms.Padding(9, 6, 9, 0);
            this.searchBar.Size = new System.Drawing.Size(954, 98);
            this.searchBar.TabIndex = 0;
            // 
            // binaryOutput
            // 
            this.binaryOutput.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.binaryOutput.Location = new System.Drawing.Point(12, 103);
            this.binaryOutput.Name = "binaryOutput";
            this.binaryOutput.Size = new System.Drawing.Size(930, 427);
            this.binaryOutput.TabIndex = 1;
            this.binaryOutput.Visible = false;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(954, 542);
            this.Controls.Add(this.searchBar);
            this.Controls.Add(this.rtbOutput);
            this.Controls.Add(this.binaryOutput);
            this.MinimumSize = new System.Drawing.Size(660, 400);
            this.Name = "MainForm";
            this.Text = "Find Package";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
