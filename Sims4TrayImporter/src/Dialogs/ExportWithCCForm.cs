/*
 * Shows the custom content found for one tray item as a grouped, checkable list. When the dialog
 * is accepted, it writes the checked files, their file sources, the compression level and optional
 * look-book references into the ExportWithCCDlg it was given. OnLoad builds the state images, then
 * LoadContentFiles asks CCTracker4 for the item's resources, sorts them, lets GroupItems sort them
 * into groups and link duplicates, and turns each group into CCItem nodes whose ListViewItems are
 * gathered group by group into the list. Fields carry data between these steps: userModsDir and
 * sizeFormats must be set before rows are built, and bodyTypes must be read before type labels are
 * made. OnFormClosing walks the checked rows, asks about duplicate resources and fills the dialog
 * object, while a slide-in settings panel edits the dialog's options and the custom-folder
 * settings, reloading the list when folders change.
 */
using DRASANEX.Sims4.Network.LotTemplatePB;
using Sims4;
using Sims4.GameInfo;
using Sims4.UserData;
using Sims4TrayImporter.CCTracking;
using Sims4TrayImporter.Controls;
using Sims4TrayImporter.Properties;
using Sims4TrayImporter.Standard.NativeMethods;
using Sims4TrayImporter.Themes;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;

using Color = System.Drawing.Color;
using IOShell = SeldaZa.IOShell;

namespace Sims4TrayImporter.Dialogs {
    /// <summary>
    /// Must be created through the public constructor, because OnLoad, the settings panel and
    /// OnFormClosing all read dlg without a null check.
    /// </summary>
    internal class ExportWithCCForm : Form {
		#region Constructor
		/// <summary>
		/// Read when the list loads and whenever the settings panel opens; written by the panel's
		/// toggles and by OnFormClosing.
		/// </summary>
		private readonly ExportWithCCDlg dlg;
		/// <summary>
		/// dlg supplies the tray item and receives the chosen files and options when the dialog
		/// closes.
		/// </summary>
		public ExportWithCCForm(ExportWithCCDlg dlg) : this() {
			this.dlg = dlg;
		}
		#endregion

		#region States
		/// <summary>
		/// These are indices into imDots: 0 and 1 are blank, and 2 to 8 are coloured dots.
		/// </summary>
		int State0_None;
		/// <summary>
		/// Rows store these numbers as ImageIndex, so CreateStateImages must draw its colours in
		/// this same order.
		/// </summary>
		int State1_None = 1;
		int State2_Red = 2;
		int State3_Orange = 3;
		int State4_Yellow = 4;
		int State5_Green = 5;
		int State6_Blue = 6;
		int State7_Purple = 7;
		int State8_Gray = 8;
		/// <summary>
		/// Text colours for the first column, picked per row by SetItemColors.
		/// </summary>
		Color StateText_Black = SystemColors.ControlText;
		Color StateText_Gray = Color.DimGray;
		Color StateText_Red = Color.Red;
		Color StateText_Green = Color.Green;
		/// <summary>
		/// Row backgrounds that SetItemColors uses for missing, duplicate and external rows.
		/// </summary>
		Color StateBg_Red = Color.MistyRose;
		Color StateBg_Gray = Color.WhiteSmoke;
		Color StateBg_Green = Color.Honeydew;
		/// <summary>
		/// Indent step for rows under a file; dependency rows add it to their parent row's indent.
		/// </summary>
		int iconPadding = 1;
		/// <summary>
		/// The same bitmaps that go into imDots, kept in one array: dots at 0 to 8 and rings at 9
		/// to 17.
		/// </summary>
		Image[] stateImages;
		#endregion

		#region Window State Variables
		/// <summary>
		/// These track the preview expansion so OnSizeChanged can tell the dialog's own resize from
		/// the user's.
		/// </summary>
		bool STATE_IsExpanding;
		/// <summary>
		/// Becomes true only after an expand has finished resizing.
		/// </summary>
		bool STATE_IsExpanded;
		/// <summary>
		/// Height to take off when collapsing; 0 makes the collapse subtract the current preview
		/// height instead.
		/// </summary>
		int STATE_ExpandHeight;
		#endregion

		#region Globals
		/// <summary>
		/// Mods folder path with a trailing separator, set by LoadContent before any row is
		/// coloured.
		/// </summary>
		string userModsDir;
		/// <summary>
		/// Unit labels from StringsLocale.SizeFormats split at '|', passed to every
		/// FileSizeConverter call.
		/// </summary>
		string[] sizeFormats;
		/// <summary>
		/// Part instance id to body type, set by ReadBodyTypes; while it is null, CAS rows get no
		/// body type in their label.
		/// </summary>
		Dictionary<ulong, Sims4.GameData.Enums.BodyType> bodyTypes;
		/// <summary>
		/// Groups and nodes of the current load; each LoadContentFiles call replaces it.
		/// </summary>
		CCList cc_list;
		/// <summary>
		/// Documents folder without a trailing separator, fetched once by GetShortDocumentsPath.
		/// </summary>
		private string docPath;
		/// <summary>
		/// Set once the settings panel has been shown.
		/// </summary>
		bool settingsShown;
		/// <summary>
		/// Filter for the open settings panel; a new one is made each time the panel opens, and it
		/// is removed when the panel hides or the form closes.
		/// </summary>
		IMessageFilter messageFilter;
		#endregion

		#region Setup
		/// <summary>
		/// Builds the controls and replaces the designer's texts and fonts; dlg is still null here,
		/// so nothing that reads it may be called from this constructor.
		/// </summary>
		private ExportWithCCForm() {
			InitializeComponent();
			// Takes the icon of the first open form, so another form must already be open.
			Icon = Application.OpenForms[0].Icon;
			// The list is filled through Items directly, so virtual mode and owner drawing are
			// turned off.
			lvContentList.VirtualMode = false;
			lvContentList.OwnerDrawMode = SeldaZa.Windows.Forms.ListViewAeroOwnerDrawMode.None;
			contentSizeFixer.ImageSize = new Size(1, lvContentList.Font.Height + 8);
			// The three action entries of the settings panel share one underlined copy of the form
			// font.
			Font fontUnderline = new Font(this.Font, this.Font.Style | FontStyle.Underline);
			menuCCFoldersManage.Font = fontUnderline;
			menuCCFoldersReset.Font = fontUnderline;
			menuDefaultValues.Font = fontUnderline;
			// Group headers of the settings panel use a copy of the form font scaled by 1.2.
			Font fontBold = SeldaZa.Drawing.FontHelper.Scale(this.Font, 1.2f, true);
			groupArchive.Font = fontBold;
			groupLookbook.Font = fontBold;
			groupCCFolders.Font = fontBold;
			lbInstruction.Font = ControlFonts.GetInstructionFont(this.Font, 1.3666f);
			lbInstruction.ForeColor = ControlColors.GroupHeader;
			menuTitle.Font = SeldaZa.Drawing.FontHelper.Scale(this.Font, 1.2f, true);

			// Every visible text is replaced with its localised string, so the designer texts
			// appear only in the designer.
			Text = StringsLocale.DlgExportWithCC_Title;
			btnCancel.Text = StringsLocale.Dlg_BtnCancel;
			btnExport.Text = StringsLocale.DlgExportWithCC_Export;
			lbCompression.Text = StringsLocale.Compression;
			btnSelectAll.Text = StringsLocale.Dlg_BtnSelectAll;
			cbSeparateArchive.Text = StringsLocale.DlgExportWithCC_Option1;
			colFileName.Text = StringsLocale.Column_FileName;
			colFileLocation.Text = StringsLocale.Column_FilePath;
			colFileSize.Text = StringsLocale.Column_FileSize;
			lbFooterNote.Text = StringsLocale.DlgExportWithCC_Note;
			lbInstruction.Text = StringsLocale.DlgExportWithCC_Desc2;
			lbDescription.Text = StringsLocale.DlgExportWithCC_Instruction;
			// The link text is the OpenXFolder pattern with "Mods" as its argument.
			lbDescriptionLink.Text = string.Format(StringsLocale.OpenXFolder, "Mods");
			miShowFile.Text = StringsLocale.FileView_Context1;
			btnMoreFiles.Text = StringsLocale.DlgExportWithCC_AddFiles;
			toolTip1.SetToolTip(linkSettings, StringsLocale.Settings);
			miEnableCCFolders.Text = StringsLocale.Menu_CCOn;
			miAddCCFolders.Text = StringsLocale.Menu_CCAdd;
			miResetCCFolders.Text = StringsLocale.Menu_CCReset;
			// The panel title is the localised Settings text in upper case.
			menuTitle.Text = StringsLocale.Settings.ToUpper();
			menuDefaultValues.Text = StringsLocale.SettingsDefault;
			groupArchive.Text = StringsLocale.Archive;
			groupLookbook.Text = StringsLocale.LookBook;
			groupCCFolders.Text = StringsLocale.CCFolders;
			menuArchiveSeparate.Text = StringsLocale.DlgExportWithCC_Option1;
			toolTip1.SetToolTip(menuArchiveSeparate, StringsLocale.DlgExportWithCC_Option1_Desc);
			menuLookbookAppend.Text = StringsLocale.Menu_LBOn;
			toolTip1.SetToolTip(menuLookbookAppend, StringsLocale.Menu_LBOn_Desc);
			menuLookbookImages.Text = StringsLocale.Menu_LBImages;
			toolTip1.SetToolTip(menuLookbookImages, StringsLocale.Menu_LBImages_Desc);
			menuLookbookOptimized.Text = StringsLocale.Menu_LBOptimized;
			toolTip1.SetToolTip(menuLookbookOptimized, StringsLocale.Menu_LBOptimized_Desc);
			menuCCFoldersEnabled.Text = StringsLocale.Menu_CCOn;
			toolTip1.SetToolTip(menuCCFoldersEnabled, StringsLocale.Menu_CCOn_Desc);
			menuCCFoldersManage.Text = StringsLocale.Menu_CCManage;
			menuCCFoldersReset.Text = StringsLocale.Menu_CCReset;
			missingModsNotification.Text = StringsLocale.DlgExportWithCC_Missing;
			toolTip1.SetToolTip(missingModsNotification, StringsLocale.DlgExportWithCC_Missing);
			expandPreview.Text = StringsLocale.DlgExportWithCC_Preview;

			// A blank or missing part keeps the designer text. The item order must not change,
			// because the index maps to CompressionLevel.
			string[] levels = StringsLocale.CompressionLevels.Split('|');
			cbCompression.BeginUpdate(); // From index 0: None, Normal, Optimal
			if (levels.Length > 0 && !string.IsNullOrWhiteSpace(levels[0])) {
				cbCompression.Items[0] = levels[0];
			}
			if (levels.Length > 1 && !string.IsNullOrWhiteSpace(levels[1])) {
				cbCompression.Items[1] = levels[1];
			}
			if (levels.Length > 2 && !string.IsNullOrWhiteSpace(levels[2])) {
				cbCompression.Items[2] = levels[2];
			}
			cbCompression.EndUpdate();
		}
		#endregion

		/// <summary>
		/// The compression index is set before loading so that LoadContentFiles can still override
		/// it for long lists.
		/// </summary>
		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			// The combo lists None, Normal, Optimal while CompressionLevel counts Optimal = 0,
			// Fastest = 1, NoCompression = 2, so 2 minus the level gives the index: Optimal 0
			// gives 2, Fastest 1 gives 1, NoCompression 2 gives 0. OnFormClosing applies the same
			// formula in reverse, so both must change together.
			cbCompression.SelectedIndex = 2 - (int)dlg.CompressionLevel;

			// The images are built before the list is filled, so the state indices point at
			// existing images.
			CreateStateImages();
			LoadFiles();
			// With AutoSave and nothing to list, the dialog is accepted without waiting for the
			// user.
			if (dlg.AutoSave && lvContentList.Items.Count == 0) {
				// If the form runs as a modal dialog this closes it, and OnFormClosing then finds
				// no checked rows, so dlg receives empty file and source arrays.
				this.DialogResult = DialogResult.OK;
			}

			// Recolours every link label of the form to the theme's link colours.
			ControlColors.ReplaceAllLinksColors(this, true);
		}

		/// <summary>
		/// Column widths are fixed once the form is visible, and focus moves to the list so keys
		/// act on it first.
		/// </summary>
		protected override void OnShown(EventArgs e) {
			base.OnShown(e);
			FixColumnWidths();
			lvContentList.Select();
		}

		/// <summary>
		/// Draws one filled dot per state, then one ring per state. Image i is the dot for state i
		/// and i + 9 is its ring. States 0 and 1 are transparent, so they stay blank. With a 13 px
		/// font the image is 17 x 22 and the dot is 13 px at y = 5.
		/// </summary>
		void CreateStateImages() {
			lvContentList.BeginUpdate();
			try {
				// GetHeight is truncated to whole pixels, so a 13.6 px font draws 13 px dots.
				int dotHeight = (int)lvContentList.Font.GetHeight();
				int imageHeight = dotHeight + 9;
				int imageWidth = dotHeight + 4;
				// x = 2 centres the dot across the width, which is dotHeight + 4.
				Rectangle clipMargin = new Rectangle(2, (int)Math.Ceiling((imageHeight - dotHeight) / 2f), dotHeight, dotHeight);

				// Clearing first keeps image i on state i if this runs again.
				imDots.Images.Clear();
				// Replaces the designer size of 1 x 20 before any image is added.
				imDots.ImageSize = new Size(imageWidth, imageHeight);

				// Draw dots
				Color[] colors = new Color[] {
					Color.Transparent,
					Color.Transparent,
					Color.FromArgb(unchecked((int)0xFFFF0000)),
					Color.FromArgb(unchecked((int)0xFFFF7D00)),
					Color.FromArgb(unchecked((int)0xFFFFC800)),
					Color.FromArgb(unchecked((int)0xFF00C800)),
					Color.FromArgb(unchecked((int)0xFF0096FF)),
					Color.FromArgb(unchecked((int)0xFFC80FA0)),
					Color.FromArgb(unchecked((int)0xFF9A9A9A)) };
				int colorCount = colors.Length;
				// Twice the colour count: 9 dots followed by 9 rings, 18 images in all.
				stateImages = new Image[colorCount*2];
				for (int i = 0; i < colorCount; i++) {
					// Premultiplied 32-bit ARGB keeps the smoothed edges translucent.
					Bitmap bitmap = new Bitmap(imageWidth, imageHeight, PixelFormat.Format32bppPArgb);
					using (Graphics g = Graphics.FromImage(bitmap)) {
						g.Clear(Color.Transparent);

						if (colors[i].A != 0) {
							g.PixelOffsetMode = PixelOffsetMode.HighQuality;
							g.CompositingQuality = CompositingQuality.HighQuality;
							g.SmoothingMode = SmoothingMode.HighQuality;
							using (SolidBrush brush = new SolidBrush(colors[i])) {
								g.FillEllipse(brush, clipMargin);
							}
						}

						// The bitmap outlives the using block; only the Graphics is disposed.
						imDots.Images.Add(bitmap);
						stateImages[i] = bitmap;
					}
				}

				// Draw circles
				clipMargin.Inflate(-1, -1);
				for (int i = 0; i < colorCount; i++) {
					Bitmap bitmap = new Bitmap(imageWidth, imageHeight, PixelFormat.Format32bppPArgb);
					using (Graphics g = Graphics.FromImage(bitmap)) {
						g.Clear(Color.Transparent);

						if (colors[i].A != 0) {
							g.PixelOffsetMode = PixelOffsetMode.HighQuality;
							g.CompositingQuality = CompositingQuality.HighQuality;
							g.SmoothingMode = SmoothingMode.HighQuality;
							// A 2 px ring in the state colour.
							using (Pen pen = new Pen(colors[i], 2f)) {
								g.DrawEllipse(pen, clipMargin);
							}
						}

						imDots.Images.Add(bitmap);
						stateImages[i + colorCount] = bitmap;
					}
				}

			} catch {
			}
			// The empty catch above lets this run even if drawing stops part way.
			lvContentList.EndUpdate();
		}

		/// <summary>
		/// Entries may carry a "1|" or "1," prefix, which is removed. The folders are sorted and
		/// de-duplicated ignoring case. Any exception or empty result gives an empty array, never
		/// null.
		/// </summary>
		static string[] GetCustomFolders() {
			try {
				if (Settings.Default.CustomSearchEnabled) {
					var custom_folders = Settings.Default.CustomSearchFolders;
					// Keeps entries that start with "1|" or "1,", and entries with neither '|' nor
					// ',' in their first two characters: "1|C:\CC" gives "C:\CC", "D:\CC" stays as
					// it is, and "0|C:\Old" is dropped.
					var folders = custom_folders?
						.Cast<string>()
						.Where(k => k.StartsWith("1|") || k.StartsWith("1,") || k.IndexOf('|', 0, 2) == -1 && k.IndexOf(',', 0, 2) == -1)
						.Select(k => (k.StartsWith("1|") || k.StartsWith("1,")) ? k.Substring(2) : k)
						.OrderBy(k => k)
						.Distinct(StringComparer.OrdinalIgnoreCase);
					if (folders != null && folders.Any()) {
						return folders.ToArray();
					}
				}
			} catch {
			}
			return new string[] { };
		}

		#region List View

