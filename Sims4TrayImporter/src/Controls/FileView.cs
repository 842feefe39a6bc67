/*
 * Shows the files that belong to one tray item in a detail list, with an image preview, export,
 * folder browsing and image replacement. Setting SelectedItem runs LoadFiles, which asks the item
 * for its paths in the user tray folder and rebuilds both _filenames and the list rows in the same
 * order, each row keyed by its full path. Selection changes drive LoadPreview or ResetPreview. The
 * context menu is a ContextMenu mirrored from ContextPopup commands: at popup time
 * ContextPopup_PopupAction sets enabled state, which is copied onto the menu items, and clicks
 * route back through the commands to BrowseFiles, ConvertImage or ReplaceImages.
 */
using Sims4.GameInfo;
using Sims4.UserData;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using SeldaZa.IO;
using Sims4.GameData.IO;
using SeldaZa.Windows.Forms;
using Sims4TrayImporter.Dialogs;

namespace Sims4TrayImporter.Controls
{
	internal class FileView : UserControl, ITrayItemView, IUpdateLocale, ITabStripControllerView
	{
		#region enum; FilesOption

		/// <summary>
		/// Chooses which rows GetFiles returns paths for. None returns an empty array.
		/// </summary>
		internal enum BrowseFilesOption
		{
			None,
			Selected,
			All
		}


		#endregion enum; FilesOption


		#region FileView

		/// <summary>
		/// The item whose files are listed. While null, the list is empty and FormatLink shrinks
		/// the header text to its link part.
		/// </summary>
		private TrayItem _trayitem = null;
		/// <summary>
		/// Full paths from the last load, in the same order as the list rows. Null only until the
		/// first LoadFiles or FileNames read.
		/// </summary>
		private List<string> _filenames = null;


		#endregion FileView


		#region C'tor

		public FileView()
		{
			InitializeComponent();

			Font font = lbFileTypeTitle.Font;
			// One bold font is shared by both title labels.
			Font boldFont = new Font(lbFileTypeTitle.Font, lbFileTypeTitle.Font.Style | System.Drawing.FontStyle.Bold);

			lbFileTypeTitle.Font = boldFont;
			lbImageSizeTitle.Font = boldFont;

			// Built here, before OnLoad calls UpdateLocale, which renames the popup commands.
			this.lvFileList.ContextMenu = CreateContextMenu();

			// init flat toolstrip
			var renderer = new ToolStripFlatRenderer();
			renderer.FlatAppearance.BorderSize = 0;
			this.headerToolStrip.Renderer = renderer;
		}


		#endregion C'tor


		#region Methods, Properties

		/// <summary>
		/// These attributes hide the property from the designer's property grid and keep it out of
		/// generated code, so an item is only ever set at run time.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TrayItem SelectedItem
		{
			get { return _trayitem; }
			// Every assignment reloads the list and resets the preview, even for the same item.
			set
			{
				_trayitem = value;
				LoadFiles();
			}
		}

		/// <summary>
		/// Creates an empty list on first read if no load has happened yet.
		/// </summary>
		public IReadOnlyList<String> FileNames
		{
			get
			{
				if (_filenames == null)
					_filenames = new List<string>();

				// Never null. Callers get a read-only view of the current list.
				return _filenames.AsReadOnly();
			}
		}

