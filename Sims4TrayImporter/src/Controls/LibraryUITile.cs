using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DRASANEX.Sims4.Network.Consts;
using Sims4.UserData;
using Sims4TrayImporter.Dialogs;
using Sims4TrayImporter.Drawing;
using Sims4TrayImporter.Helpers;
using Sims4TrayImporter.Properties;
using Sims4TrayImporter.Themes;
using SeldaZa.Drawing;
using SeldaZa.Windows.Forms;
using static DRASANEX.Sims4.Network.Consts.ExchangeItemTypes;
namespace Sims4TrayImporter.Controls {

	partial class LibraryUITile: UserControl, ILibraryUI, ILbraryUIMultiselect, IUpdateLocale, IMCControl {

		string selfUserNameDisplayString;
		string SelfUserNameDisplayString {
			get {
				// Falls back to "you" when the localized string is blank. UpdateLocale clears the
				// cache so the next paint reads the new language.
				if( selfUserNameDisplayString is null ) {
					selfUserNameDisplayString = StringsLocale.you;
					if( string.IsNullOrWhiteSpace( selfUserNameDisplayString ) ) {
						selfUserNameDisplayString = "you";
					}
				}
				return selfUserNameDisplayString;
			}
		}

		protected override void OnBackColorChanged( EventArgs e ) {
			base.OnBackColorChanged( e );
			lvContentList.BackColor = this.BackColor;
		}


		ContentListCommonCache mCommonCache;
		MainForm mMainForm;

		public LibraryUITile() {
			InitializeComponent();
			InitializeControlText();
			IsMultiselectEnabled = false;
			// The TrackBar accepts only 0 to 2 here, and a stored value outside that range makes
			// the setter throw. A value other than 0 fires ValueChanged, which applies the saved
			// tile size. A value of 0 matches the designer's default size.
			iconSizeBar.Value = Settings.Default.GetValueOrDefault<int>( "ThumbnailSize" );
		}

		public void UpdateLocale() {
			InitializeControlText();

			selfUserNameDisplayString = null;
		}

		void InitializeControlText() {
			searchTextBox.PlaceholderText = StringsLocale.ContentFilter_Search;

			cbShowHH.Text = StringsLocale.ContentFilter_HH;
			cbShowBP.Text = StringsLocale.ContentFilter_BP;
			cbShowRO.Text = StringsLocale.ContentFilter_RO;

			lnShowAll.UpdateLink( StringsLocale.ContentFilter_ALL );

			creatorChoice1.Text = StringsLocale.ContentFilter_ALL.ToUpper();
			creatorChoice2.Text = StringsLocale.ContentFilter_ME.ToUpper();
			creatorChoice3.Text = StringsLocale.ContentFilter_OTHERS.ToUpper();
			creatorChoice4.Text = StringsLocale.ContentFilter_MAXIS.ToUpper();

			miLibBrowse.Text = StringsLocale.FileView_Context1;
			miLibDelete.Text = StringsLocale.Delete;
		}

