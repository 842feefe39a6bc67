namespace Sims4TrayImporter.Dialogs
{
    partial class ImportItemsForm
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
            if (disposing && (components != null))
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
            this.components = new System.ComponentModel.Container();
            this.contentSizeFixer = new System.Windows.Forms.ImageList(this.components);
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnInstall = new System.Windows.Forms.Button();
            this.chHideContents = new System.Windows.Forms.CheckBox();
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.lvContentList = new SeldaZa.Windows.Forms.ListViewAeroNew();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.cbSkipMods = new System.Windows.Forms.CheckBox();
            this.linkShowInstallLog = new System.Windows.Forms.LinkLabel();
            this.layoutHeader = new System.Windows.Forms.TableLayoutPanel();
            this.cbSortBy = new System.Windows.Forms.ComboBox();
            this.lbSortBy = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.layoutHeader.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentSizeFixer
            // 
            this.contentSizeFixer.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.contentSizeFixer.ImageSize = new System.Drawing.Size(1, 60);
            this.contentSizeFixer.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(433, 4);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnInstall
            // 
            this.btnInstall.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnInstall.Enabled = false;
            this.btnInstall.Location = new System.Drawing.Point(352, 4);
            this.btnInstall.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.btnInstall.Name = "btnInstall";
            this.btnInstall.Size = new System.Drawing.Size(75, 23);
            this.btnInstall.TabIndex = 2;
            this.btnInstall.Text = "Install";
            this.btnInstall.UseVisualStyleBackColor = true;
            this.btnInstall.Click += new System.EventHandler(this.btnInstall_Click);
            // 
            // chHideContents
            // 
            this.chHideContents.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.chHideContents.AutoSize = true;
            this.chHideContents.Checked = true;
            this.chHideContents.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chHideContents.Location = new System.Drawing.Point(6, 7);
            this.chHideContents.Margin = new System.Windows.Forms.Padding(6, 5, 3, 3);
            this.chHideContents.Name = "chHideContents";
            this.chHideContents.Size = new System.Drawing.Size(133, 17);
            this.chHideContents.TabIndex = 0;
            this.chHideContents.Text = "Hide installed contents";
            this.chHideContents.UseVisualStyleBackColor = true;
            this.chHideContents.CheckedChanged += new System.EventHandler(this.chHideContents_CheckedChanged);
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnSelectAll.Location = new System.Drawing.Point(0, 4);
            this.btnSelectAll.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(115, 23);
            this.btnSelectAll.TabIndex = 4;
            this.btnSelectAll.Text = "Select All";
            this.btnSelectAll.UseVisualStyleBackColor = true;
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // lvContentList
            // 
            this.lvContentList.AutoCheck = true;
            this.lvContentList.CheckBoxes = true;
            this.lvContentList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lvContentList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvContentList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvContentList.HideHorizontalScrollBar = true;
            this.lvContentList.Location = new System.Drawing.Point(0, 33);
            this.lvContentList.Margin = new System.Windows.Forms.Padding(0, 4, 0, 8);
            this.lvContentList.Name = "lvContentList";
            this.lvContentList.OwnerDrawMode = SeldaZa.Windows.Forms.ListViewAeroOwnerDrawMode.OwnerDrawContent;
            this.lvContentList.Size = new System.Drawing.Size(508, 324);
            this.lvContentList.SmallImageList = this.contentSizeFixer;
            this.lvContentList.TabIndex = 0;
            this.lvContentList.View = System.Windows.Forms.View.Details;
            this.lvContentList.VirtualMode = true;
            this.lvContentList.CacheVirtualItems += new System.Windows.Forms.CacheVirtualItemsEventHandler(this.lvContentList_CacheVirtualItems);
            this.lvContentList.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.lvContentList_DrawItem);
            this.lvContentList.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.lvContentList_RetrieveVirtualItem);
            this.lvContentList.SearchForVirtualItem += new System.Windows.Forms.SearchForVirtualItemEventHandler(this.lvContentList_SearchForVirtualItem);
            this.lvContentList.SelectedIndexChanged += new System.EventHandler(this.lvContentList_SelectedIndexChanged);
            this.lvContentList.VirtualItemsSelectionRangeChanged += new System.Windows.Forms.ListViewVirtualItemsSelectionRangeChangedEventHandler(this.lvContentList_VirtualItemsSelectionRangeChanged);
            this.lvContentList.SizeChanged += new System.EventHandler(this.lvContentList_SizeChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 546;
            // 
            // cbSkipMods
            // 
            this.cbSkipMods.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.cbSkipMods.AutoSize = true;
            this.cbSkipMods.Enabled = false;
            this.cbSkipMods.Location = new System.Drawing.Point(267, 2);
            this.cbSkipMods.Margin = new System.Windows.Forms.Padding(3, 2, 3, 0);
            this.cbSkipMods.Name = "cbSkipMods";
            this.cbSkipMods.Size = new System.Drawing.Size(79, 30);
            this.cbSkipMods.TabIndex = 5;
            this.cbSkipMods.Text = "Skip Mods \r\ninstallation";
            this.cbSkipMods.UseVisualStyleBackColor = false;
            // 
            // linkShowInstallLog
            // 
            this.linkShowInstallLog.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkShowInstallLog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.linkShowInstallLog.AutoEllipsis = true;
            this.linkShowInstallLog.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkShowInstallLog.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkShowInstallLog.Location = new System.Drawing.Point(0, 406);
            this.linkShowInstallLog.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.linkShowInstallLog.Name = "linkShowInstallLog";
            this.linkShowInstallLog.Size = new System.Drawing.Size(505, 13);
            this.linkShowInstallLog.TabIndex = 1;
            this.linkShowInstallLog.TabStop = true;
            this.linkShowInstallLog.Text = "Show install log";
            this.linkShowInstallLog.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkShowInstallLog.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkShowInstallLog_LinkClicked);
            // 
            // layoutHeader
            // 
            this.layoutHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.layoutHeader.ColumnCount = 5;
            this.layoutHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.layoutHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layoutHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.layoutHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.layoutHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.layoutHeader.Controls.Add(this.cbSortBy, 4, 0);
            this.layoutHeader.Controls.Add(this.lbSortBy, 3, 0);
            this.layoutHeader.Controls.Add(this.chHideContents, 1, 0);
            this.layoutHeader.Location = new System.Drawing.Point(0, 0);
            this.layoutHeader.Margin = new System.Windows.Forms.Padding(0);
            this.layoutHeader.Name = "layoutHeader";
            this.layoutHeader.RowCount = 1;
            this.layoutHeader.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layoutHeader.Size = new System.Drawing.Size(508, 29);
            this.layoutHeader.TabIndex = 3;
            // 
            // cbSortBy
            // 
            this.cbSortBy.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.cbSortBy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSortBy.FormattingEnabled = true;
            this.cbSortBy.Items.AddRange(new object[] {
            "Date",
            "Name",
            "Creator"});
            this.cbSortBy.Location = new System.Drawing.Point(436, 4);
            this.cbSortBy.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.cbSortBy.Name = "cbSortBy";
            this.cbSortBy.Size = new System.Drawing.Size(72, 21);
            this.cbSortBy.TabIndex = 2;
            this.cbSortBy.Visible = false;
            this.cbSortBy.SelectedIndexChanged += new System.EventHandler(this.cbSortBy_SelectedIndexChanged);
            // 
            // lbSortBy
            // 
            this.lbSortBy.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lbSortBy.AutoSize = true;
            this.lbSortBy.Location = new System.Drawing.Point(393, 8);
            this.lbSortBy.Margin = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.lbSortBy.Name = "lbSortBy";
            this.lbSortBy.Size = new System.Drawing.Size(43, 13);
            this.lbSortBy.TabIndex = 3;
            this.lbSortBy.Text = "Sort by:";
            this.lbSortBy.Visible = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.cbSkipMods, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnCancel, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnInstall, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnSelectAll, 0, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 365);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 6);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(508, 32);
            this.tableLayoutPanel1.TabIndex = 6;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.linkShowInstallLog, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel1, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.layoutHeader, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.lvContentList, 0, 1);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(13, 12);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 4;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(508, 423);
            this.tableLayoutPanel2.TabIndex = 7;
            // 
            // ImportItemsForm
            // 
            this.AcceptButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(534, 442);
            this.Controls.Add(this.tableLayoutPanel2);
            this.MinimumSize = new System.Drawing.Size(400, 400);
            this.Name = "ImportItemsForm";
            this.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Install Contents";
            this.layoutHeader.ResumeLayout(false);
            this.layoutHeader.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private SeldaZa.Windows.Forms.ListViewAeroNew lvContentList;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnInstall;
        private System.Windows.Forms.ImageList contentSizeFixer;
        private System.Windows.Forms.CheckBox chHideContents;
        private System.Windows.Forms.Button btnSelectAll;
        private System.Windows.Forms.CheckBox cbSkipMods;
        private System.Windows.Forms.LinkLabel linkShowInstallLog;
        private System.Windows.Forms.TableLayoutPanel layoutHeader;
        private System.Windows.Forms.ComboBox cbSortBy;
        private System.Windows.Forms.Label lbSortBy;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
    }
}