		/// <summary>
		/// Maps part ids to body types from household sims' outfits, genetic parts and occult
		/// forms, and from mannequins in lot or room objects. A later source overwrites an earlier
		/// one for the same id. Each source has its own try block, so one bad source does not lose
		/// the others. The result is also stored in bodyTypes for the type column.
		/// </summary>
		Dictionary<ulong, Sims4.GameData.Enums.BodyType> ReadBodyTypes(TrayItem trayItem) {
			var results = new Dictionary<ulong, Sims4.GameData.Enums.BodyType>(20);

			// The household, blueprint and room parts can each be null when the tray item lacks
			// them, so each one is checked before use.
			TrayContentFileAll trayData = TrayContentFileAll.FromTrayItem(trayItem);
			if (trayData.HhContent != null) {
				try {
					// This try covers the whole sim loop, so a failure outside the inner blocks
					// ends reading for the remaining sims but keeps the entries already stored.
					foreach (var hhsim in trayData.HhContent.HhMetadata.FamilyAccount.Sims) {
						if (hhsim == null) {
							continue;
						}

						// Outfits: hhsim.Outfits.Outfits[i].Parts.Id, hhsim.Outfits.Outfits[i].Parts.Sdesc.BodyType
						try {
							// Null-conditional access skips sims without outfit data.
							var outfits = hhsim.Outfits?.Outfits;
							if (outfits != null) {
								foreach (var outfit in outfits) {
									try {
										int iMax = outfit.Parts.Ids.Length;
										for (int i = 0; i < iMax; i++) {
											// Ids and BodyTypes are paired by index. If BodyTypes
											// is shorter, the throw ends only this outfit and
											// keeps the entries read before it.
											results[outfit.Parts.Ids[i]] = outfit.BodyTypesList.BodyTypes[i];
										}
									} catch {
									}
								}
							}
						} catch {

						}

						// Genetic Data: hhsim.GeneticData.Parts.Parts.Sdesc.BodyType / (EA.Sims4.Persistence.Outfits.PartData) hhsim.GeneticData.PartsList.Parts[i].BodyType
						try {
							// Genetic parts hold the id and the body type on one element, so no
							// index pairing is needed; null entries are skipped.
							var parts = hhsim.GeneticData?.PartsList?.Parts;
							if (parts != null) {
								int iMax = parts.Length;
								for (int i = 0; i < iMax; i++) {
									if (parts[i] == null) {
										continue;
									}
									results[parts[i].Id] = parts[i].BodyType;
								}
							}
						} catch {
						}

						// Genetic Data (Supernatural): hhsim.Attributes.OccultTracker.OccultSimInfos[].GeneticData.PartsList.Parts[] .Sdesc.BodyType
						var occultTracker = hhsim.Attributes?.OccultTracker;
						// Occult forms are read only when the tracker says a form is available and
						// lists the forms.
						if (occultTracker != null && occultTracker.OccultFormAvailable && occultTracker.OccultSimInfos != null) {
							foreach (var occultAlternateFormData in occultTracker.OccultSimInfos) {
								// Outfits
								try {
									// One try covers every outfit of this form, so a failed
									// pairing ends the remaining outfits of the form, not only the
									// current one.
									var outfits = occultAlternateFormData.Outfits?.Outfits;
									if (outfits != null) {
										foreach (var outfit in outfits) {
											int iMax = outfit.Parts.Ids.Length;
											for (int i = 0; i < iMax; i++) {
												results[outfit.Parts.Ids[i]] = outfit.BodyTypesList.BodyTypes[i];
											}
										}
									}
								} catch {
								}

								// Genetic Data
								try {
									var parts = occultAlternateFormData.GeneticData?.PartsList?.Parts;
									if (parts != null) {
										int iMax = parts.Length;
										for (int i = 0; i < iMax; i++) {
											if (parts[i] == null) {
												continue;
											}
											results[parts[i].Id] = parts[i].BodyType;
										}
									}
								} catch {
								}
							}
						}
					}
				} catch {
				}
			}

			// Mannequin data is read only when the metadata reports mannequins. The objects are
			// picked by the definition ids listed below.
			uint mannequinCount = trayItem.Metadata.MannequinCount;
			if (mannequinCount > 0) {
				try {
					List<ulong> mann_ids = new List<ulong>() {
						71052,
						71054,
						71056,
						71059,
						75024,
						75025,
						75033,
						75034,
						75042,
						75045,
						75050,
						75051,
						78613,
						78628,
					};
					// Matching objects from the blueprint and from the room are gathered into one
					// list.
					var bp_mann_objects = new List<DRASANEX.Sims4.Network.LotTemplatePB.LotObject>();
					if (trayData.BpContent != null) {
						try {
							var objs = trayData.BpContent.BpMetadata.LotObjectList;
							bp_mann_objects.AddRange(
								objs.LotObjects.Where(k => mann_ids.Contains(k.ObjectDefGuid64)));
						} catch {
						}
					}
					if (trayData.RoContent != null) {
						try {
							var objs = trayData.RoContent.RoMetadata.LotObjectList;
							bp_mann_objects.AddRange(
								objs.LotObjects.Where(k => mann_ids.Contains(k.ObjectDefGuid64)));
						} catch {
						}
					}

					if (bp_mann_objects.Count > 0) {
						// Mannequins
						foreach (var mannRoomObj in bp_mann_objects) {
							// An object's attribute data can hold several entries; those without a
							// mannequin component give null and are skipped below.
							foreach (var mannAttrs in mannRoomObj.GetAttributes().Data.Select(k => k.PersistableMannequinComponent?.SimInfoData)) {
								if (mannAttrs == null) {
									continue;
								}

								// Outfits
								foreach (var outfit in mannAttrs.Outfits.Outfits) {
									int iMax = outfit.Parts.Ids.Length;
									for (int i = 0; i < iMax; i++) {
										results[outfit.Parts.Ids[i]] = outfit.BodyTypesList.BodyTypes[i];
									}
								}
							}
						}
					}

				} catch {
				}
			}

			// Also stored on the form, because the row builders read bodyTypes rather than this
			// return value.
			bodyTypes = results;
			return results;
		}

		/// <summary>
		/// Splits resources into the named groups, then by file location inside each group. These
		/// names must match the group names in cc_list, because LoadContentFiles looks groups up by
		/// them. The first resource seen for a key becomes the master and every later one is marked
		/// as its duplicate. FileOrigin is compared with &gt;=, so its member order decides which
		/// copy becomes the Parent.
		/// </summary>
		Dictionary<string, Dictionary<string, List<ResourceKeyRef>>> GroupItems(IEnumerable<ResourceKeyRef> cc_items) {
			// Each group maps a file location to the resources found at that location.
			Dictionary<string, Dictionary<string, List<ResourceKeyRef>>> groupedItems = new Dictionary<string, Dictionary<string, List<ResourceKeyRef>>> {
				{ "Mods - Matched", new Dictionary<string, List<ResourceKeyRef>>() },
				{ "Mods - Overrides", new Dictionary<string, List<ResourceKeyRef>>() },
				{ "Mods - Missing", new Dictionary<string, List<ResourceKeyRef>>() },
				{ "Custom Paths", new Dictionary<string, List<ResourceKeyRef>>() },
				{ "Internals", new Dictionary<string, List<ResourceKeyRef>>() },
				{ "Packs - Missing", new Dictionary<string, List<ResourceKeyRef>>() },
				{ "Originals", new Dictionary<string, List<ResourceKeyRef>>() },
			};
			// First copy seen for each resource key; because the input is sorted, this is the
			// lowest instance and type order copy.
			var resIndex = new Dictionary<DRASANEX.Sims4.Network.ResourceKeys.ResourceKey, ResourceKeyRef>(10);
			foreach (var k in cc_items) {
				// A key already in resIndex means this is a later copy of that resource.
				if (resIndex.TryGetValue(k.Key, out ResourceKeyRef master)) {
					k.IsDuplicate = true;
					// The master is flagged too, so every copy of the key counts as a duplicate.
					master.IsDuplicate = true;
					if (master.Duplicates == null) {
						master.Duplicates = new List<ResourceKeyRef>();
					}
					// Only the master holds the Duplicates list, which names every later copy.
					master.Duplicates.Add(k);
					// DuplicateMaster is set only on later copies, which is how the row builders
					// tell the master from its copies.
					k.DuplicateMaster = master;

					// A later copy gets the master as Parent when the master's origin is at or
					// above Premade; if the copy itself is below Premade, it then lands in Mods -
					// Overrides below.
					if (master.Origin >= Sims4TrayImporter.CCTracking.FileOrigin.Premade) {
						k.Parent = master;
					}
					// The master was placed in a group when it was first seen, so giving it a
					// Parent here does not move it; the row builders read this link later for the
					// orange dot.
					if (k.Origin >= Sims4TrayImporter.CCTracking.FileOrigin.Premade && master.Origin != k.Origin) {
						master.Parent = k;
					}
				} else {
					resIndex[k.Key] = k;
				}

				// The first matching branch wins. A blank location goes to Mods - Missing; Custom
				// and CommonFolder go to Custom Paths; a Parent with a lower origin means
				// Overrides; Common and Packs go to Originals; Deltas goes to Packs - Missing;
				// everything else counts as matched.
				string loc = k.Location;
				var fileOrigin = k.Origin;
				Dictionary<string, List<ResourceKeyRef>> resGroup;
				if (string.IsNullOrWhiteSpace(loc) && fileOrigin != Sims4TrayImporter.CCTracking.FileOrigin.Deltas) {
					if (fileOrigin == Sims4TrayImporter.CCTracking.FileOrigin.Deltas) {
						resGroup = groupedItems["Packs - Missing"];
					} else {
						resGroup = groupedItems["Mods - Missing"];
					}
				} else if (fileOrigin == Sims4TrayImporter.CCTracking.FileOrigin.Custom) {
					resGroup = groupedItems["Custom Paths"];
				} else if (fileOrigin == FileOrigin.CommonFolder) {
					resGroup = groupedItems["Custom Paths"];
				} else if (k.Parent != null && k.Origin < Sims4TrayImporter.CCTracking.FileOrigin.Premade) {
					resGroup = groupedItems["Mods - Overrides"];
				} else if (fileOrigin == Sims4TrayImporter.CCTracking.FileOrigin.Common || fileOrigin == Sims4TrayImporter.CCTracking.FileOrigin.Packs) {
					resGroup = groupedItems["Originals"];
				} else if (fileOrigin == Sims4TrayImporter.CCTracking.FileOrigin.Deltas) {
					resGroup = groupedItems["Packs - Missing"];
				} else {
					resGroup = groupedItems["Mods - Matched"];
				}

				// A null location is stored under "", so every missing resource shares one entry
				// in its group.
				string locKey = loc ?? "";
				// A new location gets a list sized for one resource.
				if (!resGroup.TryGetValue(locKey, out var resList)) {
					resGroup[locKey] = resList = new List<ResourceKeyRef>(1);
				}
				resList.Add(k);
			}
			return groupedItems;
		}

		/// <summary>
		/// Adds a row for one file straight to lvContentList and returns it, or null when the file
		/// name is blank. Several resources give a summary row without Tag or type; one resource
		/// gives a full row tagged with its ResourceKeyRef.
		/// </summary>
		ListViewItem CreateItem(string file, List<ResourceKeyRef> keyRefs, ListViewGroup lvGroup, Dictionary<DRASANEX.Sims4.Network.ResourceKeys.ResourceKey, List<ResourceKeyRef>> duplicateKeys) {
			string filename;
			string filedir;
			string filesize;
			if (!string.IsNullOrWhiteSpace(file)) {
				filename = Path.GetFileNameWithoutExtension(file);
				filedir = Path.GetDirectoryName(file);
				try {
					FileInfo fi = new FileInfo(file);
					// Size text in IEC units with the localised labels; a missing or unreadable
					// file shows "--".
					filesize = SeldaZa.IO.FileSizeConverter.ToString(fi.Length,
						SeldaZa.IO.FileSizeConverter.ByteUnit.B, SeldaZa.IO.FileSizeConverterOptions.IEC_KIB, sizeFormats);
				} catch {
					filesize = "--";
				}
			} else {
				filename = "";
				filedir = "";
				filesize = "--";
			}

			ListViewItem lvi;
			if (!string.IsNullOrWhiteSpace(filename)) {
				if (keyRefs.Count > 1) {
					// The folder column reads "folder (parent path)": "C:\A\B\x.package" gives "B
					// (C:\A)".
					lvi = new ListViewItem(new[] {
								filename,
								"",
								!string.IsNullOrWhiteSpace(filedir) ? string.Format("{0} ({1})", Path.GetFileName(filedir), Path.GetDirectoryName(filedir)) : "",
								filesize
							}, lvGroup) {
						// Named by the file path; BrowseFilesOLD reads the path back from Name.
						Name = file,
						Checked = true,
						UseItemStyleForSubItems = false,
					};
					lvi.SubItems[1].ForeColor = SystemColors.GrayText;
					lvi.SubItems[2].ForeColor = SystemColors.GrayText;
					lvi.SubItems[3].ForeColor = SystemColors.GrayText;

					// A duplicate whose Parent is missing or below Premade gets the orange dot.
					if (keyRefs[0].IsDuplicate) {
						if (keyRefs[0].Parent == null || keyRefs[0].Parent.Origin < Sims4TrayImporter.CCTracking.FileOrigin.Premade) {
							lvi.ImageIndex = State3_Orange;
						}
					}
					// -1 is the unset image index; only then does the group name decide the dot.
					if (lvi.ImageIndex == -1) {
						switch (lvi.Group.Name) {
							case "Mods - Matched": {
									lvi.ImageIndex = State6_Blue;
									break;
								}
							case "Mods - Overrides": {
									lvi.ImageIndex = State4_Yellow;
									break;
								}
							case "Mods - Missing": {
									lvi.ImageIndex = State2_Red;
									break;
								}
							case "Custom Paths": {
									lvi.ImageIndex = State5_Green;
									break;
								}
							case "Packs - Missing": {
									lvi.ImageIndex = State7_Purple;
									break;
								}
							case "Originals": {
									lvi.ImageIndex = State8_Gray;
									break;
								}
						}
					}

					lvContentList.Items.Add(lvi);
				} else {
					var keyRef = keyRefs[0];
					// The check state is decided before the row is made, and the call also records
					// this copy in duplicateKeys.
					bool check = ShouldCheckItem(keyRef, duplicateKeys);
					string typeStr;
					switch (keyRef.Key.Type) {
						case Sims4.GameData.PackageHelper.FileTypes.CASPART: {
								typeStr = "CAS";
								break;
							}
						case Sims4.GameData.PackageHelper.FileTypes.OBJCATALOG: {
								typeStr = "OBJ";
								break;
							}
						case Sims4.GameData.PackageHelper.FileTypes.TRAIT_DATA: {
								typeStr = "TRAIT_DATA";
								break;
							}
						// The all-ones type is shown as "???".
						case 0xFFFFFFFF: {
								typeStr = "???";
								break;
							}
						default: {
								typeStr = Sims4.GameData.PackageHelper.FileTypes.GetName(keyRef.Key.Type);
								break;
							}
					}
					// GetName's "INVALID" becomes " ??? "; the spaces are trimmed where the hex
					// type is appended.
					if (typeStr == "INVALID") {
						typeStr = " ??? ";
					}
					// CAS parts with a known body type get it appended without underscores: a
					// member named A_B shows as "CAS/AB".
					if (keyRef.Key.Type == Sims4.GameData.PackageHelper.FileTypes.CASPART && bodyTypes != null && bodyTypes.TryGetValue(keyRef.Key.Instance, out var bodyType)) {
						typeStr += "/" + ((Sims4.GameData.Enums.BodyType)bodyType).ToString().Replace("_", "");
					}

					// CAS and OBJ show the label alone; other types add the hex type, for example
					// "NAME (0x00000001)" for type 1.
					lvi = new ListViewItem(new[] {
								filename,
								keyRef.Key.Type == Sims4.GameData.PackageHelper.FileTypes.CASPART || keyRef.Key.Type == Sims4.GameData.PackageHelper.FileTypes.OBJCATALOG ? typeStr : string.Format("{0} (0x{1:X8})", typeStr, keyRef.Key.Type).Trim(),
								!string.IsNullOrWhiteSpace(filedir) ? string.Format("{0} ({1})", Path.GetFileName(filedir), Path.GetDirectoryName(filedir)) : "",
								filesize
							}, lvGroup) {
						Name = keyRef.Location,
						Checked = check,
						Tag = keyRef,
						UseItemStyleForSubItems = false
					};
					lvi.SubItems[1].ForeColor = SystemColors.GrayText;
					lvi.SubItems[2].ForeColor = SystemColors.GrayText;
					lvi.SubItems[3].ForeColor = SystemColors.GrayText;

					// lvFileCheck is false, so a top-level row never takes the gray dot meant for
					// rows under a file.
					SetItemColors(lvi, keyRef, null, false);

					// SetItemColors has already set the dot for missing, pack, delta and external
					// rows; the duplicate check can still replace it, and the group switch only
					// fills rows still at -1.
					if (keyRef.IsDuplicate) {
						if (keyRef.Parent == null || keyRef.Parent.Origin < Sims4TrayImporter.CCTracking.FileOrigin.Premade) {
							lvi.ImageIndex = State3_Orange;
						}
					}
					if (lvi.ImageIndex == -1) {
						switch (lvi.Group.Name) {
							case "Mods - Matched": {
									lvi.ImageIndex = State6_Blue;
									break;
								}
							case "Mods - Overrides": {
									lvi.ImageIndex = State4_Yellow;
									break;
								}
							case "Mods - Missing": {
									lvi.ImageIndex = State2_Red;
									break;
								}
							case "Custom Paths": {
									lvi.ImageIndex = State5_Green;
									break;
								}
							case "Packs - Missing": {
									lvi.ImageIndex = State7_Purple;
									break;
								}
							case "Originals": {
									lvi.ImageIndex = State8_Gray;
									break;
								}
						}
					}
					lvContentList.Items.Add(lvi);

					// Add Files ----
					LoadSubItems(keyRef, lvi, lvGroup);
				}
			} else {
				return null;
			}
			return lvi;
		}