		[Browsable( false )]
		public ContentListViewMode ViewMode => ContentListViewMode.Tile;

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public ContentListCommonCache CommonCache {
			get => mCommonCache;
			set => mCommonCache = value;
		}

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public MainForm MainForm {
			get {
				// Resolved lazily because Parent is not yet set in the constructor. It stays null
				// and is retried until the control sits in a MainForm, then it is cached.
				if( mMainForm is null ) {
					mMainForm = (Parent as MainForm ?? ParentForm as MainForm);
				}
				return mMainForm;
			}
			set {
				mMainForm = value;
			}
		}


		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public int SelectedIndex {
			// In multiselect mode, the focused item wins if it is selected, then the first
			// selected item, then the focused item even when unselected. In single-select mode
			// only a selected item counts, and the result is -1 when there is none.
			get {
				if( IsMultiselectEnabled ) {
					if( lvContentList.FocusedItem?.Selected == true ) {
						return lvContentList.FocusedItem.Index;
					} else if( lvContentList.SelectedIndices.Count > 0 ) {
						return lvContentList.SelectedIndices[0];
					} else if( lvContentList.FocusedItem != null ) {
						return lvContentList.FocusedItem.Index;
					}
				} else {
					if( lvContentList.SelectedIndices.Count > 0 ) {
						return lvContentList.SelectedIndices[0];
					}
				}
				return -1;
			}
			set {
				if( value != lvContentList.SelectedIndex ) {
					lvContentList.SelectedIndex = value;
				}
			}
		}

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public TrayItem SelectedItem {
			get {
				int i = SelectedIndex;
				if( i != -1 ) {
					return lvContentList.Items[i].Tag as TrayItem;
				}
				return null;
			}
			set {
				SelectedIndex = GetItemIndex( value );
			}
		}

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool Scrollable {
			get => lvContentList.Scrollable;
			set => lvContentList.Scrollable = value;
		}

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public int VirtualListSize {
			get => lvContentList.VirtualListSize;
			set => lvContentList.VirtualListSize = value;
		}



		public void BeginUpdate() => lvContentList.BeginUpdate();
		public void EndUpdate() => lvContentList.EndUpdate();

		public void EnsureItemVisible( int itemIndex ) => lvContentList.EnsureVisible( itemIndex );
		public void RefreshItems() => lvContentList.Invalidate();

		/// <summary>
		/// The cache hit test compares only index ranges. After DisplayedItemsCache changes, the
		/// old ListViewItems would be reused with stale Tags. Clearing the cache forces
		/// CacheVirtualItems to rebuild.
		/// </summary>
		public void ResetContentCache() {
			lvContentCache = null;
		}

		public void RestoreSelection() {
			if( lvContentList.FocusedItem != null )
				lvContentList.FocusedItem.Selected = true;
		}

		/// <summary>
		/// List view indices equal DisplayedItemsCache indices, since the virtual items are built
		/// from that cache by index.
		/// </summary>
		public int GetItemIndex( TrayItem item ) {
			return mCommonCache.DisplayedItemsCache.IndexOf( item );
		}

		public void SetFocusedItem( int index ) {
			// -1 clears focus. Any other index must be a valid row, since Items[index] is read.
			if( index == -1 ) {
				if( lvContentList.FocusedItem != null ) {
					lvContentList.FocusedItem.Focused = false;
					return;
				}
			} else {
				lvContentList.Items[index].Focused = true;
			}
		}

		public void SetFocusedItem( TrayItem item ) {
			SetFocusedItem( GetItemIndex( item ) );
		}


		public void SelectItem( int index, bool ensureVisible = true, bool focused = true ) {
			SelectedIndex = index;
			if( index != -1 ) {
				if( ensureVisible )
					EnsureItemVisible( index );
				if( focused )
					lvContentList.Items[index].Focused = true;
			}
		}



		public void SetFocusedPart( ContentListFocusedPart part ) {
			switch( part ) {
				case ContentListFocusedPart.Items: {
						lvContentList.Select();
						lvContentList.Focus();
						break;
					}
				case ContentListFocusedPart.Search: {
						searchTextBox.Select();
						searchTextBox.Focus();
						break;
					}
				case ContentListFocusedPart.Filter: {
						cbShowHH.Select();
						cbShowHH.Focus();
						break;
					}
			}
		}

