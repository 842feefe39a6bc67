/*
 * Shows which game packs a set of catalog ids needs, as icon buttons spread over six toolstrips,
 * with details and ids for the selected pack. On load, DisplayItems calls LoadItems, which maps
 * `_dlg.MtxIds` to packs through the catalog, builds one ItemInfo per pack, fills its ids and
 * works out its availability. DisplayItems then places a button per item in a strip chosen by the
 * first letter of its pack id. Each button's Tag points to its ItemInfo and `ItemInfo.view` points
 * back to the button; selection, the details panel and the renderer all rely on that link. The
 * footer menu manages a patch XML kept in the startup folder and, as a user copy, in the common
 * app data folder; Import and Restore reload the list afterwards.
 */
using Sims4.Common.Enums;
using Sims4.GameData.PackageHelper;
using Sims4.GameData.Resources;
using Sims4.GameInfo;
using Sims4TrayImporter.Helpers;
using Sims4TrayImporter.PackData;
using Sims4TrayImporter.Themes;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using SeldaZa.Drawing;
using SeldaZa.Text;
using SeldaZa.Utils;
using SeldaZa.Windows.Forms;

namespace Sims4TrayImporter.Dialogs
{
	internal partial class RequiredPacksForm2 : Form
	{
		#region Fields

		const int iconSize = 48;

		/// <summary>
		/// Root element name that ImportIndex and ReadVersion require in a patch file.
		/// </summary>
		private const string patch_name = "ContentIndexPatch";
		/// <summary>
		/// Looked up in two places: the startup folder, holding the default copy, and the common
		/// app data folder, holding the user copy.
		/// </summary>
		private const string patch_filename = "ContentIndexPatch.xml";

		/// <summary>
		/// Supplies the ids to resolve (`MtxIds`) and the pack to preselect (`SelectedPack`).
		/// </summary>
		private RequiredPacksDialog _dlg;
		private ItemInfo[] items;
		private ItemInfo selectedItem;
		/// <summary>
		/// Keyed by PackName and kept for the form's lifetime, so Refresh does not decode icons
		/// again. A null result is stored as well, so a pack without an image is not searched for
		/// twice.
		/// </summary>
		private Dictionary<string, Image> gamePackImageCache = new Dictionary<string, Image>();

		/// <summary>
		/// One entry per pack button. `mtxIds` holds the ids shown in the text box and `state`
		/// decides whether the renderer fades the icon.
		/// </summary>
		class ItemInfo
		{
			public UInt32 id;
			public string packId;
			public string title;
			public string description;
			public Image icon;
			public string url;
			public UInt32[] mtxIds;
			public ItemState state;
			public int sortid;
			public ToolStripButton view;

			public override string ToString()
			{
				// The id is written as six lowercase hex digits, e.g. 0x1A2 gives "0x0001a2, EP01,
				// title".
				return "0x" + id.ToString("x6") + ", " + packId + ", " + title;
			}
		}

		/// <summary>
		/// Disabled is an alias of NotUsed (both 2), so Unknown takes 3. Items that
		/// InitAvailabilities never updates keep the default value, Unavailable.
		/// </summary>
		private enum ItemState
		{
			Unavailable = 0,
			Available = 1,
			NotUsed = 2,
			Disabled = NotUsed,
			Unknown,
		}

		#endregion

		public RequiredPacksForm2(RequiredPacksDialog dlg)
		{
			_dlg = dlg;

			InitializeComponent();

			this.Text = StringsLocale.UsedPacksInfos;
			btnClose.Text = StringsLocale.Dlg_BtnClose;

			try
			{
				// If this fails, the box keeps the designer font.
				rtbMtxIds.Font = FontCache.Monospace(FontHelper.Larger(rtbMtxIds.Font.Size), null, 1.0f);
			}
			catch
			{
			}

			label1.Font = FontCache.Bold(label1.Font);

			miRefreshIndex.Text = StringsLocale.Cmd_Refresh;
			miEditIndex.Text = StringsLocale.Cmd_Edit;
			miImportIndex.Text = StringsLocale.Cmd_Import;
			miExportIndex.Text = StringsLocale.Cmd_Export;
			miRestoreIndex.Text = StringsLocale.Cmd_Restore;
			miRebuildIndex.Text = StringsLocale.Cmd_Rebuild;

			ControlColors.ReplaceAllControlsColors(this, true);
			// Customize only after
			var renderer = new RequiredPacksToolStripRenderer();
			// A single renderer instance draws all six strips; it keeps no state of its own.
			toolStrip1.Renderer = renderer;
			toolStrip2.Renderer = renderer;
			toolStrip3.Renderer = renderer;
			toolStrip4.Renderer = renderer;
			toolStrip5.Renderer = renderer;
			toolStrip6.Renderer = renderer;
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);