		/// <summary>
		/// Adds one row per resource, indented under lvFile when one is given. Under a file the
		/// size column is blank and SetItemColors gives the row the gray dot.
		/// </summary>
		void CreateItems(List<ResourceKeyRef> keyRefs, ListViewItem lvFile, ListViewGroup lvGroup, Dictionary<DRASANEX.Sims4.Network.ResourceKeys.ResourceKey, List<ResourceKeyRef>> duplicateKeys) {
			int checkedTotal = 0;
			foreach (var keyRef in keyRefs) {
				string fileSize;
				if (lvFile == null && !string.IsNullOrWhiteSpace(keyRef.Location)) {
					try {
						// Without a file row, each resource shows the size of its own file.
						FileInfo fi = new FileInfo(keyRef.Location);
						fileSize = SeldaZa.IO.FileSizeConverter.ToString(fi.Length,
							SeldaZa.IO.FileSizeConverter.ByteUnit.B, SeldaZa.IO.FileSizeConverterOptions.IEC_KIB, sizeFormats);
					} catch {
						fileSize = "--";
					}
				} else {
					fileSize = lvFile == null ? "--" : "";
				}

				string typeStr;
				switch (keyRef.Key.Type) {
					case Sims4.GameData.PackageHelper.FileTypes.CASPART: {
							typeStr = "CAS";
							break;
						}
					case Sims4.GameData.PackageHelper.FileTypes.OBJCATALOG: {
							typeStr = "OBJ";
							break;
						}
					case Sims4.GameData.PackageHelper.FileTypes.TRAIT_DATA: {
							typeStr = "TRAIT_DATA";
							break;
						}
					case 0xFFFFFFFF: {
							typeStr = "???";
							break;
						}
					default: {
						typeStr = Sims4.GameData.PackageHelper.FileTypes.GetName(keyRef.Key.Type);
						break;
					}
				}
				if (typeStr == "INVALID") {
					typeStr = " ??? ";
				}
				if (keyRef.Key.Type == Sims4.GameData.PackageHelper.FileTypes.CASPART && bodyTypes != null && bodyTypes.TryGetValue(keyRef.Key.Instance, out var bodyType)) {
					typeStr += "/" + ((Sims4.GameData.Enums.BodyType)bodyType).ToString().Replace("_", "");
				}

				// duplicateKeys is shared with CreateItem, so across one load only the first copy
				// of each key that reaches it is checked.
				bool check = ShouldCheckItem(keyRef, duplicateKeys);
				if (check) {
					checkedTotal++;
				}
				var lvi = new ListViewItem(new[] {
							string.Format("0x{0:X16}", keyRef.Key.Instance),
							keyRef.Key.Type == Sims4.GameData.PackageHelper.FileTypes.CASPART || keyRef.Key.Type == Sims4.GameData.PackageHelper.FileTypes.OBJCATALOG ? typeStr : string.Format("{0} (0x{1:X8})", typeStr, keyRef.Key.Type).Trim(),
							"",
							fileSize
						}, lvGroup) {
					Name = keyRef.Location,
					Checked = check,
					Tag = keyRef,
					UseItemStyleForSubItems = false
				};
				lvi.SubItems[1].ForeColor = SystemColors.GrayText;
				lvi.SubItems[2].ForeColor = SystemColors.GrayText;
				lvi.SubItems[3].ForeColor = SystemColors.GrayText;
				if (lvFile != null) {
					lvi.IndentCount = 1;
				}
				// With lvFile set, the file row's text colour follows this row's.
				SetItemColors(lvi, keyRef, lvFile);

				lvContentList.Items.Add(lvi);

				// Add Files ----
				LoadSubItems(keyRef, lvi, lvGroup);
			}
			// A checked file row with no checked resource under it is unchecked.
			if (lvFile != null) {
				if (lvFile.Checked) {
					if (checkedTotal == 0) {
						lvFile.Checked = false;
					}
				}
			}
		}

