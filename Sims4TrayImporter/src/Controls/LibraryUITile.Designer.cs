using System.Windows.Forms;
namespace Sims4TrayImporter.Controls {
	partial class LibraryUITile {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose( bool disposing ) {
			if( disposing && (components != null) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.imageListTileSize = new System.Windows.Forms.ImageList( this.components );
			this.lvContentList = new SeldaZa.Windows.Forms.ListViewAeroNew();
			this.iconSizeBar = new System.Windows.Forms.TrackBar();
			this.creatorChoice1 = new System.Windows.Forms.RadioButton();
			this.creatorChoiceLayout = new System.Windows.Forms.FlowLayoutPanel();
			this.creatorChoice4 = new System.Windows.Forms.RadioButton();
			this.creatorChoice3 = new System.Windows.Forms.RadioButton();
			this.creatorChoice2 = new System.Windows.Forms.RadioButton();
			this.searchTextBox = new SeldaZa.Windows.Forms.SearchTextBox();
			this.sorterContainer = new System.Windows.Forms.TableLayoutPanel();
			this.filterFlowLayout = new System.Windows.Forms.FlowLayoutPanel();
			this.cbShowHH = new System.Windows.Forms.CheckBox();
			this.cbShowBP = new System.Windows.Forms.CheckBox();
			this.cbShowRO = new System.Windows.Forms.CheckBox();
			this.lnShowAll = new System.Windows.Forms.LinkLabelv3();
			this.rootLayout = new System.Windows.Forms.TableLayoutPanel();
			this.lvContextMenu = new System.Windows.Forms.ContextMenu();
			this.miLibBrowse = new System.Windows.Forms.MenuItem();
			this.miLibDelete = new System.Windows.Forms.MenuItem();
			( (System.ComponentModel.ISupportInitialize) ( this.iconSizeBar ) ).BeginInit();
			this.creatorChoiceLayout.SuspendLayout();
			this.sorterContainer.SuspendLayout();
			this.filterFlowLayout.SuspendLayout();
			this.rootLayout.SuspendLayout();
			this.SuspendLayout();
			// 
			// imageListTileSize
			// 
			this.imageListTileSize.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageListTileSize.ImageSize = new System.Drawing.Size( 116, 166 );
			this.imageListTileSize.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// lvContentList
			// 
			this.lvContentList.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rootLayout.SetColumnSpan( this.lvContentList, 2 );
			this.lvContentList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvContentList.LargeImageList = this.imageListTileSize;
			this.lvContentList.Location = new System.Drawing.Point( 12, 67 );
			this.lvContentList.Margin = new System.Windows.Forms.Padding( 0, 3, 0, 0 );
			this.lvContentList.MultiSelect = false;
			this.lvContentList.Name = "lvContentList";
			this.lvContentList.OwnerDrawMode = SeldaZa.Windows.Forms.ListViewAeroOwnerDrawMode.Items;
			this.lvContentList.Size = new System.Drawing.Size( 532, 380 );
			this.lvContentList.SmallImageList = this.imageListTileSize;
			this.lvContentList.TabIndex = 0;
			this.lvContentList.TileSize = new System.Drawing.Size( 106, 106 );
			this.lvContentList.View = System.Windows.Forms.View.SmallIcon;
			this.lvContentList.VirtualMode = true;
			this.lvContentList.CacheVirtualItems += new System.Windows.Forms.CacheVirtualItemsEventHandler( this.lvContentList_CacheVirtualItems );
			this.lvContentList.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler( this.lvContentList_DrawItem );
			this.lvContentList.ItemActivate += new System.EventHandler( this.lvContentList_ItemActivate );
			this.lvContentList.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler( this.lvContentList_RetrieveVirtualItem );
			this.lvContentList.SearchForVirtualItem += new System.Windows.Forms.SearchForVirtualItemEventHandler( this.lvContentList_SearchForVirtualItem );
			this.lvContentList.SelectedIndexChanged += new System.EventHandler( this.lvContentList_SelectedIndexChanged );
			this.lvContentList.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lvContentList_MouseUp);
			// 
			// iconSizeBar
			// 
			this.iconSizeBar.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.iconSizeBar.AutoSize = false;
			this.iconSizeBar.LargeChange = 1;
			this.iconSizeBar.Location = new System.Drawing.Point( 434, 41 );
			this.iconSizeBar.Margin = new System.Windows.Forms.Padding( 6, 3, 6, 3 );
			this.iconSizeBar.Maximum = 2;
			this.iconSizeBar.Name = "iconSizeBar";
			this.iconSizeBar.Size = new System.Drawing.Size( 104, 20 );
			this.iconSizeBar.TabIndex = 1;
			this.iconSizeBar.TickStyle = System.Windows.Forms.TickStyle.None;
			this.iconSizeBar.ValueChanged += new System.EventHandler( this.iconSizeBar_ValueChanged );
			// 
			// creatorChoice1
			// 
			this.creatorChoice1.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.creatorChoice1.Appearance = System.Windows.Forms.Appearance.Button;
			this.creatorChoice1.AutoSize = true;
			this.creatorChoice1.BackColor = System.Drawing.SystemColors.ControlDark;
			this.creatorChoice1.Checked = true;
			this.creatorChoice1.FlatAppearance.BorderSize = 0;
			this.creatorChoice1.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.Highlight;
			this.creatorChoice1.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Highlight;
			this.creatorChoice1.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.HotTrack;
			this.creatorChoice1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.creatorChoice1.ForeColor = System.Drawing.Color.White;
			this.creatorChoice1.Location = new System.Drawing.Point( 80, 0 );
			this.creatorChoice1.Margin = new System.Windows.Forms.Padding(6, 0, 0, 0);
			this.creatorChoice1.MaximumSize = new System.Drawing.Size( 100, 23 );
			this.creatorChoice1.Name = "creatorChoice1";
			this.creatorChoice1.Size = new System.Drawing.Size( 28, 23 );
			this.creatorChoice1.TabIndex = 2;
			this.creatorChoice1.TabStop = true;
			this.creatorChoice1.Tag = "0";
			this.creatorChoice1.Text = "All";
			this.creatorChoice1.UseVisualStyleBackColor = false;
			this.creatorChoice1.CheckedChanged += new System.EventHandler( this.creatorChoices_CheckedChanged );
			// 
			// creatorChoiceLayout
			// 
			this.creatorChoiceLayout.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.creatorChoiceLayout.AutoSize = true;
			this.creatorChoiceLayout.Controls.Add( this.creatorChoice4 );
			this.creatorChoiceLayout.Controls.Add( this.creatorChoice3 );
			this.creatorChoiceLayout.Controls.Add( this.creatorChoice2 );
			this.creatorChoiceLayout.Controls.Add( this.creatorChoice1 );
			this.creatorChoiceLayout.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			this.creatorChoiceLayout.Location = new System.Drawing.Point( 282, 12 );
			this.creatorChoiceLayout.Margin = new System.Windows.Forms.Padding(6, 0, 12, 0);
			this.creatorChoiceLayout.Name = "creatorChoiceLayout";
			this.creatorChoiceLayout.Size = new System.Drawing.Size( 250, 23 );
			this.creatorChoiceLayout.TabIndex = 3;
			// 
			// creatorChoice4
			// 
			this.creatorChoice4.Appearance = System.Windows.Forms.Appearance.Button;
			this.creatorChoice4.AutoSize = true;
			this.creatorChoice4.BackColor = System.Drawing.SystemColors.ControlDark;
			this.creatorChoice4.FlatAppearance.BorderSize = 0;
			this.creatorChoice4.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.Highlight;
			this.creatorChoice4.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Highlight;
			this.creatorChoice4.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.HotTrack;
			this.creatorChoice4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.creatorChoice4.ForeColor = System.Drawing.Color.White;
			this.creatorChoice4.Location = new System.Drawing.Point( 206, 0 );
			this.creatorChoice4.Margin = new System.Windows.Forms.Padding(6, 0, 0, 0);
			this.creatorChoice4.MaximumSize = new System.Drawing.Size( 100, 23 );
			this.creatorChoice4.Name = "creatorChoice4";
			this.creatorChoice4.Size = new System.Drawing.Size( 44, 23 );
			this.creatorChoice4.TabIndex = 5;
			this.creatorChoice4.Tag = "3";
			this.creatorChoice4.Text = "Maxis";
			this.creatorChoice4.UseVisualStyleBackColor = false;
			this.creatorChoice4.Visible = false;
			this.creatorChoice4.CheckedChanged += new System.EventHandler( this.creatorChoices_CheckedChanged );
			// 
			// creatorChoice3
			// 
			this.creatorChoice3.Appearance = System.Windows.Forms.Appearance.Button;
			this.creatorChoice3.AutoSize = true;
			this.creatorChoice3.BackColor = System.Drawing.SystemColors.ControlDark;
			this.creatorChoice3.FlatAppearance.BorderSize = 0;
			this.creatorChoice3.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.Highlight;
			this.creatorChoice3.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Highlight;
			this.creatorChoice3.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.HotTrack;
			this.creatorChoice3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.creatorChoice3.ForeColor = System.Drawing.Color.White;
			this.creatorChoice3.Location = new System.Drawing.Point( 152, 0 );
			this.creatorChoice3.Margin = new System.Windows.Forms.Padding(6, 0, 0, 0);
			this.creatorChoice3.MaximumSize = new System.Drawing.Size( 100, 23 );
			this.creatorChoice3.Name = "creatorChoice3";
			this.creatorChoice3.Size = new System.Drawing.Size( 48, 23 );
			this.creatorChoice3.TabIndex = 4;
			this.creatorChoice3.Tag = "2";
			this.creatorChoice3.Text = "Others";
			this.creatorChoice3.UseVisualStyleBackColor = false;
			this.creatorChoice3.CheckedChanged += new System.EventHandler( this.creatorChoices_CheckedChanged );
			// 
			// creatorChoice2
			// 
			this.creatorChoice2.Appearance = System.Windows.Forms.Appearance.Button;
			this.creatorChoice2.AutoSize = true;
			this.creatorChoice2.BackColor = System.Drawing.SystemColors.ControlDark;
			this.creatorChoice2.FlatAppearance.BorderSize = 0;
			this.creatorChoice2.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.Highlight;
			this.creatorChoice2.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Highlight;
			this.creatorChoice2.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.HotTrack;
			this.creatorChoice2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.creatorChoice2.ForeColor = System.Drawing.Color.White;
			this.creatorChoice2.Location = new System.Drawing.Point( 114, 0 );
			this.creatorChoice2.Margin = new System.Windows.Forms.Padding(6, 0, 0, 0);
			this.creatorChoice2.MaximumSize = new System.Drawing.Size( 100, 23 );
			this.creatorChoice2.Name = "creatorChoice2";
			this.creatorChoice2.Size = new System.Drawing.Size( 32, 23 );
			this.creatorChoice2.TabIndex = 3;
			this.creatorChoice2.Tag = "1";
			this.creatorChoice2.Text = "Me";
			this.creatorChoice2.UseVisualStyleBackColor = false;
			this.creatorChoice2.CheckedChanged += new System.EventHandler( this.creatorChoices_CheckedChanged );
			// 
			// searchTextBox
			// 
			this.searchTextBox.AutoLaunchSearch = true;
			this.searchTextBox.Location = new System.Drawing.Point( 12, 12 );
			this.searchTextBox.Margin = new System.Windows.Forms.Padding( 0, 0, 0, 3 );
			this.searchTextBox.Name = "searchTextBox";
			this.searchTextBox.PlaceholderText = "Search ...";
			this.searchTextBox.Size = new System.Drawing.Size( 264, 23 );
			this.searchTextBox.TabIndex = 4;
			this.searchTextBox.LaunchSearch += new System.EventHandler( this.searchTextBox_LaunchSearch );
			// 
			// sorterContainer
			// 
			this.sorterContainer.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.sorterContainer.AutoSize = true;
			this.sorterContainer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.sorterContainer.ColumnCount = 2;
			this.sorterContainer.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle() );
			this.sorterContainer.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle() );
			this.sorterContainer.Controls.Add( this.filterFlowLayout, 0, 0 );
			this.sorterContainer.Controls.Add( this.lnShowAll, 1, 0 );
			this.sorterContainer.Location = new System.Drawing.Point( 12, 41 );
			this.sorterContainer.Margin = new System.Windows.Forms.Padding( 0, 3, 0, 3 );
			this.sorterContainer.Name = "sorterContainer";
			this.sorterContainer.RowCount = 1;
			this.sorterContainer.RowStyles.Add( new System.Windows.Forms.RowStyle() );
			this.sorterContainer.Size = new System.Drawing.Size( 264, 20 );
			this.sorterContainer.TabIndex = 0;
			// 
			// filterFlowLayout
			// 
			this.filterFlowLayout.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.filterFlowLayout.AutoSize = true;
			this.filterFlowLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.filterFlowLayout.Controls.Add( this.cbShowHH );
			this.filterFlowLayout.Controls.Add( this.cbShowBP );
			this.filterFlowLayout.Controls.Add( this.cbShowRO );
			this.filterFlowLayout.Location = new System.Drawing.Point( 0, 0 );
			this.filterFlowLayout.Margin = new System.Windows.Forms.Padding( 0 );
			this.filterFlowLayout.Name = "filterFlowLayout";
			this.filterFlowLayout.Size = new System.Drawing.Size( 205, 20 );
			this.filterFlowLayout.TabIndex = 0;
			// 
			// cbShowHH
			// 
			this.cbShowHH.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
			this.cbShowHH.AutoSize = true;
			this.cbShowHH.Checked = true;
			this.cbShowHH.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbShowHH.ForeColor = System.Drawing.Color.Gray;
			this.cbShowHH.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.cbShowHH.Location = new System.Drawing.Point( 3, 0 );
			this.cbShowHH.Margin = new System.Windows.Forms.Padding( 3, 0, 3, 3 );
			this.cbShowHH.Name = "cbShowHH";
			this.cbShowHH.Size = new System.Drawing.Size( 82, 17 );
			this.cbShowHH.TabIndex = 0;
			this.cbShowHH.Text = "Households";
			this.cbShowHH.UseVisualStyleBackColor = true;
			this.cbShowHH.CheckedChanged += new System.EventHandler( this.cbFilterContent_CheckedChanged );
			this.cbShowHH.Enter += new System.EventHandler( this.cbShowFilters_MouseEnter );
			this.cbShowHH.Leave += new System.EventHandler( this.cbShowFilters_MouseLeave );
			this.cbShowHH.MouseEnter += new System.EventHandler( this.cbShowFilters_MouseEnter );
			this.cbShowHH.MouseLeave += new System.EventHandler( this.cbShowFilters_MouseLeave );
			// 
			// cbShowBP
			// 
			this.cbShowBP.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
			this.cbShowBP.AutoSize = true;
			this.cbShowBP.Checked = true;
			this.cbShowBP.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbShowBP.ForeColor = System.Drawing.Color.Gray;
			this.cbShowBP.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.cbShowBP.Location = new System.Drawing.Point( 91, 0 );
			this.cbShowBP.Margin = new System.Windows.Forms.Padding( 3, 0, 3, 3 );
			this.cbShowBP.Name = "cbShowBP";
			this.cbShowBP.Size = new System.Drawing.Size( 46, 17 );
			this.cbShowBP.TabIndex = 1;
			this.cbShowBP.Text = "Lots";
			this.cbShowBP.UseVisualStyleBackColor = true;
			this.cbShowBP.CheckedChanged += new System.EventHandler( this.cbFilterContent_CheckedChanged );
			this.cbShowBP.Enter += new System.EventHandler( this.cbShowFilters_MouseEnter );
			this.cbShowBP.Leave += new System.EventHandler( this.cbShowFilters_MouseLeave );
			this.cbShowBP.MouseEnter += new System.EventHandler( this.cbShowFilters_MouseEnter );
			this.cbShowBP.MouseLeave += new System.EventHandler( this.cbShowFilters_MouseLeave );
			// 
			// cbShowRO
			// 
			this.cbShowRO.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
			this.cbShowRO.AutoSize = true;
			this.cbShowRO.Checked = true;
			this.cbShowRO.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbShowRO.ForeColor = System.Drawing.Color.Gray;
			this.cbShowRO.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.cbShowRO.Location = new System.Drawing.Point( 143, 0 );
			this.cbShowRO.Margin = new System.Windows.Forms.Padding( 3, 0, 3, 3 );
			this.cbShowRO.Name = "cbShowRO";
			this.cbShowRO.Size = new System.Drawing.Size( 59, 17 );
			this.cbShowRO.TabIndex = 2;
			this.cbShowRO.Text = "Rooms";
			this.cbShowRO.UseVisualStyleBackColor = true;
			this.cbShowRO.CheckedChanged += new System.EventHandler( this.cbFilterContent_CheckedChanged );
			this.cbShowRO.Enter += new System.EventHandler( this.cbShowFilters_MouseEnter );
			this.cbShowRO.Leave += new System.EventHandler( this.cbShowFilters_MouseLeave );
			this.cbShowRO.MouseEnter += new System.EventHandler( this.cbShowFilters_MouseEnter );
			this.cbShowRO.MouseLeave += new System.EventHandler( this.cbShowFilters_MouseLeave );
			// 
			// lnShowAll
			// 
			this.lnShowAll.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.lnShowAll.AutoSize = true;
			this.lnShowAll.Enabled = false;
			this.lnShowAll.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lnShowAll.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this.lnShowAll.Location = new System.Drawing.Point( 246, 0 );
			this.lnShowAll.Margin = new System.Windows.Forms.Padding( 3, 0, 0, 0 );
			this.lnShowAll.Name = "lnShowAll";
			this.lnShowAll.Padding = new System.Windows.Forms.Padding( 0, 1, 0, 3 );
			this.lnShowAll.Size = new System.Drawing.Size( 18, 17 );
			this.lnShowAll.TabIndex = 1;
			this.lnShowAll.TabStop = true;
			this.lnShowAll.Text = "All";
			this.lnShowAll.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler( this.lnShowAll_LinkClicked );
			// 
			// rootLayout
			// 
			this.rootLayout.ColumnCount = 2;
			this.rootLayout.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle() );
			this.rootLayout.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Percent, 50F ) );
			this.rootLayout.Controls.Add( this.creatorChoiceLayout, 1, 0 );
			this.rootLayout.Controls.Add( this.lvContentList, 0, 2 );
			this.rootLayout.Controls.Add( this.sorterContainer, 0, 1 );
			this.rootLayout.Controls.Add( this.iconSizeBar, 1, 1 );
			this.rootLayout.Controls.Add( this.searchTextBox, 0, 0 );
			this.rootLayout.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rootLayout.Location = new System.Drawing.Point( 0, 0 );
			this.rootLayout.Name = "rootLayout";
			this.rootLayout.Padding = new System.Windows.Forms.Padding( 12, 12, 0, 3 );
			this.rootLayout.RowCount = 3;
			this.rootLayout.RowStyles.Add( new System.Windows.Forms.RowStyle() );
			this.rootLayout.RowStyles.Add( new System.Windows.Forms.RowStyle() );
			this.rootLayout.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Percent, 100F ) );
			this.rootLayout.Size = new System.Drawing.Size( 544, 450 );
			this.rootLayout.TabIndex = 5;
			// 
			// lvContextMenu
			// 
			this.lvContextMenu.MenuItems.AddRange( new System.Windows.Forms.MenuItem[] {
			this.miLibBrowse,
			this.miLibDelete} );
			this.lvContextMenu.Popup += new System.EventHandler( this.lvContextMenu_Popup );
			// 
			// miLibBrowse
			// 
			this.miLibBrowse.Index = 0;
			this.miLibBrowse.Text = "Browse files";
			this.miLibBrowse.Click += new System.EventHandler( this.miLibBrowse_Click );
			// 
			// miLibDelete
			// 
			this.miLibDelete.Index = 1;
			this.miLibDelete.Text = "Delete";
			this.miLibDelete.Click += new System.EventHandler( this.miLibDelete_Click );
			// 
			// LibraryUITile
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this.rootLayout );
			this.Name = "LibraryUITile";
			this.Size = new System.Drawing.Size( 544, 450 );
			( (System.ComponentModel.ISupportInitialize) ( this.iconSizeBar ) ).EndInit();
			this.creatorChoiceLayout.ResumeLayout( false );
			this.creatorChoiceLayout.PerformLayout();
			this.sorterContainer.ResumeLayout( false );
			this.sorterContainer.PerformLayout();
			this.filterFlowLayout.ResumeLayout( false );
			this.filterFlowLayout.PerformLayout();
			this.rootLayout.ResumeLayout( false );
			this.rootLayout.PerformLayout();
			this.ResumeLayout( false );

		}
		#endregion

		private SeldaZa.Windows.Forms.ListViewAeroNew lvContentList;
		private ImageList imageListTileSize;
		private TrackBar iconSizeBar;
		private RadioButton creatorChoice1;
		private FlowLayoutPanel creatorChoiceLayout;
		private RadioButton creatorChoice2;
		private RadioButton creatorChoice3;
		private RadioButton creatorChoice4;
		private SeldaZa.Windows.Forms.SearchTextBox searchTextBox;
		private TableLayoutPanel rootLayout;
		private TableLayoutPanel sorterContainer;
		private FlowLayoutPanel filterFlowLayout;
		private CheckBox cbShowHH;
		private CheckBox cbShowBP;
		private CheckBox cbShowRO;
		private LinkLabelv3 lnShowAll;
		private ContextMenu lvContextMenu;
		private MenuItem miLibBrowse;
		private MenuItem miLibDelete;
	}
}
