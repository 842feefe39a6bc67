/*
 * Designer-built settings page for general options. A gray heading sits above a panel of stacked
 * rows, each a label with a right-anchored combo box: one row disabled, one for the origin id. The
 * attribute tags it as the General page with IsVisible set to false, and it keeps the base class's
 * load and save behaviour.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sims4TrayImporter;
using Sims4TrayImporter.Dialogs;

namespace Sims4TrayImporter.Dialogs
{
	[SettingsPage(SettingsPageId.General, 0, IsVisible = false)]
	internal class SettingsGeneralView : SettingsPageView
	{
		private IContainer components;
		private FlowLayoutPanel flowLayout1;
		private Label lbDesc;
		private Panel panel1;
		private Label lbOriginIdDesc;
		private TableLayoutPanel pnPackageViewer;
		private ComboBox chOriginIdChoices;
		private Label lbOriginId;
		private Label lbLanguageDesc;
		private TableLayoutPanel pnDeleteFilesTo;
		private ComboBox chLanguageChoices;
		private Label lbLanguage;
		private Label lbFilesManagement;

		#region - Construction -
		public SettingsGeneralView() => InitializeComponent();
		public SettingsGeneralView(SettingsForm parentView) : this() => ParentView = parentView;
        #endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		/// <summary>
		/// Top-docked children of panel1 stack in reverse of the order they are added.
		/// lbFilesManagement, added last, lands at Y 0, and lbOriginIdDesc, added first, at Y 94.
		/// </summary>
		private void InitializeComponent()
		{
			flowLayout1 = new FlowLayoutPanel();
			panel1 = new Panel();
			lbOriginIdDesc = new Label();
			pnPackageViewer = new TableLayoutPanel();
			chOriginIdChoices = new ComboBox();
			lbOriginId = new Label();
			lbLanguageDesc = new Label();
			pnDeleteFilesTo = new TableLayoutPanel();
			chLanguageChoices = new ComboBox();
			lbLanguage = new Label();
			lbFilesManagement = new Label();
			lbDesc = new Label();
			flowLayout1.SuspendLayout();
			panel1.SuspendLayout();
			pnPackageViewer.SuspendLayout();
			pnDeleteFilesTo.SuspendLayout();
			SuspendLayout();
			// flowLayout1
			flowLayout1.AutoSize = true;
			flowLayout1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			flowLayout1.Controls.Add(lbDesc);
			flowLayout1.Dock = DockStyle.Top;
			flowLayout1.FlowDirection = FlowDirection.TopDown;
			flowLayout1.Location = new Point(0, 0);
			flowLayout1.Name = "flowLayout1";
			flowLayout1.Padding = new Padding(0, 0, 0, 3);
			flowLayout1.Size = new Size(479, 25);
			flowLayout1.TabIndex = 3;
			flowLayout1.WrapContents = false;
			// panel1
			panel1.Controls.Add(lbOriginIdDesc);
			panel1.Controls.Add(pnPackageViewer);
			panel1.Controls.Add(lbLanguageDesc);
			panel1.Controls.Add(pnDeleteFilesTo);
			panel1.Controls.Add(lbFilesManagement);
			panel1.Dock = DockStyle.Fill;
			panel1.Location = new Point(0, 0);
			panel1.Name = "panel1";
			panel1.Size = new Size(479, 307);
			panel1.TabIndex = 4;
			// lbOriginIdDesc
			lbOriginIdDesc.AutoSize = true;
			lbOriginIdDesc.Dock = DockStyle.Top;
			lbOriginIdDesc.Enabled = false;
			lbOriginIdDesc.Location = new Point(0, 94);
			lbOriginIdDesc.Name = "lbOriginIdDesc";
			lbOriginIdDesc.Padding = new Padding(0, 3, 0, 3);
			lbOriginIdDesc.Size = new Size(284, 19);
			lbOriginIdDesc.TabIndex = 6;
			lbOriginIdDesc.Text = "Adding your Origin Id will allow to filter content you created.";
			// pnPackageViewer
			pnPackageViewer.AutoSize = true;
			pnPackageViewer.ColumnCount = 2;
			pnPackageViewer.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			pnPackageViewer.ColumnStyles.Add(new ColumnStyle());
			pnPackageViewer.Controls.Add(chOriginIdChoices, 1, 0);
			pnPackageViewer.Controls.Add(lbOriginId, 0, 0);
			pnPackageViewer.Dock = DockStyle.Top;
			pnPackageViewer.Location = new Point(0, 67);
			pnPackageViewer.Name = "pnPackageViewer";
			pnPackageViewer.Padding = new Padding(0, 6, 0, 0);
			pnPackageViewer.RowCount = 1;
			pnPackageViewer.RowStyles.Add(new RowStyle());
			pnPackageViewer.Size = new Size(479, 27);
			pnPackageViewer.TabIndex = 5;
			// chOriginIdChoices
			chOriginIdChoices.Anchor = AnchorStyles.Right;
			chOriginIdChoices.FormattingEnabled = true;
			chOriginIdChoices.Items.AddRange(new object[] { "<default app>", "..." });
			chOriginIdChoices.Location = new Point(299, 6);
			chOriginIdChoices.Margin = new Padding(0);
			chOriginIdChoices.Name = "chOriginIdChoices";
			chOriginIdChoices.Size = new Size(180, 21);
			chOriginIdChoices.TabIndex = 1;
			// lbOriginId
			lbOriginId.Anchor = AnchorStyles.Left;
			lbOriginId.AutoSize = true;
			lbOriginId.Location = new Point(0, 6);
			lbOriginId.Margin = new Padding(0, 0, 3, 0);
			lbOriginId.Name = "lbOriginId";
			lbOriginId.Padding = new Padding(0, 4, 0, 4);
			lbOriginId.Size = new Size(46, 21);
			lbOriginId.TabIndex = 0;
			lbOriginId.Text = "Origin Id";
			// lbLanguageDesc
			lbLanguageDesc.AutoSize = true;
			lbLanguageDesc.Dock = DockStyle.Top;
			lbLanguageDesc.Enabled = false;
			lbLanguageDesc.Location = new Point(0, 48);
			lbLanguageDesc.Name = "lbLanguageDesc";
			lbLanguageDesc.Padding = new Padding(0, 3, 0, 3);
			lbLanguageDesc.Size = new Size(145, 19);
			lbLanguageDesc.TabIndex = 4;
			lbLanguageDesc.Text = "Set the application language.";
			// pnDeleteFilesTo
			pnDeleteFilesTo.AutoSize = true;
			pnDeleteFilesTo.ColumnCount = 2;
			pnDeleteFilesTo.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			pnDeleteFilesTo.ColumnStyles.Add(new ColumnStyle());
			pnDeleteFilesTo.Controls.Add(chLanguageChoices, 1, 0);
			pnDeleteFilesTo.Controls.Add(lbLanguage, 0, 0);
			pnDeleteFilesTo.Dock = DockStyle.Top;
			pnDeleteFilesTo.Enabled = false;
			pnDeleteFilesTo.Location = new Point(0, 24);
			pnDeleteFilesTo.Name = "pnDeleteFilesTo";
			pnDeleteFilesTo.Padding = new Padding(0, 3, 0, 0);
			pnDeleteFilesTo.RowCount = 1;
			pnDeleteFilesTo.RowStyles.Add(new RowStyle());
			pnDeleteFilesTo.Size = new Size(479, 24);
			pnDeleteFilesTo.TabIndex = 3;
			// chLanguageChoices
			chLanguageChoices.Anchor = AnchorStyles.Right;
			chLanguageChoices.DropDownStyle = ComboBoxStyle.DropDownList;
			chLanguageChoices.FormattingEnabled = true;
			chLanguageChoices.Items.AddRange(new object[] { "Recycle Bin (Recommended)", "Quarantine", "No Backup" });
			chLanguageChoices.Location = new Point(299, 3);
			chLanguageChoices.Margin = new Padding(0);
			chLanguageChoices.Name = "chLanguageChoices";
			chLanguageChoices.Size = new Size(180, 21);
			chLanguageChoices.TabIndex = 1;
			// lbLanguage
			lbLanguage.Anchor = AnchorStyles.Left;
			lbLanguage.AutoSize = true;
			lbLanguage.Location = new Point(0, 3);
			lbLanguage.Margin = new Padding(0, 0, 3, 0);
			lbLanguage.Name = "lbLanguage";
			lbLanguage.Padding = new Padding(0, 4, 0, 4);
			lbLanguage.Size = new Size(55, 21);
			lbLanguage.TabIndex = 0;
			lbLanguage.Text = "Language";
			// lbFilesManagement
			lbFilesManagement.AutoSize = true;
			lbFilesManagement.Dock = DockStyle.Top;
			lbFilesManagement.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			lbFilesManagement.Location = new Point(0, 0);
			lbFilesManagement.Name = "lbFilesManagement";
			lbFilesManagement.Padding = new Padding(0, 3, 0, 5);
			lbFilesManagement.Size = new Size(119, 24);
			lbFilesManagement.TabIndex = 0;
			lbFilesManagement.Text = "Files Management";
			// lbDesc
			lbDesc.AutoSize = true;
			lbDesc.ForeColor = SystemColors.GrayText;
			lbDesc.Location = new Point(3, 3);
			lbDesc.Margin = new Padding(3, 3, 3, 0);
			lbDesc.Name = "lbDesc";
			lbDesc.Padding = new Padding(0, 0, 0, 6);
			lbDesc.Size = new Size(135, 19);
			lbDesc.TabIndex = 0;
			lbDesc.Text = "General application options";
			// SettingsGeneralView
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(flowLayout1);
			Controls.Add(panel1);
			Name = "SettingsGeneralView";
			Size = new Size(479, 307);
			flowLayout1.ResumeLayout(false);
			flowLayout1.PerformLayout();
			panel1.ResumeLayout(false);
			panel1.PerformLayout();
			pnPackageViewer.ResumeLayout(false);
			pnPackageViewer.PerformLayout();
			pnDeleteFilesTo.ResumeLayout(false);
			pnDeleteFilesTo.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
    }
}