			RTBContextMenuGenerator.GenerateSystem(rtbMtxIds);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Runs before the form is first shown, so the preselected pack is already highlighted
			// when the dialog appears.
			DisplayItems();
		}

		/// <summary>
		/// Returns an empty array when no catalog is available. `mapping` groups the requested ids
		/// by pack, and `notdefined` collects ids that match no pack.
		/// </summary>
		private ItemInfo[] LoadItems()
		{
			var catalog = CatalogHelper.GetOrDefault(false);
			if (catalog != null)
			{
				var gamePacks = PackInfo.GetPackInfos();
				var collector = new MtxCatalogCollector();
				var mapping = collector.CollectPackInfosEx(catalog, _dlg.MtxIds.ToArray(), out var notdefined);
				var packIds = mapping?.Keys.ToList() ?? new List<GamePackIDEx>();
				var packs = PackInfo.SortPacks(gamePacks.Where(k => packIds.Contains((GamePackIDEx)k.PackId)), true, true).ToList();

				// Starts as empty lists; a list is filled only when its base DLC entry is inserted
				// below. InitAvailabilities marks an empty list as Unavailable because its total
				// stays 0.
				var dlcTypes = new Dictionary<string, List<UInt64>>
				{
					{ "BASE_DELUXE", new List<UInt64>() },
					{ "BASE_REWARDS_TS3", new List<UInt64>() },
					{ "BASE_PRIMA", new List<UInt64>() },
				};

				// The default pack id collects base game ids; these are split by DLC type so each
				// base DLC can get its own entry.
				if (packIds.Contains((GamePackIDEx)default(GamePackID)))
				{
					var dlcs = mapping[(GamePackIDEx)default(GamePackID)];

					var types = new List<MtxCatalogUtilities.DLCType>();
					var dlcsTemp = new Dictionary<MtxCatalogUtilities.DLCType, List<UInt64>>()
					{
						{ MtxCatalogUtilities.DLCType.BaseDeluxe, new List<UInt64>() },
						{ MtxCatalogUtilities.DLCType.BaseRewards_TS3, new List<UInt64>() },
						{ MtxCatalogUtilities.DLCType.BasePrima, new List<UInt64>() },
					};

					foreach (var dlc in dlcs)
					{
						if (MtxCatalogUtilities.IsDLC(dlc, out var type))
						{
							types.Add(type);
							dlcsTemp[type].Add(dlc);
						}
					}

					// Remove correct entry for update with correct infos (filename) after
					packs.Remove(packs.FirstOrDefault(k => k.PackName == "BASE"));

					// Each entry is inserted at index 0, so if all three types occur the list
					// begins BASE_PRIMA, BASE_REWARDS_TS3, BASE_DELUXE, followed by the sorted
					// packs.
					if (types.Contains(MtxCatalogUtilities.DLCType.BaseDeluxe))
					{
						if (packs.FirstOrDefault(k => k.PackName == "BASE_DELUXE") == null)
						{
							packs.Insert(0, gamePacks.FirstOrDefault(k => k.PackName == "BASE_DELUXE"));
							dlcTypes["BASE_DELUXE"] = dlcsTemp[MtxCatalogUtilities.DLCType.BaseDeluxe];
						}
					}

					if (types.Contains(MtxCatalogUtilities.DLCType.BaseRewards_TS3))
					{
						if (packs.FirstOrDefault(k => k.PackName == "BASE_REWARDS_TS3") == null)
						{
							packs.Insert(0, gamePacks.FirstOrDefault(k => k.PackName == "BASE_REWARDS_TS3"));
							dlcTypes["BASE_REWARDS_TS3"] = dlcsTemp[MtxCatalogUtilities.DLCType.BaseRewards_TS3];
						}
					}

					if (types.Contains(MtxCatalogUtilities.DLCType.BasePrima))
					{
						if (packs.FirstOrDefault(k => k.PackName == "BASE_PRIMA") == null)
						{
							packs.Insert(0, gamePacks.FirstOrDefault(k => k.PackName == "BASE_PRIMA"));
							dlcTypes["BASE_PRIMA"] = dlcsTemp[MtxCatalogUtilities.DLCType.BasePrima];
						}
					}

					if (types.Contains(MtxCatalogUtilities.DLCType.NotDefined))
					{
						packs.Add(gamePacks.FirstOrDefault(k => k.PackName == "NOTDEFINED"));
					}
				}

				if (notdefined.Length > 0)
				{
					// Checked first, so a NOTDEFINED entry already added by the DLC pass is not
					// added a second time.
					if (packs.FirstOrDefault(k => k.PackName == "NOTDEFINED") == null)
					{
						var notdef = gamePacks.FirstOrDefault(k => k.PackName == "NOTDEFINED");
						if (notdef != null)
						{
							packs.Add(notdef);
						}
					}
				}

				// Convert game info packs to view items
				var infos = new List<ItemInfo>(InitGamePackItems(packs.ToArray()));
				for (int i = 0; i < infos.Count; i++)
				{
					// Ids come from the catalog mapping by pack name, with the base DLC lists as a
					// fallback. Values above UInt32.MaxValue are dropped rather than truncated,
					// e.g. 0xFFFFFFFF is kept but 0x100000000 is skipped.
					if (mapping.TryGetValue(GamePackIDEx.FromName(infos[i].packId), out var dlcs) || dlcTypes.TryGetValue(infos[i].packId, out dlcs))
					{
						infos[i].mtxIds = dlcs.Where(k => k <= UInt32.MaxValue).Select(k => (UInt32)k).ToArray();
					}
				}

				// Apply notdefined items to the list
				var nd = infos.FirstOrDefault(k => k.packId == "NOTDEFINED");
				if (nd != null)
				{
					nd.mtxIds = notdefined.Where(k => k <= UInt32.MaxValue).Select(k => (UInt32)k).ToArray();
				}

				// Set item state to know what is actually available, be carefull with DLCs that can be directly
				// used without need to be installed in game folder.
				InitAvailabilities(catalog, infos, packIds, dlcTypes);

				return infos.ToArray();
			}

			return new ItemInfo[0];
		}