		/// <summary>
		/// Checks every non-duplicate and only the first copy of each duplicated key that reaches
		/// it; the dictionary remembers the copies seen. Three copies of one key give true, false,
		/// false in call order.
		/// </summary>
		bool ShouldCheckItem(ResourceKeyRef keyRef, Dictionary<DRASANEX.Sims4.Network.ResourceKeys.ResourceKey, List<ResourceKeyRef>> duplicates) {
			if (keyRef.IsDuplicate) {
				if (!duplicates.TryGetValue(keyRef.Key, out var duplicateList)) {
					duplicates[keyRef.Key] = duplicateList = new List<ResourceKeyRef>() {
						keyRef,
					};
					return true;
				} else {
					duplicateList.Add(keyRef);
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// The first matching rule sets the colours: no location gives red; Common or Packs gives
		/// gray with green text; Deltas gives red; custom or outside Mods gives green; a duplicate
		/// gives a gray background. userModsDir must already be set and end with a separator. With
		/// lvFileCheck and a parent, the row always shows the gray dot.
		/// </summary>
		void SetItemColors(ListViewItem lvi, ResourceKeyRef keyRef, ListViewItem lvFile, bool lvFileCheck = true) {
			// Only column 0 and the background change with the state; the other columns are always
			// dim.
			lvi.SubItems[1].ForeColor = Color.DimGray;
			lvi.SubItems[2].ForeColor = Color.DimGray;
			lvi.SubItems[3].ForeColor = Color.DimGray;

			string loc = keyRef.Location;
			var fileOrigin = keyRef.Origin;
			// A null location marks a missing file and wins over every other rule.
			if (loc == null) {
				lvi.ImageIndex = State2_Red;
				lvi.BackColor = StateBg_Red;
				lvi.SubItems[0].ForeColor = StateText_Red;
			} else if (fileOrigin == FileOrigin.Common || fileOrigin == FileOrigin.Packs) {
				lvi.ImageIndex = State8_Gray;
				lvi.SubItems[0].ForeColor = StateText_Green;
			} else if (fileOrigin == FileOrigin.Deltas) {
				lvi.ImageIndex = State2_Red;
				lvi.SubItems[0].ForeColor = StateText_Red;
			} else if (keyRef.Origin == Sims4TrayImporter.CCTracking.FileOrigin.Custom || !loc.StartsWith(userModsDir)) {
				lvi.ImageIndex = State5_Green;
				lvi.BackColor = StateBg_Green;
				lvi.SubItems[0].ForeColor = StateText_Green;
			} else if (keyRef.Origin == FileOrigin.CommonFolder || !loc.StartsWith(userModsDir)) {
				lvi.ImageIndex = State5_Green;
				lvi.BackColor = StateBg_Green;
				lvi.SubItems[0].ForeColor = StateText_Green;
			} else if (keyRef.IsDuplicate) {
				if (keyRef.DuplicateMaster != null) {
					if (keyRef.Duplicates?.Count > 1) {
						lvi.ImageIndex = State3_Orange;
					}
				}
				lvi.BackColor = StateBg_Gray;
				lvi.SubItems[0].ForeColor = StateText_Gray;
			}

			// The parent file row takes the text colour of its last child.
			if (lvFile != null) {
				if (lvFile.SubItems[0].ForeColor != lvi.SubItems[0].ForeColor) {
					lvFile.SubItems[0].ForeColor = lvi.SubItems[0].ForeColor;
				}
			}
			if (lvFileCheck) {
				if (lvFile != null) {
					lvi.ImageIndex = State8_Gray;
				}
			}
		}

		void LoadSubItems(ResourceKeyRef keyRef, ListViewItem lvi, ListViewGroup lvg) {
		}
		#endregion

		#region Load
		/// <summary>
		/// Reloads the whole list from the dialog's tray item; the custom-folder handlers call it
		/// after changing settings.
		/// </summary>
		void LoadFiles() {
			LoadContent(dlg.TrayItem);
		}

		/// <summary>
		/// A null tray item leaves the list as it is.
		/// </summary>
		void LoadContent(TrayItem trayItem) {
			if (trayItem != null) {
				// sizeFormats is read again on every load.
				sizeFormats = StringsLocale.SizeFormats.Split('|');
				{
					// The Mods folder is read from the game installation on each load.
					userModsDir = Sims4.GameInfo.GameInstallation.UserDataModsDir;
					// The trailing separator stops a sibling such as "...\Mods Backup\x" from
					// matching "...\Mods" in the StartsWith checks.
					if (!(userModsDir.EndsWith("\\") || userModsDir.EndsWith("/"))) {
						userModsDir += Path.DirectorySeparatorChar;
					}
				}
				FormatLink(true);
				LoadContentFiles(trayItem, lvContentList);
			}
		}

		/// <summary>
		/// Rebuilds cc_list and the list view from scratch. Custom folders are read from settings
		/// on every call, so a settings change shows on the next reload.
		/// </summary>
		void LoadContentFiles(TrayItem trayItem, ListView listView) {
			var custom_folders = GetCustomFolders();

			var cc_items = new List<ResourceKeyRef>();
			var cc_tracker = new CCTracking.CCTracker4(true, true);
			try {
				// Custom search is allowed only when at least one folder passed the filter in
				// GetCustomFolders.
				cc_tracker.AllowCustomSearch = custom_folders.Any();
				cc_tracker.CustomSearchFolders = custom_folders;
			} catch {
			}

			cc_items.AddRange(cc_tracker.FindCC(trayItem));

			var file_list = new HashSet<string>();
			file_list.UnionWith(cc_items.Select(k => k.Location));
			// More than 100 distinct files switches to Normal and more than 200 to None,
			// overriding the level set in OnLoad. A null location counts as one entry in the set.
			if (file_list.Count > 100) {
				// For example, 150 distinct files select index 1 (Normal) and 250 select index 0
				// (None).
				cbCompression.SelectedIndex = file_list.Count > 200 ? 0 : 1;
			}

			// The order of this list decides which copy GroupItems takes as the duplicate master.
			// The first copy by instance, then type, wins, and ties keep the order FindCC
			// returned.
			var sorted_items = cc_items
				.OrderBy(k => k.Key.Instance)
				.ThenBy(k => k.Key.Type)
				.ToList();

			// Body types are read only for households and items with mannequins, and before any
			// row is made, because the type labels read bodyTypes; otherwise bodyTypes keeps what
			// an earlier load stored.
			if (trayItem.Metadata.Type == DRASANEX.Sims4.Network.Consts.ExchangeItemTypes.Household || trayItem.Metadata.MannequinCount > 0) {
				var results = ReadBodyTypes(trayItem);
			}

			// A new list model bound to the list view; nodes of an earlier load are dropped with
			// the old one.
			cc_list = new CCList() {
				View = listView,
			};
			// The default groups must carry the names GroupItems uses, since groups are looked up
			// by name below.
			cc_list.Groups.AddRange(CCList.CreateDefaultGroups());

			try {
				// One try covers all groups, so a failure stops adding nodes, but the list is
				// still rebuilt below from what was made.
				foreach (var categories in GroupItems(sorted_items)) {
					if (categories.Value.Count == 0) {
						continue;
					}
					// Looked up by the GroupItems name of the category.
					var group = cc_list.Groups[categories.Key];
					// Only groups above Default, up to and including Externals, get a view, and
					// ModsNotFound is excluded. Items in other categories are never listed and so
					// cannot be checked for export. The CCGroupCategory order therefore decides
					// what is shown.
					if (group.Category != CCGroupCategory.Default && group.Category != CCGroupCategory.ModsNotFound && group.Category <= CCGroupCategory.Externals) {
						// The ListViewGroup is made once per group and tagged with its CCGroup;
						// rows join it when created with group.View.
						if (group.View == null) {
							group.View = new ListViewGroup(group.Name, group.DisplayName) {
								Tag = group
							};
						}
						foreach (var cc in categories.Value) {
							// Reuses a file node that already exists in the group. A file with
							// several resources gets its own row, and its resources are attached
							// without rows of their own. A single-resource file becomes the
							// content row itself. If no node could be made because the name is
							// blank, the resources are added as top-level rows flagged NotFound.
							CCItem lvi_file = group.Items[cc.Key];
							if (lvi_file == null) {
								lvi_file = CreateItem(cc.Key, cc.Value, group);
							}
							// With createView false the resources get nodes but no rows of their
							// own; the file's summary row stands for them.
							if (cc.Value.Count > 1) {
								CreateItems(cc.Value, lvi_file, group, false);
							} else if (lvi_file == null) {
								CreateItems(cc.Value, lvi_file, group);
							}
						}
					}
				}
			} catch {

			}

			// The list is cleared and rebuilt from cc_list on every load. Rows get in only through
			// group.View.Items, which holds every ListViewItem created with that group.
			listView.BeginUpdate();
			listView.Items.Clear();
			listView.Groups.Clear();
			foreach (var group in cc_list.Groups) {
				// Counts and sizes for the group header.
				int filecount = 0;
				long size = 0;
				// The header counts content items directly in the group and inside file nodes. It
				// adds the sizes of file nodes and of their file sub-items.
				foreach (var item in group.Items) {
					if (item.IsContent) {
						filecount++;
					}
					// File nodes add their size, including summary nodes whose resources have no
					// rows.
					if (item.IsFile && item.FileInfo != null) {
						size += item.FileInfo.Length;
					}
					// Only Items are walked; dependency files kept in SubItems add nothing to the
					// header.
					if (item.IsFile && !item.IsContent && item.Items != null) {
						foreach (var subitem in item.Items) {
							if (subitem.IsContent) {
								filecount++;
							}
							if (subitem.IsFile && subitem.FileInfo != null) {
								size += subitem.FileInfo.Length;
							}
						}
					}
				}
				// Groups without a view are left out of the list.
				if (group.View != null) {
					group.View.Header = group.GetDisplayName(filecount, size);
					listView.Groups.Add(group.View);
					// AddRange follows the order in which rows were created with the group.
					listView.Items.AddRange(group.View.Items);
				}
			}
			// Makes each group header collapsible.
			ListViewExtensions.ListViewGroup_SetGroupCollapsible(listView);
			listView.EndUpdate();
		}

		/// <summary>
		/// Makes a row for a CCItem in its group: content rows take the gray dot, other rows the
		/// green one, and content that is not also a file is indented by iconPadding.
		/// </summary>
		ListViewItem CreateView(CCItem file, params string[] items_text) {
			ListViewItem lvItem = new ListViewItem(items_text, file.Group.View) {
				Name = file.Name,
				ImageIndex = file.IsContent ? State8_Gray : State5_Green,
				Tag = file,
				UseItemStyleForSubItems = false,
			};
			lvItem.SubItems[1].ForeColor = Color.DimGray;
			lvItem.SubItems[2].ForeColor = Color.DimGray;
			lvItem.SubItems[3].ForeColor = Color.DimGray;
			if (file.IsContent && !file.IsFile) {
				lvItem.IndentCount = iconPadding;
			}
			return lvItem;
		}

		/// <summary>
		/// Creates the node and row for one file of a group. Returns null when the name is blank or
		/// has no file name part; the caller then adds the resources as top-level NotFound nodes.
		/// </summary>
		CCItem CreateItem(string name, List<ResourceKeyRef> resources, CCGroup group) {
			if (!string.IsNullOrWhiteSpace(name)) {
				string filename = Path.GetFileNameWithoutExtension(name);
				string filedir = Path.GetDirectoryName(name);
				if (!string.IsNullOrWhiteSpace(filename)) {
					CCItem item = new CCItem(group) {
						IsFile = true,
						DisplayName = filename,
					};

					// The file is marked as a duplicate when its first resource is.
					if (resources[0].IsDuplicate) {
						item.Flags |= CCItemFlags.Duplicate;
					}
					// The FileInfo keeps the path even when the file cannot be read; length and
					// time then stay unset.
					item.FileInfo = new CCItem.CCItemFileInfo(name);
					try {
						FileInfo fi = new FileInfo(name);
						item.FileInfo.Length = fi.Length;
						item.FileInfo.LastWriteTime = fi.LastWriteTime;
						string filesize = SeldaZa.IO.FileSizeConverter.ToString(fi.Length,
						SeldaZa.IO.FileSizeConverter.ByteUnit.B, SeldaZa.IO.FileSizeConverterOptions.IEC_KIB, sizeFormats);
					} catch {
					}

					if (resources.Count == 1) {
						// A single-resource node is named "path|instance.type", for example
						// "...\a.package|0x00000000000004D2.0x00000001" for instance 1234 and type
						// 1. Windows paths cannot contain '|', so CreateNodeView cuts at the first
						// '|' to get the path back.
						name = (name ?? "").Trim() + "|" + string.Format("0x{0:X16}.0x{1:X8}", resources[0].Key.Instance, resources[0].Key.Type);
						item.IsContent = true;
						item.ReferenceOLD = resources[0];
					}
					item.Name = name;
					// OriginalIndex is the position at insertion: the third node in a group gets
					// 2.
					item.OriginalIndex = group.Items.Count;
					group.Items.Add(item);
					// CreateNodeView splits Name at '|' when IsContent is set, so both are
					// assigned before this call.
					CreateNodeView(item);
					if (item.IsContent) {
						// Dependencies are attached here only for single-resource nodes; resources
						// of larger files get theirs in CreateItems.
						if (resources[0].HasDependencies) {
							CreateSubItems(resources[0].DependencyReferences, item, group);
						}
					}
					return item;
				}
			}
			return null;
		}

		/// <summary>
		/// Each resource becomes a content item named "location|0x{instance}.0x{type}". When a
		/// parent is given, its View must already exist, because the parent's checkbox is adjusted
		/// at the end.
		/// </summary>
		List<CCItem> CreateItems(List<ResourceKeyRef> resources, CCItem parent, CCGroup group, bool createView = true) {
			var items = new List<CCItem>(resources.Count);
			int checkedTotal = 0;

			// Items is created on demand, so parents that never receive resources keep null.
			if (parent != null && parent.Items == null) {
				parent.Items = new List<CCItem>();
			}

			foreach (var keyRef in resources) {
				var resKey = keyRef.Key;
				var resItem = new CCItem(group, parent) {
					DisplayName = string.Format("0x{0:X16}.0x{1:X8}", resKey.Instance, resKey.Type),
				};
				// Name joins the location and the display name with '|', the same form CreateItem
				// uses for single-resource nodes.
				resItem.Name = keyRef.Location + "|" + resItem.DisplayName;
				resItem.ReferenceOLD = keyRef;

				resItem.IsContent = true;

				// Without a parent the resource stands alone in the group and is flagged NotFound.
				if (parent == null) {
					resItem.Flags |= CCItemFlags.NotFound;
				}

				string typeStr;
				// CASPART, SKINTONE and TRAIT_DATA are labelled "CAS/" plus a suffix; a CAS part
				// with no known body type shows "CAS/???".
				switch (resKey.Type) {
					case Sims4.GameData.PackageHelper.FileTypes.CASPART:
					case Sims4.GameData.PackageHelper.FileTypes.SKINTONE:
					case Sims4.GameData.PackageHelper.FileTypes.TRAIT_DATA: {
							typeStr = "CAS/";
							switch (resKey.Type) {
								case Sims4.GameData.PackageHelper.FileTypes.CASPART: {
										typeStr += bodyTypes != null && bodyTypes.TryGetValue(resKey.Instance, out var bodyType) ? ((Sims4.GameData.Enums.BodyType)bodyType).ToString().Replace("_", "") : "???";
										break;
									}
								case Sims4.GameData.PackageHelper.FileTypes.TRAIT_DATA: {
										typeStr += "Trait";
										break;
									}
								case Sims4.GameData.PackageHelper.FileTypes.SKINTONE: {
										typeStr += "Skintone";
										break;
									}
							}
							break;
						}
					default: {
							typeStr = Sims4.GameData.PackageHelper.FileTypes.GetName(resKey.Type);
							if (typeStr == "INVALID") {
								typeStr = "???";
							}
							break;
						}
				}

				// Only later copies have DuplicateMaster set, so non-duplicates and the master
				// copy start checked and the other copies start unchecked.
				bool check = !keyRef.IsDuplicate || keyRef.DuplicateMaster == null;
				if (check) {
					checkedTotal++;
				}

				if (createView) {
					// Sub-item 2 is the Type column, shown second through DisplayIndex; the folder
					// and size columns stay blank.
					var lvi = new ListViewItem(new[] {
								string.Format("0x{0:X16}", resKey.Instance),
								"",
								string.Format("{0} (0x{1:X8})", typeStr, resKey.Type).Trim(),
								""
							}, group.View) {
						Tag = resItem,
						UseItemStyleForSubItems = false,
						Checked = check
					};
					if (parent != null) {
						lvi.IndentCount = iconPadding;
					}
					// Passing the parent's row lets it take this row's text colour.
					SetItemColors(lvi, keyRef, parent?.View, true);
					resItem.View = lvi;
				}

				// Dependencies are built while resItem.View is either set or null, which decides
				// whose row they copy in CreateSubItems.
				if (keyRef.HasDependencies) {
					CreateSubItems(keyRef.DependencyReferences, resItem, group);
				}
				// Top-level nodes join the group; others join the parent's Items, and
				// OriginalIndex counts within that list.
				if (parent == null) {
					resItem.OriginalIndex = group.Items.Count;
					group.Items.Add(resItem);
				} else {
					resItem.OriginalIndex = parent.Items.Count;
					parent.Items.Add(resItem);
				}
				items.Add(resItem);
			}

			// A checked parent with no checked children is unchecked. An unchecked parent whose
			// children are all checked is checked.
			if (parent != null) {
				if (parent.View.Checked) {
					if (checkedTotal == 0) {
						parent.View.Checked = false;
					}
				} else if (parent.Items?.Count == checkedTotal) {
					parent.View.Checked = true;
				}
			}

			return items;
		}

		/// <summary>
		/// A dependency file node gets its own row unless a sibling of the parent already lists
		/// that file, and it is kept only when it holds at least one located resource.
		/// </summary>
		void CreateSubItems(List<ResourceKeyRef> resources, CCItem parent, CCGroup group) {
			// SubItems is created even when no dependency node survives.
			if (parent.SubItems == null) {
				parent.SubItems = new List<CCItem>();
			}
			// GetFileInfos formats sizes with sizeFormats, so it is filled if still null.
			if (sizeFormats == null) {
				sizeFormats = StringsLocale.SizeFormats.Split('|');
			}

			// Dependencies get one file node per FileSource. A null source is skipped.
			foreach (var sourceGroup in resources.GroupBy(k => k.FileSource)) {
				if (sourceGroup.Key == null) {
					continue;
				}

				try {
					// If the parent's own origin is below Premade (and is not CommonFolder),
					// dependencies that come from a source at or above Premade are left out of the
					// list.
					if (parent != null && parent.ReferenceOLD != null && parent.ReferenceOLD.Origin != FileOrigin.CommonFolder) {
						if (parent.ReferenceOLD != null && parent.ReferenceOLD.Origin < Sims4TrayImporter.CCTracking.FileOrigin.Premade) {
							if (sourceGroup.Key != null && sourceGroup.Key.Origin >= Sims4TrayImporter.CCTracking.FileOrigin.Premade) {
								continue;
							}
						}
					}
				} catch {

				}

				CCItem subFile = null;
				try {
					// Name is the full path, used below to spot a file that a sibling already
					// lists.
					subFile = new CCItem(group, parent) {
						DisplayName = Path.GetFileNameWithoutExtension(sourceGroup.Key.Name),
						Name = sourceGroup.Key.FullName,
						ReferenceOLD = null,
						IsFile = true,
						IsContent = false,
						IsAdditional = true,
					};

					if (parent == null) {
						subFile.Flags |= CCItemFlags.NotFound;
					}

					// Also sets subFile.FileInfo, which OnFormClosing reads as the file to export
					// when this row is checked.
					var sizeProps = GetFileInfos(sourceGroup.Key.FullName, subFile);
					ListViewItem lvParent = parent.View ?? parent.Parent.View;

					// A parent without a row borrows its own parent's row. If a sibling already
					// lists the same file, no second row is made for it.
					bool add = true;
					if (parent.View == null) {
						foreach (var k in parent.Parent.Items) {
							if (k.SubItems?.FirstOrDefault(k2 => k2.Name == subFile.Name) != null) {
								add = false;
							}
						}
					}

					if (add) {
						// Dependency rows are gray on WhiteSmoke, one indent step deeper than
						// lvParent, and start with lvParent's check state: under a row at indent 1
						// they sit at 2.
						var lvi = new ListViewItem(sizeProps, group.View) {
							Name = subFile.Name,
							Tag = subFile,
							UseItemStyleForSubItems = false,
							BackColor = Color.WhiteSmoke,
							ImageIndex = State8_Gray,
							IndentCount = iconPadding + lvParent.IndentCount,
							Checked = lvParent.Checked,
						};
						lvi.SubItems[0].ForeColor = Color.DimGray;
						lvi.SubItems[1].ForeColor = Color.Gray;
						lvi.SubItems[2].ForeColor = Color.Gray;
						lvi.SubItems[3].ForeColor = Color.Gray;
						subFile.View = lvi;
					}

					// Resources are ordered by instance, then by group.
					foreach (var res in sourceGroup.OrderBy(k => k.Key.Instance).ThenBy(k => k.Key.Group)) {
						try {
							string loc = res.Location;
							// Resources without a location get no node.
							if (loc == null) {
								continue;
							}
							var resKey = res.Key;
							// Here the second number of the display name is the key's Group, not
							// its Type.
							var resItem = new CCItem(group, subFile) {
								DisplayName = string.Format("0x{0:X16}.0x{1:X8}", resKey.Instance, resKey.Group),
							};
							resItem.Name = loc + "|" + resItem.DisplayName;
							resItem.ReferenceOLD = res;

							resItem.IsFile = false;
							resItem.IsContent = false;
							resItem.IsAdditional = true;

							if (subFile == null) {
								resItem.Flags |= CCItemFlags.NotFound;
							}
							// Items is created on the first resource that has a location.
							if (subFile.Items == null) {
								subFile.Items = new List<CCItem>();
							}
							subFile.Items.Add(resItem);
						} catch (Exception) {
						}
					}
				} catch {
				}

				// The file node is kept only if at least one resource with a location was added to
				// it.
				if (subFile.Items?.Count > 0) {
					parent.SubItems.Add(subFile);
				}
			}
		}

		/// <summary>
		/// Builds the row for a node from CreateItem: a file with several resources gets a summary
		/// row, and a single-resource node gets a content row with its type and check state.
		/// </summary>
		void CreateNodeView(CCItem node) {
			ListViewItem lvi;
			string filedir;
			string filedirname;
			string filedirshortname;
			string filesize;
			if (node.IsFile) {
				// A content node's path is the part of Name before '|': "C:\M\a.package|0x..."
				// gives "C:\M\a.package".
				string loc = node.IsContent ? node.Name.Substring(0, node.Name.IndexOf('|')) : null;
				filedir = Path.GetDirectoryName(loc ?? node.Name);
				filedirname = Path.GetFileName(filedir);
				// For "C:\Home\Documents\Games\Mods\a.package" the folder column reads "Mods
				// (Documents\Games)".
				filedirshortname = GetShortDocumentsPath(Path.GetDirectoryName(filedir));
				try {
					FileInfo fi = new FileInfo(loc ?? node.Name);
					filesize = SeldaZa.IO.FileSizeConverter.ToString(fi.Length,
							SeldaZa.IO.FileSizeConverter.ByteUnit.B, SeldaZa.IO.FileSizeConverterOptions.IEC_KIB, sizeFormats);
				} catch {
					filesize = "--";
				}
			} else {
				filedir = null;
				filedirname = null;
				filedirshortname = null;
				filesize = "";
			}

			if (node.IsFile && !node.IsContent) {
				// Summary rows start checked; CreateItems later unchecks them when none of their
				// resources is checked.
				bool check = true;
				lvi = new ListViewItem(new[] {
							node.DisplayName,
							filedir == null ? "" : string.Format("{0} ({1})", filedirname, filedirshortname),
							"",
							"",
							filesize
						}, node.Group.View) {
					Name = node.Name,
					Tag = node,
					UseItemStyleForSubItems = false,
					Checked = check,
				};
				lvi.SubItems[1].ForeColor = Color.DimGray;
				lvi.SubItems[2].ForeColor = Color.DimGray;
				lvi.SubItems[3].ForeColor = Color.DimGray;
			} else {
				var resKey = node.ReferenceOLD?.Key;
				string typeStr;
				// A node that is not a plain file is a content node, and CreateItem always sets
				// ReferenceOLD on those.
				switch (resKey.Type) {
					case Sims4.GameData.PackageHelper.FileTypes.CASPART:
					case Sims4.GameData.PackageHelper.FileTypes.SKINTONE:
					case Sims4.GameData.PackageHelper.FileTypes.TRAIT_DATA: {
							typeStr = "CAS/";
							switch (resKey.Type) {
								case Sims4.GameData.PackageHelper.FileTypes.CASPART: {
										typeStr += bodyTypes != null && bodyTypes.TryGetValue(resKey.Instance, out var bodyType) ? ((Sims4.GameData.Enums.BodyType)bodyType).ToString().Replace("_", "") : "???";
										break;
									}
								case Sims4.GameData.PackageHelper.FileTypes.TRAIT_DATA: {
										typeStr += "Trait";
										break;
									}
								case Sims4.GameData.PackageHelper.FileTypes.SKINTONE: {
										typeStr += "Skintone";
										break;
									}
							}
							break;
						}
					default: {
							typeStr = Sims4.GameData.PackageHelper.FileTypes.GetName(resKey.Type);
							if (typeStr == "INVALID") {
								typeStr = "???";
							}
							break;
						}
				}

				// Same rule as in CreateItems: only the master copy of a duplicate starts checked.
				bool check = !node.ReferenceOLD.IsDuplicate || node.ReferenceOLD.DuplicateMaster == null;
				lvi = new ListViewItem(new[] {
							node.DisplayName,
							filedir == null ? "" : string.Format("{0} ({1})", filedirname, filedirshortname),
							string.Format("{0} (0x{1:X8})", typeStr, resKey.Type).Trim(),
							filesize
						}, node.Group.View) {
					Name = node.Name,
					Tag = node,
					UseItemStyleForSubItems = false,
					Checked = check,
				};
				// No parent row is passed, so only this row's own colours change.
				SetItemColors(lvi, node.ReferenceOLD, null, false);
			}
			// Duplicates whose Parent is missing or below Premade get the orange dot. Category
			// colours apply only when no image is set yet; -1 means unset.
			if (node.ReferenceOLD?.IsDuplicate == true) {
				if (node.ReferenceOLD.Parent == null || node.ReferenceOLD.Parent.Origin < Sims4TrayImporter.CCTracking.FileOrigin.Premade) {
					lvi.ImageIndex = State3_Orange;
				}
			}
			if (lvi.ImageIndex == -1) {
				switch (node.Group.Category) {
					case CCGroupCategory.ModsMatched: {
							lvi.ImageIndex = State6_Blue;
							break;
						}
					case CCGroupCategory.ModsOverrides: {
							lvi.ImageIndex = State4_Yellow;
							break;
						}
					case CCGroupCategory.ModsNotFound: {
							lvi.ImageIndex = State2_Red;
							break;
						}
					case CCGroupCategory.Externals: {
							lvi.ImageIndex = State5_Green;
							break;
						}
					case CCGroupCategory.DLCsNotFound: {
							lvi.ImageIndex = State7_Purple;
							break;
						}
					case CCGroupCategory.Originals: {
							lvi.ImageIndex = State8_Gray;
							break;
						}
				}
			}
			// Stored so CreateItems and CreateSubItems can reach this row through the node's View.
			node.View = lvi;
		}

		/// <summary>
		/// Shortens a path to start at the Documents folder's own name. For example,
		/// "C:\Home\Documents\Games\Mods" gives "Documents\Games\Mods". The Documents folder
		/// itself, or any other path, is returned unchanged.
		/// </summary>
		string GetShortDocumentsPath(string path) {
			if (path != null) {
				// Fetched on first use and kept for the form's life.
				if (docPath == null) {
					docPath = GetDocumentsPath();
				}
				if (path.StartsWith(docPath, StringComparison.InvariantCultureIgnoreCase)) {
					// The Documents folder itself, with or without a trailing separator, falls
					// through unchanged.
					if (!path.TrimEnd('\\', '/').Equals(docPath, StringComparison.InvariantCultureIgnoreCase)) {
						// Cuts at the start of the folder's own name: for "C:\Home\Documents" (17
						// characters, name 9) the cut is at index 8, where "Documents" starts.
						string rel_path = path.Substring(docPath.Length - Path.GetFileName(docPath).Length).TrimStart('\\', '/');
						if (!string.IsNullOrWhiteSpace(rel_path)) {
							return rel_path;
						}
					}
				}
			}
			return path;
		}
		string GetDocumentsPath() {
			string path = GameInstallation.GetDocumentsDir();
			// Trailing separators are trimmed so the cut above lands on the first letter of the
			// folder name.
			return path?.TrimEnd('\\', '/') ?? "";
		}

		/// <summary>
		/// Returns the column texts: name, "folder (short parent)", upper-case extension and size.
		/// It also stores the file info on the item. A missing file shows "--".
		/// </summary>
		string[] GetFileInfos(string filename, CCItem item) {
			CCItem.CCItemFileInfo info = new CCItem.CCItemFileInfo(filename);
			string filesize;
			try {
				FileInfo fi = new FileInfo(filename);
				info.LastWriteTime = fi.LastWriteTime;
				info.Length = fi.Length;
				filesize = SeldaZa.IO.FileSizeConverter.ToString(fi.Length,
						SeldaZa.IO.FileSizeConverter.ByteUnit.B, SeldaZa.IO.FileSizeConverterOptions.IEC_KIB, sizeFormats);
			} catch {
				filesize = "--";
			}
			string filedir = Path.GetDirectoryName(filename);
			// The extension column drops the dot and is upper case: "a.package" gives "PACKAGE".
			var results = new string[] {
							Path.GetFileNameWithoutExtension(filename),
							string.Format("{0} ({1})", Path.GetFileName(filedir), GetShortDocumentsPath(Path.GetDirectoryName(filedir))),
							Path.GetExtension(filename).Trim('.').ToUpper(),
							filesize
						};
			// The item keeps the info even when the file is missing; only the name is set then.
			item.FileInfo = info;

			return results;
		}

		#endregion

		#region Handlers
		private void btnSelectAll_Click(object sender, EventArgs e) {
			lvContentList.BeginUpdate();
			SelectAllFiles();
			lvContentList.EndUpdate();
		}

		/// <summary>
		/// Selects (highlights) every row and leaves the check marks unchanged.
		/// </summary>
		private void SelectAllFiles() {
			int fileCount = lvContentList.VirtualMode ? lvContentList.VirtualListSize : lvContentList.Items.Count;

			if (lvContentList.VirtualMode) {
				for (int i = 0; i < fileCount; i++) {
					lvContentList.SelectedIndices.Add(i);
				}
			} else {
				for (int i = 0; i < fileCount; i++) {
					lvContentList.SelectedIndices.Add(i);
				}
			}
		}

		/// <summary>
		/// Gathers the checked rows only when the dialog is accepted by the user or by code, and
		/// fills dlg before the form closes. With AutoSave, the duplicate check and look-book
		/// references are skipped.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e) {
			if (this.DialogResult == DialogResult.OK && !e.Cancel) {
				// Closing through DialogResult, as Export and the AutoSave path in OnLoad do,
				// reports None.
				if (e.CloseReason == CloseReason.None || e.CloseReason == CloseReason.UserClosing) {
					// With the top check box cleared, no CC files are exported (see below).
					bool withCC = lbDescription.Checked;
					bool local = dlg.AutoSave;
					// The count is read once, so checks cannot change while the loop runs.
					int itemCount = lvContentList.CheckedIndices.Count;

					// File path to its FileSource; the values become dlg.FileSources.
					var result_files = new Dictionary<string, FileSource>();
					// Paths to export, sorted and de-duplicated ignoring case; they become
					// dlg.Filenames.
					var result_duplicates_file = new SortedSet<string>(StringComparer.OrdinalIgnoreCase);
					// Each resource key's checked copies, used for the duplicate warning and the
					// look-book references.
					var dupIndex = new Dictionary<DRASANEX.Sims4.Network.ResourceKeys.ResourceKey, HashSet<ResourceKeyRef>>();
					for (int i = 0; i < itemCount; i++) {
						// CheckedIndices holds positions in Items, so the row is looked up through
						// it.
						var lvi = lvContentList.Items[lvContentList.CheckedIndices[i]];
						if (lvi.Checked) {
							// Rows without a CCItem in Tag are ignored.
							if (lvi.Tag is CCItem cci) {
								if (cci.IsContent) {
									var ctype = cci.ReferenceOLD;
									string name = ctype.Location;
									result_duplicates_file.Add(name);
									// For content rows the last row with this path sets its
									// source, unlike file rows below, which only fill an empty
									// one.
									result_files[name] = ctype.FileSource;
									if (!local) {
										if (ctype != null) {
											if (!dupIndex.TryGetValue(ctype.Key, out var duplicateList)) {
												dupIndex[ctype.Key] = duplicateList = new HashSet<ResourceKeyRef>();
											}
											duplicateList.Add(ctype);
										}
									}
								} else if (cci.IsFile) {
									// File rows without a FileInfo name are ignored.
									if (cci.FileInfo?.Name != null) {
										result_duplicates_file.Add(cci.FileInfo.Name);
										// A file's source is set once, from the first non-null
										// value. If the node has no source of its own, the first
										// child's source is used.
										if (!result_files.TryGetValue(cci.FileInfo.Name, out var fs) || fs == null) {
											if (cci.ReferenceOLD?.FileSource == null) {
												var childSource = cci.Items?.FirstOrDefault()?.ReferenceOLD?.FileSource;
												result_files[cci.FileInfo.Name] = childSource;
											} else {
												result_files[cci.FileInfo.Name] = cci.ReferenceOLD.FileSource;
											}
										}

										// A checked file row counts every child resource; the
										// HashSet keeps a resource counted once if it is added
										// again.
										if (!local) {
											if (cci.Items != null) {
												foreach (var childItem in cci.Items) {
													if (!dupIndex.TryGetValue(childItem.ReferenceOLD.Key, out var duplicateList)) {
														dupIndex[childItem.ReferenceOLD.Key] = duplicateList = new HashSet<ResourceKeyRef>();
													}
													duplicateList.Add(childItem.ReferenceOLD);
												}
											}
										}
									}
								}
							}
						}
					}

					if (!local) {
						// If anything in the check throws, the collected files stay as they are
						// and no question is asked.
						try {
							if (dupIndex.Count > 0) {
								// Only keys with more than one checked copy are reported.
								var duplicates = dupIndex.Where(k => k.Value.Count > 1);
								if (duplicates.Count() > 0) {
									// The warning names at most 15 extra copies, then "...". Yes
									// keeps all copies, No drops all but the first copy of each
									// key, and Cancel keeps the dialog open.
									var duplicates_files = duplicates
										.SelectMany(k => k.Value.Skip(1))
										.Select(k => Path.GetFileName(k.Location));
									// With 20 extra copies the text lists 15 names, one per line,
									// then "..."; with 15 or fewer the final comma is trimmed.
									string strout = "";
									int maxDups = 0;
									foreach (var item in duplicates_files) {
										if (maxDups < 15) {
											strout += "'" + item + "'" + ",\r\n";
											maxDups++;
										} else {
											strout += "...";
											break;
										}
									}
									strout = strout.TrimEnd().TrimEnd(',');
									DialogResult msgResult = MessageBox.Show(
										this,
										StringsLocale.DupMsg1 + "\r\n" + strout + "\r\n\r\n" + StringsLocale.DupMsg2 + "\r\n",
										StringsLocale.Warning,
										MessageBoxButtons.YesNoCancel,
										MessageBoxIcon.Question
										);
									if (msgResult == DialogResult.Cancel) {
										// The form stays open, but the code below still writes
										// dlg; a later accept overwrites those values.
										e.Cancel = true;
									} else if (msgResult == DialogResult.No) {
										foreach (var item in duplicates) {
											foreach (var item_value in item.Value.Skip(1).ToList()) { // Removes all but 1 copy
												// A removed copy takes its whole file out of the
												// result, along with any other resources in that
												// file.
												result_duplicates_file.Remove(item_value.Location);
												result_files.Remove(item_value.Location);
												try {
													// Leaves the first copy as the only entry, so the
													// look-book reference below uses it.
													dupIndex[item_value.Key].Remove(item_value);
												} catch {
												}
											}
										}
									}
								}
							}
						} catch {

						}
						// Reached only without AutoSave, so dlg.References is not written in
						// AutoSave mode.
						if (dlg.CreateLookBook) {
							// Gives one reference per resource key: the first copy kept.
							dlg.References = dupIndex.Select(k => k.Value.FirstOrDefault()).ToArray();
						}
					}
					if (withCC) {
						// Filenames come out sorted, ignoring case.
						dlg.Filenames = result_duplicates_file.ToArray();
						// Filenames may still list files whose source is null; only sources are
						// filtered.
						dlg.FileSources = result_files.Values.Where(v => v != null).ToArray(); // CC only
					} else {
						// With the top box cleared, dlg receives empty arrays, never null.
						dlg.Filenames = new string[0]; // Saves no CC
						dlg.FileSources = new FileSource[0];
					}
					// Reverse of the OnLoad mapping: index 2 gives Optimal (0), 1 gives Fastest
					// (1), 0 gives NoCompression (2).
					dlg.CompressionLevel = (System.IO.Compression.CompressionLevel)(2 - cbCompression.SelectedIndex);
				}
			}
			// The FormClosing event is raised after dlg is filled.
			base.OnFormClosing(e);
		}

		/// <summary>
		/// Removes the menu filter so it does not outlive the form.
		/// </summary>
		protected override void OnFormClosed(FormClosedEventArgs e) {
			// messageFilter stays null if the settings panel never opened.
			if (messageFilter != null) {
				Application.RemoveMessageFilter(messageFilter);
			}
			base.OnFormClosed(e);
		}

		/// <summary>
		/// The show-file entry is enabled only while at least one row is selected.
		/// </summary>
		private void contextMenu1_Popup(object sender, EventArgs e) {
			this.miShowFile.Enabled = lvContentList.SelectedIndices.Count > 0;
		}

		private void miShowFile_Click(object sender, EventArgs e) {
			BrowseFiles();
		}

		/// <summary>
		/// Groups the selected rows by folder and opens each folder with those files selected. The
		/// path comes from the row's Name or, when Name is blank, from a ResourceKeyRef in Tag.
		/// </summary>
		void BrowseFilesOLD(bool checkexist) {
			var dictDirFiles = new Dictionary<string, List<string>>();
			for (int i = 0; i < lvContentList.SelectedItems.Count; i++) {
				try {
					var lvi = lvContentList.SelectedItems[i];

					List<string> list_item;
					string filename = lvi.Name;
					if (!string.IsNullOrWhiteSpace(filename)) {
						string dirname = Path.GetDirectoryName(filename);
						if (!dictDirFiles.TryGetValue(dirname, out list_item)) {
							dictDirFiles[dirname] = list_item = new List<string>(1);
						}
						list_item.Add(filename);
					} else if (lvi.Tag is ResourceKeyRef keyRef) {
						filename = keyRef.Location;
						if (!string.IsNullOrWhiteSpace(filename)) {
							string dirname = Path.GetDirectoryName(filename);
							if (!dictDirFiles.TryGetValue(dirname, out list_item)) {
								dictDirFiles[dirname] = list_item = new List<string>(1);
							}
							list_item.Add(filename);
						}
					}
				} catch {
				}
			}

			foreach (var item in dictDirFiles) {
				IOShell.Browse.OpenFolderAndSelectFiles(item.Key, item.Value.ToArray());
			}
		}

		/// <summary>
		/// Opens one Explorer window per folder and selects the chosen files in it. Folders that do
		/// not exist are skipped, and files must exist unless skipFilesExist is set. If nothing is
		/// collected, the Mods folder is opened instead.
		/// </summary>
		void BrowseFiles(bool skipFilesExist = false) {
			var dictDirFiles = new Dictionary<string, Tuple<HashSet<string>, int[]>>();
			for (int i = 0, iMax = lvContentList.SelectedItems.Count; i < iMax; i++) {
				try {
					var lvi = lvContentList.SelectedItems[i];

					Tuple<HashSet<string>, int[]> list_item;
					// Rows whose node has no FileInfo are skipped.
					if (lvi.Tag is CCItem item && item.FileInfo != null) {
						string filename = item.FileInfo.Name;
						if (!string.IsNullOrWhiteSpace(filename)) {
							string dirname = Path.GetDirectoryName(filename);
							if (Directory.Exists(dirname)) {
								if (!dictDirFiles.TryGetValue(dirname, out list_item)) {
									// Item2 is a one-element counter of files added for the
									// folder.
									dictDirFiles[dirname] = list_item = new Tuple<HashSet<string>, int[]>(new HashSet<string>(), new int[] { 0 });
								}
								// The folder entry is created even when none of its files is
								// added, so the Mods-folder fallback below then does not apply.
								if (skipFilesExist || File.Exists(filename)) {
									list_item.Item2[0]++;
									list_item.Item1.Add(filename);
								}
							}
						}
					}
				} catch {
				}
			}

			if (dictDirFiles.Count > 0) {
				foreach (var item in dictDirFiles) {
					// One folder window per folder, with its collected files selected.
					IOShell.Browse.OpenFolderAndSelectFiles(item.Key, item.Value.Item1.ToArray());
				}
			} else {
				// Fallback when no selected row points into an existing folder.
				IOShell.Browse.OpenFolder(GameInstallation.UserDataModsDir);
			}
		}

		private void lvContentList_MouseClick(object sender, MouseEventArgs e) {
			if (e.Button == MouseButtons.Right) {
				ListViewHitTestInfo hit = lvContentList.HitTest(e.Location);
				if (hit != null) {
					if (hit.Item != null) {
						// The clicked row is kept in the menu's Tag; BrowseFiles itself works on
						// the selected rows.
						contextMenu1.Tag = hit.Item;
						contextMenu1.Show(lvContentList, e.Location);
					}
				}
			}
		}

		void FormatLink(bool dolayout = false) {
		}

		private void label1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			// The description link opens the Mods folder.
			IOShell.Browse.OpenFolder(GameInstallation.UserDataModsDir);
		}

		/// <summary>
		/// LockWindowUpdate stops redrawing while the size changes. The DWM frame can differ from
		/// Bounds, so the difference is added back. This lets an expanded form fill the working
		/// area exactly, and the added height is remembered for collapsing.
		/// </summary>
		private void expandPreview_CheckedChanged(object sender, EventArgs e) {
			// Set first so that OnSizeChanged ignores the resizes this handler makes.
			STATE_IsExpanding = true;
			bool check = expandPreview.Checked;
			// Layout is suspended on both the form and rootLayout until size and visibility are
			// final.
			this.SuspendLayout();
			rootLayout.SuspendLayout();
			try {
				User32.LockWindowUpdate(this.Handle);
				// The preview's height plus its top and bottom margins.
				int previewHeight = previewLayout.Height + previewLayout.Margin.Vertical;
				Rectangle actualBounds = Bounds, windowBounds;
				// With DWM composition on, the visible frame can differ from Bounds, so the DWM
				// rectangle is used for the fitting checks.
				if (Dwm.DwmIsCompositionEnabled()) {
					Dwm.DwmGetWindowRect(this, out windowBounds);
				} else {
					windowBounds = this.Bounds;
				}
				// The working area is taken from the screen the form is on.
				var screen = Screen.FromControl(this);
				if (check) {
					// Only a normal window is resized; a maximised one just shows the preview.
					if (WindowState == FormWindowState.Normal) {
						Rectangle screenWorking = screen.WorkingArea;
						// If growing would reach the working area's height, the form takes the
						// whole working area instead, unless it is already that tall.
						if (windowBounds.Height + previewHeight >= screenWorking.Height) {
							if (windowBounds.Height < screenWorking.Height) {
								// The stored value is the working area height plus the gap between
								// Bounds and the DWM frame.
								STATE_ExpandHeight = screenWorking.Height + (actualBounds.Height - windowBounds.Height); // Remember it for resizing later
								actualBounds.Y = screenWorking.Y;
								actualBounds.Height = STATE_ExpandHeight;
							} else {
								STATE_ExpandHeight = 0;
							}
						} else {
							// If the form would run past the bottom of the screen, it moves up by
							// the overflow before growing.
							if (windowBounds.Bottom + previewHeight > screenWorking.Bottom) {
								// For example, a 400 px form ending at 1000 with a 90 px preview
								// and a working area ending at 1040 moves to y = 550 and grows to
								// 490.
								actualBounds.Y = screenWorking.Bottom - previewHeight - windowBounds.Height;
							}
							actualBounds.Height += previewHeight;
							STATE_ExpandHeight = previewHeight;
						}
						// Only Y and height change; the left edge and width stay.
						this.SetBounds(actualBounds.X, actualBounds.Y, actualBounds.Width, actualBounds.Height, BoundsSpecified.Y | BoundsSpecified.Height);
						this.GetNonCachedBounds(); // pump a WM_WINDOWPOSCHANGING/WM_WINDOWPOSCHANGED
					}
					// The preview is shown after resizing, so layout runs on the final size.
					previewLayout.Visible = true;
				} else {
					previewLayout.Visible = false;
					// As with expanding, only a normal window is resized.
					if (WindowState == FormWindowState.Normal) {
						// Collapsing removes the stored height, or the preview height when none is
						// stored, and only while the form is shorter than the working area.
						if (STATE_ExpandHeight != 0) {
							Rectangle screenWorking = screen.WorkingArea;
							if (actualBounds.Height < screenWorking.Height) {
								actualBounds.Height -= STATE_ExpandHeight;
								this.SetBounds(actualBounds.X, actualBounds.Y, actualBounds.Width, actualBounds.Height, BoundsSpecified.Height);
							}
						} else {
							Rectangle screenWorking = screen.WorkingArea;
							if (actualBounds.Height < screenWorking.Height) {
								actualBounds.Height -= previewHeight;
								this.SetBounds(actualBounds.X, actualBounds.Y, actualBounds.Width, actualBounds.Height, BoundsSpecified.Height);
							}
						}
						// Forgotten after collapsing, so the next expand starts fresh.
						STATE_ExpandHeight = 0;
					}
				}
			} catch {
			}
			rootLayout.ResumeLayout();
			this.ResumeLayout();
			// Redrawing resumes only after layout has caught up.
			User32.LockWindowUpdate(IntPtr.Zero);
			STATE_IsExpanded = check;
			// Cleared last, so OnSizeChanged treats the resizes above as the dialog's own.
			STATE_IsExpanding = false;
		}

		/// <summary>
		/// A resize by the user while expanded forgets the stored height, so collapsing then
		/// subtracts only the preview height.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e) {
			if (WindowState == FormWindowState.Normal) {
				if (!STATE_IsExpanding && STATE_IsExpanded && STATE_ExpandHeight != 0) {
					STATE_ExpandHeight = 0;
				}
			}
			base.OnSizeChanged(e);
		}