		/// <summary>
		/// Handlers are detached while the stored options are written back. Otherwise setting Text
		/// and Checked would call UpdateDisplayedItems and copy half-loaded values into
		/// FilterOptions. Pass true when that refresh is wanted.
		/// </summary>
		public void ReloadFilterOptions( bool allowEvents = false ) {
			ContentFilterOptions filterOptions = mCommonCache.FilterOptions;

			if( !allowEvents ) {
				searchTextBox.LaunchSearch -= searchTextBox_LaunchSearch;
				cbShowHH.CheckedChanged -= cbFilterContent_CheckedChanged;
				cbShowBP.CheckedChanged -= cbFilterContent_CheckedChanged;
				cbShowRO.CheckedChanged -= cbFilterContent_CheckedChanged;
			}

			searchTextBox.Text = filterOptions.SearchText;
			cbShowHH.Checked = filterOptions.ShowHHType;
			cbShowBP.Checked = filterOptions.ShowBPType;
			cbShowRO.Checked = filterOptions.ShowROType;

			// The All link is enabled only while at least one type is hidden.
			lnShowAll.Enabled = !(filterOptions.ShowHHType && filterOptions.ShowBPType && filterOptions.ShowROType);

			if( !allowEvents ) {
				searchTextBox.LaunchSearch += searchTextBox_LaunchSearch;
				cbShowHH.CheckedChanged += cbFilterContent_CheckedChanged;
				cbShowBP.CheckedChanged += cbFilterContent_CheckedChanged;
				cbShowRO.CheckedChanged += cbFilterContent_CheckedChanged;
			}
		}

		[DefaultValue( true )]
		public bool IsMultiselectEnabled {
			get => lvContentList.MultiSelect;
			set {
				if( value != lvContentList.MultiSelect ) {
					lvContentList.MultiSelect = value;
				}
			}
		}

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public int[] SelectedIndices {
			// Returns empty whenever no item has focus, even if items are selected.
			get {
				ListViewItem item = lvContentList.FocusedItem;
				if( item == null || item.Index == -1 ) {
					return Array.Empty<int>();
				}
				if( IsMultiselectEnabled ) {
					int[] indices = GetSelectedIndices();
					if( indices.Length > 0 ) {
						return indices;
					}
				}
				if( SelectedIndex == -1 ) {
					return Array.Empty<int>();
				}
				return new int[] { SelectedIndex };
			}
		}


		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public TrayItem[] SelectedItems {
			get {
				ListViewItem item = lvContentList.FocusedItem;
				if( item == null || item.Index == -1 ) {
					return Array.Empty<TrayItem>();
				}
				if( IsMultiselectEnabled ) {
					TrayItem[] selectedItems = GetSelectedItems();
					if( selectedItems.Length > 0 ) {
						return selectedItems;
					}
				}
				if( SelectedItem == null ) {
					return Array.Empty<TrayItem>();
				}
				return new TrayItem[] { SelectedItem };
			}
		}


		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public TrayItem FocusedItem {
			// Uses the multiselect priority regardless of the current mode.
			get {
				int index = -1;
				if( lvContentList.FocusedItem?.Selected == true ) {
					index = lvContentList.FocusedItem.Index;
				} else if( lvContentList.SelectedIndices.Count > 0 ) {
					index = lvContentList.SelectedIndices[0];
				} else if( lvContentList.FocusedItem != null ) {
					index = lvContentList.FocusedItem.Index;
				}
				if( index != -1 ) {
					return mCommonCache.DisplayedItemsCache[index];
				}
				return null;
			}
			set {
				SetFocusedItem( value );
			}
		}

		int firstItem;
		ListViewItem[] lvContentCache;

		private void lvContentList_CacheVirtualItems( object sender, CacheVirtualItemsEventArgs e ) {
			// We've gotten a request to refresh the cache.
			// First check if it's really neccesary.
			if( lvContentCache != null && e.StartIndex >= firstItem && e.EndIndex <= firstItem + lvContentCache.Length ) {
				// If the newly requested cache is a subset of the old cache, 
				// no need to rebuild everything, so do nothing.
				return;
			}

			// Now we need to rebuild the cache.
			firstItem = e.StartIndex;
			int length = e.EndIndex - e.StartIndex + 1; // indexes are inclusive
			lvContentCache = new ListViewItem[length];

			int itemIndex = 0;
			for( int i = 0; i < length; i++ ) {
				itemIndex = i + firstItem;
				TrayItem item = mCommonCache.DisplayedItemsCache[itemIndex];
				// The text stays empty because DrawItem paints the name and all other content
				// itself.
				lvContentCache[i] = new ListViewItem( "" ) // Empty text
				{
					Name = item.FileName,
					Tag = item,
					ToolTipText = item.Metadata.Description,
				};
			}
		}

