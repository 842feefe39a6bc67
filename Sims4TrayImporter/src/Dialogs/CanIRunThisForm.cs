/*
 * Lists the catalog packs and item groups that the dialog's MTX ids refer to, and marks each as
 * installed or missing. LoadItems matches the ids against the MTX catalog and builds ItemInfo
 * records. It then sorts them by release order. DisplayItems stores that array in the items field
 * and adds one blank list row per record, and DrawItem paints each tile from the record at the
 * same index. The "•••" menu manages a user copy of the content index patch XML in the common
 * application data folder, next to the default copy in the startup folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;

using SeldaZa.Drawing;
using SeldaZa.Text;
using SeldaZa.Windows.Forms;

using Sims4.GameData.Component;
using Sims4.GameData.Resources;
using Sims4.GameData.PackageHelper;
using Sims4.GameInfos;

using Sims4TrayImporter.Themes;
using Sims4TrayImporter.Helpers;

namespace Sims4TrayImporter.Dialogs
{
    internal class CanIRunThisForm : Form
    {
        /// <summary>
        /// Side of the square pack icon; DrawItem also offsets the text by this width, and the
        /// 56-pixel tile height in SetTileSize leaves 3-pixel margins around it.
        /// </summary>
        private const int iconSize = 48;
        /// <summary>
        /// Must equal the root element name of a patch file; ImportIndex and ReadVersion reject
        /// documents whose root differs.
        /// </summary>
        private const string patch_name     = "ContentIndexPatch";
        /// <summary>
        /// The same file name is looked up both beside the executable (default copy) and in the
        /// common app data folder (user copy).
        /// </summary>
        private const string patch_filename = "ContentIndexPatch.xml";

        CanIRunThisDialog _dlg;
        /// <summary>
        /// Parallel to the list view rows: DrawItem reads items[e.ItemIndex], so its length must
        /// match the number of ListViewItems added in DisplayItems.
        /// </summary>
        ItemInfo[] items;

        private enum ItemState { Unavailable, Available, Unknown }
        /// <summary>
        /// One tile's data; id holds the root catalog group and stays 0 until assigned, which
        /// LoadItems uses to tell new records from merged ones.
        /// </summary>
        private class ItemInfo
        {
            public uint id;
            public string packId;
            public string title;
            public Image icon;
            /// <summary>
            /// May contain 0xFFFFFFFF when an id matched a pack's own catalog group rather than one
            /// of its MTX ids.
            /// </summary>
            public uint[] mtx;
            public ItemState state;
            public int sortid;

            public override string ToString()
            {
                // Pads the id to six hex digits, so id 0x1A2B gives "0x001a2b, …".
                return "0x" + id.ToString("x6") + ", " + packId + ", " + title;
            }
        }

        /// <summary>
        /// InitializeComponent must run first because the localized texts and the color theme are
        /// applied to controls it creates.
        /// </summary>
        public CanIRunThisForm(CanIRunThisDialog dlg)
        {
            _dlg = dlg;

            InitializeComponent();
            Text = StringsLocale.UsedPacksInfos;
            btnClose.Text = StringsLocale.Dlg_BtnClose;

            SetTileSize();

            miRefreshIndex.Text = StringsLocale.Cmd_Refresh;
            miEditIndex.Text = StringsLocale.Cmd_Edit;
            miImportIndex.Text = StringsLocale.Cmd_Import;
            miExportIndex.Text = StringsLocale.Cmd_Export;
            miRestoreIndex.Text = StringsLocale.Cmd_Restore;
            miRebuildIndex.Text = StringsLocale.Cmd_Rebuild;

            ControlColors.ReplaceAllControlsColors(this, true);

        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Recomputed once the form is shown, since the list view's final width is only known
            // after layout.
            SetTileSize();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Items are loaded here so the items array is filled before the list view first asks
            // for its rows to be drawn.
            DisplayItems();
        }

        /// <summary>
        /// Only slot 2 is used; it is created lazily on the first draw because its size derives
        /// from the item font, 1.5 points smaller.
        /// </summary>
        Font[] cachedFonts;
        private void listViewAeroNew1_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            // Guards the startup rows: the designer adds one placeholder item before LoadItems has
            // produced any records.
            if(e.ItemIndex < 0 || items == null || items.Length == 0)
                return;

            ItemInfo item = items[e.ItemIndex];
            Rectangle iconRect = new Rectangle(3, 3, iconSize, iconSize);
            iconRect.Offset(e.Bounds.X, e.Bounds.Y);
            if(item.icon != null)
            {
                // Packs that are not available are drawn as a half-grayed copy of their icon.
                if(item.state == ItemState.Available)
                    e.Graphics.DrawImage(item.icon, iconRect);
                else
                    e.Graphics.DrawImage(ImageTools.CreateGrayedImage(item.icon, 0.5f), iconRect);
            }

            if(cachedFonts == null)
            {
                cachedFonts = new Font[3];

                if(SeldaZa.SeldaZaEnvironment.OSVersion.IsModernOS)
                    cachedFonts[2] = new Font("Consolas", e.Item.Font.Size - 1.5f, e.Item.Font.Style);
                else
                    cachedFonts[2] = new Font("Courier New", e.Item.Font.Size - 1.5f, FontStyle.Bold);
            }

            // The text area starts after the 3-pixel margin, the icon and a 10-pixel gap; with a
            // 551-pixel tile the width becomes 551 - 6 - 48 - 10 = 487.
            Rectangle textRect = new Rectangle(3, 3, e.Bounds.Width - 6, iconSize);
            textRect.Offset(e.Bounds.X + iconSize + 10, e.Bounds.Y);
            textRect.Width = e.Bounds.Width - 6 - iconSize - 10;
            // The title is drawn twice into the same rectangle, first with a 200-alpha brush and
            // then with the solid system brush.
            using(SolidBrush shadowBrush = new SolidBrush(Color.FromArgb(200, SystemColors.ControlText)))
                e.Graphics.DrawString(item.title, SystemFonts.DefaultFont, shadowBrush, textRect);
            e.Graphics.DrawString(item.title, SystemFonts.DefaultFont, SystemBrushes.ControlText, textRect);

            // Moves the second text block below the title line and shrinks its height by the same
            // amount so it stays inside the tile.
            textRect.Offset(0, SystemFonts.DefaultFont.Height + 2);
            textRect.Height -= SystemFonts.DefaultFont.Height + 2;
            // Shows the matched ids once each, sorted and in hex; LineLimit drops partly visible
            // lines and word-ellipsis trims the rest.
            using(SolidBrush shadowBrush2 = new SolidBrush(Color.Gray))
                e.Graphics.DrawString(string.Join(" ", item.mtx.Distinct().OrderBy(k => k).Select(k => "0x" + k.ToString("x6"))),
                                                        cachedFonts[2], shadowBrush2, textRect, new StringFormat(StringFormatFlags.LineLimit) { Trimming = StringTrimming.EllipsisWord });

            // Suppresses default painting so only the custom tile content appears.
            e.DrawDefault = false;
        }

        private void listViewAeroNew1_SizeChanged(object sender, EventArgs e)
        {
            SetTileSize();
        }

        private void SetTileSize()
        {
            // Tiles take the list width less 22 pixels; called from the constructor, OnShown and
            // every resize.
            listViewAeroNew1.TileSize = new Size(listViewAeroNew1.Width - 22, 56);
        }

        /// <summary>
        /// Returns an empty array when the dialog supplies no MTX ids; otherwise matches, merges,
        /// decorates and sorts the records.
        /// </summary>
        private ItemInfo[] LoadItems()
        {
            List<ItemInfo> infos = new List<ItemInfo>();

            if(_dlg.MtxIds != null && _dlg.MtxIds.Count > 0)
            {
                MtxCatalogHelper.MTXITEMEX[] mtxEx = MtxCatalogHelper.GetCatalogEx(true);

                // Entries that carry MTX ids act as packs; entries that carry object keys are the
                // items whose resources get checked later.
                var packs = mtxEx.Where(k => k.Original.MTX_IDS != null && k.Original.MTX_IDS.Length != 0);

                //
                // Search items related to CanIRunThis datas
                //
                var items = mtxEx.Where(k => k.Original.ObjectKeys != null && k.Original.ObjectKeys.Length != 0);
                Dictionary<MtxCatalogHelper.MTXITEMEX, List<uint>> mtxOk = new Dictionary<MtxCatalogHelper.MTXITEMEX, List<uint>>(20);
                // Working copy of the requested ids; each match removes one occurrence, so what
                // remains afterwards had no pack.
                List<ulong> mtxIds = new List<ulong>(_dlg.MtxIds);

                // An id can match several packs, and every pack gets a list in mtxOk even when
                // nothing matched it.
                foreach(MtxCatalogHelper.MTXITEMEX it in packs)
                {
                    mtxOk[it] = new List<uint>();
                    foreach(ulong mtxId in _dlg.MtxIds)
                    {
                        if(it.CatalogGroup == mtxId)
                        {
                            // A match on the pack's own catalog group is recorded as the
                            // 0xFFFFFFFF marker instead of the id.
                            mtxOk[it].Add(unchecked((uint)-1)); // basepack
                            mtxIds.Remove(mtxId);
                        }
                        else if(it.MTX_IDS.Contains((uint)mtxId))
                        {
                            mtxOk[it].Add((uint)mtxId);
                            mtxIds.Remove(mtxId);
                        }
                    }
                }

                // Unknown mtx
                if(mtxIds.Count > 0)
                {
                    // Unmatched ids are truncated to 32 bits and gathered into one synthetic entry
                    // whose PackId of -1 sends it to mtxOtherPacks.
                    List<uint> ums = mtxIds.Select(k => (uint)k).ToList();
                    if(ums.Count > 0)
                    {
                        MtxCatalogHelper.MTXITEMEX mtxNew = new MtxCatalogHelper.MTXITEMEX(new Sims4.GameData.Resources.MTXCatalog.MTXITEM(), true);
                        mtxNew.Original.CatalogGroup = unchecked((uint)-1);
                        mtxNew.Original.MTX_IDS = ums.ToArray();
                        mtxNew.Original.PackId = unchecked((Sims4.Common.Enums.GamePackID)(-1));
                        mtxNew.Original.NameHash = new LocalizationKey();
                        mtxNew.Original.DescriptionHash = new LocalizationKey();

                        mtxOk[mtxNew] = mtxNew.Original.MTX_IDS.ToList();
                    }
                }

                // Packs with no matched ids are dropped; the rest split on the PackId -1 sentinel.
                var mtxGoodPacks    = mtxOk.Where(k => k.Value.Count > 0 && k.Key.Original.PackId != unchecked((Sims4.Common.Enums.GamePackID)(-1)));
                var mtxOtherPacks   = mtxOk.Where(k => k.Value.Count > 0 && k.Key.Original.PackId == unchecked((Sims4.Common.Enums.GamePackID)(-1)));

                //
                // Fill packs infos and root items
                //
                foreach(var mgp in mtxGoodPacks)
                {
                    ItemInfo info = new ItemInfo();
                    info.mtx = mgp.Value.ToArray();
                    // Falls back to the pack id's name when the entry has no localized name key.
                    info.title = mgp.Key.Original.NameHash.Key == 0 ? mgp.Key.Original.PackId.Value.ToString() : ResourceFinder.Default.FindLocaleString(mgp.Key.Original.NameHash.Key, true);
                    info.packId = mgp.Key.Original.PackId.Value.ToString();

                    // A pack counts as available when the install folder has a subfolder named
                    // after its pack id.
                    if(Directory.Exists(Path.Combine(GameInstallation.InstallDir, mgp.Key.Original.PackId.Value.ToString())))
                        info.state = ItemState.Available;
                    else
                        info.state = ItemState.Unavailable;

                    infos.Add(info);
                }

                // For entries without a real pack id, availability is judged from resources: each
                // matched id's catalog group is looked up and its object keys resolved.
                foreach(var oip in mtxOtherPacks)
                {
                    // Get infos
                    int countAll = 0, countOk = 0;
                    foreach(uint mtxId in oip.Value)
                    {
                        // Finds the catalog entry whose group equals the id; ids with no such
                        // entry add nothing to either counter.
                        MtxCatalogHelper.MTXITEMEX item = items.FirstOrDefault(k => k.CatalogGroup == mtxId);
                        if(item != null)
                        {
                            foreach(ResourceKeyInstanceFirst key in item.Original.ObjectKeys)
                            {
                                countAll++;

                                if(!key.IsEmpty && ResourceFinder.Default.Find(key.Type, key.Group, key.Instance) != null)
                                    countOk++;
                            }
                        }
                    }

                    // Climbs to the root entry so groups sharing a root merge into one record.
                    MtxCatalogHelper.MTXITEMEX it = oip.Key;
                    while(it.Parent != null)
                        it = it.Parent;

                    // An existing record with the same root id is reused; a fresh record has id 0
                    // and is added only at the end.
                    ItemInfo info = infos.FirstOrDefault(k => k.id == it.CatalogGroup) ?? new ItemInfo();
                    bool isNew = info.id == 0;
                    if(isNew)
                        info.mtx = oip.Value.ToArray();
                    else
                        info.mtx = new List<uint>(info.mtx).Concat(oip.Value).ToArray();

                    info.id = it.CatalogGroup;
                    info.title = it.Original.NameHash.Key == 0 ? it.Original.PackId.ToString() : ResourceFinder.Default.FindLocaleString(it.Original.NameHash.Key, true);
                    info.packId = it.Original.PackId.ToString();

                    // Available only when at least one key was checked and every key resolved; no
                    // keys at all means Unavailable.
                    if(countAll > 0 && countOk == countAll)
                        info.state = ItemState.Available;
                    else
                        info.state = ItemState.Unavailable;

                    if(isNew)
                        infos.Add(info);
                }

                // Sort
                if(infos.Count > 0)
                {
                    var packInfos = GamePackHelper.GetPackInfos();
                    var releaseOrder = GamePackHelper.GetPackReleaseOrder();

                    foreach(ItemInfo info in infos)
                    {
                        GamePackHelper.GamePackInfo packInfo = packInfos.FirstOrDefault(k => k.packId == info.packId);
                        // Uses the BASE pack's icon when the pack is unknown or has no 64-pixel
                        // icon instance.
                        if(packInfo == null || packInfo.icon_64.Instance == 0)
                            packInfo = packInfos.FirstOrDefault(k => k.packId == "BASE");

                        if(packInfo != null)
                        {
                            DDSFile imgfile = DDSFile.LoadFrom(ResourceFinder.Default.Find(packInfo.icon_64.Type, packInfo.icon_64.Group, packInfo.icon_64.Instance).GetResource());
                            info.icon = imgfile.GetImage();
                        }

                        if(info.packId != "NOTDEFINED")
                        {
                            // Replaces an empty title, or one equal to the pack id, with the
                            // pack's credits title when it has one.
                            if(string.IsNullOrWhiteSpace(info.title) || info.title == info.packId)
                            {
                                if(packInfo.credits_title != 0)
                                {
                                    info.title = ResourceFinder.Default.FindLocaleString(packInfo.credits_title, true);
                                }
                            }
                        }

                        int order;
                        // Ids absent from the release table receive fixed orders: three specific
                        // catalog groups get a renamed pack id and 100, 200 or 300, and anything
                        // else goes last with 10000.
                        if(!releaseOrder.TryGetValue(info.packId, out order))
                        {
                            if(info.id == 43868)
                            {
                                info.packId = "BASE_DELUX";
                                order = 100;
                            }
                            else if(info.id == 63116)
                            {
                                info.packId = "BASE_REWARDS_TS3";
                                order = 200;
                            }
                            else if(info.id == 58254)
                            {
                                info.packId = "BASE_PRIMA";
                                order = 300;
                            }
                            else
                            {
                                order = 10000;
                            }
                        }
                        else
                        {
                            // Known packs: an order below -1 is negated, others shift by 1000, so
                            // -50 gives 50, -1 gives 999 and 5 gives 1005.
                            if(order < -1)
                                order *= -1;
                            else
                                order += 1000;
                        }

                        info.sortid = order;
                    }
                }
            }

            // OrderBy is stable, so records with equal sortid keep their creation order.
            return infos.OrderBy(k => k.sortid).ToArray();
        }

        /// <summary>
        /// Reloads all records and adds one empty row for each; the rows carry no data because
        /// DrawItem reads the items array.
        /// </summary>
        private void DisplayItems()
        {
            listViewAeroNew1.BeginUpdate();
            listViewAeroNew1.Items.Clear();

            items = LoadItems();

            foreach(ItemInfo item in items)
            {
                listViewAeroNew1.Items.Add(new ListViewItem(""));
            }

            listViewAeroNew1.EndUpdate();
        }

        private void btnIndexMenu_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The four file-dependent items are reset to disabled here; the Popup handler enables
            // them from which patch files exist.
            contextMenuEx1.Show(btnIndexMenu, Point.Empty, ToolStripDropDownDirection.AboveRight);

            miEditIndex.Enabled = false;
            miImportIndex.Enabled = false;
            miExportIndex.Enabled = false;
            miRestoreIndex.Enabled = false;
        }

        private void contextMenuEx1_Popup(object sender, EventArgs e)
        {
            // The default copy enables Edit and Export; the user copy enables those too, plus
            // Import and Restore.
            string patch_userfile = Path.Combine(ApplicationHelper.CommonAppDataPath, patch_filename);
            bool patch_exists_core = File.Exists(Path.Combine(Application.StartupPath, patch_filename));
            bool patch_exists_user = File.Exists(patch_userfile);

            if(patch_exists_core)
            {
                miEditIndex.Enabled = true;
                miExportIndex.Enabled = true;
            }

            if(patch_exists_user)
            {
                if(!patch_exists_core)
                {
                    miEditIndex.Enabled = true;
                    miExportIndex.Enabled = true;
                }

                miImportIndex.Enabled = true;
                miRestoreIndex.Enabled = true;
            }
        }

        private void miEditIndex_Click(object sender, EventArgs e)
        {
            EditIndex();
        }

        private void miImportIndex_Click(object sender, EventArgs e)
        {
            ImportIndex();
        }

        private void miExportIndex_Click(object sender, EventArgs e)
        {
            ExportIndex();
        }

        private void miRestoreIndex_Click(object sender, EventArgs e)
        {
            RestoreIndex();
        }

        private void miRebuildIndex_Click(object sender, EventArgs e)
        {
            RebuildIndex();
        }

        private void miRefreshIndex_Click(object sender, EventArgs e)
        {
            DisplayItems();
        }

        /// <summary>
        /// Edits the user copy, creating it first from the default copy; if neither file exists
        /// nothing happens.
        /// </summary>
        private void EditIndex()
        {
            string patch_userfile = Path.Combine(ApplicationHelper.CommonAppDataPath, patch_filename);

            // Get file
            if(!File.Exists(patch_userfile))
            {
                string patch_corefile = Path.Combine(Application.StartupPath, patch_filename);

                if(File.Exists(patch_corefile))
                    File.Copy(patch_corefile, patch_userfile);
                else
                    return;
            }

            // Start
            if(File.Exists(patch_userfile))
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(patch_userfile) { UseShellExecute = true, Verb = "edit" });
        }

        /// <summary>
        /// Accepts a file only if its root is named after patch_name and has Description and
        /// Patches children; any parse or check failure ends in the "not valid" message.
        /// </summary>
        private void ImportIndex()
        {
            OpenFileDialog fd = new OpenFileDialog
            {
                DefaultExt = ".xml",
                Filter = "XML Document|*.xml",
                FileName = patch_filename
            };

            if(fd.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    var doc = LoadPatchDocument(fd.FileName);
                    if(doc != null && doc.Name == patch_name)
                    {
                        if(doc.Element("Description") != null && doc.Element("Patches") != null)
                        {
                            string patch_userfile = Path.Combine(ApplicationHelper.CommonAppDataPath, patch_filename);

                            try
                            {
                                // The existing user copy is deleted before copying, since
                                // File.Copy without overwrite fails on an existing target.
                                if(File.Exists(patch_userfile))
                                    File.Delete(patch_userfile);
                                File.Copy(fd.FileName, patch_userfile);
                            }
                            catch(Exception)
                            {
                                MessageBox.Show(this, "Oups! File not updated.");
                                return;
                            }

                            try
                            {
                                // Resets the catalog helper before redisplaying; failures during
                                // this refresh are ignored because the file is already in place.
                                MtxCatalogHelper.Reset();
                                DisplayItems();
                            }
                            catch
                            {

                            }

                            return;
                        }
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

        /// <summary>
        /// Shows the Date of both copies ("--" when unreadable) and, on Yes, deletes the user copy
        /// and reloads the list.
        /// </summary>
        private void RestoreIndex()
        {
            string patch_userfile = Path.Combine(ApplicationHelper.CommonAppDataPath, patch_filename);

            string userVer = ReadVersion(patch_userfile) ?? "--";
            string defaVer = ReadVersion(Path.Combine(Application.StartupPath, patch_filename)) ?? "--";

            var dlgResult = MessageBox.Show(this, 
                ("You are about to restore the default Index Patch, any changes done to \r\n'"+
                patch_userfile + "' \r\nwill be lost.\r\nDo so only if the patch is broken or if the default one is up to date.\r\n\r\nCurrent Version: \r\n    " +
                userVer + "\r\nDefault Version: \r\n    " +
                defaVer + "\r\n\r\nContinue and restore the Index Patch ?").AdjustString(400, false), 
                "Restore Index Patch", 
                MessageBoxButtons.YesNo);

            if(dlgResult == DialogResult.Yes)
            {
                if(File.Exists(patch_userfile))
                {
                    File.Delete(patch_userfile);
                    DisplayItems();
                }
            }
        }

        private void RebuildIndex()
        {
        }

        /// <summary>
        /// Returns the Description/Date value, or null when the file is missing, unparsable or has
        /// another root.
        /// </summary>
        private string ReadVersion(string path)
        {
            string version = null;

            try
            {
                var doc = LoadPatchDocument(path);
                if(doc != null && doc.Name == patch_name)
                {
                    var desc = doc.GetElement("Description", false);
                    if(desc != null)
                        version = desc.GetElementValue("Date");
                }
            }
            catch
            {
            }

            return version;
        }

        private static XElement LoadPatchDocument(string path)
        {
            // DTDs are ignored and no resolver is set, so external references in the file are not
            // fetched.
            XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
            using(XmlReader reader = XmlReader.Create(path, settings))
                return XElement.Load(reader);
        }

        /// <summary>
        /// Container disposed in Dispose along with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ListViewAeroNew listViewAeroNew1;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        private ImageBox imageBox1;
        private Button btnClose;
        private TableLayoutPanel tableLayoutPanel3;
        private LinkLabel btnIndexMenu;
        private MenuItem miEditIndex;
        private MenuItem miImportIndex_Sep;
        private MenuItem miImportIndex;
        private MenuItem miExportIndex;
        private MenuItem miRestoreIndex_Sep;
        private MenuItem miRestoreIndex;
        private MenuItem miRebuildIndex_Sep;
        private MenuItem miRebuildIndex;
        private MenuItem miRefreshIndex;
        private ContextMenuEx contextMenuEx1;

        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the tile list fills the middle row, and the bottom row holds the menu
        /// link and Close, which is also the Cancel button. The context menu order is Refresh,
        /// Edit, Import, Export, Restore and Rebuild, with Rebuild and its separator hidden.
        /// </summary>
        private void InitializeComponent()
        {
            ListViewItem listViewItem1 = new ListViewItem("");
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.listViewAeroNew1 = new ListViewAeroNew();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.imageBox1 = new ImageBox();
            this.tableLayoutPanel3 = new TableLayoutPanel();
            this.btnClose = new Button();
            this.btnIndexMenu = new LinkLabel();
            this.miRefreshIndex = new MenuItem();
            this.miEditIndex = new MenuItem();
            this.miImportIndex_Sep = new MenuItem();
            this.miImportIndex = new MenuItem();
            this.miExportIndex = new MenuItem();
            this.miRestoreIndex_Sep = new MenuItem();
            this.miRestoreIndex = new MenuItem();
            this.miRebuildIndex_Sep = new MenuItem();
            this.miRebuildIndex = new MenuItem();
            this.contextMenuEx1 = new ContextMenuEx();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imageBox1)).BeginInit();
            this.tableLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.listViewAeroNew1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 0, 3);
            this.tableLayoutPanel1.Location = new Point(6, 6);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 6F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new Size(579, 480);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // listViewAeroNew1
            // 
            this.listViewAeroNew1.Dock = DockStyle.Fill;
            this.listViewAeroNew1.HeaderStyle = ColumnHeaderStyle.None;
            this.listViewAeroNew1.Items.AddRange(new ListViewItem[] { listViewItem1 });
            this.listViewAeroNew1.Location = new Point(3, 75);
            this.listViewAeroNew1.MultiSelect = false;
            this.listViewAeroNew1.Name = "listViewAeroNew1";
            this.listViewAeroNew1.Size = new Size(573, 367);
            this.listViewAeroNew1.TabIndex = 0;
            this.listViewAeroNew1.View = View.Tile;
            this.listViewAeroNew1.DrawItem += new DrawListViewItemEventHandler(this.listViewAeroNew1_DrawItem);
            this.listViewAeroNew1.SizeChanged += new EventHandler(this.listViewAeroNew1_SizeChanged);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel2.Controls.Add(this.imageBox1, 0, 0);
            this.tableLayoutPanel2.Location = new Point(3, 3);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel2.Size = new Size(573, 66);
            this.tableLayoutPanel2.TabIndex = 2;
            // 
            // imageBox1
            // 
            this.imageBox1.Location = new Point(3, 3);
            this.imageBox1.Name = "imageBox1";
            this.imageBox1.Size = new Size(90, 60);
            this.imageBox1.TabIndex = 0;
            this.imageBox1.TabStop = false;
            this.imageBox1.Visible = false;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.AutoSize = true;
            this.tableLayoutPanel3.ColumnCount = 3;
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel3.Controls.Add(this.btnClose, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.btnIndexMenu, 0, 0);
            this.tableLayoutPanel3.Dock = DockStyle.Fill;
            this.tableLayoutPanel3.Location = new Point(0, 451);
            this.tableLayoutPanel3.Margin = new Padding(0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new Size(579, 29);
            this.tableLayoutPanel3.TabIndex = 3;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Bottom;
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(501, 3);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // btnIndexMenu
            // 
            this.btnIndexMenu.ActiveLinkColor = SystemColors.HotTrack;
            this.btnIndexMenu.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            this.btnIndexMenu.AutoSize = true;
            this.btnIndexMenu.LinkBehavior = LinkBehavior.NeverUnderline;
            this.btnIndexMenu.LinkColor = SystemColors.HotTrack;
            this.btnIndexMenu.Location = new Point(3, 0);
            this.btnIndexMenu.Name = "btnIndexMenu";
            this.btnIndexMenu.Size = new Size(25, 29);
            this.btnIndexMenu.TabIndex = 3;
            this.btnIndexMenu.TabStop = true;
            this.btnIndexMenu.Text = "•••";
            this.btnIndexMenu.TextAlign = ContentAlignment.MiddleCenter;
            this.btnIndexMenu.VisitedLinkColor = SystemColors.HotTrack;
            this.btnIndexMenu.LinkClicked += new LinkLabelLinkClickedEventHandler(this.btnIndexMenu_LinkClicked);
            // 
            // miRefreshIndex
            // 
            this.miRefreshIndex.Index = 0;
            this.miRefreshIndex.Text = "Refresh";
            this.miRefreshIndex.Click += new EventHandler(this.miRefreshIndex_Click);
            // 
            // miEditIndex
            // 
            this.miEditIndex.Enabled = false;
            this.miEditIndex.Index = 1;
            this.miEditIndex.Text = "Edit";
            this.miEditIndex.Click += new EventHandler(this.miEditIndex_Click);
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
            this.miImportIndex.Click += new EventHandler(this.miImportIndex_Click);
            // 
            // miExportIndex
            // 
            this.miExportIndex.Enabled = false;
            this.miExportIndex.Index = 4;
            this.miExportIndex.Text = "Export";
            this.miExportIndex.Click += new EventHandler(this.miExportIndex_Click);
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
            this.miRestoreIndex.Click += new EventHandler(this.miRestoreIndex_Click);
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
            this.miRebuildIndex.Click += new EventHandler(this.miRebuildIndex_Click);
            // 
            // contextMenuEx1
            // 
            this.contextMenuEx1.MenuItems.AddRange(new MenuItem[] {
                this.miRefreshIndex,
                this.miEditIndex,
                this.miImportIndex_Sep,
                this.miImportIndex,
                this.miExportIndex,
                this.miRestoreIndex_Sep,
                this.miRestoreIndex,
                this.miRebuildIndex_Sep,
                this.miRebuildIndex});
            this.contextMenuEx1.Popup += new EventHandler(this.contextMenuEx1_Popup);
            // 
            // CanIRunThisForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(591, 492);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CanIRunThisForm";
            this.Padding = new Padding(3);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Can I Run This ?";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imageBox1)).EndInit();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