		/// <summary>
		/// Builds one ItemInfo per pack in the given order, with title, icon and store URL; ids and
		/// state are filled in later by LoadItems.
		/// </summary>
		private ItemInfo[] InitGamePackItems(PackInfo[] packs)
		{
			if (packs != null && packs.Length > 0)
			{
				var items = new ItemInfo[packs.Length];
				// The pattern allows one character before ".package", and Length - 9 is that
				// character because ".package" is 8 long. So "ClientDeltaBuild7.package" is kept
				// and "ClientDeltaBuild0.package" is dropped.
				var deltabuild = ResourceFinder3.GetPackageFiles((GameDirectories)1, SearchOption.TopDirectoryOnly, "ClientDeltaBuild?.package")
					.Where(k =>
					{
						var c = k.Substring(k.Length - 9, 1)[0];
						return c >= '6' && c <= '8';
					});

				for (int i = 0; i < packs.Length; i++)
				{
					var name = packs[i].FilterName ?? "NOTDEFINED";
					// A pack id of -1 leaves the title bare. Otherwise a four-character PackName
					// is appended, giving e.g. "Name (EP01)", or else the PackId's ToString.
					if ((int)packs[i].PackId != -1)
					{
						name += " (" + (packs[i].PackName.Length == 4 ? packs[i].PackName : packs[i].PackId.ToString()) + ")";
					}

					var desc = "";

					if (!gamePackImageCache.TryGetValue(packs[i].PackName, out var icon))
					{
						// The second icon is used. When it has no loaded image, its resource key
						// is searched in the filtered delta build packages and the first image of
						// the DDS is decoded.
						icon = packs[i].Icons[1].Image;
						if (icon == null)
						{
							var imgKey = packs[i].Icons[1].ImageKey;
							if (!imgKey.IsEmpty)
							{
								var refer = ResourceFinder3.Default.Find(deltabuild, imgKey.Type, imgKey.Group, imgKey.Instance);
								if (refer != null)
								{
									using (var dds = DDSFile.LoadFrom(refer.GetResource()))
									{
										icon = dds.GetImage(0);
									}
								}
							}
						}

						gamePackImageCache[packs[i].PackName] = icon;
					}

					items[i] = new ItemInfo
					{
						packId = packs[i].PackName,
						title = name,
						description = desc,
						icon = icon,
						url = packs[i].FullWebStoreId,
						mtxIds = new uint[0],
					};
				}

				return items;
			}

			return new ItemInfo[0];
		}