		private void lvContentList_RetrieveVirtualItem( object sender, RetrieveVirtualItemEventArgs e ) {
			// Check if the cache contains the requested item.
			if( lvContentCache != null && e.ItemIndex >= firstItem && e.ItemIndex < firstItem + lvContentCache.Length ) {
				// A cache hit, so get the ListViewItem from the cache instead of making a new one.
				e.Item = lvContentCache[e.ItemIndex - firstItem];
			} else {
				// A cache miss, so create a new ListViewItem and pass it back.
				int itemIndex = e.ItemIndex;
				e.Item = new ListViewItem( "" ) // Empty text
				{
					Name = mCommonCache.DisplayedItemsCache[itemIndex].FileName,
					Tag = mCommonCache.DisplayedItemsCache[itemIndex],
					ToolTipText = mCommonCache.DisplayedItemsCache[itemIndex].Metadata.Description,
				};
			}
		}

		private void lvContentList_SearchForVirtualItem( object sender, SearchForVirtualItemEventArgs e ) {
		}

		int lv_titlefont_height = -1;
		int lv_itemfont_height = -1;
		Font lv_titlefont;

		private void lvContentList_DrawItem( object sender, DrawListViewItemEventArgs e ) {
			TrayItem trayItem = e.Item.Tag as TrayItem;
			int textmargin_total = 4;
			Rectangle itemBounds = e.Bounds;
			itemBounds.Inflate( -textmargin_total, -textmargin_total );

			int margin = 0;

			// The heights are taken once from the first item drawn and kept for the control's
			// lifetime.
			if( lv_itemfont_height == -1 ) {
				lv_itemfont_height = e.Item.Font.Height;
				lv_titlefont_height = lv_itemfont_height;
			}

			// The recent-item tint is painted first, so the thumbnail covers it and it shows only
			// around the image and behind the text.
			if( mCommonCache.RecentItems.IndexOf( trayItem.Metadata.Id ) != -1 ) {
				Rectangle rect = e.Bounds;
				rect.Inflate( -1, -1 );
				using( SolidBrush background = new SolidBrush( Color.FromArgb( 48, 76, 255, 0 ) ) ) {
					e.Graphics.FillRectangle( background, rect );
				}
			}

			bool imagefound = false;
			bool imagemoddadd = false;

			
			// Any exception while loading or drawing the thumbnail is swallowed and leaves
			// imagefound false, so the tile gets the pink overlay instead.
			try {
				// Image
				if( !mCommonCache.ItemImageCacheNew.TryGetValue( trayItem, out var image_info ) || image_info.image is null ) {
					switch( trayItem.Metadata.Type ) {
						case ExchangeItemTypes.Household:
						case ExchangeItemTypes.Lot:
						case ExchangeItemTypes.Room: {
							string ext = trayItem.Metadata.Type switch {
								Household => ".hhi",
								Lot => ".bpi",
								Room => ".rmi",
								_ => string.Empty,
							};
							// Looks for the thumbnail beside the item's file. The id is written as
							// 16 lowercase hex digits, zero-padded, so an Id of 0x1A becomes
							// 000000000000001a. Each ? matches exactly one character. Only the top
							// directory is searched, and the first match is used.
							string file = Directory.EnumerateFiles(
								Path.GetDirectoryName( trayItem.FileName ),
								$"0x??????02!0x{trayItem.Metadata.Id:x16}{ext}", SearchOption.TopDirectoryOnly ).FirstOrDefault();
							if( file != null ) {
								image_info.image = Sims4.UserData.Utility.LoadImageWithAlpha( file, out int version );
								image_info.version = version;
								mCommonCache.ItemImageCacheNew[trayItem] = image_info;
							}
							break;
						}
					}
				}
				if( image_info.image != null ) {
					Rectangle thumbBounds = itemBounds;
					// This matches the 36 pixels reserved for the text area below.
					thumbBounds.Height -= 36;
					ImageStretcher.DrawImageStretched2( e.Graphics, image_info.image, thumbBounds, ImageStretchMode.UniformToFill, ImageStretchDirection.Both );
					
					imagemoddadd = image_info.version < 0;
					if( imagemoddadd ) {
						image_info.flags |= ContentListCommonCache.ImageInfoFlags.Modded;
					}
					imagefound = true;
				}
			} catch {
			}



			// Draw red box when item missed or modded
			if( imagefound && (trayItem.StateFlags & TrayItemStates.Broken) == TrayItemStates.Broken ) {
				imagefound = false;
			}
			if( !imagefound ) {
				Rectangle rect = e.Bounds;
				rect.Inflate( -1, -1 );
				using( SolidBrush background = new SolidBrush( Color.FromArgb( alpha: 127, Color.LightPink ) ) ) {
					e.Graphics.FillRectangle( background, rect );
				}
			}


			// The bottom 36 pixels of the inset bounds hold the title, the icon row and the name
			// and date row.
			Rectangle textArea = new Rectangle( itemBounds.X, itemBounds.Bottom - 36, itemBounds.Width, 36 );
			// The free space in the 36-pixel text area is split into three gaps. With item and
			// title heights of 13, (36 - 2 - 39) / 3 is -1 after integer division toward zero.
			// With a title height of 17 it is -3. On the first paint the title height still equals
			// the item font height, because the scaled title font is only created below.
			margin = (textArea.Height - textmargin_total / 2 - (lv_titlefont_height + (lv_itemfont_height * 2))) / 3;

			// Title
			if( lv_titlefont == null ) {
				lv_titlefont = FontHelper.Scale( e.Item.Font, 1.2f, true );
				lv_titlefont_height = lv_titlefont.Height + 1;
			}
			if( (lv_titlefont.Style & FontStyle.Bold) == FontStyle.Regular ) {
				using( Brush titleBrush = new SolidBrush( Color.FromArgb( alpha: 96, e.Item.ForeColor ) ) ) {
					e.Graphics.DrawString( trayItem.Metadata.Name, lv_titlefont, titleBrush, textArea,
						new StringFormat( StringFormatFlags.NoWrap ) { Trimming = StringTrimming.EllipsisCharacter } );
				}
			}
			using( Brush titleBrush = new SolidBrush( e.Item.ForeColor ) ) {
				e.Graphics.DrawString( trayItem.Metadata.Name, lv_titlefont, titleBrush, textArea,
					new StringFormat( StringFormatFlags.NoWrap ) { Trimming = StringTrimming.EllipsisCharacter } );
			}

			// Type Icon
			e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
			e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
			Rectangle typeIconRect = new Rectangle( itemBounds.Right - 12, itemBounds.Bottom - 36, 12, 12 );
			Image typeImage = mCommonCache.GetContentImage( (ContentImage)trayItem.Metadata.Type );
			if( typeImage != null ) {
				e.Graphics.DrawImage( typeImage, typeIconRect );
			}

			// Extra Icons

			int iconSize = 11;

			var extraIcons = new System.Collections.Generic.List<ContentImage>();
			if( trayItem.Metadata.MtxIds?.Length > 0 ) {
				extraIcons.Add( ContentImage.Featured );
			}
			if( trayItem.Metadata.Metadata?.IsModdedContent == true ) {
				extraIcons.Add( ContentImage.ModdedContent );
			}
			if( imagemoddadd || trayItem.Metadata.Metadata?.IsImageModdedContent == true ) {
				extraIcons.Add( ContentImage.ModdedImage );
			}

			if( extraIcons.Count > 0 && mCommonCache != null ) {
				// Icons are placed right to left, 11 pixels wide with a 1-pixel gap. Three icons
				// at right edge R start at. The row sits one title height plus
				// margin below the top of the text area.
				int x = textArea.Right;
				foreach( var ci in extraIcons ) {
					var image = mCommonCache.GetContentImage( ci );
					if( image != null ) {
						x -= iconSize;
						e.Graphics.DrawImage( image, new Rectangle( x, textArea.Y + lv_titlefont_height + margin, iconSize, iconSize ) );
						x -= 1;
					}
				}
			}
			// Restores the defaults so the text drawn next is not affected by the high-quality
			// image settings.
			e.Graphics.InterpolationMode = InterpolationMode.Default;
			e.Graphics.PixelOffsetMode = PixelOffsetMode.Default;

			// Modified By

			textArea.Y += lv_titlefont_height + margin + (lv_itemfont_height + margin);

			// The last modifier takes precedence over the original creator.
			string userName = trayItem.Metadata.ModifierName ?? trayItem.Metadata.CreatorName;
			Brush userNameBrush;
			// The viewer's own name shows as the localized "you" in orange-red. Names that are not
			// valid players show as "--".
			if( userName == CommonCache.FilterOptions.UserName ) {
				userName = SelfUserNameDisplayString;
				userNameBrush = Brushes.OrangeRed;
			} else if( !TrayItemUtility.CreatorInfo.IsValidPlayer( userName ) ) {
				userName = "--";
				userNameBrush = ControlBrushes.CommandNormal;
			} else {
				userNameBrush = ControlBrushes.CommandNormal;
			}
			e.Graphics.DrawString( userName, e.Item.Font, userNameBrush, textArea,
				new StringFormat( StringFormatFlags.NoWrap ) { Trimming = StringTrimming.EllipsisCharacter, Alignment = StringAlignment.Far } );

			// Timestamp
			e.Graphics.DrawString( Sims4.UserData.Utility.TimestampToDateTime( trayItem.Metadata.ItemTimestamp, isUtc: true ).ToShortDateString(), e.Item.Font, SystemBrushes.GrayText, textArea );
			// Everything is painted above, so the list view adds nothing of its own.
			e.DrawDefault = false;
		}