		private void linkSettings_Click(object sender, EventArgs e) {
			// Showing the panel raises menuSettings_VisibleChanged, which loads its values.
			menuSettings.Visible = true;
		}

		private void linkSettings_MouseEnter(object sender, EventArgs e) {
			// Hover highlight; MouseLeave restores the white form background.
			linkSettings.BackColor = SystemColors.Control;
		}

		private void linkSettings_MouseLeave(object sender, EventArgs e) {
			linkSettings.BackColor = Color.White;
		}

		/// <summary>
		/// Flips the menu check, stores it in the settings without saving them, and reloads the
		/// list.
		/// </summary>
		private void miEnableCCFolders_Click(object sender, EventArgs e) {
			bool enabled = miEnableCCFolders.Checked = !miEnableCCFolders.Checked;
			Settings.Default.CustomSearchEnabled = enabled;

			LoadFiles();
		}

		private void miAddCCFolders_Click(object sender, EventArgs e) {
			// The local dlg hides the dialog field inside this method.
			SettingsDialog dlg = new SettingsDialog();
			dlg.InitialPage = SettingsPageId.Folders;

			// The list is reloaded only when the dialog returns true and custom search is on.
			if (dlg.ShowDialog(this) && Settings.Default.CustomSearchEnabled) {
				LoadFiles();
			}
		}