		/// <summary>
		/// Sets `state` in two passes. Regular packs are Available when the install directory has a
		/// folder named after the pack id. Base DLCs are checked instead by counting catalog object
		/// keys found in the delta build packages.
		/// </summary>
		private void InitAvailabilities(MtxCatalog catalog, IEnumerable<ItemInfo> items, List<GamePackIDEx> packIds, Dictionary<string, List<UInt64>> dlcTypes)
		{
			// Check DLC installation folders and find ObjectKey into DeltaBuild & DeltaConfig files
			foreach (var check_folder in packIds)
			{
				// The base game id has no folder of its own; its DLCs are handled by the second
				// pass.
				if ((GamePackID)check_folder == default(GamePackID))
				{
					continue;
				}

				var state = ItemState.Unavailable;
				var path = Path.Combine(GameInstallation.InstallDir, check_folder.ToString());
				if (Directory.Exists(path))
				{
					state = ItemState.Available;
				}

				// Matched on string equality between packId and the pack id's ToString.
				var item = items.FirstOrDefault(k => k.packId == check_folder.ToString());
				if (item != null)
				{
					item.state = state;
				}
			}

			// Check for BASE DLC with unique filename. Items might have different ObjectKeys from the same packfile.
			var files = ResourceFinder3.GetPackageFiles(ResourceFinder3.GetGameDirectories((GameDirectories)1), SearchOption.TopDirectoryOnly, "*DeltaBuild?.package");
			foreach (var check_dlc in dlcTypes)
			{
				// Counted across every id in the DLC's list. Catalog items match an id through
				// either CatalogGroupId or RemapId.
				int total = 0;
				int found = 0;
				if (check_dlc.Value.Count > 0)
				{
					foreach (var dlc in check_dlc.Value)
					{
						List<MtxItem> queue = new List<MtxItem>();
						queue.AddRange(catalog.CreateASim.Items.Where(k => k.CatalogGroupId == dlc || k.RemapId == dlc));
						queue.AddRange(catalog.BuyMode.Items.Where(k => k.CatalogGroupId == dlc || k.RemapId == dlc));
						queue.AddRange(catalog.BuildMode.Items.Where(k => k.CatalogGroupId == dlc || k.RemapId == dlc));

						if (catalog.Others != null)
						{
							foreach (var others in catalog.Others)
							{
								queue.AddRange(others.Items.Where(k => k.CatalogGroupId == dlc || k.RemapId == dlc));
							}
						}

						foreach (var mtxItem in queue)
						{
							total += mtxItem.ObjectKeys.Count;
							var keys = mtxItem.ObjectKeys.Select(k => new ResourceKey(k.Type, k.Group, k.Instance)).ToArray();
							foreach (var refer in ResourceFinder3.Default.FindAll(files, keys))
							{
								if (!refer.Entry.IsEmpty)
								{
									found++;
								}
							}
						}
					}
				}

				// Update status
				var state = total > 0 && found == total ? ItemState.Available : ItemState.Unavailable;
				var item = items.FirstOrDefault(k => k.packId == check_dlc.Key);
				if (item != null)
				{
					item.state = state;
				}
			}
		}

