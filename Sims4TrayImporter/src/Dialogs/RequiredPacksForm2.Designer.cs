using SeldaZa.Windows.Forms;

namespace Sims4TrayImporter.Dialogs
{
	partial class RequiredPacksForm2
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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RequiredPacksForm2));
            this.rootLayout = new System.Windows.Forms.TableLayoutPanel();
            this.headerLayout = new System.Windows.Forms.TableLayoutPanel();
            this.imageBox1 = new SeldaZa.Windows.Forms.ImageBox();
            this.footerLayout = new System.Windows.Forms.TableLayoutPanel();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnIndexMenu = new System.Windows.Forms.LinkLabel();
            this.middleLayout = new System.Windows.Forms.TableLayoutPanel();
            this.rtbMtxIds = new SeldaZa.Windows.Forms.RichTextBoxEx();
            this.descLayout = new System.Windows.Forms.TableLayoutPanel();
            this.imageBox2 = new SeldaZa.Windows.Forms.ImageBox();
            this.lbTitle = new System.Windows.Forms.Label();
            this.lbUrl = new System.Windows.Forms.LinkLabel();
            this.lbDesc = new System.Windows.Forms.Label();
            this.itemsContainer = new System.Windows.Forms.Panel();
            this.toolStrip6 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStrip5 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStrip4 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton24 = new System.Windows.Forms.ToolStripButton();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton18 = new System.Windows.Forms.ToolStripButton();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton12 = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton6 = new System.Windows.Forms.ToolStripButton();
            this.label1 = new System.Windows.Forms.Label();
            this.miRefreshIndex = new System.Windows.Forms.MenuItem();
            this.miEditIndex = new System.Windows.Forms.MenuItem();
            this.miImportIndex_Sep = new System.Windows.Forms.MenuItem();
            this.miImportIndex = new System.Windows.Forms.MenuItem();
            this.miExportIndex = new System.Windows.Forms.MenuItem();
            this.miRestoreIndex_Sep = new System.Windows.Forms.MenuItem();
            this.miRestoreIndex = new System.Windows.Forms.MenuItem();
            this.miRebuildIndex_Sep = new System.Windows.Forms.MenuItem();
            this.miRebuildIndex = new System.Windows.Forms.MenuItem();
            this.contextMenuEx1 = new SeldaZa.Windows.Forms.ContextMenuEx();
            this.rootLayout.SuspendLayout();
            this.headerLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imageBox1)).BeginInit();
            this.footerLayout.SuspendLayout();
            this.middleLayout.SuspendLayout();
            this.descLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imageBox2)).BeginInit();
            this.itemsContainer.SuspendLayout();
            this.toolStrip6.SuspendLayout();
            this.toolStrip5.SuspendLayout();
            this.toolStrip4.SuspendLayout();
            this.toolStrip3.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // rootLayout
            // 
            this.rootLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rootLayout.ColumnCount = 1;
            this.rootLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.rootLayout.Controls.Add(this.headerLayout, 0, 0);
            this.rootLayout.Controls.Add(this.footerLayout, 0, 3);
            this.rootLayout.Controls.Add(this.middleLayout, 0, 1);
            this.rootLayout.Location = new System.Drawing.Point(6, 6);
            this.rootLayout.Name = "rootLayout";
            this.rootLayout.RowCount = 4;
            this.rootLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.rootLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.rootLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.rootLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.rootLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.rootLayout.Size = new System.Drawing.Size(632, 480);
            this.rootLayout.TabIndex = 2;
            // 
            // headerLayout
            // 
            this.headerLayout.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.headerLayout.AutoSize = true;
            this.headerLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.headerLayout.ColumnCount = 2;
            this.headerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.headerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.headerLayout.Controls.Add(this.imageBox1, 0, 0);
            this.headerLayout.Location = new System.Drawing.Point(3, 3);
            this.headerLayout.Name = "headerLayout";
            this.headerLayout.RowCount = 1;
            this.headerLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.headerLayout.Size = new System.Drawing.Size(626, 66);
            this.headerLayout.TabIndex = 2;
            // 
            // imageBox1
            // 
            this.imageBox1.Location = new System.Drawing.Point(3, 3);
            this.imageBox1.Name = "imageBox1";
            this.imageBox1.Size = new System.Drawing.Size(90, 60);
            this.imageBox1.TabStop = false;
            this.imageBox1.Visible = false;
            // 
            // footerLayout
            // 
            this.footerLayout.AutoSize = true;
            this.footerLayout.ColumnCount = 3;
            this.footerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.footerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.footerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.footerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.footerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.footerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.footerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.footerLayout.Controls.Add(this.btnClose, 2, 0);
            this.footerLayout.Controls.Add(this.btnIndexMenu, 0, 0);
            this.footerLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.footerLayout.Location = new System.Drawing.Point(0, 451);
            this.footerLayout.Margin = new System.Windows.Forms.Padding(0);
            this.footerLayout.Name = "footerLayout";
            this.footerLayout.RowCount = 1;
            this.footerLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.footerLayout.Size = new System.Drawing.Size(632, 29);
            this.footerLayout.TabIndex = 3;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(554, 3);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // btnIndexMenu
            //
            this.btnIndexMenu.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
            this.btnIndexMenu.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.btnIndexMenu.AutoSize = true;
            this.btnIndexMenu.Enabled = false;
            this.btnIndexMenu.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.btnIndexMenu.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.btnIndexMenu.Location = new System.Drawing.Point(3, 0);
            this.btnIndexMenu.Name = "btnIndexMenu";
            this.btnIndexMenu.Size = new System.Drawing.Size(25, 29);
            this.btnIndexMenu.TabIndex = 3;
            this.btnIndexMenu.TabStop = true;
            this.btnIndexMenu.Text = "•••";
            this.btnIndexMenu.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnIndexMenu.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
            this.btnIndexMenu.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnIndexMenu_LinkClicked);
            // 
            // middleLayout
            // 
            this.middleLayout.ColumnCount = 2;
            this.middleLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.middleLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.middleLayout.Controls.Add(this.rtbMtxIds, 1, 1);
            this.middleLayout.Controls.Add(this.descLayout, 1, 0);
            this.middleLayout.Controls.Add(this.itemsContainer, 0, 0);
            this.middleLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.middleLayout.Location = new System.Drawing.Point(0, 72);
            this.middleLayout.Margin = new System.Windows.Forms.Padding(0);
            this.middleLayout.Name = "middleLayout";
            this.middleLayout.RowCount = 2;
            this.middleLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.middleLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.middleLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.middleLayout.Size = new System.Drawing.Size(632, 373);
            this.middleLayout.TabIndex = 0;
            // 
            // rtbMtxIds
            // 
            this.rtbMtxIds.AutoWordSelection = true;
            this.rtbMtxIds.BackColor = System.Drawing.SystemColors.Window;
            this.rtbMtxIds.DetectUrls = false;
            this.rtbMtxIds.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbMtxIds.ForeColor = System.Drawing.SystemColors.GrayText;
            this.rtbMtxIds.Location = new System.Drawing.Point(206, 79);
            this.rtbMtxIds.Name = "rtbMtxIds";
            this.rtbMtxIds.ReadOnly = true;
            this.rtbMtxIds.Size = new System.Drawing.Size(423, 291);
            this.rtbMtxIds.TabIndex = 1;
            this.rtbMtxIds.Text = "";
            this.rtbMtxIds.Visible = false;
            // 
            // descLayout
            // 
            this.descLayout.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.descLayout.AutoSize = true;
            this.descLayout.ColumnCount = 2;
            this.descLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.descLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.descLayout.Controls.Add(this.imageBox2, 0, 0);
            this.descLayout.Controls.Add(this.lbTitle, 1, 0);
            this.descLayout.Controls.Add(this.lbUrl, 1, 2);
            this.descLayout.Controls.Add(this.lbDesc, 1, 1);
            this.descLayout.Location = new System.Drawing.Point(206, 3);
            this.descLayout.Name = "descLayout";
            this.descLayout.RowCount = 3;
            this.descLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.descLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.descLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.descLayout.Size = new System.Drawing.Size(423, 70);
            this.descLayout.TabIndex = 2;
            this.descLayout.Visible = false;
            // 
            // imageBox2
            // 
            this.imageBox2.Location = new System.Drawing.Point(0, 3);
            this.imageBox2.Margin = new System.Windows.Forms.Padding(0, 3, 6, 3);
            this.imageBox2.Name = "imageBox2";
            this.descLayout.SetRowSpan(this.imageBox2, 3);
            this.imageBox2.Size = new System.Drawing.Size(64, 64);
            // 
            // lbTitle
            // 
            this.lbTitle.AutoSize = true;
            this.lbTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbTitle.Location = new System.Drawing.Point(70, 0);
            this.lbTitle.Margin = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Size = new System.Drawing.Size(353, 13);
            this.lbTitle.TabIndex = 1;
            this.lbTitle.Text = "{title}";
            this.lbTitle.UseMnemonic = false;
            // 
            // lbUrl
            // 
            this.lbUrl.AutoSize = true;
            this.lbUrl.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbUrl.Location = new System.Drawing.Point(70, 32);
            this.lbUrl.Margin = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.lbUrl.Name = "lbUrl";
            this.lbUrl.Size = new System.Drawing.Size(353, 13);
            this.lbUrl.TabIndex = 3;
            this.lbUrl.TabStop = true;
            this.lbUrl.Text = "{url}";
            this.lbUrl.UseMnemonic = false;
            // 
            // lbDesc
            // 
            this.lbDesc.AutoEllipsis = true;
            this.lbDesc.AutoSize = true;
            this.lbDesc.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbDesc.Location = new System.Drawing.Point(70, 16);
            this.lbDesc.Margin = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.lbDesc.Name = "lbDesc";
            this.lbDesc.Size = new System.Drawing.Size(353, 13);
            this.lbDesc.TabIndex = 2;
            this.lbDesc.Text = "{desc}";
            this.lbDesc.UseMnemonic = false;
            // 
            // itemsContainer
            //
            this.itemsContainer.AutoScroll = true;
            this.itemsContainer.BackColor = System.Drawing.SystemColors.Control;
            this.itemsContainer.Controls.Add(this.toolStrip6);
            this.itemsContainer.Controls.Add(this.toolStrip5);
            this.itemsContainer.Controls.Add(this.toolStrip4);
            this.itemsContainer.Controls.Add(this.toolStrip3);
            this.itemsContainer.Controls.Add(this.toolStrip2);
            this.itemsContainer.Controls.Add(this.toolStrip1);
            this.itemsContainer.Controls.Add(this.label1);
            this.itemsContainer.Dock = System.Windows.Forms.DockStyle.Left;
            this.itemsContainer.Location = new System.Drawing.Point(0, 0);
            this.itemsContainer.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.itemsContainer.Name = "itemsContainer";
            this.middleLayout.SetRowSpan(this.itemsContainer, 2);
            this.itemsContainer.Size = new System.Drawing.Size(200, 373);
            this.itemsContainer.TabIndex = 0;
            // 
            // toolStrip6
            // 
            this.toolStrip6.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip6.ImageScalingSize = new System.Drawing.Size(36, 36);
            this.toolStrip6.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton2});
            this.toolStrip6.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.toolStrip6.Location = new System.Drawing.Point(0, 0);
            this.toolStrip6.Name = "toolStrip6";
            this.toolStrip6.Padding = new System.Windows.Forms.Padding(4, 3, 2, 2);
            this.toolStrip6.Size = new System.Drawing.Size(134, 46);
            this.toolStrip6.TabIndex = 6;
            this.toolStrip6.TabStop = true;
            this.toolStrip6.Visible = false;
            this.toolStrip6.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrips_ItemClicked);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Margin = new System.Windows.Forms.Padding(0, 0, 2, 1);
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(40, 40);
            this.toolStripButton2.Text = "toolStripButton6";
            // 
            // toolStrip5
            // 
            this.toolStrip5.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip5.ImageScalingSize = new System.Drawing.Size(36, 36);
            this.toolStrip5.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1});
            this.toolStrip5.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.toolStrip5.Location = new System.Drawing.Point(0, 0);
            this.toolStrip5.Name = "toolStrip5";
            this.toolStrip5.Padding = new System.Windows.Forms.Padding(4, 3, 2, 2);
            this.toolStrip5.Size = new System.Drawing.Size(134, 46);
            this.toolStrip5.TabIndex = 5;
            this.toolStrip5.TabStop = true;
            this.toolStrip5.Visible = false;
            this.toolStrip5.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrips_ItemClicked);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Margin = new System.Windows.Forms.Padding(0, 0, 2, 1);
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(40, 40);
            this.toolStripButton1.Text = "toolStripButton6";
            // 
            // toolStrip4
            // 
            this.toolStrip4.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip4.ImageScalingSize = new System.Drawing.Size(36, 36);
            this.toolStrip4.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton24});
            this.toolStrip4.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.toolStrip4.Location = new System.Drawing.Point(0, 0);
            this.toolStrip4.Name = "toolStrip4";
            this.toolStrip4.Padding = new System.Windows.Forms.Padding(4, 3, 2, 2);
            this.toolStrip4.Size = new System.Drawing.Size(134, 46);
            this.toolStrip4.TabIndex = 4;
            this.toolStrip4.TabStop = true;
            this.toolStrip4.Visible = false;
            this.toolStrip4.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrips_ItemClicked);
            // 
            // toolStripButton24
            // 
            this.toolStripButton24.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton24.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton24.Image")));
            this.toolStripButton24.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton24.Margin = new System.Windows.Forms.Padding(0, 0, 2, 1);
            this.toolStripButton24.Name = "toolStripButton24";
            this.toolStripButton24.Size = new System.Drawing.Size(40, 40);
            this.toolStripButton24.Text = "toolStripButton6";
            // 
            // toolStrip3
            // 
            this.toolStrip3.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip3.ImageScalingSize = new System.Drawing.Size(36, 36);
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton18});
            this.toolStrip3.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.toolStrip3.Location = new System.Drawing.Point(0, 0);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Padding = new System.Windows.Forms.Padding(4, 3, 2, 2);
            this.toolStrip3.Size = new System.Drawing.Size(134, 46);
            this.toolStrip3.TabIndex = 3;
            this.toolStrip3.TabStop = true;
            this.toolStrip3.Visible = false;
            this.toolStrip3.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrips_ItemClicked);
            // 
            // toolStripButton18
            // 
            this.toolStripButton18.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton18.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton18.Image")));
            this.toolStripButton18.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton18.Margin = new System.Windows.Forms.Padding(0, 0, 2, 1);
            this.toolStripButton18.Name = "toolStripButton18";
            this.toolStripButton18.Size = new System.Drawing.Size(40, 40);
            this.toolStripButton18.Text = "toolStripButton6";
            // 
            // toolStrip2
            // 
            this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.ImageScalingSize = new System.Drawing.Size(36, 36);
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton12});
            this.toolStrip2.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.toolStrip2.Location = new System.Drawing.Point(0, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Padding = new System.Windows.Forms.Padding(4, 3, 2, 2);
            this.toolStrip2.Size = new System.Drawing.Size(134, 46);
            this.toolStrip2.TabIndex = 2;
            this.toolStrip2.TabStop = true;
            this.toolStrip2.Visible = false;
            this.toolStrip2.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrips_ItemClicked);
            // 
            // toolStripButton12
            // 
            this.toolStripButton12.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton12.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton12.Image")));
            this.toolStripButton12.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton12.Margin = new System.Windows.Forms.Padding(0, 0, 2, 1);
            this.toolStripButton12.Name = "toolStripButton12";
            this.toolStripButton12.Size = new System.Drawing.Size(40, 40);
            this.toolStripButton12.Text = "toolStripButton6";
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(36, 36);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton6});
            this.toolStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Padding = new System.Windows.Forms.Padding(4, 3, 2, 2);
            this.toolStrip1.Size = new System.Drawing.Size(134, 46);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.TabStop = true;
            this.toolStrip1.Visible = false;
            this.toolStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrips_ItemClicked);
            // 
            // toolStripButton6
            // 
            this.toolStripButton6.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton6.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton6.Image")));
            this.toolStripButton6.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton6.Margin = new System.Windows.Forms.Padding(0, 0, 2, 1);
            this.toolStripButton6.Name = "toolStripButton6";
            this.toolStripButton6.Size = new System.Drawing.Size(40, 40);
            this.toolStripButton6.Text = "toolStripButton6";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(3, 7, 3, 5);
            this.label1.Size = new System.Drawing.Size(43, 25);
            this.label1.TabIndex = 0;
            this.label1.Text = "Packs";
            // 
            // miRefreshIndex
            // 
            this.miRefreshIndex.Index = 0;
            this.miRefreshIndex.Text = "Refresh";
            this.miRefreshIndex.Click += new System.EventHandler(this.miRefreshIndex_Click);
            // 
            // miEditIndex
            // 
            this.miEditIndex.Enabled = false;
            this.miEditIndex.Index = 1;
            this.miEditIndex.Text = "Edit";
            this.miEditIndex.Click += new System.EventHandler(this.miEditIndex_Click);
            // 
            // miImportIndex_Sep
            // 
            this.miImportIndex_Sep.Index = 2;
            this.miImportIndex_Sep.Text = "-";
            // 
            // miImportIndex
            // 
            this.miImportIndex.Index = 3;
            this.miImportIndex.Text = "Import";
            this.miImportIndex.Click += new System.EventHandler(this.miImportIndex_Click);
            // 
            // miExportIndex
            // 
            this.miExportIndex.Enabled = false;
            this.miExportIndex.Index = 4;
            this.miExportIndex.Text = "Export";
            this.miExportIndex.Click += new System.EventHandler(this.miExportIndex_Click);
            // 
            // miRestoreIndex_Sep
            // 
            this.miRestoreIndex_Sep.Index = 5;
            this.miRestoreIndex_Sep.Text = "-";
            // 
            // miRestoreIndex
            // 
            this.miRestoreIndex.Enabled = false;
            this.miRestoreIndex.Index = 6;
            this.miRestoreIndex.Text = "Restore";
            this.miRestoreIndex.Click += new System.EventHandler(this.miRestoreIndex_Click);
            // 
            // miRebuildIndex_Sep
            // 
            this.miRebuildIndex_Sep.Index = 7;
            this.miRebuildIndex_Sep.Text = "-";
            this.miRebuildIndex_Sep.Visible = false;
            // 
            // miRebuildIndex
            // 
            this.miRebuildIndex.Enabled = false;
            this.miRebuildIndex.Index = 8;
            this.miRebuildIndex.Text = "Rebuild";
            this.miRebuildIndex.Visible = false;
            this.miRebuildIndex.Click += new System.EventHandler(this.miRebuildIndex_Click);
            // 
            // contextMenuEx1
            // 
            this.contextMenuEx1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miRefreshIndex,
            this.miEditIndex,
            this.miImportIndex_Sep,
            this.miImportIndex,
            this.miExportIndex,
            this.miRestoreIndex_Sep,
            this.miRestoreIndex,
            this.miRebuildIndex_Sep,
            this.miRebuildIndex});
            this.contextMenuEx1.Popup += new System.EventHandler(this.contextMenuEx1_Popup);
            // 
            // RequiredPacksForm2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(644, 492);
            this.Controls.Add(this.rootLayout);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RequiredPacksForm2";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Can I Run This ?";
            this.rootLayout.ResumeLayout(false);
            this.rootLayout.PerformLayout();
            this.headerLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imageBox1)).EndInit();
            this.footerLayout.ResumeLayout(false);
            this.footerLayout.PerformLayout();
            this.middleLayout.ResumeLayout(false);
            this.middleLayout.PerformLayout();
            this.descLayout.ResumeLayout(false);
            this.descLayout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imageBox2)).EndInit();
            this.itemsContainer.ResumeLayout(false);
            this.itemsContainer.PerformLayout();
            this.toolStrip6.ResumeLayout(false);
            this.toolStrip6.PerformLayout();
            this.toolStrip5.ResumeLayout(false);
            this.toolStrip5.PerformLayout();
            this.toolStrip4.ResumeLayout(false);
            this.toolStrip4.PerformLayout();
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);

		}

		private System.Windows.Forms.TableLayoutPanel rootLayout;
		private System.Windows.Forms.TableLayoutPanel headerLayout;
		private SeldaZa.Windows.Forms.ImageBox imageBox1;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.TableLayoutPanel footerLayout;
		private System.Windows.Forms.LinkLabel btnIndexMenu;
		private System.Windows.Forms.MenuItem miEditIndex;
		private System.Windows.Forms.MenuItem miImportIndex_Sep;
		private System.Windows.Forms.MenuItem miImportIndex;
		private System.Windows.Forms.MenuItem miExportIndex;
		private System.Windows.Forms.MenuItem miRestoreIndex_Sep;
		private System.Windows.Forms.MenuItem miRestoreIndex;
		private System.Windows.Forms.MenuItem miRebuildIndex_Sep;
		private System.Windows.Forms.MenuItem miRebuildIndex;
		private System.Windows.Forms.MenuItem miRefreshIndex;
		private SeldaZa.Windows.Forms.ContextMenuEx contextMenuEx1;
		private System.Windows.Forms.TableLayoutPanel middleLayout;
		private SeldaZa.Windows.Forms.RichTextBoxEx rtbMtxIds;
		private System.Windows.Forms.TableLayoutPanel descLayout;
		private SeldaZa.Windows.Forms.ImageBox imageBox2;
		private System.Windows.Forms.Label lbTitle;
		private System.Windows.Forms.LinkLabel lbUrl;
		private System.Windows.Forms.Label lbDesc;
		private System.Windows.Forms.Panel itemsContainer;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStrip toolStrip4;
		private System.Windows.Forms.ToolStripButton toolStripButton24;
		private System.Windows.Forms.ToolStrip toolStrip3;
		private System.Windows.Forms.ToolStripButton toolStripButton18;
		private System.Windows.Forms.ToolStrip toolStrip2;
		private System.Windows.Forms.ToolStripButton toolStripButton12;
		private System.Windows.Forms.ToolStripButton toolStripButton6;
		private System.Windows.Forms.ToolStrip toolStrip6;
		private System.Windows.Forms.ToolStripButton toolStripButton2;
		private System.Windows.Forms.ToolStrip toolStrip5;
		private System.Windows.Forms.ToolStripButton toolStripButton1;
		private System.Windows.Forms.Label label1;
	}
}
