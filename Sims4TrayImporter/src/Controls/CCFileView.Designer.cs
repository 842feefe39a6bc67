
namespace Sims4TrayImporter.Controls
{
    internal partial class CCFileView : System.Windows.Forms.UserControl, ITrayItemView, IUpdateLocale, ITabStripControllerView
    {
        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.filelistSizeFixer = new System.Windows.Forms.ImageList(this.components);
            this.imDots = new System.Windows.Forms.ImageList(this.components);
            this.lbPreview = new System.Windows.Forms.Label();
            this.listHost = new System.Windows.Forms.Panel();
            this.lvFileList = new SeldaZa.Windows.Forms.ListViewAeroNew();
            this.colFileName = new System.Windows.Forms.ColumnHeader();
            this.colFileLocation = new System.Windows.Forms.ColumnHeader();
            this.colFileType = new System.Windows.Forms.ColumnHeader();
            this.colFileInstance = new System.Windows.Forms.ColumnHeader();
            this.colFileSize = new System.Windows.Forms.ColumnHeader();
            this.colFileAuthor = new System.Windows.Forms.ColumnHeader();
            this.colFileUrl = new System.Windows.Forms.ColumnHeader();
            this.lvCCInfoList = new SeldaZa.Windows.Forms.ListViewAeroNew();
            this.colInfoName = new System.Windows.Forms.ColumnHeader();
            this.colInfoType = new System.Windows.Forms.ColumnHeader();
            this.colInfoAuthor = new System.Windows.Forms.ColumnHeader();
            this.colInfoUrl = new System.Windows.Forms.ColumnHeader();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.panel1 = new System.Windows.Forms.Panel();
            this.filterBoxDEPRECATED = new System.Windows.Forms.ComboBox();
            this.filterStrip = new System.Windows.Forms.ToolStrip();
            this.filterFileType = new SeldaZa.Windows.Forms.ToolStripComboBoxAero();
            this.filterSim = new SeldaZa.Windows.Forms.ToolStripComboBoxAero();
            this.filterOccult = new SeldaZa.Windows.Forms.ToolStripComboBoxAero();
            this.filterOutfit = new SeldaZa.Windows.Forms.ToolStripComboBoxAero();
            this.filterOutfitIndex = new SeldaZa.Windows.Forms.ToolStripComboBoxAero();
            this.filterClearBtn = new System.Windows.Forms.ToolStripButton();
            this.linkDetails = new System.Windows.Forms.LinkLabel();
            this.layoutPreview = new System.Windows.Forms.TableLayoutPanel();
            this.imageBox1 = new SeldaZa.Windows.Forms.ImageBox();
            this.lbPrice = new System.Windows.Forms.Label();
            this.lbDesc = new System.Windows.Forms.Label();
            this.lbName = new System.Windows.Forms.Label();
            this.tbName = new System.Windows.Forms.TextBox();
            this.tbDesc = new System.Windows.Forms.RichTextBox();
            this.lbFileType = new System.Windows.Forms.Label();
            this.lbFileTypeTitle = new System.Windows.Forms.Label();
            this.layoutHeader = new System.Windows.Forms.TableLayoutPanel();
            this.headerToolStrip = new System.Windows.Forms.ToolStrip();
            this.btnXFolder = new System.Windows.Forms.ToolStripButton();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.layoutFooter = new System.Windows.Forms.TableLayoutPanel();
            this.layoutPreviewExtra = new System.Windows.Forms.TableLayoutPanel();
            this.layoutSwatches = new System.Windows.Forms.FlowLayoutPanel();
            this.swatchImageBox1 = new SeldaZa.Windows.Forms.ImageBox();
            this.summaryBar = new System.Windows.Forms.ToolStrip();
            this.hintTitleLabel = new System.Windows.Forms.ToolStripLabel();
            this.hintMessageLabel = new System.Windows.Forms.ToolStripLabel();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
            this.selectFolderDialog1 = new SeldaZa.Windows.Forms.SelectFolderDialog();
            this.statusBar = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.asideLayout = new System.Windows.Forms.Panel();
            this.contentLayout = new System.Windows.Forms.Panel();
            this.listHost.SuspendLayout();
            this.filterStrip.SuspendLayout();
            this.layoutPreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imageBox1)).BeginInit();
            this.layoutHeader.SuspendLayout();
            this.headerToolStrip.SuspendLayout();
            this.layoutFooter.SuspendLayout();
            this.layoutPreviewExtra.SuspendLayout();
            this.layoutSwatches.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.swatchImageBox1)).BeginInit();
            this.summaryBar.SuspendLayout();
            this.statusBar.SuspendLayout();
            this.asideLayout.SuspendLayout();
            this.contentLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // filelistSizeFixer
            // 
            this.filelistSizeFixer.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.filelistSizeFixer.ImageSize = new System.Drawing.Size(1, 20);
            this.filelistSizeFixer.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // imDots
            // 
            this.imDots.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imDots.ImageSize = new System.Drawing.Size(20, 20);
            this.imDots.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // lbPreview
            // 
            this.lbPreview.AutoSize = true;
            this.lbPreview.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lbPreview.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbPreview.Location = new System.Drawing.Point(0, 6);
            this.lbPreview.Margin = new System.Windows.Forms.Padding(0, 6, 3, 0);
            this.lbPreview.Name = "lbPreview";
            this.lbPreview.Size = new System.Drawing.Size(45, 13);
            this.lbPreview.TabIndex = 0;
            this.lbPreview.Text = "Preview";
            // 
            // listHost
            // 
            this.listHost.Controls.Add(this.lvFileList);
            this.listHost.Controls.Add(this.lvCCInfoList);
            this.listHost.Controls.Add(this.progressBar1);
            this.listHost.Controls.Add(this.panel1);
            this.listHost.Controls.Add(this.filterBoxDEPRECATED);
            this.listHost.Controls.Add(this.filterStrip);
            this.listHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listHost.Location = new System.Drawing.Point(0, 25);
            this.listHost.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.listHost.Name = "listHost";
            this.listHost.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.listHost.Size = new System.Drawing.Size(451, 141);
            this.listHost.TabIndex = 0;
            // 
            // lvFileList
            // 
            this.lvFileList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colFileName,
            this.colFileLocation,
            this.colFileType,
            this.colFileInstance,
            this.colFileSize,
            this.colFileAuthor,
            this.colFileUrl});
            this.lvFileList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvFileList.Location = new System.Drawing.Point(0, 32);
            this.lvFileList.Margin = new System.Windows.Forms.Padding(0);
            this.lvFileList.Name = "lvFileList";
            this.lvFileList.Size = new System.Drawing.Size(451, 109);
            this.lvFileList.SmallImageList = this.filelistSizeFixer;
            this.lvFileList.StateImageList = this.imDots;
            this.lvFileList.TabIndex = 1;
            this.lvFileList.View = System.Windows.Forms.View.Details;
            this.lvFileList.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.lvFileList_ColumnWidthChanged);
            this.lvFileList.ItemActivate += new System.EventHandler(this.lvFileList_ItemActivate);
            this.lvFileList.FontChanged += new System.EventHandler(this.lvFileList_FontChanged);
            // 
            // colFileName
            // 
            this.colFileName.Text = "Name";
            this.colFileName.Width = 187;
            // 
            // colFileLocation
            // 
            this.colFileLocation.DisplayIndex = 2;
            this.colFileLocation.Text = "Location";
            this.colFileLocation.Width = 100;
            // 
            // colFileType
            // 
            this.colFileType.DisplayIndex = 1;
            this.colFileType.Text = "Type";
            this.colFileType.Width = 118;
            // 
            // colFileInstance
            // 
            this.colFileInstance.Text = "Instance";
            this.colFileInstance.Width = 140;
            // 
            // colFileSize
            // 
            this.colFileSize.Text = "Size";
            this.colFileSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colFileSize.Width = 63;
            // 
            // colFileAuthor
            // 
            this.colFileAuthor.Text = "Creator";
            this.colFileAuthor.Width = 106;
            // 
            // colFileUrl
            // 
            this.colFileUrl.Text = "Homepage";
            this.colFileUrl.Width = 168;
            // 
            // lvCCInfoList
            // 
            this.lvCCInfoList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colInfoName,
            this.colInfoType,
            this.colInfoAuthor,
            this.colInfoUrl});
            this.lvCCInfoList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvCCInfoList.Location = new System.Drawing.Point(0, 32);
            this.lvCCInfoList.Margin = new System.Windows.Forms.Padding(0);
            this.lvCCInfoList.Name = "lvCCInfoList";
            this.lvCCInfoList.Size = new System.Drawing.Size(451, 109);
            this.lvCCInfoList.SmallImageList = this.filelistSizeFixer;
            this.lvCCInfoList.TabIndex = 2;
            this.lvCCInfoList.View = System.Windows.Forms.View.Details;
            this.lvCCInfoList.Visible = false;
            this.lvCCInfoList.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.lvFileList_ColumnWidthChanged);
            this.lvCCInfoList.ItemActivate += new System.EventHandler(this.miEditCCInfo_Click);
            // 
            // colInfoName
            // 
            this.colInfoName.Text = "Name";
            this.colInfoName.Width = 153;
            // 
            // colInfoType
            // 
            this.colInfoType.Text = "Type";
            this.colInfoType.Width = 106;
            // 
            // colInfoAuthor
            // 
            this.colInfoAuthor.Text = "Creator";
            this.colInfoAuthor.Width = 106;
            // 
            // colInfoUrl
            // 
            this.colInfoUrl.Text = "Homepage";
            this.colInfoUrl.Width = 168;
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.Location = new System.Drawing.Point(0, 3);
            this.progressBar1.MarqueeAnimationSpeed = 10;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(451, 24);
            this.progressBar1.TabIndex = 0;
            this.progressBar1.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 28);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(451, 4);
            this.panel1.TabIndex = 4;
            // 
            // filterBoxDEPRECATED
            // 
            this.filterBoxDEPRECATED.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.filterBoxDEPRECATED.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.filterBoxDEPRECATED.Enabled = false;
            this.filterBoxDEPRECATED.FormattingEnabled = true;
            this.filterBoxDEPRECATED.Items.AddRange(new object[] {
            "All (default)",
            "Clothes",
            "Accessories",
            "Makeups",
            "Skintones",
            "Sim Traits",
            "Objects",
            "Build Stuffs",
            "Lot Traits"});
            this.filterBoxDEPRECATED.Location = new System.Drawing.Point(0, 3);
            this.filterBoxDEPRECATED.Name = "filterBoxDEPRECATED";
            this.filterBoxDEPRECATED.Size = new System.Drawing.Size(451, 21);
            this.filterBoxDEPRECATED.TabIndex = 3;
            this.filterBoxDEPRECATED.Visible = false;
            // 
            // filterStrip
            // 
            this.filterStrip.CanOverflow = false;
            this.filterStrip.GripMargin = new System.Windows.Forms.Padding(0);
            this.filterStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.filterStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.filterFileType,
            this.filterSim,
            this.filterOccult,
            this.filterOutfit,
            this.filterOutfitIndex,
            this.filterClearBtn});
            this.filterStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Table;
            this.filterStrip.Location = new System.Drawing.Point(0, 3);
            this.filterStrip.Name = "filterStrip";
            this.filterStrip.Padding = new System.Windows.Forms.Padding(0);
            this.filterStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.filterStrip.Size = new System.Drawing.Size(451, 25);
            this.filterStrip.TabIndex = 3;
            this.filterStrip.Text = "toolStrip1";
            // 
            // filterFileType
            // 
            this.filterFileType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.filterFileType.Margin = new System.Windows.Forms.Padding(0);
            this.filterFileType.Name = "filterFileType";
            this.filterFileType.Size = new System.Drawing.Size(121, 25);
            // 
            // filterSim
            // 
            this.filterSim.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.filterSim.Margin = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.filterSim.Name = "filterSim";
            this.filterSim.Size = new System.Drawing.Size(121, 25);
            // 
            // filterOccult
            // 
            this.filterOccult.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.filterOccult.Margin = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.filterOccult.Name = "filterOccult";
            this.filterOccult.Size = new System.Drawing.Size(121, 25);
            // 
            // filterOutfit
            // 
            this.filterOutfit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.filterOutfit.Margin = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.filterOutfit.Name = "filterOutfit";
            this.filterOutfit.Size = new System.Drawing.Size(121, 25);
            // 
            // filterOutfitIndex
            // 
            this.filterOutfitIndex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.filterOutfitIndex.Margin = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.filterOutfitIndex.Name = "filterOutfitIndex";
            this.filterOutfitIndex.Size = new System.Drawing.Size(121, 25);
            // 
            // filterClearBtn
            // 
            this.filterClearBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.filterClearBtn.Image = global::Sims4TrayImporter.Properties.Resources.Close_Black5;
            this.filterClearBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.filterClearBtn.Margin = new System.Windows.Forms.Padding(6, 0, 0, -1);
            this.filterClearBtn.Name = "filterClearBtn";
            this.filterClearBtn.Size = new System.Drawing.Size(23, 26);
            this.filterClearBtn.Text = "Remove";
            // 
            // linkDetails
            // 
            this.linkDetails.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.linkDetails.AutoSize = true;
            this.linkDetails.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.linkDetails.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkDetails.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkDetails.Location = new System.Drawing.Point(412, 6);
            this.linkDetails.Margin = new System.Windows.Forms.Padding(3, 6, 0, 0);
            this.linkDetails.Name = "linkDetails";
            this.linkDetails.Size = new System.Drawing.Size(39, 13);
            this.linkDetails.TabIndex = 0;
            this.linkDetails.TabStop = true;
            this.linkDetails.Text = "Details";
            this.linkDetails.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkDetails.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // layoutPreview
            // 
            this.layoutPreview.AutoSize = true;
            this.layoutPreview.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.layoutPreview.ColumnCount = 3;
            this.layoutPreview.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 109F));
            this.layoutPreview.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layoutPreview.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.layoutPreview.Controls.Add(this.imageBox1, 0, 0);
            this.layoutPreview.Controls.Add(this.lbPrice, 1, 2);
            this.layoutPreview.Controls.Add(this.lbDesc, 2, 1);
            this.layoutPreview.Controls.Add(this.lbName, 2, 0);
            this.layoutPreview.Controls.Add(this.tbName, 1, 0);
            this.layoutPreview.Controls.Add(this.tbDesc, 1, 1);
            this.layoutPreview.Dock = System.Windows.Forms.DockStyle.Top;
            this.layoutPreview.Location = new System.Drawing.Point(0, 27);
            this.layoutPreview.Margin = new System.Windows.Forms.Padding(0);
            this.layoutPreview.Name = "layoutPreview";
            this.layoutPreview.RowCount = 6;
            this.layoutPreview.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutPreview.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layoutPreview.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutPreview.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutPreview.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutPreview.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutPreview.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.layoutPreview.Size = new System.Drawing.Size(451, 122);
            this.layoutPreview.TabIndex = 4;
            // 
            // imageBox1
            // 
            this.imageBox1.BackColor = System.Drawing.Color.Gainsboro;
            this.imageBox1.Location = new System.Drawing.Point(0, 3);
            this.imageBox1.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.imageBox1.Name = "imageBox1";
            this.imageBox1.RenderQuality.GlobalQuality = SeldaZa.Windows.Forms.ImageBoxRenderOptionsQuality.High;
            this.layoutPreview.SetRowSpan(this.imageBox1, 3);
            this.imageBox1.Size = new System.Drawing.Size(104, 116);
            this.imageBox1.Stretch = SeldaZa.Windows.Forms.ImageBoxStretchMode.ProportionalAndOriginalSize;
            // 
            // lbPrice
            // 
            this.lbPrice.AutoSize = true;
            this.lbPrice.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbPrice.ForeColor = System.Drawing.Color.Green;
            this.lbPrice.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbPrice.Location = new System.Drawing.Point(112, 106);
            this.lbPrice.Margin = new System.Windows.Forms.Padding(3);
            this.lbPrice.Name = "lbPrice";
            this.lbPrice.Size = new System.Drawing.Size(0, 13);
            this.lbPrice.TabIndex = 10;
            // 
            // lbDesc
            // 
            this.lbDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbDesc.AutoSize = true;
            this.lbDesc.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbDesc.Location = new System.Drawing.Point(454, 22);
            this.lbDesc.Margin = new System.Windows.Forms.Padding(3);
            this.lbDesc.Name = "lbDesc";
            this.lbDesc.Size = new System.Drawing.Size(1, 13);
            this.lbDesc.TabIndex = 8;
            // 
            // lbName
            // 
            this.lbName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbName.AutoSize = true;
            this.lbName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbName.Location = new System.Drawing.Point(454, 3);
            this.lbName.Margin = new System.Windows.Forms.Padding(3);
            this.lbName.Name = "lbName";
            this.lbName.Size = new System.Drawing.Size(1, 13);
            this.lbName.TabIndex = 4;
            this.lbName.UseMnemonic = false;
            // 
            // tbName
            // 
            this.tbName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbName.BackColor = System.Drawing.Color.White;
            this.tbName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbName.Cursor = System.Windows.Forms.Cursors.Default;
            this.tbName.Location = new System.Drawing.Point(112, 3);
            this.tbName.MaximumSize = new System.Drawing.Size(800, 100000);
            this.tbName.Name = "tbName";
            this.tbName.ReadOnly = true;
            this.tbName.Size = new System.Drawing.Size(336, 13);
            this.tbName.TabIndex = 0;
            this.tbName.WordWrap = false;
            // 
            // tbDesc
            // 
            this.tbDesc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbDesc.BackColor = System.Drawing.Color.White;
            this.tbDesc.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbDesc.Cursor = System.Windows.Forms.Cursors.Default;
            this.tbDesc.ForeColor = System.Drawing.Color.DimGray;
            this.tbDesc.Location = new System.Drawing.Point(111, 22);
            this.tbDesc.Margin = new System.Windows.Forms.Padding(2, 3, 3, 3);
            this.tbDesc.MaximumSize = new System.Drawing.Size(800, 100000);
            this.tbDesc.Name = "tbDesc";
            this.tbDesc.ReadOnly = true;
            this.tbDesc.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.tbDesc.Size = new System.Drawing.Size(337, 78);
            this.tbDesc.TabIndex = 1;
            this.tbDesc.Text = "";
            // 
            // lbFileType
            // 
            this.lbFileType.AutoSize = true;
            this.lbFileType.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbFileType.Location = new System.Drawing.Point(0, 19);
            this.lbFileType.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.lbFileType.Name = "lbFileType";
            this.lbFileType.Size = new System.Drawing.Size(13, 13);
            this.lbFileType.TabIndex = 2;
            this.lbFileType.Text = "--";
            this.lbFileType.UseMnemonic = false;
            this.lbFileType.Visible = false;
            // 
            // lbFileTypeTitle
            // 
            this.lbFileTypeTitle.AutoSize = true;
            this.lbFileTypeTitle.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbFileTypeTitle.Location = new System.Drawing.Point(0, 3);
            this.lbFileTypeTitle.Margin = new System.Windows.Forms.Padding(0, 3, 3, 0);
            this.lbFileTypeTitle.Name = "lbFileTypeTitle";
            this.lbFileTypeTitle.Size = new System.Drawing.Size(34, 13);
            this.lbFileTypeTitle.TabIndex = 1;
            this.lbFileTypeTitle.Text = "Type:";
            this.lbFileTypeTitle.Visible = false;
            // 
            // layoutHeader
            // 
            this.layoutHeader.AutoSize = true;
            this.layoutHeader.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.layoutHeader.ColumnCount = 1;
            this.layoutHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layoutHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.layoutHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.layoutHeader.Controls.Add(this.headerToolStrip, 0, 0);
            this.layoutHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.layoutHeader.Location = new System.Drawing.Point(0, 0);
            this.layoutHeader.Margin = new System.Windows.Forms.Padding(0);
            this.layoutHeader.Name = "layoutHeader";
            this.layoutHeader.Padding = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.layoutHeader.RowCount = 1;
            this.layoutHeader.RowStyles.Add(new System.Windows.Forms.RowStyle());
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
            this.headerToolStrip.Size = new System.Drawing.Size(451, 21);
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
            this.btnXFolder.Size = new System.Drawing.Size(67, 21);
            this.btnXFolder.Text = " Mods\\";
            this.btnXFolder.ToolTipText = "Open folder";
            this.btnXFolder.Click += new System.EventHandler(this.btnXFolder_Click);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "png";
            this.saveFileDialog1.Filter = "JPG Image|*.jpg";
            // 
            // layoutFooter
            // 
            this.layoutFooter.AutoSize = true;
            this.layoutFooter.ColumnCount = 2;
            this.layoutFooter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.layoutFooter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.layoutFooter.Controls.Add(this.linkDetails, 1, 0);
            this.layoutFooter.Controls.Add(this.lbPreview, 0, 0);
            this.layoutFooter.Dock = System.Windows.Forms.DockStyle.Top;
            this.layoutFooter.Location = new System.Drawing.Point(0, 0);
            this.layoutFooter.Name = "layoutFooter";
            this.layoutFooter.Padding = new System.Windows.Forms.Padding(0, 0, 0, 8);
            this.layoutFooter.RowCount = 1;
            this.layoutFooter.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutFooter.Size = new System.Drawing.Size(451, 27);
            this.layoutFooter.TabIndex = 3;
            // 
            // layoutPreviewExtra
            // 
            this.layoutPreviewExtra.AutoSize = true;
            this.layoutPreviewExtra.ColumnCount = 2;
            this.layoutPreviewExtra.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 109F));
            this.layoutPreviewExtra.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layoutPreviewExtra.Controls.Add(this.lbFileType, 0, 1);
            this.layoutPreviewExtra.Controls.Add(this.lbFileTypeTitle, 0, 0);
            this.layoutPreviewExtra.Controls.Add(this.layoutSwatches, 1, 0);
            this.layoutPreviewExtra.Dock = System.Windows.Forms.DockStyle.Top;
            this.layoutPreviewExtra.Location = new System.Drawing.Point(0, 149);
            this.layoutPreviewExtra.Name = "layoutPreviewExtra";
            this.layoutPreviewExtra.RowCount = 2;
            this.layoutPreviewExtra.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutPreviewExtra.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutPreviewExtra.Size = new System.Drawing.Size(451, 35);
            this.layoutPreviewExtra.TabIndex = 5;
            // 
            // layoutSwatches
            // 
            this.layoutSwatches.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.layoutSwatches.AutoSize = true;
            this.layoutSwatches.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.layoutSwatches.Controls.Add(this.swatchImageBox1);
            this.layoutSwatches.Location = new System.Drawing.Point(112, 4);
            this.layoutSwatches.Name = "layoutSwatches";
            this.layoutPreviewExtra.SetRowSpan(this.layoutSwatches, 2);
            this.layoutSwatches.Size = new System.Drawing.Size(336, 26);
            this.layoutSwatches.TabIndex = 0;
            // 
            // swatchImageBox1
            // 
            this.swatchImageBox1.Location = new System.Drawing.Point(0, 0);
            this.swatchImageBox1.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.swatchImageBox1.Name = "swatchImageBox1";
            this.swatchImageBox1.RenderQuality.GlobalQuality = SeldaZa.Windows.Forms.ImageBoxRenderOptionsQuality.Bilinear;
            this.swatchImageBox1.Size = new System.Drawing.Size(26, 26);
            this.swatchImageBox1.Stretch = SeldaZa.Windows.Forms.ImageBoxStretchMode.Default;
            this.swatchImageBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.swatchImageBox_Paint);
            // 
            // summaryBar
            // 
            this.summaryBar.CanOverflow = false;
            this.summaryBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.summaryBar.GripMargin = new System.Windows.Forms.Padding(0);
            this.summaryBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.summaryBar.ImageScalingSize = new System.Drawing.Size(14, 14);
            this.summaryBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.hintTitleLabel,
            this.hintMessageLabel});
            this.summaryBar.Location = new System.Drawing.Point(0, 350);
            this.summaryBar.Name = "summaryBar";
            this.summaryBar.Padding = new System.Windows.Forms.Padding(0);
            this.summaryBar.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.summaryBar.Size = new System.Drawing.Size(451, 25);
            this.summaryBar.TabIndex = 6;
            this.summaryBar.Text = "toolStrip1";
            // 
            // hintTitleLabel
            // 
            this.hintTitleLabel.ForeColor = System.Drawing.Color.DimGray;
            this.hintTitleLabel.Margin = new System.Windows.Forms.Padding(0);
            this.hintTitleLabel.Name = "hintTitleLabel";
            this.hintTitleLabel.Size = new System.Drawing.Size(33, 25);
            this.hintTitleLabel.Text = "Hint:";
            // 
            // hintMessageLabel
            // 
            this.hintMessageLabel.ForeColor = System.Drawing.Color.DimGray;
            this.hintMessageLabel.Margin = new System.Windows.Forms.Padding(0);
            this.hintMessageLabel.Name = "hintMessageLabel";
            this.hintMessageLabel.Size = new System.Drawing.Size(159, 25);
            this.hintMessageLabel.Text = " Right-click for more options";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.DefaultExt = "jpg";
            this.openFileDialog1.Filter = "JPEG Image|*.jpg";
            // 
            // statusBar
            // 
            this.statusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel2});
            this.statusBar.Location = new System.Drawing.Point(0, 353);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(451, 22);
            this.statusBar.SizingGrip = false;
            this.statusBar.TabIndex = 2;
            this.statusBar.Visible = false;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(45, 20);
            this.toolStripStatusLabel1.Text = "0 file(s)";
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Margin = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(79, 20);
            this.toolStripStatusLabel2.Text = "total size: 0KB";
            // 
            // asideLayout
            // 
            this.asideLayout.AutoSize = true;
            this.asideLayout.Controls.Add(this.layoutPreviewExtra);
            this.asideLayout.Controls.Add(this.layoutPreview);
            this.asideLayout.Controls.Add(this.layoutFooter);
            this.asideLayout.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.asideLayout.Location = new System.Drawing.Point(0, 166);
            this.asideLayout.MinimumSize = new System.Drawing.Size(375, 0);
            this.asideLayout.Name = "asideLayout";
            this.asideLayout.Size = new System.Drawing.Size(451, 184);
            this.asideLayout.TabIndex = 1;
            // 
            // contentLayout
            // 
            this.contentLayout.Controls.Add(this.listHost);
            this.contentLayout.Controls.Add(this.layoutHeader);
            this.contentLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentLayout.Location = new System.Drawing.Point(0, 0);
            this.contentLayout.Name = "contentLayout";
            this.contentLayout.Size = new System.Drawing.Size(451, 166);
            this.contentLayout.TabIndex = 0;
            // 
            // CCFileView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.contentLayout);
            this.Controls.Add(this.asideLayout);
            this.Controls.Add(this.summaryBar);
            this.Controls.Add(this.statusBar);
            this.Name = "CCFileView";
            this.Size = new System.Drawing.Size(451, 375);
            this.listHost.ResumeLayout(false);
            this.listHost.PerformLayout();
            this.filterStrip.ResumeLayout(false);
            this.filterStrip.PerformLayout();
            this.layoutPreview.ResumeLayout(false);
            this.layoutPreview.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imageBox1)).EndInit();
            this.layoutHeader.ResumeLayout(false);
            this.layoutHeader.PerformLayout();
            this.headerToolStrip.ResumeLayout(false);
            this.headerToolStrip.PerformLayout();
            this.layoutFooter.ResumeLayout(false);
            this.layoutFooter.PerformLayout();
            this.layoutPreviewExtra.ResumeLayout(false);
            this.layoutPreviewExtra.PerformLayout();
            this.layoutSwatches.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.swatchImageBox1)).EndInit();
            this.summaryBar.ResumeLayout(false);
            this.summaryBar.PerformLayout();
            this.statusBar.ResumeLayout(false);
            this.statusBar.PerformLayout();
            this.asideLayout.ResumeLayout(false);
            this.asideLayout.PerformLayout();
            this.contentLayout.ResumeLayout(false);
            this.contentLayout.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