		private void creatorChoices_CheckedChanged( object sender, EventArgs e ) {
			if( sender is RadioButton rb ) {
				if( rb.Checked ) {
					// The layout holds the buttons in reverse order (choice4 at index 0, choice1
					// at index 3), so 3 minus the index gives 0 for choice1 up to 3 for choice4,
					// matching each button's Tag. Reordering the Controls.Add calls changes which
					// filter a button selects.
					int option = 3 - creatorChoiceLayout.Controls.IndexOf( rb );
					if( option == (int) UserNameOption.MeFilter || option == (int) UserNameOption.OthersFilter ) {
						// Me and Others need a user name to compare against. If none is stored and
						// the dialog is cancelled, the stored option and the displayed items stay
						// as they were, and the stored option's button is checked again.
						if( string.IsNullOrWhiteSpace( mCommonCache.FilterOptions.UserName ) && !SelectUserName( out _ ) ) {
							( (RadioButton) creatorChoiceLayout.Controls[3 - (int) mCommonCache.FilterOptions.UserNameOption] ).Checked = true;
							return;
						}
					}
					// The cast assumes UserNameOption values run 0 to 3 in the same order as the
					// buttons.
					mCommonCache.FilterOptions.UserNameOption = (UserNameOption) option;
					UpdateDisplayedItems();
				}
			}
		}