		/// <summary>
		/// Rebuilds the whole list. It runs on load, Refresh, a successful Import and Restore.
		/// </summary>
		private void DisplayItems()
		{
			selectedItem = null;
			items = LoadItems();
			var strips = itemsContainer.Controls.OfType<ToolStrip>();

			// Clear every toolstrips
			foreach (var stripitem in strips)
			{
				stripitem.Items.Clear();
			}

			// Add item to each part
			for (int i = 0; i < items.Length; i++)
			{
				var tsitem = new ToolStripButton(items[i].title, items[i].icon)
				{
					Margin = new Padding(0, 0, 2, 1),
					DisplayStyle = ToolStripItemDisplayStyle.Image,
					Tag = items[i],
				};

				items[i].view = tsitem;
				// The first letter of the pack id picks the strip. Letters with no case of their
				// own, including C and D, go to toolStrip6.
				switch (items[i].packId[0])
				{
					case 'B':
						toolStrip1.Items.Add(tsitem);
						break;

					case 'F':
						toolStrip2.Items.Add(tsitem);
						break;

					case 'E':
						toolStrip3.Items.Add(tsitem);
						break;

					case 'G':
						toolStrip4.Items.Add(tsitem);
						break;

					case 'S':
						toolStrip5.Items.Add(tsitem);
						break;

					case 'C':
					case 'D':
					default:
						toolStrip6.Items.Add(tsitem);
						break;
				}
			}

			// Hide empty layouts
			foreach (var stripitem in strips)
			{
				// A group with no packs is hidden so it leaves no gap or separator.
				stripitem.Visible = stripitem.Items.Count > 0;
			}

			// Display selected pack
			if (!string.IsNullOrWhiteSpace(_dlg.SelectedPack))
			{
				// The loop does not stop at a match, so if several items share the pack id the
				// last one ends up displayed.
				foreach (var check_item in items)
				{
					if (check_item.packId == _dlg.SelectedPack)
					{
						SetSelectedItem(check_item);
						if (check_item.view != null)
						{
							// The owning strip is focused before the button is selected, so
							// keyboard focus lands on the preselected button.
							check_item.view.Owner.Select();
							check_item.view.Owner.Focus();
							check_item.view.Select();
						}
					}
				}
			}
		}

