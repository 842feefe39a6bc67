namespace Sims4TrayImporter.Dialogs.Controls
{
    partial class PackageUsagesForm
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.btnScan = new System.Windows.Forms.Button();
            this.rbSelection = new System.Windows.Forms.RadioButton();
            this.rbAll = new System.Windows.Forms.RadioButton();
            this.rtb = new SeldaZa.Windows.Forms.RichTextBoxEx();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.rbVisibles = new System.Windows.Forms.RadioButton();
            this.dgv = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.choiceShow = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panelLeftView = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panelRightView = new System.Windows.Forms.Panel();
            this.dgvTrayItems = new System.Windows.Forms.DataGridView();
            this.Column10 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.splitter3 = new System.Windows.Forms.Splitter();
            this.dgvSims = new System.Windows.Forms.DataGridView();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.dgvTGIs = new System.Windows.Forms.DataGridView();
            this.btnScan2 = new System.Windows.Forms.Button();
            this.lbSourceLabel = new System.Windows.Forms.Label();
            this.cbSource = new System.Windows.Forms.ComboBox();
            this.cbSourceTrayMode = new System.Windows.Forms.ComboBox();
            this.cbSourceSavesMode = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.lbTrayLabel = new System.Windows.Forms.Label();
            this.lbSavesLabel = new System.Windows.Forms.Label();
            this.choiceShow2 = new System.Windows.Forms.ComboBox();
            this.lbShowLabel = new System.Windows.Forms.Label();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column12 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column11 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.panelLeftView.SuspendLayout();
            this.panelRightView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTrayItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSims)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTGIs)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnScan
            // 
            this.btnScan.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnScan.Location = new System.Drawing.Point(3, 3);
            this.btnScan.Name = "btnScan";
            this.btnScan.Size = new System.Drawing.Size(75, 23);
            this.btnScan.TabIndex = 0;
            this.btnScan.Text = "Scan";
            this.btnScan.UseVisualStyleBackColor = true;
            this.btnScan.Click += new System.EventHandler(this.btnScan_Click);
            // 
            // rbSelection
            // 
            this.rbSelection.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.rbSelection.AutoSize = true;
            this.rbSelection.Location = new System.Drawing.Point(84, 6);
            this.rbSelection.Name = "rbSelection";
            this.rbSelection.Size = new System.Drawing.Size(69, 17);
            this.rbSelection.TabIndex = 1;
            this.rbSelection.Text = "Selection";
            this.rbSelection.UseVisualStyleBackColor = true;
            // 
            // rbAll
            // 
            this.rbAll.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.rbAll.AutoSize = true;
            this.rbAll.Location = new System.Drawing.Point(225, 6);
            this.rbAll.Name = "rbAll";
            this.rbAll.Size = new System.Drawing.Size(36, 17);
            this.rbAll.TabIndex = 3;
            this.rbAll.Text = "All";
            this.rbAll.UseVisualStyleBackColor = true;
            // 
            // rtb
            // 
            this.rtb.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rtb.DetectUrls = false;
            this.rtb.Location = new System.Drawing.Point(12, 51);
            this.rtb.Name = "rtb";
            this.rtb.ReadOnly = true;
            this.rtb.Size = new System.Drawing.Size(776, 387);
            this.rtb.TabIndex = 3;
            this.rtb.Text = "";
            this.rtb.Visible = false;
            this.rtb.WordWrap = false;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.Controls.Add(this.btnScan);
            this.flowLayoutPanel1.Controls.Add(this.rbSelection);
            this.flowLayoutPanel1.Controls.Add(this.rbVisibles);
            this.flowLayoutPanel1.Controls.Add(this.rbAll);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(653, 29);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // rbVisibles
            // 
            this.rbVisibles.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.rbVisibles.AutoSize = true;
            this.rbVisibles.Checked = true;
            this.rbVisibles.Location = new System.Drawing.Point(159, 6);
            this.rbVisibles.Name = "rbVisibles";
            this.rbVisibles.Size = new System.Drawing.Size(60, 17);
            this.rbVisibles.TabIndex = 2;
            this.rbVisibles.TabStop = true;
            this.rbVisibles.Text = "Visibles";
            this.rbVisibles.UseVisualStyleBackColor = true;
            // 
            // dgv
            // 
            this.dgv.AllowUserToAddRows = false;
            this.dgv.AllowUserToDeleteRows = false;
            this.dgv.AllowUserToResizeColumns = false;
            this.dgv.AllowUserToResizeRows = false;
            this.dgv.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgv.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgv.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgv.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2});
            this.dgv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv.Location = new System.Drawing.Point(0, 0);
            this.dgv.MultiSelect = false;
            this.dgv.Name = "dgv";
            this.dgv.ReadOnly = true;
            this.dgv.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dgv.RowHeadersVisible = false;
            this.dgv.RowTemplate.DefaultCellStyle.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv.Size = new System.Drawing.Size(342, 387);
            this.dgv.TabIndex = 0;
            this.dgv.VirtualMode = true;
            this.dgv.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellDoubleClick);
            this.dgv.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgv_CellPainting);
            this.dgv.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dgv_DataBindingComplete);
            this.dgv.Scroll += new System.Windows.Forms.ScrollEventHandler(this.dgv_Scroll);
            this.dgv.SelectionChanged += new System.EventHandler(this.dgv_SelectionChanged);
            // 
            // Column1
            // 
            this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column1.DataPropertyName = "DisplayName";
            this.Column1.HeaderText = "File";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            // 
            // Column2
            // 
            this.Column2.DataPropertyName = "UsageCount";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column2.DefaultCellStyle = dataGridViewCellStyle2;
            this.Column2.HeaderText = "Usage(s)";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.Width = 60;
            // 
            // choiceShow
            // 
            this.choiceShow.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.choiceShow.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.choiceShow.FormattingEnabled = true;
            this.choiceShow.Items.AddRange(new object[] {
            "ALL",
            "Used",
            "Unused"});
            this.choiceShow.Location = new System.Drawing.Point(656, 4);
            this.choiceShow.Name = "choiceShow";
            this.choiceShow.Size = new System.Drawing.Size(123, 21);
            this.choiceShow.TabIndex = 6;
            this.choiceShow.SelectedIndexChanged += new System.EventHandler(this.choiceShow_SelectedIndexChanged);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.choiceShow, 1, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(9, 9);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(782, 29);
            this.tableLayoutPanel1.TabIndex = 0;
            this.tableLayoutPanel1.Visible = false;
            // 
            // panelLeftView
            // 
            this.panelLeftView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelLeftView.Controls.Add(this.dgv);
            this.panelLeftView.Controls.Add(this.splitter1);
            this.panelLeftView.Controls.Add(this.panelRightView);
            this.panelLeftView.Location = new System.Drawing.Point(12, 51);
            this.panelLeftView.Name = "panelLeftView";
            this.panelLeftView.Size = new System.Drawing.Size(776, 387);
            this.panelLeftView.TabIndex = 1;
            this.panelLeftView.Resize += new System.EventHandler(this.panelLeftView_Resize);
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter1.Location = new System.Drawing.Point(342, 0);
            this.splitter1.MinExtra = 160;
            this.splitter1.MinSize = 0;
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(4, 387);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            this.splitter1.Visible = false;
            this.splitter1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitter1_SplitterMoved);
            this.splitter1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.splitter1_MouseDown);
            // 
            // panelRightView
            // 
            this.panelRightView.Controls.Add(this.dgvTrayItems);
            this.panelRightView.Controls.Add(this.splitter3);
            this.panelRightView.Controls.Add(this.dgvSims);
            this.panelRightView.Controls.Add(this.splitter2);
            this.panelRightView.Controls.Add(this.dgvTGIs);
            this.panelRightView.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelRightView.Location = new System.Drawing.Point(346, 0);
            this.panelRightView.Name = "panelRightView";
            this.panelRightView.Size = new System.Drawing.Size(430, 387);
            this.panelRightView.TabIndex = 7;
            this.panelRightView.Visible = false;
            this.panelRightView.VisibleChanged += new System.EventHandler(this.panelRightView_VisibleChanged);
            this.panelRightView.Resize += new System.EventHandler(this.panelRightView_Resize);
            // 
            // dgvTrayItems
            // 
            this.dgvTrayItems.AllowUserToAddRows = false;
            this.dgvTrayItems.AllowUserToDeleteRows = false;
            this.dgvTrayItems.AllowUserToResizeColumns = false;
            this.dgvTrayItems.AllowUserToResizeRows = false;
            this.dgvTrayItems.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvTrayItems.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvTrayItems.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgvTrayItems.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvTrayItems.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvTrayItems.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvTrayItems.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column10,
            this.dataGridViewTextBoxColumn1,
            this.Column7});
            this.dgvTrayItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvTrayItems.Location = new System.Drawing.Point(0, 135);
            this.dgvTrayItems.Name = "dgvTrayItems";
            this.dgvTrayItems.ReadOnly = true;
            this.dgvTrayItems.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dgvTrayItems.RowHeadersVisible = false;
            this.dgvTrayItems.RowTemplate.DefaultCellStyle.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.dgvTrayItems.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvTrayItems.Size = new System.Drawing.Size(430, 117);
            this.dgvTrayItems.TabIndex = 9;
            this.dgvTrayItems.VirtualMode = true;
            this.dgvTrayItems.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTrayItems_CellDoubleClick);
            this.dgvTrayItems.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvs_CellPainting);
            this.dgvTrayItems.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.dgvTrayItems_CellValueNeeded);
            this.dgvTrayItems.SelectionChanged += new System.EventHandler(this.dgvTrayItems_SelectionChanged);
            this.dgvTrayItems.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dgvTrayItems_MouseUp);
            // 
            // Column10
            // 
            this.Column10.DataPropertyName = "Category";
            this.Column10.FillWeight = 50F;
            this.Column10.HeaderText = "Type";
            this.Column10.Name = "Column10";
            this.Column10.ReadOnly = true;
            this.Column10.Width = 50;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn1.DataPropertyName = "Name";
            this.dataGridViewTextBoxColumn1.HeaderText = "Name";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // Column7
            // 
            this.Column7.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column7.DataPropertyName = "Creator";
            this.Column7.FillWeight = 75F;
            this.Column7.HeaderText = "Creator";
            this.Column7.Name = "Column7";
            this.Column7.ReadOnly = true;
            // 
            // splitter3
            // 
            this.splitter3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter3.Location = new System.Drawing.Point(0, 252);
            this.splitter3.Name = "splitter3";
            this.splitter3.Size = new System.Drawing.Size(430, 4);
            this.splitter3.TabIndex = 10;
            this.splitter3.TabStop = false;
            // 
            // dgvSims
            // 
            this.dgvSims.AllowUserToAddRows = false;
            this.dgvSims.AllowUserToDeleteRows = false;
            this.dgvSims.AllowUserToResizeColumns = false;
            this.dgvSims.AllowUserToResizeRows = false;
            this.dgvSims.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvSims.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvSims.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgvSims.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvSims.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvSims.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSims.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn2,
            this.Column12,
            this.Column9,
            this.Column11});
            this.dgvSims.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dgvSims.Location = new System.Drawing.Point(0, 256);
            this.dgvSims.Name = "dgvSims";
            this.dgvSims.ReadOnly = true;
            this.dgvSims.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dgvSims.RowHeadersVisible = false;
            this.dgvSims.RowTemplate.DefaultCellStyle.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.dgvSims.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvSims.Size = new System.Drawing.Size(430, 131);
            this.dgvSims.TabIndex = 11;
            this.dgvSims.VirtualMode = true;
            this.dgvSims.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvs_CellPainting);
            this.dgvSims.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvSims_ColumnHeaderMouseClick);
            this.dgvSims.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dgvSims_DataBindingComplete);
            // 
            // splitter2
            // 
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter2.Location = new System.Drawing.Point(0, 131);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(430, 4);
            this.splitter2.TabIndex = 8;
            this.splitter2.TabStop = false;
            // 
            // dgvTGIs
            // 
            this.dgvTGIs.AllowUserToAddRows = false;
            this.dgvTGIs.AllowUserToDeleteRows = false;
            this.dgvTGIs.AllowUserToResizeColumns = false;
            this.dgvTGIs.AllowUserToResizeRows = false;
            this.dgvTGIs.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvTGIs.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvTGIs.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgvTGIs.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvTGIs.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.dgvTGIs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvTGIs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column5,
            this.Column6,
            this.Column3,
            this.Column4,
            this.Column8});
            this.dgvTGIs.Dock = System.Windows.Forms.DockStyle.Top;
            this.dgvTGIs.Location = new System.Drawing.Point(0, 0);
            this.dgvTGIs.Name = "dgvTGIs";
            this.dgvTGIs.ReadOnly = true;
            this.dgvTGIs.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dgvTGIs.RowHeadersVisible = false;
            this.dgvTGIs.RowTemplate.DefaultCellStyle.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.dgvTGIs.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvTGIs.Size = new System.Drawing.Size(430, 131);
            this.dgvTGIs.TabIndex = 7;
            this.dgvTGIs.VirtualMode = true;
            this.dgvTGIs.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTGIs_CellDoubleClick);
            this.dgvTGIs.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvs_CellPainting);
            this.dgvTGIs.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.dgvTGIs_CellValueNeeded);
            this.dgvTGIs.SelectionChanged += new System.EventHandler(this.dgvTGIs_SelectionChanged);
            // 
            // btnScan2
            // 
            this.btnScan2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.btnScan2.Location = new System.Drawing.Point(3, 2);
            this.btnScan2.Margin = new System.Windows.Forms.Padding(3, 2, 2, 2);
            this.btnScan2.Name = "btnScan2";
            this.tableLayoutPanel2.SetRowSpan(this.btnScan2, 2);
            this.btnScan2.Size = new System.Drawing.Size(75, 35);
            this.btnScan2.TabIndex = 0;
            this.btnScan2.Text = "Scan";
            this.btnScan2.UseVisualStyleBackColor = true;
            this.btnScan2.Click += new System.EventHandler(this.btnScan_Click);
            // 
            // lbSourceLabel
            // 
            this.lbSourceLabel.AutoSize = true;
            this.lbSourceLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbSourceLabel.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lbSourceLabel.Location = new System.Drawing.Point(83, 0);
            this.lbSourceLabel.Name = "lbSourceLabel";
            this.lbSourceLabel.Size = new System.Drawing.Size(45, 12);
            this.lbSourceLabel.TabIndex = 1;
            this.lbSourceLabel.Text = "Source(s)";
            // 
            // cbSource
            // 
            this.cbSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSource.FormattingEnabled = true;
            this.cbSource.Items.AddRange(new object[] {
            "Tray",
            "Saves",
            "All"});
            this.cbSource.Location = new System.Drawing.Point(84, 15);
            this.cbSource.Margin = new System.Windows.Forms.Padding(4, 3, 3, 3);
            this.cbSource.Name = "cbSource";
            this.cbSource.Size = new System.Drawing.Size(91, 21);
            this.cbSource.TabIndex = 2;
            this.cbSource.SelectedIndexChanged += new System.EventHandler(this.cbSource_SelectedIndexChanged);
            // 
            // cbSourceTrayMode
            // 
            this.cbSourceTrayMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSourceTrayMode.Enabled = false;
            this.cbSourceTrayMode.FormattingEnabled = true;
            this.cbSourceTrayMode.Items.AddRange(new object[] {
            "Visibles (*)",
            "Selection",
            "All"});
            this.cbSourceTrayMode.Location = new System.Drawing.Point(182, 15);
            this.cbSourceTrayMode.Margin = new System.Windows.Forms.Padding(4, 3, 3, 3);
            this.cbSourceTrayMode.Name = "cbSourceTrayMode";
            this.cbSourceTrayMode.Size = new System.Drawing.Size(91, 21);
            this.cbSourceTrayMode.TabIndex = 3;
            // 
            // cbSourceSavesMode
            // 
            this.cbSourceSavesMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSourceSavesMode.Enabled = false;
            this.cbSourceSavesMode.FormattingEnabled = true;
            this.cbSourceSavesMode.Items.AddRange(new object[] {
            "Last Save (*)",
            "Selection",
            "All"});
            this.cbSourceSavesMode.Location = new System.Drawing.Point(280, 15);
            this.cbSourceSavesMode.Margin = new System.Windows.Forms.Padding(4, 3, 3, 3);
            this.cbSourceSavesMode.Name = "cbSourceSavesMode";
            this.cbSourceSavesMode.Size = new System.Drawing.Size(91, 21);
            this.cbSourceSavesMode.TabIndex = 4;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel2.ColumnCount = 6;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this.cbSourceSavesMode, 3, 1);
            this.tableLayoutPanel2.Controls.Add(this.cbSourceTrayMode, 2, 1);
            this.tableLayoutPanel2.Controls.Add(this.cbSource, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.lbSourceLabel, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.btnScan2, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.lbTrayLabel, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.lbSavesLabel, 3, 0);
            this.tableLayoutPanel2.Controls.Add(this.choiceShow2, 5, 1);
            this.tableLayoutPanel2.Controls.Add(this.lbShowLabel, 5, 0);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(9, 9);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(782, 39);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // lbTrayLabel
            // 
            this.lbTrayLabel.AutoSize = true;
            this.lbTrayLabel.Enabled = false;
            this.lbTrayLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbTrayLabel.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lbTrayLabel.Location = new System.Drawing.Point(181, 0);
            this.lbTrayLabel.Name = "lbTrayLabel";
            this.lbTrayLabel.Size = new System.Drawing.Size(23, 12);
            this.lbTrayLabel.TabIndex = 5;
            this.lbTrayLabel.Text = "Tray";
            // 
            // lbSavesLabel
            // 
            this.lbSavesLabel.AutoSize = true;
            this.lbSavesLabel.Enabled = false;
            this.lbSavesLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbSavesLabel.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lbSavesLabel.Location = new System.Drawing.Point(279, 0);
            this.lbSavesLabel.Name = "lbSavesLabel";
            this.lbSavesLabel.Size = new System.Drawing.Size(32, 12);
            this.lbSavesLabel.TabIndex = 6;
            this.lbSavesLabel.Text = "Saves";
            // 
            // choiceShow2
            // 
            this.choiceShow2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.choiceShow2.FormattingEnabled = true;
            this.choiceShow2.Items.AddRange(new object[] {
            "ALL",
            "Used",
            "Unused"});
            this.choiceShow2.Location = new System.Drawing.Point(676, 15);
            this.choiceShow2.Margin = new System.Windows.Forms.Padding(4, 3, 3, 3);
            this.choiceShow2.Name = "choiceShow2";
            this.choiceShow2.Size = new System.Drawing.Size(103, 21);
            this.choiceShow2.TabIndex = 7;
            this.choiceShow2.SelectedIndexChanged += new System.EventHandler(this.choiceShow_SelectedIndexChanged);
            // 
            // lbShowLabel
            // 
            this.lbShowLabel.AutoSize = true;
            this.lbShowLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbShowLabel.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lbShowLabel.Location = new System.Drawing.Point(675, 0);
            this.lbShowLabel.Name = "lbShowLabel";
            this.lbShowLabel.Size = new System.Drawing.Size(29, 12);
            this.lbShowLabel.TabIndex = 8;
            this.lbShowLabel.Text = "Show";
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn2.DataPropertyName = "LastName";
            this.dataGridViewTextBoxColumn2.HeaderText = "LastName";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // Column12
            // 
            this.Column12.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column12.DataPropertyName = "FirstName";
            this.Column12.HeaderText = "FirstName";
            this.Column12.Name = "Column12";
            this.Column12.ReadOnly = true;
            // 
            // Column9
            // 
            this.Column9.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column9.DataPropertyName = "Household";
            this.Column9.HeaderText = "Household";
            this.Column9.Name = "Column9";
            this.Column9.ReadOnly = true;
            // 
            // Column11
            // 
            this.Column11.DataPropertyName = "ResourceUsageCount";
            this.Column11.FillWeight = 25F;
            this.Column11.HeaderText = "Nb";
            this.Column11.Name = "Column11";
            this.Column11.ReadOnly = true;
            this.Column11.Width = 35;
            // 
            // Column5
            // 
            this.Column5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column5.DataPropertyName = "Instance";
            this.Column5.HeaderText = "Instance";
            this.Column5.Name = "Column5";
            this.Column5.ReadOnly = true;
            // 
            // Column6
            // 
            this.Column6.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column6.FillWeight = 40F;
            this.Column6.HeaderText = "Tag";
            this.Column6.Name = "Column6";
            this.Column6.ReadOnly = true;
            // 
            // Column3
            // 
            this.Column3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column3.DataPropertyName = "Type";
            this.Column3.FillWeight = 60F;
            this.Column3.HeaderText = "Type";
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            // 
            // Column4
            // 
            this.Column4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column4.DataPropertyName = "Group";
            this.Column4.FillWeight = 60F;
            this.Column4.HeaderText = "Group";
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            // 
            // Column8
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column8.DefaultCellStyle = dataGridViewCellStyle6;
            this.Column8.FillWeight = 25F;
            this.Column8.HeaderText = "Nb";
            this.Column8.Name = "Column8";
            this.Column8.ReadOnly = true;
            this.Column8.Width = 35;
            // 
            // PackageUsagesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.tableLayoutPanel2);
            this.Controls.Add(this.panelLeftView);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.rtb);
            this.MinimumSize = new System.Drawing.Size(300, 300);
            this.Name = "PackageUsagesForm";
            this.Text = "Package Usages";
            this.ResizeBegin += new System.EventHandler(this.PackageUsagesForm_ResizeBegin);
            this.ResizeEnd += new System.EventHandler(this.PackageUsagesForm_ResizeEnd);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panelLeftView.ResumeLayout(false);
            this.panelRightView.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvTrayItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSims)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTGIs)).EndInit();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Button btnScan;
        private System.Windows.Forms.RadioButton rbSelection;
        private System.Windows.Forms.RadioButton rbAll;
        private SeldaZa.Windows.Forms.RichTextBoxEx rtb;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.DataGridView dgv;
        private System.Windows.Forms.ComboBox choiceShow;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panelLeftView;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Panel panelRightView;
        private System.Windows.Forms.DataGridView dgvTrayItems;
        private System.Windows.Forms.Splitter splitter2;
        private System.Windows.Forms.DataGridView dgvTGIs;
        private System.Windows.Forms.Splitter splitter3;
        private System.Windows.Forms.DataGridView dgvSims;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column12;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column9;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column11;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column5;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column6;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column8;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.RadioButton rbVisibles;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column10;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column7;
        private System.Windows.Forms.Button btnScan2;
        private System.Windows.Forms.Label lbSourceLabel;
        private System.Windows.Forms.ComboBox cbSource;
        private System.Windows.Forms.ComboBox cbSourceTrayMode;
        private System.Windows.Forms.ComboBox cbSourceSavesMode;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label lbTrayLabel;
        private System.Windows.Forms.Label lbSavesLabel;
        private System.Windows.Forms.ComboBox choiceShow2;
        private System.Windows.Forms.Label lbShowLabel;
    }
}