		void UpdateDisplayedItems() {
			mCommonCache.ModifiedByViewMode = ViewMode;
			mCommonCache.FilterOptions.SearchText = searchTextBox.Text;
			mCommonCache.FilterOptions.ShowHHType = cbShowHH.Checked;
			mCommonCache.FilterOptions.ShowBPType = cbShowBP.Checked;
			mCommonCache.FilterOptions.ShowROType = cbShowRO.Checked;

			MainForm.UpdateDisplayedItems();
		}



		private void searchTextBox_LaunchSearch( object sender, EventArgs e ) {
			UpdateDisplayedItems();
		}

		private void lnShowAll_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e ) {
			// Change the shown Content type checkboxes without firing unnecessary events
			cbShowHH.CheckedChanged -= cbFilterContent_CheckedChanged;
			cbShowBP.CheckedChanged -= cbFilterContent_CheckedChanged;
			cbShowRO.CheckedChanged -= cbFilterContent_CheckedChanged;
			cbShowHH.Checked = true;
			cbShowBP.Checked = true;
			cbShowRO.Checked = true;
			// All types are now shown. Events stay detached so the list is refreshed once here
			// instead of once per checkbox.
			lnShowAll.Enabled = false;
			UpdateDisplayedItems();
			cbShowHH.CheckedChanged += cbFilterContent_CheckedChanged;
			cbShowBP.CheckedChanged += cbFilterContent_CheckedChanged;
			cbShowRO.CheckedChanged += cbFilterContent_CheckedChanged;
		}

