/*
 * Shows the selected tray item's thumbnail, metadata lines and description, and lets the user
 * rewrite its name and description through a small modal form. Setting SelectedItem, finishing an
 * edit, replacing images and a locale change each call LoadItem. LoadItem disposes the previous
 * thumbnail and rebuilds every shown value from _trayitem's metadata. EditItem changes that
 * metadata in place, saves the item to its tray file path and restores the old values if saving
 * throws. The tab strip gets a single Edit command, created once and cached so UpdateLocale can
 * rename it.
 */
using Sims4.GameInfo;
using Sims4.UserData;
using DRASANEX.Sims4.Network.Consts;
using DRASANEX.Sims4.Network.Exchange;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Sims4TrayImporter.Controls
{
	/// <summary>
	/// The General tab of the selected item: its thumbnail, name, type, creator, date, a lot's
	/// bedrooms, bathrooms and floors, and description. EditItem changes the name and description
	/// in the item's tray file; ReplaceItemImages opens the thumbnail dialog of the Files tab.
	/// </summary>
	internal class GeneralViewAlt : UserControl, ITrayItemView, IUpdateLocale, ITabStripControllerView
	{
		/// <summary>
		/// Null means nothing is selected; LoadItem and EditItem check it through ?. and treat a
		/// missing item like missing metadata.
		/// </summary>
		private TrayItem _trayitem = null;
		private readonly PictureBox pictureBox;
		private readonly Label lbName;
		private readonly Label lbInfo;
		private readonly TextBox tbDesc;
		private ToolStripItem[] _tabStripCommands = null;

		/// <summary>
		/// WinForms docks the last added control first, so pictureBox takes the left edge before
		/// the details panel fills the rest. Inside the panel, lbName docks above lbInfo and tbDesc
		/// fills the space left over, which is why tbDesc is added first.
		/// </summary>
		public GeneralViewAlt()
		{
			pictureBox = new PictureBox() { Dock = DockStyle.Left, Width = 200, SizeMode = PictureBoxSizeMode.Zoom };
			lbName = new Label() { Dock = DockStyle.Top, AutoSize = false, Height = 28, Font = new Font(Font.FontFamily, Font.Size * 1.5f, FontStyle.Bold) };
			lbInfo = new Label() { Dock = DockStyle.Top, AutoSize = false, Height = 70, ForeColor = SystemColors.GrayText };
			tbDesc = new TextBox() { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, BorderStyle = BorderStyle.None, ScrollBars = ScrollBars.Vertical };
			var details = new Panel() { Dock = DockStyle.Fill, Padding = new Padding(10, 0, 0, 0) };
			details.Controls.Add(tbDesc);
			details.Controls.Add(lbInfo);
			details.Controls.Add(lbName);
			Controls.Add(details);
			Controls.Add(pictureBox);
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TrayItem SelectedItem
		{
			get { return _trayitem; }
			// Setting the same item again still reloads it, reading the thumbnail from disk again.
			set
			{
				_trayitem = value;
				LoadItem();
			}
		}

		/// <summary>
		/// The name of the library's user; an item of another creator shows "from" its creator.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string UserName { get; set; }

		private void LoadItem()
		{
			// The image is detached before it is disposed, so the picture box never paints a
			// disposed image; this happens even when the new item has no metadata.
			Image old = pictureBox.Image;
			pictureBox.Image = null;
			old?.Dispose();

			TrayMetadata metadata = _trayitem?.Metadata;
			if (metadata == null)
			{
				lbName.Text = lbInfo.Text = tbDesc.Text = "";
				return;
			}

			// An unnamed item shows the locale's "none" text, not a blank title.
			lbName.Text = string.IsNullOrEmpty(metadata.Name) ? StringsLocale.GenView_TypeNone : metadata.Name;
			string info = StringsLocale.GenView_Type + StringsLocale.GenView_ValueSeparator + metadata.Type.GetName();
			// The creator line is skipped when the creator is the library's user; with UserName
			// null, any non-empty creator is shown.
			if (!string.IsNullOrEmpty(metadata.CreatorName) && metadata.CreatorName != UserName)
				info += Environment.NewLine + StringsLocale.GenView_From + StringsLocale.GenView_FromSeparator + metadata.CreatorName;
			if (!string.IsNullOrEmpty(metadata.ModifierName))
				info += Environment.NewLine + StringsLocale.GenView_EditedBy + StringsLocale.GenView_EditedBySeparator + metadata.ModifierName;
			// A timestamp of 0 adds no date line.
			if (metadata.ItemTimestamp != 0)
				info += Environment.NewLine + StringsLocale.GenView_Date + StringsLocale.GenView_DateSeparator + metadata.ItemTimestamp.TimestampToDateTime().ToShortDateString();
			// A lot's bedrooms, bathrooms and floors (one thumbnail per floor, as TrayItem.GetFiles lists the .bpi files);
			// not those a repair made up (BrokenFixed).
			TrayBlueprintMetadata bp = metadata.Metadata?.BpMetadata;
			if (bp != null && (_trayitem.StateFlags & TrayItemStates.BrokenFixed) == 0)
				info += Environment.NewLine + StringsLocale.GenView_Info + StringsLocale.GenView_ValueSeparator + StringsLocale.GenView_TipBedrooms + " " + bp.NumBedrooms
					+ ", " + StringsLocale.GenView_TipBathrooms + " " + bp.NumBathrooms + ", " + StringsLocale.GenView_TipFloors + " " + bp.NumThumbnails;
			lbInfo.Text = info;
			tbDesc.Text = metadata.Description ?? "";

			// The first thumbnail among the item's files (.hhi, .sgi, .bpi or .rmi).
			try
			{
				// Any exception while listing or loading files is swallowed, which leaves the
				// picture box empty.
				string trayfolder = GameInstallation.UserDataTrayDir;
				// GetFiles is only called when the tray folder exists; the first path with an
				// image extension that also exists on disk wins, in GetFiles' order.
				string image = Directory.Exists(trayfolder)
					? _trayitem.GetFiles(trayfolder).FirstOrDefault(k => IsImageFile(k) && File.Exists(k))
					: null;
				if (image != null)
					pictureBox.Image = Sims4.UserData.Utility.LoadImageWithAlpha(image);
			}
			catch
			{
			}
		}

		private static bool IsImageFile(string filename)
		{
			// A null name becomes "", whose extension is empty and matches nothing; lowercasing
			// lets ".HHI" match as well.
			string ext = Path.GetExtension(filename ?? "").ToLowerInvariant();
			return ext == ".hhi" || ext == ".sgi" || ext == ".bpi" || ext == ".rmi";
		}

		/// <summary>
		/// Asks for a new name and description and writes them into the item's tray file.
		/// </summary>
		public void EditItem()
		{
			TrayMetadata metadata = _trayitem?.Metadata;
			if (metadata == null)
			{
				MessageBox.Show(this, StringsLocale.Oops_NoItemSelected, StringsLocale.Oops, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}

			// Save and Cancel carry DialogResult values, and AcceptButton and CancelButton map
			// Enter and Esc to them. Any result other than OK returns without touching the
			// metadata.
			using (var form = new Form() { Text = StringsLocale.DlgEdit_Caption, FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false, StartPosition = FormStartPosition.CenterParent, ClientSize = new Size(400, 230) })
			{
				var tbEditName = new TextBox() { Text = metadata.Name, Location = new Point(12, 28), Width = 376 };
				var tbEditDesc = new TextBox() { Text = metadata.Description, Location = new Point(12, 76), Size = new Size(376, 110), Multiline = true, ScrollBars = ScrollBars.Vertical };
				var btnOk = new Button() { Text = StringsLocale.DlgEdit_Footer_Save, DialogResult = DialogResult.OK, Location = new Point(232, 196) };
				var btnCancel = new Button() { Text = StringsLocale.DlgEdit_Footer_Cancel, DialogResult = DialogResult.Cancel, Location = new Point(313, 196) };
				form.Controls.AddRange(new Control[] {
					new Label() { Text = StringsLocale.DlgEdit_Name, Location = new Point(12, 9), AutoSize = true }, tbEditName,
					new Label() { Text = StringsLocale.DlgEdit_Description, Location = new Point(12, 57), AutoSize = true }, tbEditDesc,
					btnOk, btnCancel });
				form.AcceptButton = btnOk;
				form.CancelButton = btnCancel;
				if (form.ShowDialog(this) != DialogResult.OK)
					return;

				// The metadata is changed before Save runs, so the old values are kept. If saving
				// throws, the in-memory item gets back its values from before the edit.
				string oldName = metadata.Name, oldDesc = metadata.Description;
				metadata.Name = tbEditName.Text;
				metadata.Description = tbEditDesc.Text;
				try
				{
					_trayitem.Save(GetTrayFilePath());
				}
				catch (Exception ex)
				{
					metadata.Name = oldName;
					metadata.Description = oldDesc;
					MessageBox.Show(this, StringsLocale.DlgEdit_MsgDoneError + Environment.NewLine + ex.Message, StringsLocale.Oops, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			// This is reached after a successful or a failed save, so the view shows whatever the
			// metadata now holds.
			LoadItem();
		}

		private string GetTrayFilePath()
		{
			// A relative FileName is taken relative to the game's tray folder; for example, a bare
			// file name becomes Path.Combine(UserDataTrayDir, name).
			string filename = _trayitem.FileName;
			return Path.IsPathRooted(filename) ? filename : Path.Combine(GameInstallation.UserDataTrayDir, filename);
		}

		/// <summary>
		/// Opens the thumbnail dialog of the Files tab for this item, then shows the new thumbnail.
		/// </summary>
		public void ReplaceItemImages()
		{
			// A FileView is created only to use its ReplaceImages dialog and is disposed right
			// after. LoadItem then reads the thumbnail from disk again.
			using (var files = new FileView())
			{
				files.SelectedItem = _trayitem;
				files.ReplaceImages(null);
			}
			LoadItem();
		}

		public void UpdateLocale()
		{
			LoadItem();
			// Index 0 is the Edit item from CreateTabStripCommands; until that method runs there
			// is nothing to rename.
			if (_tabStripCommands != null)
				_tabStripCommands[0].Text = StringsLocale.GenView_Edit;
		}

		#region TabStripCommands

		public TabStripController Controller { get; set; }

		public ContextPopup ContextPopup => null;

		public ToolStripItem[] CreateTabStripCommands()
		{
			// The array is cached, so every call returns the same item instances.
			if (_tabStripCommands == null)
			{
				_tabStripCommands = new ToolStripItem[] {
					new ToolStripMenuItem(StringsLocale.GenView_Edit, null, (s, e) => EditItem())
				};
			}
			return _tabStripCommands;
		}

		public EventHandler RegisterOverflowDropDown(TabStripController controller)
		{
			// Two delegates made from the same method and instance compare equal. So the delegate
			// from UnregisterOverflowDropDown can remove the one from RegisterOverflowDropDown.
			return OverflowButton_DropDownOpening;
		}

		public EventHandler UnregisterOverflowDropDown(TabStripController controller)
		{
			return OverflowButton_DropDownOpening;
		}

		void OverflowButton_DropDownOpening(object sender, EventArgs e)
		{
		}

		#endregion TabStripCommands
	}
}