		/// <summary>
		/// Clears all custom folders, restores recursive search, disables the feature, saves, then
		/// reloads the list.
		/// </summary>
		private void miResetCCFolders_Click(object sender, EventArgs e) {
			Settings.Default.CustomSearchFolders = null;
			Settings.Default.CustomSearchRecursive = true;
			Settings.Default.CustomSearchEnabled = false;
			miEnableCCFolders.Checked = false;
			Settings.Default.Save();

			LoadFiles();
		}

		private void contextMenuSettings_Popup(object sender, EventArgs e) {
			miEnableCCFolders.Click -= miEnableCCFolders_Click; // This will throw event 2 times if not unregistered
			miEnableCCFolders.Checked = ApplicationSettingsExtensions.GetValueOrDefault<bool>(Settings.Default, "CustomSearchEnabled");
			miEnableCCFolders.Click += miEnableCCFolders_Click;
		}

		/// <summary>
		/// The header column has to follow the notification's visibility.
		/// </summary>
		private void missingModsNotification_VisibleChanged(object sender, EventArgs e) {
			FixColumnWidths();
		}

		/// <summary>
		/// Column 2 takes the notification's width only while the notification is visible;
		/// otherwise it has zero width.
		/// </summary>
		void FixColumnWidths() {
			if (missingModsNotification.Visible) {
				headerLayout.ColumnStyles[2].Width = 0;
				headerLayout.ColumnStyles[2].SizeType = SizeType.AutoSize;
			} else {
				headerLayout.ColumnStyles[2].Width = 0;
				headerLayout.ColumnStyles[2].SizeType = SizeType.Absolute;
			}
		}

		// Settings

		private void menuSettings_VisibleChanged(object sender, EventArgs e) {
			if (menuSettings.Visible) {
				// Brought to the front so the panel draws over rootLayout.
				menuSettings.BringToFront();

				// The panel shows the dialog's current options each time it opens.
				menuArchiveSeparate.IsChecked = dlg.CreateSeparateArchives;
				menuLookbookAppend.IsChecked = dlg.CreateLookBook;
				menuLookbookImages.IsChecked = dlg.LookBookOptions.HasFlag(LookbookOptions.Images);
				// HasFlag reads each look-book option bit separately.
				menuLookbookOptimized.IsChecked = dlg.LookBookOptions.HasFlag(LookbookOptions.Optimized);
				// The handler is detached so setting the checkbox from settings does not reload
				// the files.
				menuCCFoldersEnabled.IsCheckedChanged -= menuSettings_IsCheckedChanged;
				menuCCFoldersEnabled.IsChecked = ApplicationSettingsExtensions.GetValueOrDefault<bool>(Settings.Default, "CustomSearchEnabled");
				menuCCFoldersEnabled.IsCheckedChanged += menuSettings_IsCheckedChanged;

				// A new filter is made on each opening, and the Remove call runs before Add.
				messageFilter = new MenuMessageFilter(menuSettings);
				Application.RemoveMessageFilter(messageFilter); // Prevents adding the filter twice
				Application.AddMessageFilter(messageFilter);
				// Focus moves into the panel so keys reach it.
				menuScrollLayout.Select();
				settingsShown = true;
			} else {
				// Hiding the panel removes the filter.
				Application.RemoveMessageFilter(messageFilter);
			}
		}

		private void menuClose_Click(object sender, EventArgs e) {
			menuSettings.Visible = false;
		}

		/// <summary>
		/// Each SettingButton's Tag picks the option it changes; unknown tags do nothing.
		/// </summary>
		private void menuSettings_IsCheckedChanged(object sender, EventArgs e) {
			var button = sender as SettingButton;
			switch (button.Tag as string) {
				case "Archive_Separate": {
						// Archive and look-book choices go only to dlg, not to the application
						// settings.
						dlg.CreateSeparateArchives = button.IsChecked;
						break;
					}
				case "Lookbook_Create": {
						// Images and Optimized can be changed only while Append is checked.
						menuLookbookImages.Enabled = menuLookbookAppend.IsChecked;
						menuLookbookOptimized.Enabled = menuLookbookAppend.IsChecked;
						dlg.CreateLookBook = button.IsChecked;
						break;
					}
				case "Lookbook_Images": {
						if (button.IsChecked) {
							// Bits are set or cleared one at a time, leaving the other option bit
							// as it was.
							dlg.LookBookOptions |= LookbookOptions.Images;
						} else {
							dlg.LookBookOptions &= ~LookbookOptions.Images;
						}
						break;
					}
				case "Lookbook_Optimized": {
						if (button.IsChecked) {
							dlg.LookBookOptions |= LookbookOptions.Optimized;
						} else {
							dlg.LookBookOptions &= ~LookbookOptions.Optimized;
						}
						break;
					}
				case "CCFolders_Enabled": {
						// Custom folders live in the application settings: the menu item and the
						// setting both follow this button, then the list reloads.
						bool check = menuCCFoldersEnabled.IsChecked;
						miEnableCCFolders.Checked = check;
						Settings.Default.CustomSearchEnabled = check;

						LoadFiles();
						break;
					}
				default: {
						break;
					}
			}
		}

		private void menuSettings_Click(object sender, EventArgs e) {
			// The sender's Tag selects the action.
			switch((sender as Button).Tag as string) {
				case "CCFolders_Manage": {
						// The menu filter is off while the settings dialog or message box is open,
						// and on again afterwards.
						Application.RemoveMessageFilter(messageFilter);
						// The local dlg hides the dialog field inside this case.
						SettingsDialog dlg = new SettingsDialog();

						if (dlg.ShowDialog(this, SettingsPageId.Folders) && Settings.Default.CustomSearchEnabled) {
							LoadFiles();
						}
						// The filter comes back after the modal dialog closes.
						Application.AddMessageFilter(messageFilter);
						break;
					}
				case "CCFolders_Reset": {
						Application.RemoveMessageFilter(messageFilter);

						// Reset asks first; on No nothing changes, but the filter is still
						// restored.
						if (MessageBox.Show(this, "This will remove all custom folders.\r\n\r\nAre you sure?", "Remove custom folders", MessageBoxButtons.YesNo) == DialogResult.Yes) {
							Settings.Default.CustomSearchFolders = null;
							Settings.Default.CustomSearchRecursive = true;
							Settings.Default.CustomSearchEnabled = false;
							miEnableCCFolders.Checked = false;
							// Saved at once, unlike the enable toggle, which changes the settings
							// without saving.
							Settings.Default.Save();

							LoadFiles();
						}
						Application.AddMessageFilter(messageFilter);
						break;
					}
				case "Global_Default": {
						// Unchecks every setting except custom folders. Each change raises
						// IsCheckedChanged, which writes the new value to dlg.
						foreach (var item in menuScrollLayout.Controls.OfType<SettingButton>()) {
							if (item.IsChecked) {
								string tagName = item.Tag as string;
								if (tagName != "CCFolders_Enabled") {
									// Clearing Append also disables Images and Optimized through
									// the same handler.
									item.IsChecked = false;
								}
							}
						}
						break;
					}
			}
		}