		void cbFilterContent_CheckedChanged( object sender, EventArgs e ) {
			UpdateDisplayedItems();
			// Same rule as in ReloadFilterOptions: the link is enabled while any type is hidden.
			lnShowAll.Enabled = !(cbShowHH.Checked && cbShowBP.Checked && cbShowRO.Checked);
		}



		void cbShowFilters_MouseEnter( object sender, EventArgs e ) {
			( sender as Control ).ForeColor = SystemColors.ControlText;
		}

		void cbShowFilters_MouseLeave( object sender, EventArgs e ) {
			( sender as Control ).ForeColor = Color.Gray;
		}

		/// <summary>
		/// The chosen name is stored in the shared FilterOptions before returning. On cancel
		/// nothing is changed and userName is null.
		/// </summary>
		bool SelectUserName( out string userName ) {
			var userNameDialog = new UserNameDialog() {
				CommonCache = CommonCache,
			};
			if( userNameDialog.ShowDialog( this ) ) {
				CommonCache.FilterOptions.UserName = userNameDialog.UserName;
				userName = CommonCache.FilterOptions.UserName;
				return true;
			}
			userName = null;
			return false;
		}


		public void SetMCState(bool enabled){
			InitMC( enabled );
		}

		void InitMC( bool enabled ) {
			if( lvContentList.ContextMenu == null ) {
				lvContentList.ContextMenu = lvContextMenu;
			}
		}


		private void lvContentList_SelectedIndexChanged( object sender, EventArgs e ) {
			MainForm.InvalidateItemSelection();
			MainForm.ToggleItemCommandsEnabled( false );
		}

		private void lvContentList_ItemActivate( object sender, EventArgs e ) {
			mCommonCache.SetSelectedItem( -1 ); // Change to something else first to make sure there's a change here, otherwise we wouldn't receive a SelItemChanged event
			mCommonCache.SetSelectedItem( lvContentList.SelectedIndex );
		}

		private void lvContentList_MouseUp(object sender, MouseEventArgs e) {
		}



		#region LibraryContextMenu

		private void lvContextMenu_Popup( object sender, EventArgs e ) {
			ListViewItem item = lvContentList.FocusedItem;
			if( item == null || item.Index == -1 ) {
				miLibBrowse.Enabled = false;
				miLibDelete.Enabled = false;
				return;
			}
			miLibBrowse.Enabled = true;
			miLibDelete.Enabled = true;
		}

		private void miLibBrowse_Click( object sender, EventArgs e ) {
			ListViewItem item = lvContentList.FocusedItem;
			if( item == null || item.Index == -1 ) {
				return;
			}
			// With multiselect on and a selection present, the action covers the whole selection.
			// Otherwise it covers the focused item, selected or not.
			if( IsMultiselectEnabled ) {
				TrayItem[] selectedItems = GetSelectedItems();
				if( selectedItems.Length > 0 ) {
					TrayFilesHelper.BrowseItems( selectedItems, true );
					return;
				}
			}
			TrayFilesHelper.BrowseItem( mCommonCache.DisplayedItemsCache[item.Index], true );
		}

