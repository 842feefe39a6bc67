namespace Sims4TrayImporter.Dialogs
{
    partial class CheckUpdateForm
    {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnUpdateNow = new System.Windows.Forms.Button();
			this.btnCheckUpdate = new System.Windows.Forms.Button();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.gbCurrent = new System.Windows.Forms.GroupBox();
			this.tblCurrent = new System.Windows.Forms.TableLayoutPanel();
			this.lbCurrentName = new System.Windows.Forms.Label();
			this.lbCurrentNameValue = new System.Windows.Forms.Label();
			this.lbCurrentVersion = new System.Windows.Forms.Label();
			this.lbCurrentVersionValue = new System.Windows.Forms.Label();
			this.lbCurrentDate = new System.Windows.Forms.Label();
			this.lbCurrentDateValue = new System.Windows.Forms.Label();
			this.lbCurrentUri = new System.Windows.Forms.Label();
			this.lbCurrentUriValue = new System.Windows.Forms.LinkLabelv3();
			this.gbLatest = new System.Windows.Forms.GroupBox();
			this.tblLatest = new System.Windows.Forms.TableLayoutPanel();
			this.lbLatestName = new System.Windows.Forms.Label();
			this.lbLatestNameValue = new System.Windows.Forms.Label();
			this.lbLatestVersion = new System.Windows.Forms.Label();
			this.lbLatestVersionValue = new System.Windows.Forms.Label();
			this.lbLatestDate = new System.Windows.Forms.Label();
			this.lbLatestDateValue = new System.Windows.Forms.Label();
			this.lbLatestUri = new System.Windows.Forms.Label();
			this.lbLatestUriValue = new System.Windows.Forms.LinkLabelv3();
			this.lbSeeChanges = new System.Windows.Forms.LinkLabelv3();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.label1 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.vistaDialogRenderer1 = new SeldaZa.Windows.Forms.VistaDialogRenderer(this.components);
			this.layoutErrorMessage = new System.Windows.Forms.TableLayoutPanel();
			this.imErrorIcon = new SeldaZa.Windows.Forms.ImageBox();
			this.lbErrorMessage = new System.Windows.Forms.Label();
			this.tableLayoutPanel1.SuspendLayout();
			this.gbCurrent.SuspendLayout();
			this.tblCurrent.SuspendLayout();
			this.gbLatest.SuspendLayout();
			this.tblLatest.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.layoutErrorMessage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.imErrorIcon)).BeginInit();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(351, 235);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 0;
			this.btnCancel.Text = "Close";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnUpdateNow
			// 
			this.btnUpdateNow.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.btnUpdateNow.Enabled = false;
			this.btnUpdateNow.Location = new System.Drawing.Point(222, 12);
			this.btnUpdateNow.Name = "btnUpdateNow";
			this.btnUpdateNow.Size = new System.Drawing.Size(137, 32);
			this.btnUpdateNow.TabIndex = 3;
			this.btnUpdateNow.Text = "Update now";
			this.btnUpdateNow.UseVisualStyleBackColor = true;
			this.btnUpdateNow.Click += new System.EventHandler(this.btnUpdateNow_Click);
			// 
			// btnCheckUpdate
			// 
			this.btnCheckUpdate.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.btnCheckUpdate.Location = new System.Drawing.Point(79, 12);
			this.btnCheckUpdate.Name = "btnCheckUpdate";
			this.btnCheckUpdate.Size = new System.Drawing.Size(137, 32);
			this.btnCheckUpdate.TabIndex = 2;
			this.btnCheckUpdate.Text = "Check for Update";
			this.btnCheckUpdate.UseVisualStyleBackColor = true;
			this.btnCheckUpdate.Click += new System.EventHandler(this.btnCheckUpdate_Click);
			// 
			// checkBox1
			// 
			this.checkBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.checkBox1.AutoSize = true;
			this.checkBox1.BackColor = System.Drawing.SystemColors.Control;
			this.checkBox1.Location = new System.Drawing.Point(12, 239);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(167, 17);
			this.checkBox1.TabIndex = 1;
			this.checkBox1.Text = "Disable Update Auto-Checker";
			this.checkBox1.UseVisualStyleBackColor = false;
			this.checkBox1.Visible = false;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.gbCurrent, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.gbLatest, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.layoutErrorMessage, 0, 3);
			this.tableLayoutPanel1.Location = new System.Drawing.Point(12, 50);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 4;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.Size = new System.Drawing.Size(414, 165);
			this.tableLayoutPanel1.TabIndex = 4;
			// 
			// gbCurrent
			// 
			this.gbCurrent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbCurrent.AutoSize = true;
			this.gbCurrent.Controls.Add(this.tblCurrent);
			this.gbCurrent.Location = new System.Drawing.Point(3, 3);
			this.gbCurrent.Name = "gbCurrent";
			this.gbCurrent.Padding = new System.Windows.Forms.Padding(6);
			this.gbCurrent.Size = new System.Drawing.Size(408, 89);
			this.gbCurrent.TabIndex = 0;
			this.gbCurrent.TabStop = false;
			this.gbCurrent.Text = "Installed Version";
			// 
			// tblCurrent
			// 
			this.tblCurrent.AutoSize = true;
			this.tblCurrent.ColumnCount = 2;
			this.tblCurrent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tblCurrent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tblCurrent.Controls.Add(this.lbCurrentName, 0, 0);
			this.tblCurrent.Controls.Add(this.lbCurrentNameValue, 1, 0);
			this.tblCurrent.Controls.Add(this.lbCurrentVersion, 0, 1);
			this.tblCurrent.Controls.Add(this.lbCurrentVersionValue, 1, 1);
			this.tblCurrent.Controls.Add(this.lbCurrentDate, 0, 2);
			this.tblCurrent.Controls.Add(this.lbCurrentDateValue, 1, 2);
			this.tblCurrent.Controls.Add(this.lbCurrentUri, 0, 3);
			this.tblCurrent.Controls.Add(this.lbCurrentUriValue, 1, 3);
			// Top, not Fill: Mono sizes an auto-size group box from a filling child and never shrinks it.
			this.tblCurrent.Dock = System.Windows.Forms.DockStyle.Top;
			this.tblCurrent.Location = new System.Drawing.Point(6, 19);
			this.tblCurrent.Name = "tblCurrent";
			this.tblCurrent.RowCount = 4;
			this.tblCurrent.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tblCurrent.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tblCurrent.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tblCurrent.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tblCurrent.Size = new System.Drawing.Size(396, 64);
			this.tblCurrent.TabIndex = 0;
			// 
			// lbCurrentName
			// 
			this.lbCurrentName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lbCurrentName.AutoSize = true;
			this.lbCurrentName.Location = new System.Drawing.Point(10, 0);
			this.lbCurrentName.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
			this.lbCurrentName.Name = "lbCurrentName";
			this.lbCurrentName.Size = new System.Drawing.Size(38, 13);
			this.lbCurrentName.TabIndex = 0;
			this.lbCurrentName.Text = "Name:";
			this.lbCurrentName.Visible = false;
			// 
			// lbCurrentNameValue
			// 
			this.lbCurrentNameValue.AutoSize = true;
			this.lbCurrentNameValue.Location = new System.Drawing.Point(54, 0);
			this.lbCurrentNameValue.Name = "lbCurrentNameValue";
			this.lbCurrentNameValue.Size = new System.Drawing.Size(13, 13);
			this.lbCurrentNameValue.TabIndex = 1;
			this.lbCurrentNameValue.Text = "--";
			this.lbCurrentNameValue.Visible = false;
			// 
			// lbCurrentVersion
			// 
			this.lbCurrentVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lbCurrentVersion.AutoSize = true;
			this.lbCurrentVersion.Location = new System.Drawing.Point(3, 16);
			this.lbCurrentVersion.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
			this.lbCurrentVersion.Name = "lbCurrentVersion";
			this.lbCurrentVersion.Size = new System.Drawing.Size(45, 13);
			this.lbCurrentVersion.TabIndex = 2;
			this.lbCurrentVersion.Text = "Version:";
			// 
			// lbCurrentVersionValue
			// 
			this.lbCurrentVersionValue.AutoSize = true;
			this.lbCurrentVersionValue.Location = new System.Drawing.Point(54, 16);
			this.lbCurrentVersionValue.Name = "lbCurrentVersionValue";
			this.lbCurrentVersionValue.Size = new System.Drawing.Size(13, 13);
			this.lbCurrentVersionValue.TabIndex = 3;
			this.lbCurrentVersionValue.Text = "--";
			// 
			// lbCurrentDate
			// 
			this.lbCurrentDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lbCurrentDate.AutoSize = true;
			this.lbCurrentDate.Location = new System.Drawing.Point(15, 32);
			this.lbCurrentDate.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
			this.lbCurrentDate.Name = "lbCurrentDate";
			this.lbCurrentDate.Size = new System.Drawing.Size(33, 13);
			this.lbCurrentDate.TabIndex = 4;
			this.lbCurrentDate.Text = "Date:";
			// 
			// lbCurrentDateValue
			// 
			this.lbCurrentDateValue.AutoSize = true;
			this.lbCurrentDateValue.Location = new System.Drawing.Point(54, 32);
			this.lbCurrentDateValue.Name = "lbCurrentDateValue";
			this.lbCurrentDateValue.Size = new System.Drawing.Size(13, 13);
			this.lbCurrentDateValue.TabIndex = 5;
			this.lbCurrentDateValue.Text = "--";
			// 
			// lbCurrentUri
			// 
			this.lbCurrentUri.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lbCurrentUri.AutoSize = true;
			this.lbCurrentUri.Location = new System.Drawing.Point(25, 48);
			this.lbCurrentUri.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
			this.lbCurrentUri.Name = "lbCurrentUri";
			this.lbCurrentUri.Size = new System.Drawing.Size(23, 13);
			this.lbCurrentUri.TabIndex = 6;
			this.lbCurrentUri.Text = "Url:";
			this.lbCurrentUri.Visible = false;
			// 
			// lbCurrentUriValue
			// 
			this.lbCurrentUriValue.AutoSize = true;
			this.lbCurrentUriValue.Location = new System.Drawing.Point(54, 48);
			this.lbCurrentUriValue.Name = "lbCurrentUriValue";
			this.lbCurrentUriValue.Size = new System.Drawing.Size(0, 13);
			this.lbCurrentUriValue.TabIndex = 7;
			this.lbCurrentUriValue.Visible = false;
			// 
			// gbLatest
			// 
			this.gbLatest.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbLatest.AutoSize = true;
			this.gbLatest.Controls.Add(this.tblLatest);
			this.gbLatest.Location = new System.Drawing.Point(3, 98);
			this.gbLatest.Name = "gbLatest";
			this.gbLatest.Padding = new System.Windows.Forms.Padding(6);
			this.gbLatest.Size = new System.Drawing.Size(408, 106);
			this.gbLatest.TabIndex = 0;
			this.gbLatest.TabStop = false;
			this.gbLatest.Text = "Available Version";
			// 
			// tblLatest
			// 
			this.tblLatest.AutoSize = true;
			this.tblLatest.ColumnCount = 2;
			this.tblLatest.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tblLatest.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tblLatest.Controls.Add(this.lbLatestName, 0, 0);
			this.tblLatest.Controls.Add(this.lbLatestNameValue, 1, 0);
			this.tblLatest.Controls.Add(this.lbLatestVersion, 0, 1);
			this.tblLatest.Controls.Add(this.lbLatestVersionValue, 1, 1);
			this.tblLatest.Controls.Add(this.lbLatestDate, 0, 2);
			this.tblLatest.Controls.Add(this.lbLatestDateValue, 1, 2);
			this.tblLatest.Controls.Add(this.lbLatestUri, 0, 3);
			this.tblLatest.Controls.Add(this.lbLatestUriValue, 1, 3);
			this.tblLatest.Controls.Add(this.lbSeeChanges, 1, 4);
			this.tblLatest.Dock = System.Windows.Forms.DockStyle.Top;
			this.tblLatest.Location = new System.Drawing.Point(6, 19);
			this.tblLatest.Name = "tblLatest";
			this.tblLatest.RowCount = 5;
			this.tblLatest.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tblLatest.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tblLatest.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tblLatest.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tblLatest.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tblLatest.Size = new System.Drawing.Size(396, 81);
			this.tblLatest.TabIndex = 0;
			// 
			// lbLatestName
			// 
			this.lbLatestName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lbLatestName.AutoSize = true;
			this.lbLatestName.Location = new System.Drawing.Point(10, 0);
			this.lbLatestName.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
			this.lbLatestName.Name = "lbLatestName";
			this.lbLatestName.Size = new System.Drawing.Size(38, 13);
			this.lbLatestName.TabIndex = 0;
			this.lbLatestName.Text = "Name:";
			this.lbLatestName.Visible = false;
			// 
			// lbLatestNameValue
			// 
			this.lbLatestNameValue.AutoSize = true;
			this.lbLatestNameValue.Location = new System.Drawing.Point(54, 0);
			this.lbLatestNameValue.Name = "lbLatestNameValue";
			this.lbLatestNameValue.Size = new System.Drawing.Size(13, 13);
			this.lbLatestNameValue.TabIndex = 1;
			this.lbLatestNameValue.Text = "--";
			this.lbLatestNameValue.Visible = false;
			// 
			// lbLatestVersion
			// 
			this.lbLatestVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lbLatestVersion.AutoSize = true;
			this.lbLatestVersion.Location = new System.Drawing.Point(3, 16);
			this.lbLatestVersion.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
			this.lbLatestVersion.Name = "lbLatestVersion";
			this.lbLatestVersion.Size = new System.Drawing.Size(45, 13);
			this.lbLatestVersion.TabIndex = 2;
			this.lbLatestVersion.Text = "Version:";
			// 
			// lbLatestVersionValue
			// 
			this.lbLatestVersionValue.AutoSize = true;
			this.lbLatestVersionValue.Location = new System.Drawing.Point(54, 16);
			this.lbLatestVersionValue.Name = "lbLatestVersionValue";
			this.lbLatestVersionValue.Size = new System.Drawing.Size(13, 13);
			this.lbLatestVersionValue.TabIndex = 3;
			this.lbLatestVersionValue.Text = "--";
			// 
			// lbLatestDate
			// 
			this.lbLatestDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lbLatestDate.AutoSize = true;
			this.lbLatestDate.Location = new System.Drawing.Point(15, 32);
			this.lbLatestDate.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
			this.lbLatestDate.Name = "lbLatestDate";
			this.lbLatestDate.Size = new System.Drawing.Size(33, 13);
			this.lbLatestDate.TabIndex = 4;
			this.lbLatestDate.Text = "Date:";
			// 
			// lbLatestDateValue
			// 
			this.lbLatestDateValue.AutoSize = true;
			this.lbLatestDateValue.Location = new System.Drawing.Point(54, 32);
			this.lbLatestDateValue.Name = "lbLatestDateValue";
			this.lbLatestDateValue.Size = new System.Drawing.Size(13, 13);
			this.lbLatestDateValue.TabIndex = 5;
			this.lbLatestDateValue.Text = "--";
			// 
			// lbLatestUri
			// 
			this.lbLatestUri.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lbLatestUri.AutoSize = true;
			this.lbLatestUri.Location = new System.Drawing.Point(25, 48);
			this.lbLatestUri.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
			this.lbLatestUri.Name = "lbLatestUri";
			this.lbLatestUri.Size = new System.Drawing.Size(23, 13);
			this.lbLatestUri.TabIndex = 6;
			this.lbLatestUri.Text = "Url:";
			this.lbLatestUri.Visible = false;
			// 
			// lbLatestUriValue
			// 
			this.lbLatestUriValue.AutoSize = true;
			this.lbLatestUriValue.Location = new System.Drawing.Point(54, 48);
			this.lbLatestUriValue.Name = "lbLatestUriValue";
			this.lbLatestUriValue.Size = new System.Drawing.Size(0, 13);
			this.lbLatestUriValue.TabIndex = 7;
			this.lbLatestUriValue.Visible = false;
			// 
			// lbSeeChanges
			// 
			this.lbSeeChanges.AutoSize = true;
			this.lbSeeChanges.Links.Add(new System.Windows.Forms.LinkLabel.Link(0, 20));
			this.lbSeeChanges.Location = new System.Drawing.Point(54, 64);
			this.lbSeeChanges.Name = "lbSeeChanges";
			this.lbSeeChanges.Size = new System.Drawing.Size(70, 17);
			this.lbSeeChanges.TabIndex = 8;
			this.lbSeeChanges.TabStop = true;
			this.lbSeeChanges.Text = "See changes";
			this.lbSeeChanges.UseCompatibleTextRendering = true;
			this.lbSeeChanges.Visible = false;
			this.lbSeeChanges.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbSeeChanges_LinkClicked);
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.AutoSize = true;
			this.tableLayoutPanel2.ColumnCount = 2;
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel2.Controls.Add(this.label1, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.label3, 0, 1);
			this.tableLayoutPanel2.Controls.Add(this.label2, 0, 2);
			this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 213);
			this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 3;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel2.Size = new System.Drawing.Size(408, 11);
			this.tableLayoutPanel2.TabIndex = 1;
			this.tableLayoutPanel2.Visible = false;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 0);
			this.label1.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(114, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Last check for update:";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(3, 16);
			this.label3.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(66, 13);
			this.label3.TabIndex = 2;
			this.label3.Text = "Last update:";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(3, 32);
			this.label2.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(116, 13);
			this.label2.TabIndex = 1;
			this.label2.Text = "Next check for update:";
			// 
			// vistaDialogRenderer1
			// 
			this.vistaDialogRenderer1.ContainerControl = this;
			// 
			// layoutErrorMessage
			// 
			this.layoutErrorMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.layoutErrorMessage.ColumnCount = 2;
			this.layoutErrorMessage.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.layoutErrorMessage.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.layoutErrorMessage.Controls.Add(this.imErrorIcon, 0, 0);
			this.layoutErrorMessage.Controls.Add(this.lbErrorMessage, 1, 0);
			this.layoutErrorMessage.Location = new System.Drawing.Point(0, 227);
			this.layoutErrorMessage.Margin = new System.Windows.Forms.Padding(0);
			this.layoutErrorMessage.Name = "layoutErrorMessage";
			this.layoutErrorMessage.RowCount = 1;
			this.layoutErrorMessage.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.layoutErrorMessage.Size = new System.Drawing.Size(414, 27);
			this.layoutErrorMessage.TabIndex = 2;
			this.layoutErrorMessage.Visible = false;
			// 
			// imErrorIcon
			// 
			this.imErrorIcon.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.imErrorIcon.Image = global::Sims4TrayImporter.Properties.Resources.exclamation4;
			this.imErrorIcon.Location = new System.Drawing.Point(3, 5);
			this.imErrorIcon.Name = "imErrorIcon";
			this.imErrorIcon.Size = new System.Drawing.Size(16, 16);
			// 
			// lbErrorMessage
			// 
			this.lbErrorMessage.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lbErrorMessage.AutoSize = true;
			this.lbErrorMessage.Location = new System.Drawing.Point(25, 7);
			this.lbErrorMessage.Name = "lbErrorMessage";
			this.lbErrorMessage.Size = new System.Drawing.Size(50, 13);
			this.lbErrorMessage.TabIndex = 1;
			this.lbErrorMessage.Text = "<Error>...";
			// 
			// CheckUpdateForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(438, 270);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.checkBox1);
			this.Controls.Add(this.btnCheckUpdate);
			this.Controls.Add(this.btnUpdateNow);
			this.Controls.Add(this.tableLayoutPanel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CheckUpdateForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Check for Update";
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.gbCurrent.ResumeLayout(false);
			this.gbCurrent.PerformLayout();
			this.tblCurrent.ResumeLayout(false);
			this.tblCurrent.PerformLayout();
			this.gbLatest.ResumeLayout(false);
			this.gbLatest.PerformLayout();
			this.tblLatest.ResumeLayout(false);
			this.tblLatest.PerformLayout();
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			this.layoutErrorMessage.ResumeLayout(false);
			this.layoutErrorMessage.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.imErrorIcon)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnUpdateNow;
        private System.Windows.Forms.Button btnCheckUpdate;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.GroupBox gbCurrent;
        private System.Windows.Forms.TableLayoutPanel tblCurrent;
        private System.Windows.Forms.Label lbCurrentDateValue;
        private System.Windows.Forms.Label lbCurrentVersionValue;
        private System.Windows.Forms.Label lbCurrentDate;
        private System.Windows.Forms.Label lbCurrentVersion;
        private System.Windows.Forms.GroupBox gbLatest;
        private System.Windows.Forms.TableLayoutPanel tblLatest;
        private System.Windows.Forms.LinkLabelv3 lbLatestUriValue;
        private System.Windows.Forms.Label lbLatestDateValue;
        private System.Windows.Forms.Label lbLatestVersionValue;
        private System.Windows.Forms.Label lbLatestNameValue;
        private System.Windows.Forms.Label lbLatestDate;
        private System.Windows.Forms.Label lbLatestVersion;
        private System.Windows.Forms.Label lbLatestName;
        private System.Windows.Forms.Label lbLatestUri;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.LinkLabelv3 lbCurrentUriValue;
        private System.Windows.Forms.Label lbCurrentNameValue;
        private System.Windows.Forms.Label lbCurrentName;
        private System.Windows.Forms.Label lbCurrentUri;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.LinkLabelv3 lbSeeChanges;
		private SeldaZa.Windows.Forms.VistaDialogRenderer vistaDialogRenderer1;
		private System.Windows.Forms.TableLayoutPanel layoutErrorMessage;
		private SeldaZa.Windows.Forms.ImageBox imErrorIcon;
		private System.Windows.Forms.Label lbErrorMessage;
    }
}