		/// <summary>
		/// While the settings panel is open, Escape or Enter with any modifier closes only the
		/// panel. Returning false before calling the base method keeps the Export and Cancel
		/// buttons from firing.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData) {
			if (menuSettings.Visible) {
				// Modifier bits are stripped, so Shift+Escape and Ctrl+Enter act like Escape and
				// Enter.
				Keys keyCode = keyData;
				if ((keyData & Keys.Shift) != 0) {
					keyCode &= ~Keys.Shift;
				}
				if ((keyData & Keys.Control) != 0) {
					keyCode &= ~Keys.Control;
				}
				if ((keyData & Keys.Alt) != 0) {
					keyCode &= ~Keys.Alt;
				}
				if (keyCode == Keys.Escape) {
					menuSettings.Visible = false;
					return false;
				} else if (keyCode == Keys.Enter) {
					menuSettings.Visible = false;
					return false;
				}
			}
			return base.ProcessDialogKey(keyData);
		}

		/// <summary>
		/// With this unchecked, the list is disabled and OnFormClosing exports no files.
		/// </summary>
		private void lbDescription_CheckedChanged(object sender, EventArgs e) {
			lvContentList.Enabled = lbDescription.Checked;
		}
		#endregion

		#region Designer
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btnSelectAll;
		private System.Windows.Forms.Button btnExport;
		private System.Windows.Forms.Button btnCancel;
		private SeldaZa.Windows.Forms.ListViewAeroNew lvContentList;
		private System.Windows.Forms.ColumnHeader colFileName;
		private System.Windows.Forms.ImageList contentSizeFixer;
		private System.Windows.Forms.LinkLabel lbDescriptionLink;
		private System.Windows.Forms.ColumnHeader colFileLocation;
		private System.Windows.Forms.Label lbFooterNote;
		private System.Windows.Forms.CheckBox cbSeparateArchive;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem miShowFile;
		private System.Windows.Forms.Button btnMoreFiles;
		private System.Windows.Forms.ColumnHeader colFileSize;
		private System.Windows.Forms.ImageList imDots;
		private System.Windows.Forms.TableLayoutPanel previewLayout;
		private SeldaZa.Windows.Forms.ImageBox prevImage;
		private System.Windows.Forms.Label prevTitle;
		private System.Windows.Forms.Label prevDesc;
		private System.Windows.Forms.Label prevPrice;
		private SeldaZa.Windows.Forms.ExpandButton expandPreview;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private System.Windows.Forms.ColumnHeader colResType;
		private System.Windows.Forms.LinkLabel missingModsNotification;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.LinkLabelv3 linkSettings;
		private System.Windows.Forms.ContextMenu contextMenuSettings;
		private System.Windows.Forms.MenuItem miEnableCCFolders;
		private System.Windows.Forms.MenuItem miAddCCFolders;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem miResetCCFolders;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.CheckBox cbLookbook;
		private System.Windows.Forms.CheckBox checkBox2;
		private System.Windows.Forms.CheckBox checkBox3;
		private System.Windows.Forms.Panel rootLayout;
		private System.Windows.Forms.TableLayoutPanel headerLayout;
		private System.Windows.Forms.CheckBox lbDescription;
		private System.Windows.Forms.Panel menuSettings;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Button menuBack;
		private System.Windows.Forms.Label menuTitle;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel menuScrollLayout;
		private SettingButton menuCCFoldersReset;
		private SettingButton menuCCFoldersManage;
		private SettingButton menuCCFoldersEnabled;
		private SettingButton groupCCFolders;
		private SettingButton menuLookbookOptimized;
		private SettingButton menuLookbookImages;
		private SettingButton menuLookbookAppend;
		private SettingButton groupLookbook;
		private SettingButton menuArchiveSeparate;
		private SettingButton groupArchive;
		private SettingButton menuDefaultValues;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label lbInstruction;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
		private System.Windows.Forms.Label lbCompression;
		private System.Windows.Forms.ComboBox cbCompression;
		private System.Windows.Forms.Panel pnSeparator;

		/// <summary>
		/// Disposes the components container, which holds the two image lists and the tooltip.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: rootLayout holds the header, the list and the bottom bars, while
		/// menuSettings docks right and stays hidden until the settings link is clicked. Export and
		/// Cancel carry DialogResult OK and Cancel and are the form's accept and cancel buttons.
		/// The list uses imDots as its small images and shows Type second through DisplayIndex.
		/// Select All, Add files, the option check boxes, the preview and the missing-mods link
		/// start hidden or disabled.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportWithCCForm));
			this.btnSelectAll = new System.Windows.Forms.Button();
			this.btnExport = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.contentSizeFixer = new System.Windows.Forms.ImageList(this.components);
			this.lbDescriptionLink = new System.Windows.Forms.LinkLabel();
			this.imDots = new System.Windows.Forms.ImageList(this.components);
			this.lbFooterNote = new System.Windows.Forms.Label();
			this.cbSeparateArchive = new System.Windows.Forms.CheckBox();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.miShowFile = new System.Windows.Forms.MenuItem();
			this.btnMoreFiles = new System.Windows.Forms.Button();
			this.previewLayout = new System.Windows.Forms.TableLayoutPanel();
			this.prevImage = new SeldaZa.Windows.Forms.ImageBox();
			this.prevTitle = new System.Windows.Forms.Label();
			this.prevDesc = new System.Windows.Forms.Label();
			this.prevPrice = new System.Windows.Forms.Label();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.expandPreview = new SeldaZa.Windows.Forms.ExpandButton();
			this.lbCompression = new System.Windows.Forms.Label();
			this.cbCompression = new System.Windows.Forms.ComboBox();
			this.pnSeparator = new System.Windows.Forms.Panel();
			this.missingModsNotification = new System.Windows.Forms.LinkLabel();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.cbLookbook = new System.Windows.Forms.CheckBox();
			this.checkBox2 = new System.Windows.Forms.CheckBox();
			this.checkBox3 = new System.Windows.Forms.CheckBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.linkSettings = new System.Windows.Forms.LinkLabelv3();
			this.contextMenuSettings = new System.Windows.Forms.ContextMenu();
			this.miEnableCCFolders = new System.Windows.Forms.MenuItem();
			this.miAddCCFolders = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.miResetCCFolders = new System.Windows.Forms.MenuItem();
			this.rootLayout = new System.Windows.Forms.Panel();
			this.lvContentList = new SeldaZa.Windows.Forms.ListViewAeroNew();
			this.colFileName = new System.Windows.Forms.ColumnHeader();
			this.colFileLocation = new System.Windows.Forms.ColumnHeader();
			this.colResType = new System.Windows.Forms.ColumnHeader();
			this.colFileSize = new System.Windows.Forms.ColumnHeader();
			this.headerLayout = new System.Windows.Forms.TableLayoutPanel();
			this.lbInstruction = new System.Windows.Forms.Label();
			this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
			this.lbDescription = new System.Windows.Forms.CheckBox();
			this.menuSettings = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.menuScrollLayout = new System.Windows.Forms.Panel();
			this.menuCCFoldersReset = new SettingButton();
			this.menuCCFoldersManage = new SettingButton();
			this.menuCCFoldersEnabled = new SettingButton();
			this.groupCCFolders = new SettingButton();
			this.menuLookbookOptimized = new SettingButton();
			this.menuLookbookImages = new SettingButton();
			this.menuLookbookAppend = new SettingButton();
			this.groupLookbook = new SettingButton();
			this.menuArchiveSeparate = new SettingButton();
			this.groupArchive = new SettingButton();
			this.menuDefaultValues = new SettingButton();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.menuBack = new System.Windows.Forms.Button();
			this.menuTitle = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.previewLayout.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.prevImage)).BeginInit();
			this.tableLayoutPanel2.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			this.rootLayout.SuspendLayout();
			this.headerLayout.SuspendLayout();
			this.flowLayoutPanel2.SuspendLayout();
			this.menuSettings.SuspendLayout();
			this.menuScrollLayout.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnSelectAll
			// 
			this.btnSelectAll.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.btnSelectAll.AutoSize = true;
			this.btnSelectAll.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnSelectAll.Location = new System.Drawing.Point(70, 6);
			this.btnSelectAll.Margin = new System.Windows.Forms.Padding(0, 3, 6, 3);
			this.btnSelectAll.Name = "btnSelectAll";
			this.btnSelectAll.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
			this.btnSelectAll.Size = new System.Drawing.Size(110, 23);
			this.btnSelectAll.TabIndex = 5;
			this.btnSelectAll.Text = "Select All";
			this.btnSelectAll.UseVisualStyleBackColor = true;
			this.btnSelectAll.Visible = false;
			this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
			// 
			// btnExport
			// 
			this.btnExport.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.btnExport.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnExport.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnExport.Location = new System.Drawing.Point(524, 6);
			this.btnExport.Name = "btnExport";
			this.btnExport.Size = new System.Drawing.Size(75, 23);
			this.btnExport.TabIndex = 1;
			this.btnExport.Text = "Export";
			this.btnExport.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnCancel.Location = new System.Drawing.Point(605, 6);
			this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 0;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// contentSizeFixer
			// 
			this.contentSizeFixer.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.contentSizeFixer.ImageSize = new System.Drawing.Size(1, 20);
			this.contentSizeFixer.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// lbDescriptionLink
			// 
			this.lbDescriptionLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.lbDescriptionLink.AutoSize = true;
			this.lbDescriptionLink.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lbDescriptionLink.Location = new System.Drawing.Point(192, 4);
			this.lbDescriptionLink.Margin = new System.Windows.Forms.Padding(0, 2, 3, 3);
			this.lbDescriptionLink.Name = "lbDescriptionLink";
			this.lbDescriptionLink.Size = new System.Drawing.Size(91, 13);
			this.lbDescriptionLink.TabIndex = 2;
			this.lbDescriptionLink.TabStop = true;
			this.lbDescriptionLink.Text = "Open Mods folder";
			this.lbDescriptionLink.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbDescriptionLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.label1_LinkClicked);
			// 
			// imDots
			// 
			this.imDots.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imDots.ImageSize = new System.Drawing.Size(1, 20);
			this.imDots.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// lbFooterNote
			// 
			this.lbFooterNote.AutoSize = true;
			this.lbFooterNote.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.lbFooterNote.ForeColor = System.Drawing.Color.DimGray;
			this.lbFooterNote.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lbFooterNote.Location = new System.Drawing.Point(0, 437);
			this.lbFooterNote.Name = "lbFooterNote";
			this.lbFooterNote.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
			this.lbFooterNote.Size = new System.Drawing.Size(363, 16);
			this.lbFooterNote.TabIndex = 5;
			this.lbFooterNote.Text = "Note: Make sure that you are allowed to share contents from other creators.";
			this.lbFooterNote.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// cbSeparateArchive
			// 
			this.cbSeparateArchive.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.cbSeparateArchive.AutoSize = true;
			this.cbSeparateArchive.Enabled = false;
			this.cbSeparateArchive.Location = new System.Drawing.Point(3, 6);
			this.cbSeparateArchive.Margin = new System.Windows.Forms.Padding(3, 3, 6, 3);
			this.cbSeparateArchive.Name = "cbSeparateArchive";
			this.cbSeparateArchive.Size = new System.Drawing.Size(120, 17);
			this.cbSeparateArchive.TabIndex = 4;
			this.cbSeparateArchive.Text = "As separate archive";
			this.cbSeparateArchive.UseVisualStyleBackColor = true;
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.miShowFile});
			this.contextMenu1.Popup += new System.EventHandler(this.contextMenu1_Popup);
			// 
			// miShowFile
			// 
			this.miShowFile.Index = 0;
			this.miShowFile.Text = "Show containing folder ...";
			this.miShowFile.Click += new System.EventHandler(this.miShowFile_Click);
			// 
			// btnMoreFiles
			// 
			this.btnMoreFiles.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.btnMoreFiles.AutoSize = true;
			this.btnMoreFiles.Enabled = false;
			this.btnMoreFiles.Location = new System.Drawing.Point(186, 6);
			this.btnMoreFiles.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
			this.btnMoreFiles.Name = "btnMoreFiles";
			this.btnMoreFiles.Padding = new System.Windows.Forms.Padding(20, 0, 20, 0);
			this.btnMoreFiles.Size = new System.Drawing.Size(106, 23);
			this.btnMoreFiles.TabIndex = 4;
			this.btnMoreFiles.Text = "Add files...";
			this.btnMoreFiles.UseVisualStyleBackColor = true;
			// 
			// previewLayout
			// 
			this.previewLayout.ColumnCount = 2;
			this.previewLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.previewLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.previewLayout.Controls.Add(this.prevImage, 0, 0);
			this.previewLayout.Controls.Add(this.prevTitle, 1, 0);
			this.previewLayout.Controls.Add(this.prevDesc, 1, 1);
			this.previewLayout.Controls.Add(this.prevPrice, 1, 2);
			this.previewLayout.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.previewLayout.Location = new System.Drawing.Point(0, 347);
			this.previewLayout.Name = "previewLayout";
			this.previewLayout.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
			this.previewLayout.RowCount = 2;
			this.previewLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.previewLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.previewLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.previewLayout.Size = new System.Drawing.Size(680, 90);
			this.previewLayout.TabIndex = 14;
			this.previewLayout.Visible = false;
			// 
			// prevImage
			// 
			this.prevImage.Location = new System.Drawing.Point(0, 3);
			this.prevImage.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
			this.prevImage.Name = "prevImage";
			this.previewLayout.SetRowSpan(this.prevImage, 3);
			this.prevImage.Size = new System.Drawing.Size(80, 84);
			this.prevImage.TabIndex = 0;
			this.prevImage.Visible = false;
			// 
			// prevTitle
			// 
			this.prevTitle.AutoSize = true;
			this.prevTitle.Location = new System.Drawing.Point(86, 3);
			this.prevTitle.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
			this.prevTitle.Name = "prevTitle";
			this.prevTitle.Size = new System.Drawing.Size(32, 13);
			this.prevTitle.TabIndex = 0;
			this.prevTitle.Text = "{titre}";
			this.prevTitle.Visible = false;
			// 
			// prevDesc
			// 
			this.prevDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.prevDesc.AutoSize = true;
			this.prevDesc.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.prevDesc.Location = new System.Drawing.Point(86, 19);
			this.prevDesc.Name = "prevDesc";
			this.prevDesc.Size = new System.Drawing.Size(591, 13);
			this.prevDesc.TabIndex = 1;
			this.prevDesc.Text = "{desc}";
			this.prevDesc.Visible = false;
			// 
			// prevPrice
			// 
			this.prevPrice.AutoSize = true;
			this.prevPrice.Location = new System.Drawing.Point(86, 74);
			this.prevPrice.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
			this.prevPrice.Name = "prevPrice";
			this.prevPrice.Size = new System.Drawing.Size(38, 13);
			this.prevPrice.TabIndex = 2;
			this.prevPrice.Text = "{price}";
			this.prevPrice.Visible = false;
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.AutoSize = true;
			this.tableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel2.ColumnCount = 10;
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel2.Controls.Add(this.btnSelectAll, 2, 0);
			this.tableLayoutPanel2.Controls.Add(this.expandPreview, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.btnCancel, 9, 0);
			this.tableLayoutPanel2.Controls.Add(this.btnExport, 8, 0);
			this.tableLayoutPanel2.Controls.Add(this.btnMoreFiles, 3, 0);
			this.tableLayoutPanel2.Controls.Add(this.lbCompression, 5, 0);
			this.tableLayoutPanel2.Controls.Add(this.cbCompression, 6, 0);
			this.tableLayoutPanel2.Controls.Add(this.pnSeparator, 7, 0);
			this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 312);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
			this.tableLayoutPanel2.RowCount = 1;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel2.Size = new System.Drawing.Size(680, 35);
			this.tableLayoutPanel2.TabIndex = 1;
			// 
			// expandPreview
			// 
			this.expandPreview.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.expandPreview.AutoSize = true;
			this.expandPreview.Location = new System.Drawing.Point(0, 8);
			this.expandPreview.Margin = new System.Windows.Forms.Padding(0, 2, 6, 3);
			this.expandPreview.Name = "expandPreview";
			this.expandPreview.Size = new System.Drawing.Size(74, 23);
			this.expandPreview.TabIndex = 6;
			this.expandPreview.Text = "Preview";
			this.expandPreview.UseVisualStyleBackColor = true;
			this.expandPreview.Visible = false;
			this.expandPreview.CheckedChanged += new System.EventHandler(this.expandPreview_CheckedChanged);
			// 
			// lbCompression
			// 
			this.lbCompression.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.lbCompression.AutoSize = true;
			this.lbCompression.Location = new System.Drawing.Point(349, 11);
			this.lbCompression.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.lbCompression.Name = "lbCompression";
			this.lbCompression.Size = new System.Drawing.Size(70, 13);
			this.lbCompression.TabIndex = 2;
			this.lbCompression.Text = "Compression:";
			// 
			// cbCompression
			// 
			this.cbCompression.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.cbCompression.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbCompression.FormattingEnabled = true;
			this.cbCompression.Items.AddRange(new object[] {
			"None",
			"Normal",
			"Optimal (*)"});
			this.cbCompression.Location = new System.Drawing.Point(419, 7);
			this.cbCompression.Margin = new System.Windows.Forms.Padding(0, 3, 4, 3);
			this.cbCompression.Name = "cbCompression";
			this.cbCompression.Size = new System.Drawing.Size(91, 21);
			this.cbCompression.TabIndex = 3;
			// 
			// pnSeparator
			// 
			this.pnSeparator.BackColor = System.Drawing.SystemColors.AppWorkspace;
			this.pnSeparator.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnSeparator.Location = new System.Drawing.Point(517, 6);
			this.pnSeparator.Name = "pnSeparator";
			this.pnSeparator.Size = new System.Drawing.Size(1, 23);
			this.pnSeparator.TabIndex = 7;
			// 
			// missingModsNotification
			// 
			this.missingModsNotification.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.missingModsNotification.AutoSize = true;
			this.headerLayout.SetColumnSpan(this.missingModsNotification, 2);
			this.missingModsNotification.Location = new System.Drawing.Point(606, 31);
			this.missingModsNotification.Margin = new System.Windows.Forms.Padding(3, 2, 0, 3);
			this.missingModsNotification.Name = "missingModsNotification";
			this.missingModsNotification.Size = new System.Drawing.Size(74, 13);
			this.missingModsNotification.TabIndex = 3;
			this.missingModsNotification.TabStop = true;
			this.missingModsNotification.Text = "Missing Mods!";
			this.toolTip1.SetToolTip(this.missingModsNotification, resources.GetString("missingModsNotification.ToolTip"));
			this.missingModsNotification.Visible = false;
			this.missingModsNotification.VisibleChanged += new System.EventHandler(this.missingModsNotification_VisibleChanged);
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.AutoSize = true;
			this.flowLayoutPanel1.Controls.Add(this.cbSeparateArchive);
			this.flowLayoutPanel1.Controls.Add(this.cbLookbook);
			this.flowLayoutPanel1.Controls.Add(this.checkBox2);
			this.flowLayoutPanel1.Controls.Add(this.checkBox3);
			this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 283);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
			this.flowLayoutPanel1.Size = new System.Drawing.Size(680, 29);
			this.flowLayoutPanel1.TabIndex = 16;
			this.flowLayoutPanel1.Visible = false;
			// 
			// cbLookbook
			// 
			this.cbLookbook.AutoSize = true;
			this.cbLookbook.Enabled = false;
			this.cbLookbook.Location = new System.Drawing.Point(132, 6);
			this.cbLookbook.Margin = new System.Windows.Forms.Padding(3, 3, 6, 3);
			this.cbLookbook.Name = "cbLookbook";
			this.cbLookbook.Size = new System.Drawing.Size(117, 17);
			this.cbLookbook.TabIndex = 5;
			this.cbLookbook.Text = "Append Look book";
			this.cbLookbook.UseVisualStyleBackColor = true;
			// 
			// checkBox2
			// 
			this.checkBox2.AutoSize = true;
			this.checkBox2.Enabled = false;
			this.checkBox2.Location = new System.Drawing.Point(258, 6);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Size = new System.Drawing.Size(98, 17);
			this.checkBox2.TabIndex = 6;
			this.checkBox2.Text = "Include Images";
			this.checkBox2.UseVisualStyleBackColor = true;
			// 
			// checkBox3
			// 
			this.checkBox3.AutoSize = true;
			this.checkBox3.Enabled = false;
			this.checkBox3.Location = new System.Drawing.Point(362, 6);
			this.checkBox3.Name = "checkBox3";
			this.checkBox3.Size = new System.Drawing.Size(72, 17);
			this.checkBox3.TabIndex = 7;
			this.checkBox3.Text = "Optimized";
			this.checkBox3.UseVisualStyleBackColor = true;
			// 
			// linkSettings
			// 
			this.linkSettings.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.linkSettings.AutoSize = true;
			this.linkSettings.Image = global::Sims4TrayImporter.Properties.Resources.settings;
			this.linkSettings.Location = new System.Drawing.Point(656, 0);
			this.linkSettings.Margin = new System.Windows.Forms.Padding(6, 0, 0, 0);
			this.linkSettings.Name = "linkSettings";
			this.linkSettings.Padding = new System.Windows.Forms.Padding(3, 5, 3, 5);
			this.linkSettings.Size = new System.Drawing.Size(24, 24);
			this.linkSettings.TabIndex = 15;
			this.toolTip1.SetToolTip(this.linkSettings, "Add Custom Folders");
			this.linkSettings.Click += new System.EventHandler(this.linkSettings_Click);
			this.linkSettings.MouseEnter += new System.EventHandler(this.linkSettings_MouseEnter);
			this.linkSettings.MouseLeave += new System.EventHandler(this.linkSettings_MouseLeave);
			// 
			// contextMenuSettings
			// 
			this.contextMenuSettings.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.miEnableCCFolders,
			this.miAddCCFolders,
			this.menuItem5,
			this.miResetCCFolders});
			this.contextMenuSettings.Popup += new System.EventHandler(this.contextMenuSettings_Popup);
			// 
			// miEnableCCFolders
			// 
			this.miEnableCCFolders.Index = 0;
			this.miEnableCCFolders.Text = "Enable Custom Folders";
			this.miEnableCCFolders.Click += new System.EventHandler(this.miEnableCCFolders_Click);
			// 
			// miAddCCFolders
			// 
			this.miAddCCFolders.Index = 1;
			this.miAddCCFolders.Text = "Add Custom Folders";
			this.miAddCCFolders.Click += new System.EventHandler(this.miAddCCFolders_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 2;
			this.menuItem5.Text = "-";
			// 
			// miResetCCFolders
			// 
			this.miResetCCFolders.Index = 3;
			this.miResetCCFolders.Text = "Reset";
			this.miResetCCFolders.Click += new System.EventHandler(this.miResetCCFolders_Click);
			// 
			// rootLayout
			// 
			this.rootLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.rootLayout.Controls.Add(this.lvContentList);
			this.rootLayout.Controls.Add(this.headerLayout);
			this.rootLayout.Controls.Add(this.flowLayoutPanel1);
			this.rootLayout.Controls.Add(this.tableLayoutPanel2);
			this.rootLayout.Controls.Add(this.previewLayout);
			this.rootLayout.Controls.Add(this.lbFooterNote);
			this.rootLayout.Location = new System.Drawing.Point(12, 12);
			this.rootLayout.Name = "rootLayout";
			this.rootLayout.Size = new System.Drawing.Size(680, 453);
			this.rootLayout.TabIndex = 0;
			// 
			// lvContentList
			// 
			this.lvContentList.AutoCheck = true;
			this.lvContentList.CheckBoxes = true;
			this.lvContentList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.colFileName,
			this.colFileLocation,
			this.colResType,
			this.colFileSize});
			this.lvContentList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvContentList.Location = new System.Drawing.Point(0, 59);
			this.lvContentList.Name = "lvContentList";
			this.lvContentList.Size = new System.Drawing.Size(680, 224);
			this.lvContentList.SmallImageList = this.imDots;
			this.lvContentList.TabIndex = 0;
			this.lvContentList.View = System.Windows.Forms.View.Details;
			this.lvContentList.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lvContentList_MouseClick);
			// 
			// colFileName
			// 
			this.colFileName.Text = "Name";
			this.colFileName.Width = 270;
			// 
			// colFileLocation
			// 
			this.colFileLocation.DisplayIndex = 2;
			this.colFileLocation.Text = "Folder";
			this.colFileLocation.Width = 200;
			// 
			// colResType
			// 
			this.colResType.DisplayIndex = 1;
			this.colResType.Text = "Type";
			this.colResType.Width = 100;
			// 
			// colFileSize
			// 
			this.colFileSize.Text = "Size";
			this.colFileSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.colFileSize.Width = 63;
			// 
			// headerLayout
			// 
			this.headerLayout.AutoSize = true;
			this.headerLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.headerLayout.ColumnCount = 4;
			this.headerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.headerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.headerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.headerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.headerLayout.Controls.Add(this.linkSettings, 3, 0);
			this.headerLayout.Controls.Add(this.missingModsNotification, 2, 1);
			this.headerLayout.Controls.Add(this.lbInstruction, 0, 0);
			this.headerLayout.Controls.Add(this.flowLayoutPanel2, 0, 1);
			this.headerLayout.Dock = System.Windows.Forms.DockStyle.Top;
			this.headerLayout.Location = new System.Drawing.Point(0, 0);
			this.headerLayout.Name = "headerLayout";
			this.headerLayout.Padding = new System.Windows.Forms.Padding(0, 0, 0, 6);
			this.headerLayout.RowCount = 2;
			this.headerLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.headerLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.headerLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.headerLayout.Size = new System.Drawing.Size(680, 59);
			this.headerLayout.TabIndex = 0;
			// 
			// lbInstruction
			// 
			this.lbInstruction.AutoSize = true;
			this.headerLayout.SetColumnSpan(this.lbInstruction, 3);
			this.lbInstruction.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.lbInstruction.Location = new System.Drawing.Point(0, 0);
			this.lbInstruction.Margin = new System.Windows.Forms.Padding(0, 0, 3, 3);
			this.lbInstruction.Name = "lbInstruction";
			this.lbInstruction.Size = new System.Drawing.Size(123, 13);
			this.lbInstruction.TabIndex = 17;
			this.lbInstruction.Text = "Include custom contents";
			// 
			// flowLayoutPanel2
			// 
			this.flowLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.flowLayoutPanel2.AutoSize = true;
			this.flowLayoutPanel2.Controls.Add(this.lbDescription);
			this.flowLayoutPanel2.Controls.Add(this.lbDescriptionLink);
			this.flowLayoutPanel2.Location = new System.Drawing.Point(3, 27);
			this.flowLayoutPanel2.Name = "flowLayoutPanel2";
			this.flowLayoutPanel2.Size = new System.Drawing.Size(577, 23);
			this.flowLayoutPanel2.TabIndex = 18;
			// 
			// lbDescription
			// 
			this.lbDescription.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lbDescription.AutoSize = true;
			this.lbDescription.Checked = true;
			this.lbDescription.CheckState = System.Windows.Forms.CheckState.Checked;
			this.lbDescription.Location = new System.Drawing.Point(3, 3);
			this.lbDescription.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
			this.lbDescription.Name = "lbDescription";
			this.lbDescription.Size = new System.Drawing.Size(189, 17);
			this.lbDescription.TabIndex = 16;
			this.lbDescription.Text = "Select custom contents to include.";
			this.lbDescription.UseVisualStyleBackColor = true;
			this.lbDescription.CheckedChanged += new System.EventHandler(this.lbDescription_CheckedChanged);
			// 
			// menuSettings
			// 
			this.menuSettings.BackColor = System.Drawing.Color.WhiteSmoke;
			this.menuSettings.Controls.Add(this.panel2);
			this.menuSettings.Controls.Add(this.menuScrollLayout);
			this.menuSettings.Controls.Add(this.menuDefaultValues);
			this.menuSettings.Controls.Add(this.tableLayoutPanel1);
			this.menuSettings.Controls.Add(this.panel1);
			this.menuSettings.Dock = System.Windows.Forms.DockStyle.Right;
			this.menuSettings.Location = new System.Drawing.Point(484, 0);
			this.menuSettings.Name = "menuSettings";
			this.menuSettings.Size = new System.Drawing.Size(220, 477);
			this.menuSettings.TabIndex = 0;
			this.menuSettings.Visible = false;
			this.menuSettings.VisibleChanged += new System.EventHandler(this.menuSettings_VisibleChanged);
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.LightGray;
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(1, 33);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(219, 1);
			this.panel2.TabIndex = 0;
			// 
			// menuScrollLayout
			// 
			this.menuScrollLayout.AutoScroll = true;
			this.menuScrollLayout.Controls.Add(this.menuCCFoldersReset);
			this.menuScrollLayout.Controls.Add(this.menuCCFoldersManage);
			this.menuScrollLayout.Controls.Add(this.menuCCFoldersEnabled);
			this.menuScrollLayout.Controls.Add(this.groupCCFolders);
			this.menuScrollLayout.Controls.Add(this.menuLookbookOptimized);
			this.menuScrollLayout.Controls.Add(this.menuLookbookImages);
			this.menuScrollLayout.Controls.Add(this.menuLookbookAppend);
			this.menuScrollLayout.Controls.Add(this.groupLookbook);
			this.menuScrollLayout.Controls.Add(this.menuArchiveSeparate);
			this.menuScrollLayout.Controls.Add(this.groupArchive);
			this.menuScrollLayout.Dock = System.Windows.Forms.DockStyle.Fill;
			this.menuScrollLayout.Location = new System.Drawing.Point(1, 33);
			this.menuScrollLayout.Name = "menuScrollLayout";
			this.menuScrollLayout.Size = new System.Drawing.Size(219, 411);
			this.menuScrollLayout.TabIndex = 0;
			// 
			// menuCCFoldersReset
			// 
			this.menuCCFoldersReset.AutoSize = true;
			this.menuCCFoldersReset.Dock = System.Windows.Forms.DockStyle.Top;
			this.menuCCFoldersReset.FlatAppearance.BorderSize = 0;
			this.menuCCFoldersReset.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.menuCCFoldersReset.Location = new System.Drawing.Point(0, 306);
			this.menuCCFoldersReset.Margin = new System.Windows.Forms.Padding(0);
			this.menuCCFoldersReset.Name = "menuCCFoldersReset";
			this.menuCCFoldersReset.Size = new System.Drawing.Size(219, 33);
			this.menuCCFoldersReset.TabIndex = 9;
			this.menuCCFoldersReset.Tag = "CCFolders_Reset";
			this.menuCCFoldersReset.Text = "Reset";
			this.menuCCFoldersReset.UseVisualStyleBackColor = true;
			this.menuCCFoldersReset.Click += new System.EventHandler(this.menuSettings_Click);
			// 
			// menuCCFoldersManage
			// 
			this.menuCCFoldersManage.AutoSize = true;
			this.menuCCFoldersManage.Dock = System.Windows.Forms.DockStyle.Top;
			this.menuCCFoldersManage.FlatAppearance.BorderSize = 0;
			this.menuCCFoldersManage.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.menuCCFoldersManage.Location = new System.Drawing.Point(0, 273);
			this.menuCCFoldersManage.Margin = new System.Windows.Forms.Padding(0);
			this.menuCCFoldersManage.Name = "menuCCFoldersManage";
			this.menuCCFoldersManage.Size = new System.Drawing.Size(219, 33);
			this.menuCCFoldersManage.TabIndex = 8;
			this.menuCCFoldersManage.Tag = "CCFolders_Manage";
			this.menuCCFoldersManage.Text = "Manage";
			this.menuCCFoldersManage.UseVisualStyleBackColor = true;
			this.menuCCFoldersManage.Click += new System.EventHandler(this.menuSettings_Click);
			// 
			// menuCCFoldersEnabled
			// 
			this.menuCCFoldersEnabled.AutoSize = true;
			this.menuCCFoldersEnabled.Dock = System.Windows.Forms.DockStyle.Top;
			this.menuCCFoldersEnabled.FlatAppearance.BorderSize = 0;
			this.menuCCFoldersEnabled.Location = new System.Drawing.Point(0, 240);
			this.menuCCFoldersEnabled.Margin = new System.Windows.Forms.Padding(0);
			this.menuCCFoldersEnabled.Name = "menuCCFoldersEnabled";
			this.menuCCFoldersEnabled.ShowCheckBox = true;
			this.menuCCFoldersEnabled.Size = new System.Drawing.Size(219, 33);
			this.menuCCFoldersEnabled.TabIndex = 7;
			this.menuCCFoldersEnabled.Tag = "CCFolders_Enabled";
			this.menuCCFoldersEnabled.Text = "Enable Custom Folders";
			this.menuCCFoldersEnabled.UseVisualStyleBackColor = true;
			this.menuCCFoldersEnabled.IsCheckedChanged += new System.EventHandler(this.menuSettings_IsCheckedChanged);
			// 
			// groupCCFolders
			// 
			this.groupCCFolders.AutoSize = true;
			this.groupCCFolders.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupCCFolders.FlatAppearance.BorderSize = 0;
			this.groupCCFolders.ForeColor = System.Drawing.Color.DimGray;
			this.groupCCFolders.Location = new System.Drawing.Point(0, 204);
			this.groupCCFolders.Margin = new System.Windows.Forms.Padding(0);
			this.groupCCFolders.Name = "groupCCFolders";
			this.groupCCFolders.Padding = new System.Windows.Forms.Padding(9, 5, 8, 5);
			this.groupCCFolders.Size = new System.Drawing.Size(219, 36);
			this.groupCCFolders.TabIndex = 6;
			this.groupCCFolders.Tag = "CCFolders";
			this.groupCCFolders.Text = "Custom Folders";
			this.groupCCFolders.UseVisualStyleBackColor = true;
			// 
			// menuLookbookOptimized
			// 
			this.menuLookbookOptimized.AutoSize = true;
			this.menuLookbookOptimized.Dock = System.Windows.Forms.DockStyle.Top;
			this.menuLookbookOptimized.Enabled = false;
			this.menuLookbookOptimized.FlatAppearance.BorderSize = 0;
			this.menuLookbookOptimized.Location = new System.Drawing.Point(0, 171);
			this.menuLookbookOptimized.Margin = new System.Windows.Forms.Padding(0);
			this.menuLookbookOptimized.Name = "menuLookbookOptimized";
			this.menuLookbookOptimized.ShowCheckBox = true;
			this.menuLookbookOptimized.Size = new System.Drawing.Size(219, 33);
			this.menuLookbookOptimized.TabIndex = 5;
			this.menuLookbookOptimized.Tag = "Lookbook_Optimized";
			this.menuLookbookOptimized.Text = "Optimized";
			this.menuLookbookOptimized.UseVisualStyleBackColor = true;
			this.menuLookbookOptimized.Visible = false;
			this.menuLookbookOptimized.IsCheckedChanged += new System.EventHandler(this.menuSettings_IsCheckedChanged);
			// 
			// menuLookbookImages
			// 
			this.menuLookbookImages.AutoSize = true;
			this.menuLookbookImages.Dock = System.Windows.Forms.DockStyle.Top;
			this.menuLookbookImages.Enabled = false;
			this.menuLookbookImages.FlatAppearance.BorderSize = 0;
			this.menuLookbookImages.Location = new System.Drawing.Point(0, 138);
			this.menuLookbookImages.Margin = new System.Windows.Forms.Padding(0);
			this.menuLookbookImages.Name = "menuLookbookImages";
			this.menuLookbookImages.ShowCheckBox = true;
			this.menuLookbookImages.Size = new System.Drawing.Size(219, 33);
			this.menuLookbookImages.TabIndex = 4;
			this.menuLookbookImages.Tag = "Lookbook_Images";
			this.menuLookbookImages.Text = "Include Images";
			this.menuLookbookImages.UseVisualStyleBackColor = true;
			this.menuLookbookImages.Visible = false;
			this.menuLookbookImages.IsCheckedChanged += new System.EventHandler(this.menuSettings_IsCheckedChanged);
			// 
			// menuLookbookAppend
			// 
			this.menuLookbookAppend.AutoSize = true;
			this.menuLookbookAppend.Dock = System.Windows.Forms.DockStyle.Top;
			this.menuLookbookAppend.FlatAppearance.BorderSize = 0;
			this.menuLookbookAppend.Location = new System.Drawing.Point(0, 105);
			this.menuLookbookAppend.Margin = new System.Windows.Forms.Padding(0);
			this.menuLookbookAppend.Name = "menuLookbookAppend";
			this.menuLookbookAppend.ShowCheckBox = true;
			this.menuLookbookAppend.Size = new System.Drawing.Size(219, 33);
			this.menuLookbookAppend.TabIndex = 3;
			this.menuLookbookAppend.Tag = "Lookbook_Create";
			this.menuLookbookAppend.Text = "Append to archive";
			this.menuLookbookAppend.UseVisualStyleBackColor = true;
			this.menuLookbookAppend.IsCheckedChanged += new System.EventHandler(this.menuSettings_IsCheckedChanged);
			// 
			// groupLookbook
			// 
			this.groupLookbook.AutoSize = true;
			this.groupLookbook.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupLookbook.FlatAppearance.BorderSize = 0;
			this.groupLookbook.ForeColor = System.Drawing.Color.DimGray;
			this.groupLookbook.Location = new System.Drawing.Point(0, 69);
			this.groupLookbook.Margin = new System.Windows.Forms.Padding(0);
			this.groupLookbook.Name = "groupLookbook";
			this.groupLookbook.Padding = new System.Windows.Forms.Padding(9, 5, 8, 5);
			this.groupLookbook.Size = new System.Drawing.Size(219, 36);
			this.groupLookbook.TabIndex = 2;
			this.groupLookbook.Tag = "Lookbook";
			this.groupLookbook.Text = "Look book";
			this.groupLookbook.UseVisualStyleBackColor = true;
			// 
			// menuArchiveSeparate
			// 
			this.menuArchiveSeparate.AutoSize = true;
			this.menuArchiveSeparate.Dock = System.Windows.Forms.DockStyle.Top;
			this.menuArchiveSeparate.FlatAppearance.BorderColor = System.Drawing.Color.DarkGray;
			this.menuArchiveSeparate.FlatAppearance.BorderSize = 0;
			this.menuArchiveSeparate.Location = new System.Drawing.Point(0, 36);
			this.menuArchiveSeparate.Margin = new System.Windows.Forms.Padding(0);
			this.menuArchiveSeparate.Name = "menuArchiveSeparate";
			this.menuArchiveSeparate.ShowCheckBox = true;
			this.menuArchiveSeparate.Size = new System.Drawing.Size(219, 33);
			this.menuArchiveSeparate.TabIndex = 1;
			this.menuArchiveSeparate.Tag = "Archive_Separate";
			this.menuArchiveSeparate.Text = "Create Separate Archive";
			this.menuArchiveSeparate.UseVisualStyleBackColor = true;
			this.menuArchiveSeparate.IsCheckedChanged += new System.EventHandler(this.menuSettings_IsCheckedChanged);
			// 
			// groupArchive
			// 
			this.groupArchive.AutoSize = true;
			this.groupArchive.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupArchive.FlatAppearance.BorderSize = 0;
			this.groupArchive.ForeColor = System.Drawing.Color.DimGray;
			this.groupArchive.Location = new System.Drawing.Point(0, 0);
			this.groupArchive.Margin = new System.Windows.Forms.Padding(0);
			this.groupArchive.Name = "groupArchive";
			this.groupArchive.Padding = new System.Windows.Forms.Padding(9, 5, 8, 5);
			this.groupArchive.Size = new System.Drawing.Size(219, 36);
			this.groupArchive.TabIndex = 0;
			this.groupArchive.Tag = "Archive";
			this.groupArchive.Text = "Archive";
			this.groupArchive.UseVisualStyleBackColor = true;
			// 
			// menuDefaultValues
			// 
			this.menuDefaultValues.AutoSize = true;
			this.menuDefaultValues.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.menuDefaultValues.FlatAppearance.BorderSize = 0;
			this.menuDefaultValues.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.menuDefaultValues.Location = new System.Drawing.Point(1, 444);
			this.menuDefaultValues.Margin = new System.Windows.Forms.Padding(0);
			this.menuDefaultValues.Name = "menuDefaultValues";
			this.menuDefaultValues.Size = new System.Drawing.Size(219, 33);
			this.menuDefaultValues.TabIndex = 0;
			this.menuDefaultValues.Tag = "Global_Default";
			this.menuDefaultValues.Text = "Restore default settings";
			this.menuDefaultValues.UseVisualStyleBackColor = true;
			this.menuDefaultValues.Click += new System.EventHandler(this.menuSettings_Click);
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.Controls.Add(this.menuBack, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.menuTitle, 1, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(1, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 1;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(219, 33);
			this.tableLayoutPanel1.TabIndex = 1;
			// 
			// menuBack
			// 
			this.menuBack.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left)));
			this.menuBack.AutoSize = true;
			this.menuBack.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.menuBack.FlatAppearance.BorderSize = 0;
			this.menuBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.menuBack.Location = new System.Drawing.Point(0, 0);
			this.menuBack.Margin = new System.Windows.Forms.Padding(0);
			this.menuBack.Name = "menuBack";
			this.menuBack.Padding = new System.Windows.Forms.Padding(10, 5, 10, 5);
			this.menuBack.Size = new System.Drawing.Size(43, 33);
			this.menuBack.TabIndex = 0;
			this.menuBack.Text = "\u009A<";
			this.menuBack.UseVisualStyleBackColor = true;
			this.menuBack.Click += new System.EventHandler(this.menuClose_Click);
			// 
			// menuTitle
			// 
			this.menuTitle.AutoSize = true;
			this.menuTitle.Dock = System.Windows.Forms.DockStyle.Top;
			this.menuTitle.Location = new System.Drawing.Point(43, 0);
			this.menuTitle.Margin = new System.Windows.Forms.Padding(0);
			this.menuTitle.Name = "menuTitle";
			this.menuTitle.Padding = new System.Windows.Forms.Padding(5, 10, 10, 10);
			this.menuTitle.Size = new System.Drawing.Size(176, 33);
			this.menuTitle.TabIndex = 1;
			this.menuTitle.Text = "SETTINGS";
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.LightGray;
			this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(1, 477);
			this.panel1.TabIndex = 0;
			// 
			// ExportWithCCForm
			// 
			this.AcceptButton = this.btnExport;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(704, 477);
			this.Controls.Add(this.rootLayout);
			this.Controls.Add(this.menuSettings);
			this.DoubleBuffered = true;
			this.MinimumSize = new System.Drawing.Size(590, 400);
			this.Name = "ExportWithCCForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Export with Custom Content";
			this.previewLayout.ResumeLayout(false);
			this.previewLayout.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.prevImage)).EndInit();
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			this.flowLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.PerformLayout();
			this.rootLayout.ResumeLayout(false);
			this.rootLayout.PerformLayout();
			this.headerLayout.ResumeLayout(false);
			this.headerLayout.PerformLayout();
			this.flowLayoutPanel2.ResumeLayout(false);
			this.flowLayoutPanel2.PerformLayout();
			this.menuSettings.ResumeLayout(false);
			this.menuSettings.PerformLayout();
			this.menuScrollLayout.ResumeLayout(false);
			this.menuScrollLayout.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