		private void miLibDelete_Click( object sender, EventArgs e ) {
			ListViewItem item = lvContentList.FocusedItem;
			if( item == null || item.Index == -1 ) {
				return;
			}
			if( IsMultiselectEnabled ) {
				TrayItem[] selectedItems = GetSelectedItems();
				if( selectedItems.Length > 0 ) {
					DeleteItems( selectedItems );
					return;
				}
			}
			DeleteItems( mCommonCache.DisplayedItemsCache[item.Index] );
		}


		int[] GetSelectedIndices() {
			ListView.SelectedIndexCollection selectedIndexCollection = lvContentList.SelectedIndices;
			if( selectedIndexCollection.Count > 0 ) {
				int[] indices = new int[selectedIndexCollection.Count];
				for( int i = 0; i < selectedIndexCollection.Count; i++ ) {
					indices[i] = selectedIndexCollection[i];
				}
				return indices;
			}
			return new int[0];
		}

		TrayItem[] GetSelectedItems() {
			ListView.SelectedIndexCollection selectedIndexCollection = lvContentList.SelectedIndices;
			if( selectedIndexCollection.Count > 0 ) {
				TrayItem[] selectedTrayItems = new TrayItem[selectedIndexCollection.Count];
				for( int i = 0; i < selectedIndexCollection.Count; i++ ) {
					selectedTrayItems[i] = mCommonCache.DisplayedItemsCache[selectedIndexCollection[i]];
				}
				return selectedTrayItems;
			}
			return new TrayItem[0];
		}

		void DeleteItems( params TrayItem[] trayItems ) {
			MainForm.DeleteItems( trayItems );
		}

		#endregion



		/// <summary>
		/// The slider runs from 0 to 2. The chosen value is saved to settings on every change.
		/// </summary>
		private void iconSizeBar_ValueChanged( object sender, EventArgs e ) {
			int barValue = iconSizeBar.Value;
			switch( barValue ) {
				case 0: {
						imageListTileSize.ImageSize = new Size( 116, 166 );
						break;
					}
				case 1: {
						imageListTileSize.ImageSize = new Size( 182, 211 );
						break;
					}
				case 2: {
						imageListTileSize.ImageSize = new Size( 248, 256 );
						break;
					}
				default:
					break;
			}
			Settings.Default.ThumbnailSize = barValue;
		}


		public int GetSelectedIndex() {
			return lvContentList.SelectedIndex;
		}




		public void SetSelectedItem( int index ) {
			lvContentList.BeginUpdate();
			// Clearing first leaves only index selected. An index of -1 leaves nothing selected.
			lvContentList.SelectedIndices.Clear();
			if( index != -1 ) {
				lvContentList.SelectedIndices.Add( index );
				if( lvContentList.FocusedItem != null ) {
					lvContentList.FocusedItem.Focused = false;
				}
				lvContentList.EndUpdate();

				lvContentList.EnsureVisible( index );
				lvContentList.Items[index].Focused = true;
			}
			lvContentList.EndUpdate();



		}


		public void SelectItems( int[] indices, bool ensureVisible = true, int focusedIndex = -1 ) {
			lvContentList.SelectedIndices.Clear();
			foreach( int index in indices ) {
				lvContentList.SelectedIndices.Add( index );
			}
			if( ensureVisible && indices.Length > 0 )
				EnsureItemVisible( indices[0] );
			if( focusedIndex != -1 )
				SetFocusedItem( focusedIndex );
		}

		public void UpdateFilters() {

		}



		bool ILibraryUI.Enabled { get => Enabled; set => Enabled = value; }
		bool ILibraryUI.Visible { get => Visible; set => Visible = value; }

		void ILibraryUI.BringToFront() {
			BringToFront();
		}

	}
}