		/// <summary>
		/// Only the first selected row is previewed. Clearing the selection hides the picture.
		/// </summary>
		private void lvFileList_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.lvFileList.SelectedIndices.Count > 0)
				LoadPreview();
			else
				ResetPreview();
		}

		/// <summary>
		/// Rebuilds everything from _trayitem. The preview is reset and the header link is
		/// reformatted first, so both match the new item even when the tray folder is missing and
		/// no rows are added.
		/// </summary>
		private void LoadFiles()
		{
			ResetPreview();
			FormatLink();

			lvFileList.BeginUpdate();
			lvFileList.Items.Clear();

			if (_trayitem != null)
			{
				string trayfolder = GameInstallation.UserDataTrayDir;
				if (Directory.Exists(trayfolder))
				{
					// missingfiles holds indices into fileNames. It is tested per row below with
					// the same loop index.
					string[] fileNames = _trayitem.GetFiles(trayfolder, out var hasbackup, out int[] missingfiles, false);
					// Replaced on every load. Every branch below leaves _filenames non-null and
					// matching the list rows.
					_filenames = new List<string>(fileNames);

					// The unit labels come from one localized string split on '|' and are handed
					// to FileSizeConverter for the size column.
					string[] sizeformats = StringsLocale.SizeFormats.Split('|');

					for (int i = 0; i < fileNames.Length; i++)
					{
						string datemodfied, filesize;
						bool iserror;

						// For a path that does not exist, FileInfo.LastWriteTime still returns a
						// value, but FileInfo.Length throws. The catch then replaces both date and
						// size with "--" and marks the row as an error.
						try
						{
							FileInfo fi = new FileInfo(fileNames[i]);
							// Uses the current culture's short date and time patterns, joined by
							// one space.
							datemodfied = fi.LastWriteTime.ToShortDateString() + " " + fi.LastWriteTime.ToShortTimeString();
							filesize = FileSizeConverter.ToString(fi.Length, FileSizeConverter.ByteUnit.Auto, FileSizeConverterOptions.TrimTrailingZeroes, sizeformats);
							// A zero-length file is flagged as an error even though it exists.
							iserror = fi.Length == 0;
						}
						catch
						{
							datemodfied = "--";
							filesize = "--";
							iserror = true;
						}

						// Name without extension, date, type description, size. This column order
						// is what SubItems[1..3] below rely on.
						String[] sa = new String[] { Path.GetFileNameWithoutExtension(fileNames[i]), datemodfied, Sims4.UserData.Utility.GetFileTypeDescription(Path.GetExtension(fileNames[i])), filesize };
						// Name holds the full path and is the key used by preview, export, browse
						// and replace. Image index 0 comes from the 1×20 image list, which sets
						// the row height.
						ListViewItem item = new ListViewItem(sa, 0) { Name = fileNames[i], UseItemStyleForSubItems = false };

						// UseItemStyleForSubItems is false, so these three columns stay gray and
						// the red ForeColor set below colors only the name column.
						item.SubItems[1].ForeColor = SystemColors.GrayText;
						item.SubItems[2].ForeColor = SystemColors.GrayText;
						item.SubItems[3].ForeColor = SystemColors.GrayText;
						// A row turns red when the file is empty, could not be read, or its index
						// is in missingfiles.
						if (iserror || missingfiles.Contains(i))
							item.ForeColor = Color.Red;

						lvFileList.Items.Add(item);
					}
				}
				else
					_filenames = new List<string>();
			}
			else
				_filenames = new List<string>();

			// Runs on every branch, so it always pairs with the BeginUpdate above, even when there
			// is no item.
			lvFileList.EndUpdate();
		}

		/// <summary>
		/// Refreshes the date and size cells of one existing row from its Name path. index must be
		/// a valid row index, and _filenames must already be set by LoadFiles because it is read
		/// without a null check. This method can turn a row red but never returns it to normal
		/// color.
		/// </summary>
		private void ReloadOneFile(int index)
		{
			if (this._filenames.Count == 0)
				return;

			lvFileList.BeginUpdate();

			string trayfolder = GameInstallation.UserDataTrayDir;
			if (Directory.Exists(trayfolder))
			{
				string[] sizeformats = StringsLocale.SizeFormats.Split('|');

				ListViewItem item = lvFileList.Items[index];
				FileInfo fi = new FileInfo(item.Name);

				string datemodfied, filesize;
				bool iserror;

				try
				{
					datemodfied = fi.LastWriteTime.ToShortDateString() + " " + fi.LastWriteTime.ToShortTimeString();
					filesize = FileSizeConverter.ToString(fi.Length, FileSizeConverter.ByteUnit.Auto, FileSizeConverterOptions.TrimTrailingZeroes, sizeformats.ToArray());
					iserror = fi.Length == 0;
				}
				catch
				{
					datemodfied = "--";
					filesize = "--";
					iserror = true;
				}

				// Cells 1 and 3 are date and size in the column order built by LoadFiles. The type
				// cell is left as it was.
				item.SubItems[1].Text = datemodfied;
				item.SubItems[3].Text = filesize;

				if (iserror)
					item.ForeColor = Color.Red;
			}

			lvFileList.EndUpdate();
		}

		/// <summary>
		/// Layout is suspended on four containers and resumed in reverse order, so all text changes
		/// are laid out once.
		/// </summary>
		public void UpdateLocale()
		{
			this.SuspendLayout();
			this.layoutPreview.SuspendLayout();
			this.linkHereAreFiles.SuspendLayout();
			this.lvFileList.SuspendLayout();

			this.btnXFolder.ToolTipText = StringsLocale.Cmd_OpenFolder;

			// linkHereAreFiles
			FormatLink();

			// listview columns
			lvFileList.BeginUpdate();
			// Only header captions change. Column widths and row contents stay as they are.
			colFileName.Text = StringsLocale.Column_FileName;
			colFileDate.Text = StringsLocale.Column_DateModified;
			colFileType.Text = StringsLocale.Column_Type;
			colFileSize.Text = StringsLocale.Column_FileSize;
			lvFileList.EndUpdate();

			// preview
			lbPreview.Text = StringsLocale.FileView_Preview;
			lbFileTypeTitle.Text = StringsLocale.FileView_FileTypeTitle;
			lbImageSizeTitle.Text = StringsLocale.FileView_ImageResTitle;

			// ResumeLayout(true) forces the pending layout now, innermost container first.
			this.lvFileList.ResumeLayout(true);
			this.linkHereAreFiles.ResumeLayout(true);
			this.layoutPreview.ResumeLayout(true);
			this.ResumeLayout(true);

			// Tab strip commands exist only after CreateTabStripCommands has run.
			if (_tabStripCommands != null)
				_tabStripCommands[0].Text = String.Format(StringsLocale.OpenXFolder, "Tray");

			// context commands
			UpdateLocale_ContextCommands();
		}

		/// <summary>
		/// dolayout is passed through unchanged to Utility.FormatLink.
		/// </summary>
		private void FormatLink(bool dolayout = false)
		{
			// A null item or null Metadata gives an empty name. When an item is present, that
			// empty name is replaced by GenView_TypeNone below.
			String name = _trayitem?.Metadata?.Name ?? String.Empty;
			String untouched = StringsLocale.FileView_Message2;
			if (_trayitem == null)
			{
				// With no item, only the text from "<a>" up to "</a>" (or the end) is kept,
				// including the opening tag. For example, "Files of {0}. <a>Open folder</a>"
				// becomes "<a>Open folder".
				int pos = untouched.IndexOf("<a>");
				if (pos > -1)
				{
					// The search for the closing tag starts after the three characters of "<a>",
					// so a "</a>" placed before the opening tag is never matched.
					int posEnd = untouched.IndexOf("</a>", pos + 3);
					if (posEnd == -1)
						posEnd = untouched.Length;

					// The length posEnd - pos stops just before "</a>", so the closing tag is
					// dropped while the opening tag is kept.
					untouched = untouched.Substring(pos, posEnd - pos);
				}
			}
			else if (name == "")
				name = StringsLocale.GenView_TypeNone;

			Utility.FormatLink(linkHereAreFiles, untouched, name, dolayout);
		}


		#endregion Methods, Properties


		#region TabStripCommands

		/// <summary>
		/// Built once by CreateTabStripCommands. UpdateLocale renames entry 0 in place.
		/// </summary>
		private ToolStripItem[] _tabStripCommands = null;

		public TabStripController Controller { get; set; }

		/// <summary>
		/// Register and unregister return the same method, so the controller can detach exactly the
		/// delegate it attached.
		/// </summary>
		public EventHandler RegisterOverflowDropDown(TabStripController controller)
		{
			return OverflowButton_DropDownOpening;
		}

		public EventHandler UnregisterOverflowDropDown(TabStripController controller)
		{
			return OverflowButton_DropDownOpening;
		}

		void OverflowButton_DropDownOpening(object sender, EventArgs e)
		{
			var view = Controller.TabView;
		}

		/// <summary>
		/// The single command opens the tray folder with the selected rows marked, through
		/// browseFiles_Clicked.
		/// </summary>
		public ToolStripItem[] CreateTabStripCommands()
		{
			// Cached, so every caller receives the same ToolStripItem instances.
			if (_tabStripCommands == null)
			{
				_tabStripCommands = new ToolStripItem[] {
					new System.Windows.Forms.ToolStripMenuItem(String.Format(StringsLocale.OpenXFolder, "Tray"), null, browseFiles_Clicked)
			};
			}

			return _tabStripCommands;
		}


		#endregion TabStripCommands


		#region ContextMenu

		#region ContextPopup

		/// <summary>
		/// The same instance the constructor builds through CreateContextMenu, so changes made
		/// through it show in the list's menu at the next popup.
		/// </summary>
		public ContextPopup ContextPopup
		{
			get { return _contextPopup; }
		}

		/// <summary>
		/// PopupAction is what ContextMenu_Popup calls to recompute enabled state before the menu
		/// opens.
		/// </summary>
		private ContextPopup CreateContextPopup()
		{
			ContextPopup contextPopup = new ContextPopup()
			{
				Name = "ContextMenu",
				Text = "Context...",
				PopupAction = new Action<ContextPopup>(ContextPopup_PopupAction)
			};

			contextPopup.Items.AddRange(CreateContextCommands());

			return contextPopup;
		}

		/// <summary>
		/// Command names must match the names looked up by FindItem in UpdateLocale_ContextCommands
		/// and ContextPopup_PopupAction, and they become the menu item names used to route clicks.
		/// ActionName selects the branch in ContextCommand_ClickAction. The separator has neither
		/// an action nor a handler, and Add starts hidden.
		/// </summary>
		private ContextCommand[] CreateContextCommands()
		{
			return new ContextCommand[] {
				new ContextCommand() {
					Name = "miBrowseFiles", Text = StringsLocale.FileView_Context1, ActionName = "Browse", ClickAction = this.ContextCommand_ClickAction
				},
				new ContextCommand() {
					Name = "miSaveImageAs", Text = StringsLocale.FileView_Context3, ActionName = "Save", ClickAction = ContextCommand_ClickAction
				},
				new ContextCommand() {
					Name = "miImageSep", Text = "-"
				},
				new ContextCommand() {
					Name = "miAddImages", Text = StringsLocale.FileView_Context4, ActionName = "Add", IsVisible = false, ClickAction = this.ContextCommand_ClickAction
				},
				new ContextCommand() {
					Name = "miReplaceImage", Text = StringsLocale.Cmd_Replace, ActionName = "Replace", ClickAction = this.ContextCommand_ClickAction
				},
			};
		}

		/// <summary>
		/// Every name must exist in _contextPopup, because the result of FindItem is dereferenced
		/// directly.
		/// </summary>
		private void UpdateLocale_ContextCommands()
		{
			_contextPopup.FindItem("miBrowseFiles", false).Text = StringsLocale.FileView_Context1;
			_contextPopup.FindItem("miSaveImageAs", false).Text = StringsLocale.FileView_Context3;
			_contextPopup.FindItem("miAddImages", false).Text = StringsLocale.FileView_Context4;
			_contextPopup.FindItem("miReplaceImage", false).Text = StringsLocale.Cmd_Replace;
			_contextPopup.Text = StringsLocale.Cmd_ContextEx;
		}

		private void ContextPopup_PopupAction(ContextPopup contextPopup)
		{
			// An empty file list disables every command, including Browse.
			if (_filenames == null || _filenames.Count == 0)
			{
				contextPopup.FindItem("miBrowseFiles", false).IsEnabled = false;
				contextPopup.FindItem("miSaveImageAs", false).IsEnabled = false;
				contextPopup.FindItem("miAddImages", false).IsEnabled = false;
				contextPopup.FindItem("miReplaceImage", false).IsEnabled = false;

				return;
			}

			int selected = 0;
			bool isimage = false;

			// A single selected image is enough to enable Save. Replace also needs exactly one
			// selected row.
			for (int i = 0; i < this.lvFileList.SelectedItems.Count; i++)
			{
				selected++;

				string ext = Path.GetExtension(this.lvFileList.SelectedItems[i].Name).ToLowerInvariant();
				if (ext == ".bpi" || ext == ".rmi" || ext == ".hhi" || ext == ".sgi")
				{
					isimage = true;
					break;
				}
			}

			contextPopup.FindItem("miBrowseFiles", false).IsEnabled = true;
			contextPopup.FindItem("miSaveImageAs", false).IsEnabled = isimage;
			// Add depends only on the list being non-empty, even though its command is created
			// hidden.
			contextPopup.FindItem("miAddImages", false).IsEnabled = true;
			contextPopup.FindItem("miReplaceImage", false).IsEnabled = isimage && lvFileList.SelectedItems.Count == 1;
		}

		/// <summary>
		/// An ActionName with no matching case does nothing.
		/// </summary>
		private void ContextCommand_ClickAction(ContextCommand contextCommand)
		{
			switch (contextCommand.ActionName)
			{
				case "Browse":
					// With a selection, only the selected rows are passed. Otherwise every row is
					// passed.
					BrowseFiles(this.lvFileList.SelectedIndices.Count > 0 ? BrowseFilesOption.Selected : BrowseFilesOption.All);
					break;

				case "Save":
					SaveImages();
					break;

				case "Add":
					AddImages();
					break;

				case "Replace":
					ReplaceImages();
					break;
			}
		}


		#endregion ContextPopup


		#region ContextMenu

		/// <summary>
		/// Both are created together by CreateContextMenu during construction and kept for the
		/// control's lifetime.
		/// </summary>
		private ContextPopup _contextPopup = null;
		private ContextMenu _contextMenu = null;

		private ContextMenu CreateContextMenu()
		{
			// Lazy and cached, so repeated calls return the same menu and never subscribe Popup
			// twice.
			if (_contextMenu == null)
			{
				// The popup must exist first because the menu items are built from its commands.
				// UpdateLocale later relies on _contextPopup being set.
				if (_contextPopup == null)
					_contextPopup = CreateContextPopup();

				var contextMenu = new ContextMenu();
				// Only the popup's top-level commands are converted here. Their children are
				// handled by recursion inside CreateContextMenuItems.
				contextMenu.MenuItems.AddRange(CreateContextMenuItems(this._contextPopup.Items.ToArray()));
				contextMenu.Popup += ContextMenu_Popup;
				this._contextMenu = contextMenu;
			}

			return _contextMenu;
		}


		#region CreateContextMenuItems

		/// <summary>
		/// A null argument yields an empty array. Each returned item keeps the command's Name,
		/// which ContextMenuItem_Click uses to find the command again.
		/// </summary>
		private MenuItem[] CreateContextMenuItems(params ContextCommand[] commands)
		{
			if (commands != null)
			{
				MenuItem[] items = new MenuItem[commands.Length];

				for (int i = 0; i < commands.Length; i++)
				{
					MenuItem item;
					// Separators get no Click handler. Tag carries ActionName for every item.
					if (commands[i].Text == "-")
					{
						// In a WinForms MenuItem, the text "-" is drawn as a separator line.
						item = new MenuItem()
						{
							Name = commands[i].Name,
							Text = "-",
							Enabled = commands[i].IsEnabled,
							Visible = commands[i].IsVisible,
							Tag = commands[i].ActionName,
						};
					}
					else
					{
						item = new MenuItem()
						{
							Name = commands[i].Name,
							Text = commands[i].Text,
							Checked = commands[i].IsChecked,
							RadioCheck = commands[i].IsRadioCheck,
							Enabled = commands[i].IsEnabled,
							Visible = commands[i].IsVisible,
							Tag = commands[i].ActionName
						};

						item.Click += ContextMenuItem_Click;

						// Submenus are built recursively from the command's child items.
						if (commands[i].Items.Count > 0)
							item.MenuItems.AddRange(CreateContextMenuItems(commands[i].Items.ToArray()));
					}
					items[i] = item;
				}

				return items;
			}

			return new MenuItem[0];
		}


		#endregion CreateContextMenuItems


		#region ContextMenu

		/// <summary>
		/// PopupAction runs first to set enabled state on the commands. That state is then copied
		/// onto the top-level menu items matched by Name.
		/// </summary>
		private void ContextMenu_Popup(object sender, EventArgs e)
		{
			if (_contextPopup.PopupAction != null)
				_contextPopup.PopupAction(_contextPopup);

			// Any PopupHandler runs after PopupAction, so it sees the state PopupAction just set.
			_contextPopup.PopupHandler?.Invoke(_contextPopup, EventArgs.Empty);

			foreach (ContextCommand cmd in _contextPopup.Items)
			{
				// Find is called with searchAllChildren false, so only top-level items are
				// refreshed. Submenu items keep their creation-time state.
				MenuItem[] items = _contextMenu.MenuItems.Find(cmd.Name, false);
				MenuItem item = items.Length > 0 ? items[0] : null;
				if (item != null)
				{
					item.Text = cmd.Text;
					item.Enabled = cmd.IsEnabled;
					item.Visible = cmd.IsVisible;
					item.Checked = cmd.IsChecked;
				}
			}
		}

		private void ContextMenuItem_Click(object sender, EventArgs e)
		{
			// Menu item names equal command names, which is how the click is routed back to the
			// command.
			var key = (sender as MenuItem).Name;
			var item = _contextPopup.FindItem(key, false);
			if (item != null)
			{
				// Both ClickAction and ClickHandler run when set.
				if (item.ClickAction != null)
					item.ClickAction(item);

				item.ClickHandler?.Invoke(item, EventArgs.Empty);
			}
		}


		#endregion ContextMenu

		#endregion ContextMenu

		#endregion ContextMenu


		#region Events

		/// <summary>
		/// Localization runs on load, after base.OnLoad. This replaces the designer's placeholder
		/// texts before the control is first shown.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			UpdateLocale();

			// Compares references, so the strip's font is replaced only when it is a different
			// Font instance.
			if ((object)this.headerToolStrip.Font != (object)this.Font)
				this.headerToolStrip.Font = this.Font;

			// Removing before adding keeps one subscription if OnLoad runs more than once.
			this.lvFileList.ColumnWidthChanging -= ListView_ColumnWidthChanging;
			this.lvFileList.ColumnWidthChanging += ListView_ColumnWidthChanging;

			// Sizes every column once the handle exists. CalcColumnWidth needs it to create a
			// Graphics.
			AutosizeColumns(this.lvFileList);
		}


		/// <summary>
		/// The link in the header and the folder button both browse with every row.
		/// </summary>
		private void linkHereAreFiles_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			BrowseFiles(BrowseFilesOption.All);
		}

		private void btnXFolder_Click(object sender, EventArgs e)
		{
			BrowseFiles(BrowseFilesOption.All);
		}

		/// <summary>
		/// The tab strip command browses with only the selected rows.
		/// </summary>
		private void browseFiles_Clicked(object sender, EventArgs e)
		{
			BrowseFiles(BrowseFilesOption.Selected);
		}


		#endregion Events


		#region Preview

		private void LoadPreview()
		{
			if (this.lvFileList.SelectedItems.Count == 0)
				return;

			// Only the first selected row is previewed. Load failures and non-image files hide the
			// preview.
			ListViewItem item = this.lvFileList.SelectedItems[0];
			// A null Name is treated as no extension, so the row falls through to ResetPreview.
			string ext = Path.GetExtension(item.Name ?? "").ToLower();

			if (ext == ".hhi" || ext == ".sgi" || ext == ".bpi" || ext == ".rmi")
			{
				try
				{
					Image img = Sims4.UserData.Utility.LoadImageWithAlpha(item.Name);
					this.pictureBoxHQ1.Image = img;
					this.pictureBoxHQ1.Visible = true;
				}
				catch { ResetPreview(); }
			}
			else
				ResetPreview();
		}

		/// <summary>
		/// Hides the picture box before clearing it, so an empty box is never shown.
		/// </summary>
		private void ResetPreview()
		{
			this.pictureBoxHQ1.Visible = false;
			this.pictureBoxHQ1.Image = null;
		}

		/// <summary>
		/// Several files go to a folder picked in one dialog, each under its own base name. One
		/// file goes through a save dialog. Null or empty input returns without showing any dialog.
		/// </summary>
		internal void ConvertImage(params string[] imagefiles)
		{
			if (imagefiles == null || imagefiles.Length == 0)
				return;

			if (imagefiles.Length > 1)
			{
				if (this.selectFolderDialog1.ShowDialog(this) == DialogResult.OK)
				{
					foreach (String filename in imagefiles)
					{
						String outfilename;

						// Files other than .bpi always export as PNG with alpha. A .bpi becomes
						// PNG only when its mask has a transparent pixel; otherwise it is decoded
						// straight to JPEG.
						bool transNodes = (Path.GetExtension(filename).ToLower() != ".bpi" ? true : this.ImageHasTransparentPixels(filename));
						if (transNodes)  // Save as a PNG with alpha channel
						{
							// Output names keep only the source base name, so two inputs sharing a
							// base name write to the same file in the chosen folder.
							outfilename = Path.Combine(this.selectFolderDialog1.SelectedPath, Path.GetFileNameWithoutExtension(filename) + ".png");
							var image = Sims4.UserData.Utility.LoadImageWithAlpha(filename);
							image.Save(outfilename, ImageFormat.Png);
						}
						else
						{
							outfilename = Path.Combine(this.selectFolderDialog1.SelectedPath, Path.GetFileNameWithoutExtension(filename) + ".jpg");
							// DecodeFile writes the decoded data straight to the .jpg path, with
							// no alpha handling.
							Sims4.UserData.Utility.DecodeFile(filename, outfilename);
						}
					}
				}
			}
			else
			{
				// The single-file branch picks PNG or JPEG before the dialog opens, so the filter
				// and default name match the format that will be written.
				bool transNodes = (Path.GetExtension(imagefiles[0]).ToLower() != ".bpi" ? true : this.ImageHasTransparentPixels(imagefiles[0]));
				if (transNodes)  // Save as a PNG with alpha channel
				{
					saveFileDialog1.DefaultExt = "png";
					saveFileDialog1.Filter = StringsLocale.ImgPNGFilter;
					saveFileDialog1.FileName = Path.GetFileNameWithoutExtension(imagefiles[0]) + ".png";
				}
				else
				{
					saveFileDialog1.DefaultExt = "jpg";
					saveFileDialog1.Filter = StringsLocale.ImgJPGFilter;
					saveFileDialog1.FileName = Path.GetFileNameWithoutExtension(imagefiles[0]) + ".jpg";
				}

				// Cancelling the dialog writes nothing.
				if (this.saveFileDialog1.ShowDialog(this) == DialogResult.OK)
				{
					if (transNodes)
						Sims4.UserData.Utility.LoadImageWithAlpha(imagefiles[0]).Save(saveFileDialog1.FileName, ImageFormat.Png);
					else
						Sims4.UserData.Utility.DecodeFile(imagefiles[0], saveFileDialog1.FileName);
				}
			}
		}

		/// <summary>
		/// Stops at the first pixel whose first byte in memory is zero, which is blue in the BGRA
		/// order of Format32bppArgb. Any such pixel makes the export a PNG. Decoding or reading
		/// failures are swallowed and count as no transparency.
		/// </summary>
		private unsafe bool ImageHasTransparentPixels(string filename)
		{
			bool result = false;

			try
			{
				using (FileStream fs = SafeFileAccess.OpenRead(filename))
				{
					// Decompress image
					using (System.IO.MemoryStream ms = new MemoryStream())
					{
						// When decoding fails, no mask is read and the result stays false, so a
						// .bpi then exports as JPEG.
						if (Sims4.UserData.Utility.DecodeStream(fs, ms))
						{
							ms.Position = 0;
							byte[] imagemask;
							if (Sims4.UserData.Utility.ReadImageMask(ms, out imagemask))
							{
								using (Bitmap bitmap = new Bitmap(new MemoryStream(imagemask)))
								{
									Rectangle lockRect = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
									// LockBits converts to 32-bit ARGB, so each pixel is 4 bytes
									// regardless of the mask's own format.
									BitmapData lockData = bitmap.LockBits(lockRect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);

									for (int y = 0; y < lockRect.Height; y++)
									{
										// Rows are addressed by Stride rather than width × 4
										// because a locked row may be padded. Within a row, pixel
										// x starts at byte 4 × x, for example byte 12 for x = 3.
										byte* ptrLine = (byte*)lockData.Scan0 + (y * lockData.Stride);
										for (int x = 0; x < lockRect.Width; x++)
										{
											int i = (4 * x);
											byte color = ptrLine[i];
											if (color == 0)
											{
												result = true;
												break;
											}
										}
										if (result)
											break;
									}

									// Called after the loops exit, either after a full scan or at
									// the first zero byte.
									bitmap.UnlockBits(lockData);
								}
							}
						}
					}
				}
			}
			catch
			{
				;
			}

			return result;
		}

		/// <summary>
		/// Lazily enumerates the list view, so the result reflects the rows at the time it is
		/// enumerated. BrowseFiles walks it twice.
		/// </summary>
		internal IEnumerable<string> GetFiles(BrowseFilesOption browseOption)
		{
			// None and any other value fall through to the empty array.
			switch (browseOption)
			{
				case BrowseFilesOption.Selected:
					return this.lvFileList.SelectedItems.OfType<ListViewItem>().Select(k => k.Name);

				case BrowseFilesOption.All:
					return this.lvFileList.Items.OfType<ListViewItem>().Select(k => k.Name);
			}

			return new string[0];
		}

		internal void BrowseFiles(BrowseFilesOption browseOption, bool checkExist = true)
		{
			bool selected = false;
			// selitems is lazy. The foreach and the later ToArray each read the list view again.
			IEnumerable<string> selitems = GetFiles(browseOption);

			// The loop stops at the first path that exists. An exception while checking a path
			// counts as not existing.
			foreach (String path in selitems)
			{
				try
				{
					if (File.Exists(path))
					{
						selected = true;
						break;
					}
				}
				catch { ; }
			}

			// If at least one listed path exists, all listed paths are passed for selection,
			// including missing ones. If none exists, only the folder opens.
			if (selected)
				SeldaZa.IOShell.Browse.OpenFolderAndSelectFiles(GameInstallation.UserDataTrayDir, selitems.ToArray());
			else
				SeldaZa.IOShell.Browse.OpenFolder(GameInstallation.UserDataTrayDir);
		}

		/// <summary>
		/// Keeps only selected rows with one of the four image extensions. If none qualify,
		/// ConvertImage receives an empty array and returns at once.
		/// </summary>
		private void SaveImages()
		{
			List<string> files = new List<string>();
			for (int i = 0; i < this.lvFileList.SelectedItems.Count; i++)
			{
				if (this.lvFileList.SelectedItems[i].Selected)
				{
					string ext = Path.GetExtension(this.lvFileList.SelectedItems[i].Name).ToLower();
					if (ext == ".hhi" || ext == ".sgi" || ext == ".bpi" || ext == ".rmi")
						files.Add(this.lvFileList.SelectedItems[i].Name);
				}
			}

			ConvertImage(files.ToArray());
		}

		private void AddImages()
		{
			MessageBox.Show(this, StringsLocale.NotSupported);
		}

		/// <summary>
		/// SelectedIndex -1 means no row is selected. Otherwise the first selected row's path
		/// becomes the preselected image.
		/// </summary>
		private void ReplaceImages()
		{
			if (lvFileList.SelectedIndex != -1)
				ReplaceImages(lvFileList.SelectedItems[0].Name);
			else
				ReplaceImages(null);
		}

		/// <summary>
		/// Builds image collections from the current _filenames, shows AddImageDialog, then reloads
		/// the list and restores the previous selection. Without an item, it only shows the
		/// not-supported message.
		/// </summary>
		internal void ReplaceImages(string selectedImageName)
		{
			if (this._trayitem == null)
			{
				MessageBox.Show(this, StringsLocale.NotSupported);
				return;
			}

			AddImageDialog dialog = new AddImageDialog();

			TrayImageCollection selection = null;
			TrayImage selectedimage = null;

			var imgs = _filenames.Where(k => Path.GetExtension(k).Equals(".bpi", StringComparison.OrdinalIgnoreCase) ||
									Path.GetExtension(k).Equals(".rmi", StringComparison.OrdinalIgnoreCase) ||
									Path.GetExtension(k).Equals(".hhi", StringComparison.OrdinalIgnoreCase) ||
									Path.GetExtension(k).Equals(".sgi", StringComparison.OrdinalIgnoreCase));
			if (imgs != null)
			{
				List<TrayImageCollection> collections = new List<TrayImageCollection>();
				List<TrayImage> images = new List<TrayImage>();

				foreach (string filename in imgs)
				{
					TrayImageCollectionType type;
					switch (Path.GetExtension(filename).ToLower())
					{
						case ".hhi":
						// .hhi and .sgi both map to the Household collection type.
						case ".sgi": type = TrayImageCollectionType.Household; break;
						case ".bpi": type = TrayImageCollectionType.Lot; break;
						case ".rmi": type = TrayImageCollectionType.Room; break;
						default: continue;
					}

					images.Add(new TrayImage(type, filename));
				}

				foreach (TrayImage trayImage in images)
				{
					// Images are grouped into collections by their Index, and each collection is
					// created with the type of the first image that has that index.
					var collection = collections.FirstOrDefault(k => k.Index == trayImage.Index);

					if (collection == null)
					{
						// Each new collection takes the item's Metadata.Id, so an item with null
						// Metadata fails here.
						collection = new TrayImageCollection(trayImage.CollectionType, this._trayitem.Metadata.Id, trayImage.Index);
						collections.Add(collection);
					}

					trayImage.Collection = collection;
					collection.Images.Add(trayImage);

					// Only the first image whose full path matches ordinally is preselected. A
					// null name never matches.
					if (selection == null && trayImage.Filename.Equals(selectedImageName))
					{
						selection = collection;
						selectedimage = trayImage;
					}
				}

				// Collections are handed to the dialog ordered by Index, so SelectedIndex is
				// looked up afterwards in the dialog's own list.
				dialog.Images.AddRange(collections.OrderBy(k => k.Index));

				if (selection != null)
				{
					dialog.SelectedIndex = dialog.Images.IndexOf(selection);
					// The dialog opens on the preselected image's size within its collection.
					dialog.SelectedSize = selectedimage.Size;
				}
			}

			// Taken before the dialog because LoadFiles below clears the list and its selection.
			int backupIndex = lvFileList.SelectedIndex;

			// The dialog result is not checked. The list is reloaded in every case, so any file
			// changes made in the dialog appear.
			dialog.ShowDialog(this);

			LoadFiles();
			LoadPreview();

			// LoadFiles clears the list, so the selection is lost and LoadPreview above finds
			// nothing selected. Reselecting the old index raises SelectedIndexChanged, which
			// reloads the preview.
			if (backupIndex != -1 && lvFileList.SelectedIndex == -1)
				this.lvFileList.SelectedIndices.Add(backupIndex);
		}

		#region AutosizeColumn

		private const int ListViewStateHeaderDividerDoubleClick = 0x20000000;

		private void ListView_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
		{
			// Acts only while the list view reports the state passed here. Changes of 2 pixels or
			// less are ignored.
			if (!e.Cancel && lvFileList.GetListViewState(ListViewStateHeaderDividerDoubleClick))
			{
				ListView listView = sender as ListView;
				if (Math.Abs(listView.Columns[e.ColumnIndex].Width - e.NewWidth) > 2)
				{
					// When a width is computed, the event is cancelled and NewWidth carries that
					// width. A result of -1 leaves the user's change alone.
					int width = CalcColumnWidth(null, listView, e.ColumnIndex);
					if (width != -1)
					{
						e.Cancel = true;
						e.NewWidth = width;
					}
				}
			}
		}

		/// <summary>
		/// Returns the widest measured cell plus an image gap, 0 when the list has no rows or
		/// columnIndex is negative, and -1 at 100% scaling or on any exception. A width is replaced
		/// only when a text beats the current total, gap included. At 1.25 the gap is 18: a first
		/// text of 100 gives 118, a text of 110 leaves 118, and a text of 130 gives 148.
		/// </summary>
		private int CalcColumnWidth(Graphics graphics, ListView listView, int columnIndex)
		{
			int columnWidth = 0;
			try
			{
				if (graphics == null)
					graphics = listView.CreateGraphics();

				// DPI is taken relative to 96. For example, 120 DPI gives 1.25, and the image gap
				// becomes (int)(14 × 1.25 + 0.5) = 18 pixels.
				SizeF dpi = new SizeF((float)graphics.DpiX / (float)96.0, (float)graphics.DpiY / (float)96.0);
				// At 100% scaling this returns -1, and callers keep the current column width.
				if (dpi.Width == (float)1.0)
					return -1;  // scaling of 100% detected, do nothing

				int count = listView.Items.Count;
				for (int j = 0; j < count; j++)
				{
					if (columnIndex >= 0)  // ordinar column
					{
						// The cell is picked by the column's DisplayIndex, so this follows the
						// on-screen column order if columns have been reordered.
						String text = listView.Items[j].SubItems[listView.Columns[columnIndex].DisplayIndex].Text;
						SizeF textSize = TextRenderer.MeasureText(graphics, text, listView.Font, Size.Empty, TextFormatFlags.NoPrefix);
						if (columnWidth < (textSize.Width + 0.5f))
						{
							columnWidth = (int)(textSize.Width + 0.5f);
							columnWidth += (int)(14 * dpi.Width + 0.5f);  // add space for image
						}
					}
				}
			}
			catch
			{
				return -1;
			}
			return columnWidth;
		}

		private void AutosizeColumn(Graphics graphics, ListView listView, int columnIndex)
		{
			// Returns -1 at 100% scaling or on failure, and the width is then left unchanged.
			int newWidth = CalcColumnWidth(null, listView, columnIndex);
			if (newWidth != -1)
				listView.Columns[columnIndex].Width = newWidth;  // set width
		}

		/// <summary>
		/// The Graphics created here is disposed when all columns are done.
		/// </summary>
		private void AutosizeColumns(ListView listView)
		{
			using (Graphics graphics = listView.CreateGraphics())
			{
				foreach (ColumnHeader column in listView.Columns)
					AutosizeColumn(graphics, listView, column.Index);
			}
		}

		#endregion AutosizeColumn


		#endregion Preview


		#region Designer generated code

		/// <summary>
		/// Child controls are disposed by the base call. components holds non-control parts, such
		/// as the image list.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the list with four columns and a 1×20 image list, a header with the folder button
		/// and the link, and a preview grid whose picture box spans five rows. The link, type and
		/// size labels, and the picture box all start hidden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lvFileList = new SeldaZa.Windows.Forms.ListViewAeroNew();
			this.colFileName = new System.Windows.Forms.ColumnHeader();
			this.colFileDate = new System.Windows.Forms.ColumnHeader();
			this.colFileType = new System.Windows.Forms.ColumnHeader();
			this.colFileSize = new System.Windows.Forms.ColumnHeader();
			this.filelistSizeFixer = new System.Windows.Forms.ImageList(this.components);
			this.linkHereAreFiles = new System.Windows.Forms.LinkLabelv3();
			this.layoutPreview = new System.Windows.Forms.TableLayoutPanel();
			this.lbPreview = new System.Windows.Forms.Label();
			this.lbFileTypeTitle = new System.Windows.Forms.Label();
			this.lbFileType = new System.Windows.Forms.Label();
			this.lbImageSizeTitle = new System.Windows.Forms.Label();
			this.lbImageSize = new System.Windows.Forms.Label();
			this.pictureBoxHQ1 = new SeldaZa.Windows.Forms.PictureBoxHQ();
			this.layoutHeader = new System.Windows.Forms.TableLayoutPanel();
			this.headerToolStrip = new System.Windows.Forms.ToolStrip();
			this.btnXFolder = new System.Windows.Forms.ToolStripButton();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.selectFolderDialog1 = new SeldaZa.Windows.Forms.SelectFolderDialog();
			this.layoutPreview.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxHQ1)).BeginInit();
			this.layoutHeader.SuspendLayout();
			this.headerToolStrip.SuspendLayout();
			this.SuspendLayout();
			//
			// lvFileList
			//
			this.lvFileList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.colFileName,
			this.colFileDate,
			this.colFileType,
			this.colFileSize});
			this.layoutPreview.SetColumnSpan(this.lvFileList, 2);
			this.lvFileList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvFileList.Location = new System.Drawing.Point(0, 3);
			this.lvFileList.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
			this.lvFileList.Name = "lvFileList";
			this.lvFileList.Size = new System.Drawing.Size(451, 235);
			this.lvFileList.SmallImageList = this.filelistSizeFixer;
			this.lvFileList.TabIndex = 1;
			this.lvFileList.View = System.Windows.Forms.View.Details;
			this.lvFileList.SelectedIndexChanged += new System.EventHandler(this.lvFileList_SelectedIndexChanged);
			//
			// colFileName
			//
			this.colFileName.Text = "Name";
			this.colFileName.Width = 187;
			//
			// colFileDate
			//
			this.colFileDate.Text = "Modified";
			this.colFileDate.Width = 100;
			//
			// colFileType
			//
			this.colFileType.Text = "Type";
			this.colFileType.Width = 118;
			//
			// colFileSize
			//
			this.colFileSize.Text = "Size";
			this.colFileSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.colFileSize.Width = 63;
			//
			// filelistSizeFixer
			//
			this.filelistSizeFixer.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.filelistSizeFixer.ImageSize = new System.Drawing.Size(1, 20);
			this.filelistSizeFixer.TransparentColor = System.Drawing.Color.Transparent;
			//
			// linkHereAreFiles
			//
			this.linkHereAreFiles.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
			this.linkHereAreFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.linkHereAreFiles.AutoSize = true;
			this.linkHereAreFiles.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.linkHereAreFiles.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this.linkHereAreFiles.Links.Add(new System.Windows.Forms.LinkLabel.Link(21, 11));
			this.linkHereAreFiles.Location = new System.Drawing.Point(225, 3);
			this.linkHereAreFiles.Margin = new System.Windows.Forms.Padding(0, 3, 3, 0);
			this.linkHereAreFiles.Name = "linkHereAreFiles";
			this.linkHereAreFiles.Size = new System.Drawing.Size(223, 17);
			this.linkHereAreFiles.TabIndex = 0;
			this.linkHereAreFiles.TabStop = true;
			this.linkHereAreFiles.Text = "List required files. Open folder";
			this.linkHereAreFiles.UseCompatibleTextRendering = true;
			this.linkHereAreFiles.UseMnemonic = false;
			this.linkHereAreFiles.Visible = false;
			this.linkHereAreFiles.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
			this.linkHereAreFiles.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkHereAreFiles_LinkClicked);
			//
			// layoutPreview
			//
			this.layoutPreview.ColumnCount = 2;
			this.layoutPreview.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
			this.layoutPreview.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.layoutPreview.Controls.Add(this.lbPreview, 0, 3);
			this.layoutPreview.Controls.Add(this.lvFileList, 0, 1);
			this.layoutPreview.Controls.Add(this.lbFileTypeTitle, 0, 4);
			this.layoutPreview.Controls.Add(this.lbFileType, 0, 5);
			this.layoutPreview.Controls.Add(this.lbImageSizeTitle, 0, 6);
			this.layoutPreview.Controls.Add(this.lbImageSize, 0, 7);
			this.layoutPreview.Controls.Add(this.pictureBoxHQ1, 1, 4);
			this.layoutPreview.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layoutPreview.Location = new System.Drawing.Point(0, 25);
			this.layoutPreview.Name = "layoutPreview";
			this.layoutPreview.RowCount = 9;
			this.layoutPreview.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.layoutPreview.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.layoutPreview.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 6F));
			this.layoutPreview.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.layoutPreview.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.layoutPreview.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.layoutPreview.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.layoutPreview.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.layoutPreview.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.layoutPreview.Size = new System.Drawing.Size(451, 366);
			this.layoutPreview.TabIndex = 2;
			//
			// lbPreview
			//
			this.lbPreview.AutoSize = true;
			this.lbPreview.ForeColor = System.Drawing.SystemColors.GrayText;
			this.lbPreview.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lbPreview.Location = new System.Drawing.Point(0, 247);
			this.lbPreview.Margin = new System.Windows.Forms.Padding(0, 0, 3, 8);
			this.lbPreview.Name = "lbPreview";
			this.lbPreview.Size = new System.Drawing.Size(45, 13);
			this.lbPreview.TabIndex = 0;
			this.lbPreview.Text = "Preview";
			//
			// lbFileTypeTitle
			//
			this.lbFileTypeTitle.AutoSize = true;
			this.lbFileTypeTitle.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lbFileTypeTitle.Location = new System.Drawing.Point(0, 271);
			this.lbFileTypeTitle.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
			this.lbFileTypeTitle.Name = "lbFileTypeTitle";
			this.lbFileTypeTitle.Size = new System.Drawing.Size(34, 13);
			this.lbFileTypeTitle.TabIndex = 1;
			this.lbFileTypeTitle.Text = "Type:";
			this.lbFileTypeTitle.Visible = false;
			//
			// lbFileType
			//
			this.lbFileType.AutoSize = true;
			this.lbFileType.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lbFileType.Location = new System.Drawing.Point(0, 290);
			this.lbFileType.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
			this.lbFileType.Name = "lbFileType";
			this.lbFileType.Size = new System.Drawing.Size(13, 13);
			this.lbFileType.TabIndex = 2;
			this.lbFileType.Text = "--";
			this.lbFileType.UseMnemonic = false;
			this.lbFileType.Visible = false;
			//
			// lbImageSizeTitle
			//
			this.lbImageSizeTitle.AutoSize = true;
			this.lbImageSizeTitle.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lbImageSizeTitle.Location = new System.Drawing.Point(0, 309);
			this.lbImageSizeTitle.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
			this.lbImageSizeTitle.Name = "lbImageSizeTitle";
			this.lbImageSizeTitle.Size = new System.Drawing.Size(59, 13);
			this.lbImageSizeTitle.TabIndex = 3;
			this.lbImageSizeTitle.Text = "Dimension:";
			this.lbImageSizeTitle.Visible = false;
			//
			// lbImageSize
			//
			this.lbImageSize.AutoSize = true;
			this.lbImageSize.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lbImageSize.Location = new System.Drawing.Point(0, 328);
			this.lbImageSize.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
			this.lbImageSize.Name = "lbImageSize";
			this.lbImageSize.Size = new System.Drawing.Size(13, 13);
			this.lbImageSize.TabIndex = 4;
			this.lbImageSize.Text = "--";
			this.lbImageSize.UseMnemonic = false;
			this.lbImageSize.Visible = false;
			//
			// pictureBoxHQ1
			//
			this.pictureBoxHQ1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBoxHQ1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.pictureBoxHQ1.Location = new System.Drawing.Point(100, 268);
			this.pictureBoxHQ1.Margin = new System.Windows.Forms.Padding(0);
			this.pictureBoxHQ1.Name = "pictureBoxHQ1";
			this.layoutPreview.SetRowSpan(this.pictureBoxHQ1, 5);
			this.pictureBoxHQ1.Size = new System.Drawing.Size(351, 103);
			this.pictureBoxHQ1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pictureBoxHQ1.TabIndex = 5;
			this.pictureBoxHQ1.TabStop = false;
			this.pictureBoxHQ1.Visible = false;
			//
			// layoutHeader
			//
			this.layoutHeader.AutoSize = true;
			this.layoutHeader.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.layoutHeader.ColumnCount = 2;
			this.layoutHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.layoutHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.layoutHeader.Controls.Add(this.headerToolStrip, 0, 0);
			this.layoutHeader.Controls.Add(this.linkHereAreFiles, 1, 0);
			this.layoutHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.layoutHeader.Location = new System.Drawing.Point(0, 0);
			this.layoutHeader.Margin = new System.Windows.Forms.Padding(0);
			this.layoutHeader.Name = "layoutHeader";
			this.layoutHeader.Padding = new System.Windows.Forms.Padding(0, 0, 0, 4);
			this.layoutHeader.RowCount = 1;
			this.layoutHeader.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.layoutHeader.Size = new System.Drawing.Size(451, 25);
			this.layoutHeader.TabIndex = 1;
			//
			// headerToolStrip
			//
			this.headerToolStrip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.headerToolStrip.CanOverflow = false;
			this.headerToolStrip.Dock = System.Windows.Forms.DockStyle.None;
			this.headerToolStrip.GripMargin = new System.Windows.Forms.Padding(0);
			this.headerToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.headerToolStrip.ImageScalingSize = new System.Drawing.Size(14, 14);
			this.headerToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.btnXFolder});
			this.headerToolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
			this.headerToolStrip.Location = new System.Drawing.Point(0, 0);
			this.headerToolStrip.Name = "headerToolStrip";
			this.headerToolStrip.Padding = new System.Windows.Forms.Padding(0);
			this.headerToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.headerToolStrip.Size = new System.Drawing.Size(225, 21);
			this.headerToolStrip.TabIndex = 0;
			this.headerToolStrip.TabStop = true;
			//
			// btnXFolder
			//
			this.btnXFolder.AutoToolTip = false;
			this.btnXFolder.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.btnXFolder.Image = global::Sims4TrayImporter.Properties.Resources.folder;
			this.btnXFolder.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnXFolder.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnXFolder.Margin = new System.Windows.Forms.Padding(0);
			this.btnXFolder.Name = "btnXFolder";
			this.btnXFolder.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
			this.btnXFolder.Padding = new System.Windows.Forms.Padding(4, 1, 0, 1);
			this.btnXFolder.Size = new System.Drawing.Size(59, 21);
			this.btnXFolder.Text = " Tray\\";
			this.btnXFolder.ToolTipText = "Open folder";
			this.btnXFolder.Click += new System.EventHandler(this.btnXFolder_Click);
			//
			// saveFileDialog1
			//
			this.saveFileDialog1.DefaultExt = "png";
			this.saveFileDialog1.Filter = "PNG Image|*.png";
			//
			// FileView
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.layoutPreview);
			this.Controls.Add(this.layoutHeader);
			this.Name = "FileView";
			this.Size = new System.Drawing.Size(451, 391);
			this.layoutPreview.ResumeLayout(false);
			this.layoutPreview.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxHQ1)).EndInit();
			this.layoutHeader.ResumeLayout(false);
			this.layoutHeader.PerformLayout();
			this.headerToolStrip.ResumeLayout(false);
			this.headerToolStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.ComponentModel.IContainer components;
		private SeldaZa.Windows.Forms.ListViewAeroNew lvFileList;
		private ColumnHeader colFileName;
		private ColumnHeader colFileDate;
		private ColumnHeader colFileType;
		private ColumnHeader colFileSize;
		private System.Windows.Forms.LinkLabelv3 linkHereAreFiles;
		private TableLayoutPanel layoutPreview;
		private Label lbPreview;
		private Label lbFileTypeTitle;
		private Label lbFileType;
		private Label lbImageSizeTitle;
		private Label lbImageSize;
		private SeldaZa.Windows.Forms.PictureBoxHQ pictureBoxHQ1;
		private ImageList filelistSizeFixer;
		private SaveFileDialog saveFileDialog1;
		private SeldaZa.Windows.Forms.SelectFolderDialog selectFolderDialog1;
		private TableLayoutPanel layoutHeader;
		private ToolStrip headerToolStrip;
		private ToolStripButton btnXFolder;


		#endregion Designer generated code


		#region ITabStripViewCommands members

		/// <summary>
		/// Maps the interface's Visible directly onto the control's own Visible property.
		/// </summary>
		bool ITabStripControllerView.Visible { get => this.Visible; set => this.Visible = value; }

		#endregion ITabStripViewCommands members
	}
}