		private void btnIndexMenu_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			contextMenuEx1.Show(btnIndexMenu, Point.Empty, ToolStripDropDownDirection.AboveRight);
			// Preinitialization to disable all options
			miEditIndex.Enabled = false;
			miImportIndex.Enabled = false;
			miExportIndex.Enabled = false;
			miRestoreIndex.Enabled = false;
		}

		/// <summary>
		/// Default file present: Edit and Export are enabled. User copy present: Edit and Export
		/// are enabled too, plus Import and Restore. With neither file, these items keep their
		/// current state; Refresh is never touched.
		/// </summary>
		private void contextMenuEx1_Popup(object sender, EventArgs e)
		{
			var filename = Path.Combine(ApplicationHelper.CommonAppDataPath, patch_filename);
			var existdefault = System.IO.File.Exists(Path.Combine(Application.StartupPath, patch_filename));
			var existcommondata = System.IO.File.Exists(filename);

			// Always show files with default but check if CommonAppData is dirty
			if (existdefault)
			{
				miEditIndex.Enabled = true;
				miExportIndex.Enabled = true;
			}

			// If common data from user (dirty?), show remove
			if (existcommondata)
			{
				if (!existdefault)
				{
					miEditIndex.Enabled = true;
					miExportIndex.Enabled = true;
				}

				miImportIndex.Enabled = true;
				miRestoreIndex.Enabled = true;
			}
		}

		private void miEditIndex_Click(object sender, EventArgs e) => EditIndex();

		private void miImportIndex_Click(object sender, EventArgs e) => ImportIndex();

		private void miExportIndex_Click(object sender, EventArgs e) => ExportIndex();

		private void miRestoreIndex_Click(object sender, EventArgs e) => RestoreIndex();

		private void miRebuildIndex_Click(object sender, EventArgs e) => RebuildIndex();

		private void miRefreshIndex_Click(object sender, EventArgs e) => DisplayItems();

		/// <summary>
		/// On first use the default file is copied into common app data, so edits go to the user
		/// copy and the startup copy stays as it is. Returns without action when neither file
		/// exists.
		/// </summary>
		private void EditIndex()
		{
			// Ask install if not
			var filename = Path.Combine(ApplicationHelper.CommonAppDataPath, patch_filename);
			if (!File.Exists(filename))
			{
				var default_filename = Path.Combine(Application.StartupPath, patch_filename);
				if (File.Exists(default_filename))
				{
					File.Copy(default_filename, filename);
				}
				else
				{
					return;
				}
			}

			if (File.Exists(filename))
			{
				// The shell "edit" verb opens the file in whatever editor the system has for it.
				var psi = new ProcessStartInfo(filename)
				{
					UseShellExecute = true,
					Verb = "edit",
				};

				Process.Start(psi);
			}
		}

		/// <summary>
		/// A file is accepted only if it parses and has a ContentIndexPatch root with Description
		/// and Patches children; anything else shows the "not valid" message.
		/// </summary>
		private void ImportIndex()
		{
			var dlg = new OpenFileDialog
			{
				DefaultExt = ".xml",
				Filter = "XML Document|*.xml",
				FileName = patch_filename,
			};

			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				try
				{
					var xml = XElement.Load(dlg.FileName);
					if (xml != null && xml.Name == patch_name && xml.Element("Description") != null && xml.Element("Patches") != null)
					{
						var filename = Path.Combine(ApplicationHelper.CommonAppDataPath, patch_filename);
						try
						{
							if (File.Exists(filename))
							{
								File.Delete(filename);
							}

							File.Copy(dlg.FileName, filename);
						}
						catch (Exception)
						{
							MessageBox.Show(this, "Oups! File not updated.");
							return;
						}

						try
						{
							// The catalog helper is reset before reloading so the list is rebuilt
							// with the imported patch. Errors from the reload are swallowed.
							MtxCatalogHelper.Reset();
							DisplayItems();
						}
						catch
						{
						}

						return;
					}
				}
				catch
				{
				}

				MessageBox.Show(this, "Oops! File is not valid.");
			}
		}

		private void ExportIndex()
		{
		}

		private void RestoreIndex()
		{
			var filename = Path.Combine(ApplicationHelper.CommonAppDataPath, patch_filename);
			// Both dates are read only for the confirmation text; "--" stands in when a file is
			// missing or unreadable.
			var version = ReadVersion(filename) ?? "--";
			var currentversion = ReadVersion(Path.Combine(Application.StartupPath, patch_filename)) ?? "--";

			if (MessageBox.Show(this, StringTools.AdjustString("You are about to restore the default Index Patch, any changes done to \r\n'" + filename +
				"' \r\nwill be lost.\r\nDo so only if the patch is broken or if the default one is up to date.\r\n\r\n" +
				"Current Version: \r\n    " + version + "\r\nDefault Version: \r\n    " + currentversion + "\r\n\r\nContinue and restore the Index Patch ?", 400,
				false), "Restore Index Patch", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				// Nothing is deleted or reloaded if the user copy is already absent.
				if (File.Exists(filename))
				{
					File.Delete(filename);
					DisplayItems();
				}
			}
		}

		private void RebuildIndex()
		{
		}

		/// <summary>
		/// Returns the Date value under Description. Returns null when the file cannot be loaded,
		/// its root is not ContentIndexPatch, or Description is missing.
		/// </summary>
		private string ReadVersion(string path)
		{
			string date = null;
			try
			{
				var xml = XElement.Load(path);
				if (xml != null && xml.Name == patch_name)
				{
					var desc = xml.GetElement("Description", false);
					if (desc != null)
					{
						date = desc.GetElementValue("Date");
					}
				}
			}
			catch
			{
			}

			return date;
		}

		/// <summary>
		/// Every item is cast to ToolStripButton, which holds because DisplayItems adds only
		/// buttons. Checking the clicked button and clearing every other strip keeps at most one
		/// pack checked across all groups.
		/// </summary>
		private void toolStrips_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			var senderToolStrip = e.ClickedItem.GetCurrentParent();

			// Unselect only current toolstrip
			foreach (ToolStripButton item in senderToolStrip.Items)
			{
				item.Checked = item == e.ClickedItem;

				if (item == e.ClickedItem)
				{
					SetSelectedItem(item.Tag as ItemInfo);
					senderToolStrip.Select();
					senderToolStrip.Focus();
					item.Select();
				}
			}

			// Unselect other toolstrips from same buttons
			var allToolStrips = itemsContainer.Controls.OfType<ToolStrip>();
			foreach (var toolStrip in allToolStrips)
			{
				if (senderToolStrip != toolStrip)
				{
					foreach (ToolStripButton item in toolStrip.Items)
					{
						item.Checked = false;
					}
				}
			}
		}

		/// <summary>
		/// A null item clears the selection and hides both the details panel and the id box.
		/// </summary>
		private void SetSelectedItem(ItemInfo item)
		{
			if (item != null)
			{
				selectedItem = item;
				lbTitle.Text = selectedItem.title;
				lbDesc.Text = selectedItem.description;
				lbUrl.Text = selectedItem.url;
				// The link is hidden for an empty URL and for the NOTDEFINED entry.
				lbUrl.Visible = !string.IsNullOrWhiteSpace(selectedItem.url) && selectedItem.packId != "NOTDEFINED";
				imageBox2.Image = selectedItem.icon;

				if (selectedItem.mtxIds?.Length > 0)
				{
					var sb = new StringBuilder();
					var len = selectedItem.mtxIds.Length;
					for (int i = 0; i < len; i++)
					{
						// Ids are written as eight uppercase hex digits, and the trailing
						// separator is trimmed: 0x1A and 0x2B become "0x0000001A, 0x0000002B".
						sb.Append("0x" + selectedItem.mtxIds[i].ToString("X8") + ", ");
					}

					rtbMtxIds.Text = sb.ToString().TrimEnd(',', ' ', '\r', '\n', '\t');
				}
				else
				{
					rtbMtxIds.Text = "";
				}

				// Display only when item is selected
				descLayout.Visible = true;
				rtbMtxIds.Visible = true; // in case of clear
				// Keeps the button in sync when the selection comes from DisplayItems rather than
				// from a click.
				if (item.view?.Checked == false)
				{
					item.view.Checked = true;
				}
			}
			else
			{
				selectedItem = null;
				descLayout.Visible = false;
				rtbMtxIds.Visible = false;
			}
		}

		/// <summary>
		/// Draws pack icons faded unless their ItemInfo state is Available, paints plain
		/// backgrounds and draws a separator line between groups.
		/// </summary>
		private class RequiredPacksToolStripRenderer : ToolStripSystemRenderer
		{
			protected override void OnRenderItemImage(ToolStripItemImageRenderEventArgs e)
			{
				if (e.Image != null && !e.ImageRectangle.IsEmpty && e.ImageRectangle.Width > 0 && e.ImageRectangle.Height > 0)
				{
					e.Graphics.Save();
					try
					{
						e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
						e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
						if ((e.Item.Tag as ItemInfo).state == ItemState.Available)
						{
							GraphicsExtensions.DrawImageCentered(e.Graphics, e.Image, e.ImageRectangle);
						}
						else
						{
							// Faded image for packs that are not available
							var button = e.Item as ToolStripButton;
							// Fading depends on the button state. An idle button uses preset 11 at
							// 0.5 alpha, a hovered or selected one uses the default preset at 0.5,
							// and a checked one uses the default preset at 0.66.
							var matrix = ColorMatrixPresets.SetAlphaBlend(button.Selected || button.Checked ? default(ColorMatrixPreset) : (ColorMatrixPreset)11, button.Checked ? 0.66f : 0.5f);
							var attributes = new ImageAttributes();
							attributes.SetColorMatrix(matrix);
							GraphicsExtensions.DrawImageCentered(e.Graphics, e.Image, e.ImageRectangle, attributes);
						}
					}
					catch
					{
					}
				}
			}

			protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
			{
				if (e.ToolStrip != null)
				{
					// Fills with the strip's own BackColor instead of the system gradient.
					e.Graphics.Clear(e.ToolStrip.BackColor);
					return;
				}

				base.OnRenderToolStripBackground(e);
			}

			protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
			{
				if (e.ToolStrip != null)
				{
					// Separator line between groups
					if (e.ToolStrip.Parent.Controls.IndexOf(e.ToolStrip) > 0)
					{
						// The line runs along the bottom pixel row, inset 8 pixels on the left and
						// 9 on the right.
						e.Graphics.DrawLine(SystemPens.ControlDark, e.AffectedBounds.Left + 8, e.AffectedBounds.Height - 1, e.AffectedBounds.Right - 9, e.AffectedBounds.Height - 1);
					}
				}
				else
				{
					base.OnRenderToolStripBorder(e);
				}
			}
		}
	}
}
