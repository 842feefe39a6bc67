/*
 * Builds the custom-content view for one tray item in a user control that shows two list views. A
 * part-id-to-body-type map is gathered from household sims, their occult forms and any mannequins.
 * Rows in lvFileList get texts and colours from each resource's file, origin and duplicate state,
 * and lvCCInfoList is filled, or lvFileList enriched, with creator and homepage data from one
 * batched CCXmlStore lookup. LoadContent must run first for each selection, since it sets
 * sizeFormats, docPath, stringFILENOTFOUND and userModDir, which GetFileInfos,
 * GetShortDocumentsPath and SetItemColorsOLD read. The two info methods only mirror rows that
 * already exist in lvFileList.
 */
using Microsoft.Win32;
using Sims4.Common;
using Sims4.GameData.Enums;
using Sims4.GameInfo;
using Sims4.UserData;
using Sims4TrayImporter.CCTracking;
using Sims4TrayImporter.Controls;
using Sims4TrayImporter.Dialogs;
using Sims4TrayImporter.Properties;
using Sims4TrayImporter.Themes;
using SeldaZa.IO;
using SeldaZa.Windows.Forms;
using DRASANEX.Sims4.Persistence;
using DRASANEX.Sims4.Persistence.FileSerialization;
using DRASANEX.Sims4.Persistence.SimObjectAttributes;
using DRASANEX.Sims4.Persistence.Outfits;
using DRASANEX.Sims4.Network.LotTemplatePB;

using System;
using System.IO;
using System.Linq;
using System.Data;
using System.ComponentModel;
using System.Reflection;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Sims4TrayImporter.Controls
{
    using SimData = DRASANEX.Sims4.Persistence.FileSerialization.SimData;

    internal partial class CCFileView : UserControl, ITrayItemView, IUpdateLocale, ITabStripControllerView
    {
        /// <summary>
        /// Returns, and also stores in the bodyTypes field, a map from part id to body type.
        /// Sources are read in order: household outfits, household genetic parts, then each occult
        /// form's outfits and genetic parts, then mannequin outfits. When an id appears in more
        /// than one source, the last one read wins. Each source sits in its own try block, so a
        /// malformed entry is skipped without losing entries already collected.
        /// </summary>
        private Dictionary<ulong, BodyType> ReadBodyTypes(TrayItem trayItem)
        {
            // 20 is only the starting capacity; the dictionary grows as needed.
            Dictionary<ulong, BodyType> counts = new Dictionary<ulong, BodyType>(20);

            // The tray content is parsed once and reused for the household, BpContent and
            // RoContent reads below.
            TrayContentFileAll trayContentFileAll = TrayContentFileAll.FromTrayItem(trayItem);
            // HhContent is null for items without household data; the method then goes straight to
            // the mannequin scan.
            if (trayContentFileAll.HhContent != null)
            {
                try
                {
                    // This outer try ends the whole household scan if the metadata chain throws,
                    // but entries added up to that point are kept.
                    foreach (SimData sim in trayContentFileAll.HhContent.HhMetadata.FamilyAccount.Sims)
                    {
                        if (sim != null)
                        {
                            try
                            {
                                // A sim with no outfit data yields null here and is skipped rather
                                // than throwing.
                                OutfitData[] outfits = sim.Outfits?.Outfits;
                                if (outfits != null)
                                {
                                    foreach (OutfitData outfit in outfits)
                                    {
                                        // Parts.Ids and BodyTypesList.BodyTypes are read as
                                        // parallel arrays by the same index. For example, Ids [a,
                                        // b] with BodyTypes [Hat, Top] gives a→Hat and b→Top. If
                                        // BodyTypes is shorter, the exception ends this sim's
                                        // outfit loop.
                                        int n = outfit.Parts.Ids.Length;
                                        for (int i = 0; i < n; i++)
                                        {
                                            // The indexer overwrites, so a duplicate part id keeps
                                            // the body type seen last instead of throwing as Add
                                            // would.
                                            counts[outfit.Parts.Ids[i]] = outfit.BodyTypesList.BodyTypes[i];
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }

                            try
                            {
                                // Genetic parts carry their own body type, so no parallel array is
                                // involved here.
                                PartData[] parts = sim.GeneticData?.PartsList?.Parts;
                                if (parts != null)
                                {
                                    int n = parts.Length;
                                    for (int i = 0; i < n; i++)
                                    {
                                        // Null slots in the parts array are skipped individually.
                                        if (parts[i] != null)
                                        {
                                            counts[parts[i].Id] = parts[i].BodyType;
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }

                            // Occult forms are read only when the tracker exists,
                            // OccultFormAvailable is true and the list is non-null. Each form's
                            // outfits and genetics then go into the same map.
                            PersistableOccultTracker occultTracker = sim.Attributes?.OccultTracker;
                            if (occultTracker != null && occultTracker.OccultFormAvailable &&
                                occultTracker.OccultSimInfos != null)
                            {
                                foreach (PersistableOccultTracker.OccultSimData occultSiminfo in occultTracker
                                             .OccultSimInfos)
                                {
                                    // Each occult entry has its own try blocks, so one bad form
                                    // does not stop the remaining forms of the same sim.
                                    try
                                    {
                                        OutfitData[] outfits = occultSiminfo.Outfits?.Outfits;
                                        if (outfits != null)
                                        {
                                            foreach (OutfitData outfit in outfits)
                                            {
                                                int n = outfit.Parts.Ids.Length;
                                                for (int i = 0; i < n; i++)
                                                {
                                                    counts[outfit.Parts.Ids[i]] = outfit.BodyTypesList.BodyTypes[i];
                                                }
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }

                                    try
                                    {
                                        PartData[] parts = occultSiminfo.GeneticData?.PartsList?.Parts;
                                        if (parts != null)
                                        {
                                            int n = parts.Length;
                                            for (int i = 0; i < n; i++)
                                            {
                                                if (parts[i] != null)
                                                {
                                                    counts[parts[i].Id] = parts[i].BodyType;
                                                }
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {

                }
            }

            // Mannequins are searched only when the tray metadata reports at least one. A count of
            // 0 skips the lot-object queries entirely, for households and lots alike.
            uint mannequin_count = trayItem.Metadata.MannequinCount;
            if (mannequin_count > 0)
            {
                try
                {
                    List<MannequinSimData> list = new List<MannequinSimData>();

                    if (trayContentFileAll.BpContent != null)
                    {
                        try
                        {
                            LotObjectList bp_objList = trayContentFileAll.BpContent.BpMetadata.LotObjectList;

                            // Keeps lot objects that have attribute data, flattens their
                            // persistable data entries, and selects the sim info of every
                            // mannequin component that has one.
                            IEnumerable<MannequinSimData> bp_mannequins =
                                from k in from k in bp_objList.LotObjects where k.Attributes?.Data != null select k
                                from k2 in k.Attributes.Data
                                where k2.Type == PersistenceMaster.PersistableData.DataType.MannequinComponent &&
                                      k2.PersistableMannequinComponent?.SimInfoData != null
                                select k2.PersistableMannequinComponent.SimInfoData;

                            // The query is lazy and is enumerated here by AddRange, so exceptions
                            // raised while walking the lot objects land in this try block.
                            list.AddRange(bp_mannequins);
                        }
                        catch
                        {
                        }
                    }

                    if (trayContentFileAll.RoContent != null)
                    {
                        try
                        {
                            LotObjectList ro_objList = trayContentFileAll.RoContent.RoMetadata.LotObjectList;

                            // Same query as for BpContent, applied to RoContent's lot objects, so
                            // mannequins from both sources are merged into one list.
                            IEnumerable<MannequinSimData> ro_mannequins =
                                from k in from k in ro_objList.LotObjects where k.Attributes?.Data != null select k
                                from k2 in k.Attributes.Data
                                where k2.Type == PersistenceMaster.PersistableData.DataType.MannequinComponent &&
                                      k2.PersistableMannequinComponent?.SimInfoData != null
                                select k2.PersistableMannequinComponent.SimInfoData;

                            list.AddRange(ro_mannequins);
                        }
                        catch
                        {
                        }
                    }

                    if (list.Count > 0)
                    {
                        // This loop has no try of its own. A mannequin without outfit data ends
                        // the mannequin scan through the outer catch, but earlier map entries
                        // remain.
                        foreach (MannequinSimData simInfoData in list)
                        {
                            foreach (OutfitData outfitData in simInfoData.Outfits.Outfits)
                            {
                                int n = outfitData.Parts.Ids.Length;
                                for (int i = 0; i < n; i++)
                                {
                                    counts[outfitData.Parts.Ids[i]] = outfitData.BodyTypesList.BodyTypes[i];
                                }
                            }
                        }
                    }

                    _ = list.Count;

                }
                catch
                {
                }
            }

            // The result is cached in the bodyTypes field as well as returned, so callers may use
            // either.
            bodyTypes = counts;
            return counts;
        }

        /// <summary>
        /// Sets a row's state image, background and name colour from where keyRef resolved. A null
        /// Location means missing (red). Game-range origins are internal (gray), except Deltas
        /// outside the Originals group, which are red. Custom origins or paths outside userModDir
        /// are ok (green). Duplicates inside the mods folder get a gray background. Non-duplicates
        /// inside the mods folder keep their incoming state. Finally the optional lvFile row is
        /// synced, and the duplicate state decides yellow versus orange.
        /// </summary>
        private void SetItemColorsOLD(ListViewItem lvi, ResourceKeyRef keyRef, ListViewItem lvFile,
            bool lvFileCheck = true)
        {
            // Indexes 1 to 6 require the row to have seven sub-items, as produced by GetFileInfos
            // and CreateView.
            lvi.SubItems[1].ForeColor = Color.DimGray;
            lvi.SubItems[2].ForeColor = Color.DimGray;
            lvi.SubItems[3].ForeColor = Color.DimGray;
            lvi.SubItems[4].ForeColor = Color.DimGray;
            lvi.SubItems[5].ForeColor = Color.DimGray;
            lvi.SubItems[6].ForeColor = Sims4TrayImporter.Themes.ControlColors.CommandHot;

            string filepath = keyRef.Location;
            FileOrigin origin = keyRef.Origin;

            if (filepath == null)
            {
                // Missing
                lvi.StateImageIndex = State2_Red;
                lvi.BackColor = StateBg_Red;
                lvi.SubItems[0].ForeColor = StateText_Red;
            }
            else
            {
                // This relies on FileOrigin ordering: Game and every value declared after it count
                // as game-supplied.
                if (origin >= FileOrigin.Game)
                {
                    if (origin == FileOrigin.Deltas)
                    {
                        CCItem item = lvi.Tag as CCItem;
                        // Deltas count as internal only when the row's CCItem belongs to the
                        // Originals group. Any other Deltas reference is marked red like a missing
                        // file.
                        if (item != null && item.Group?.Category == CCGroupCategory.Originals)
                        {
                            // Internals
                            lvi.StateImageIndex = State8_Gray;
                            lvi.SubItems[0].ForeColor = StateText_Green;
                        }
                        else
                        {
                            // Unused
                            lvi.StateImageIndex = State2_Red;
                            lvi.BackColor = StateBg_Red;
                            lvi.SubItems[0].ForeColor = StateText_Red;
                        }
                    }
                    else
                    {
                        // Internals
                        lvi.StateImageIndex = State8_Gray;
                        lvi.SubItems[0].ForeColor = StateText_Green;
                    }
                }
                else if (keyRef.Origin == FileOrigin.Custom || !filepath.StartsWith(userModDir, StringComparison.InvariantCultureIgnoreCase))
                {
                    // Ok
                    lvi.StateImageIndex = State5_Green;
                    lvi.BackColor = StateBg_Green;
                    lvi.SubItems[0].ForeColor = StateText_Green;
                }
                else
                {
                    if (keyRef.IsDuplicate)
                    {
                        if (keyRef.DuplicateMaster != null)
                        {
                            // With a null Duplicates list the comparison is false, so no orange is
                            // set here.
                            if (keyRef.Duplicates?.Count > 1)
                            {
                                // Overrides!
                                lvi.StateImageIndex = State3_Orange;
                            }
                        }

                        // Unused
                        lvi.BackColor = StateBg_Gray;
                        lvi.SubItems[0].ForeColor = StateText_Gray;
                    }

                }
            }

            // The related row only takes this row's name colour. When lvFileCheck is true, this
            // row's image is reset to State8_Gray before the duplicate pass below.
            if (lvFile != null)
            {
                if (lvFile.SubItems[0].ForeColor != lvi.SubItems[0].ForeColor)
                {
                    lvFile.SubItems[0].ForeColor = lvi.SubItems[0].ForeColor;
                }

                if (lvFileCheck)
                {
                    lvi.StateImageIndex = State8_Gray;
                }
            }

            // Do not change Orange -> Yellow
            if (lvi.StateImageIndex != State3_Orange)
            {
                // Duplicate pass: yellow when the origin is game-range, there is no master, or
                // there are fewer than two duplicates; otherwise orange. Orange set earlier is
                // never downgraded.
                if (keyRef.IsDuplicate)
                {
                    if (keyRef.Origin >= FileOrigin.Game || keyRef.DuplicateMaster == null || keyRef.Duplicates.Count < 2)
                    {
                        lvi.StateImageIndex = State4_Yellow;
                    }
                    else
                    {
                        lvi.StateImageIndex = State3_Orange;
                    }
                }
            }

        }

        /// <summary>
        /// Rebuilds lvCCInfoList as a mirror of lvFileList's rows, copying group, state image,
        /// background, indent and name colour. Text comes from store data where available. Does
        /// nothing when cc_list is null.
        /// </summary>
        private void LoadCCInfos()
        {
            if (cc_list == null)
            {
                return;
            }

            FindForm().Cursor = Cursors.WaitCursor;

            lvCCInfoList.BeginUpdate();

            lvCCInfoList.Items.Clear();

            // Groups are created only on the first call. Their names match lvFileList group names,
            // so each row is placed through item.Group.Name.
            if (lvCCInfoList.Groups.Count == 0)
            {
                lvCCInfoList.Groups.Add("Mods - Matched", StringsLocale.CC_Matched);
                lvCCInfoList.Groups.Add("Mods - Overrides", StringsLocale.CC_Overrides);
                lvCCInfoList.Groups.Add("Mods - Missing", StringsLocale.CC_Missing);
                lvCCInfoList.Groups.Add("Custom Paths", StringsLocale.CC_Customs);
                lvCCInfoList.ShowGroups = true;
                // Sharing lvFileList's image list makes the copied StateImageIndex values show the
                // same icons.
                lvCCInfoList.StateImageList = lvFileList.StateImageList;
            }

            // Only non-null, non-empty references are looked up, all in one batched store read.
            // The result is kept in store_itemsNEW for use outside this method.
            ResourceKeyRef[] keys =
                (from k in GetAllItems(cc_list.Items)
                 where k.ReferenceOLD != null && !k.ReferenceOLD.Key.IsEmpty
                 select k.ReferenceOLD).ToArray();
            var store_items = CCXmlStore.Default.ReadStoreItems(keys);
            store_itemsNEW = store_items;

            foreach (ListViewItem item in lvFileList.Items)
            {
                // Rows in these groups get no counterpart in the info list.
                if (item.Group.Name == "Packs - Missing" || item.Group.Name == "Originals" ||
                    item.Group.Name == "Internals")
                {
                    continue;
                }

                CCItem ccitem = item.Tag as CCItem;
                // Child rows without their own reference fall back to their parent's reference.
                ResourceKeyRef keyRef = ccitem?.ReferenceOLD ?? ccitem.Parent?.ReferenceOLD;
                // Rows with no reference are copied with their displayed name and empty info
                // columns.
                if (keyRef == null)
                {
                    ListViewItem lvi2;
                    lvi2 = new ListViewItem(
                        new[] {
                                    item.SubItems[0].Text,
                                    "",
                                    "",
                                    "",
                                    ""
                                },
                        lvCCInfoList.Groups[item.Group.Name])
                    {
                        Name = item.Name,
                        UseItemStyleForSubItems = false,
                        BackColor = item.BackColor,
                        StateImageIndex = item.StateImageIndex,
                        IndentCount = item.IndentCount,
                        Tag = ccitem
                    };

                    lvi2.SubItems[0].ForeColor = item.SubItems[0].ForeColor;
                    lvi2.SubItems[1].ForeColor = Color.DimGray;
                    lvi2.SubItems[2].ForeColor = Color.DimGray;
                    lvi2.SubItems[3].ForeColor = Sims4TrayImporter.Themes.ControlColors.CommandHot;

                    lvCCInfoList.Items.Add(lvi2);
                    continue;
                }

                CCItemInfo ccitemInfo = store_items[keyRef] as CCItemInfo;
                // A reference with no store entry still gets a row, named from its file or from
                // its instance. Its Name is the key text, not an instance number.
                if (ccitemInfo == null)
                {
                    ListViewItem lvi2;
                    lvi2 = new ListViewItem(
                        new[] {
                                    Path.GetFileNameWithoutExtension(keyRef.Location ?? ("0x" + keyRef.Key.Instance.ToString("X16"))),
                                    "",
                                    "",
                                    "",
                                    ""
                                },
                        lvCCInfoList.Groups[item.Group.Name])
                    {
                        Name = keyRef.Key.ToString(),
                        UseItemStyleForSubItems = false,
                        Tag = item.Tag,
                        BackColor = item.BackColor,
                        StateImageIndex = item.StateImageIndex,
                        IndentCount = item.IndentCount
                    };

                    lvi2.SubItems[0].ForeColor = item.SubItems[0].ForeColor;
                    lvi2.SubItems[1].ForeColor = Color.DimGray;
                    lvi2.SubItems[2].ForeColor = Color.DimGray;
                    lvi2.SubItems[3].ForeColor = Sims4TrayImporter.Themes.ControlColors.CommandHot;

                    lvCCInfoList.Items.Add(lvi2);
                    continue;
                }

                ListViewItem lvi;
                lvi = new ListViewItem(
                    new[] {
                                ccitemInfo.Name,
                                String.Join("/", ccitemInfo.ObjectCategory, ccitemInfo.ObjectType ?? "???").Trim('/'),
                                ccitemInfo.Creator?.Name,
                                ccitemInfo.FirstHomepage
                            },
                    lvCCInfoList.Groups[item.Group.Name])
                {
                    Name = ccitemInfo.Instance.ToString(),
                    UseItemStyleForSubItems = false,
                    Tag = item.Tag,
                    BackColor = item.BackColor,
                    StateImageIndex = item.StateImageIndex,
                    IndentCount = item.IndentCount
                };

                lvi.SubItems[0].ForeColor = item.SubItems[0].ForeColor;
                lvi.SubItems[1].ForeColor = Color.DimGray;
                lvi.SubItems[2].ForeColor = Color.DimGray;
                lvi.SubItems[3].ForeColor = Sims4TrayImporter.Themes.ControlColors.CommandHot;

                lvCCInfoList.Items.Add(lvi);
            }

            // Each known group header is rewritten with its current row count, e.g. the matched
            // header followed by "  (12)".
            foreach (ListViewGroup group in lvCCInfoList.Groups)
            {
                switch (group.Name)
                {
                    case "Mods - Matched":
                        group.Header = StringsLocale.CC_Matched + "  (" + group.Items.Count + ")";
                        break;
                    case "Mods - Overrides":
                        group.Header = StringsLocale.CC_Overrides + "  (" + group.Items.Count + ")";
                        break;
                    case "Mods - Missing":
                        group.Header = StringsLocale.CC_Missing + "  (" + group.Items.Count + ")";
                        break;
                    case "Custom Paths":
                        group.Header = StringsLocale.CC_Customs + "  (" + group.Items.Count + ")";
                        break;
                    case "Packs - Missing":
                        group.Header = StringsLocale.CC_Packs + "  (" + group.Items.Count + ")";
                        break;
                    case "Originals":
                        group.Header = StringsLocale.CC_Originals + "  (" + group.Items.Count + ")";
                        break;
                }
            }

            // Records that the info list has been built for the current content.
            STATE_isInfoListLoaded = true;

            // Groups are made collapsible after all rows are added and before EndUpdate releases
            // the drawing.
            lvCCInfoList.ListViewGroup_SetGroupCollapsible();

            lvCCInfoList.EndUpdate();

            FindForm().ResetCursor();
        }

        /// <summary>
        /// Uses the same store lookup as LoadCCInfos, but writes into lvFileList's own rows instead
        /// of building a second list. Rows without a reference or store entry are left untouched.
        /// </summary>
        private void AppendCCInfos()
        {
            if (cc_list == null)
            {
                return;
            }

            ResourceKeyRef[] keys =
                (from k in GetAllItems(cc_list.Items)
                 where k.ReferenceOLD != null && !k.ReferenceOLD.Key.IsEmpty
                 select k.ReferenceOLD).ToArray();
            var store_items = CCXmlStore.Default.ReadStoreItems(keys);
            store_itemsNEW = store_items;

            foreach (ListViewItem item in lvFileList.Items)
            {
                if (item.Group.Name == "Packs - Missing" || item.Group.Name == "Originals" ||
                    item.Group.Name == "Internals")
                {
                    continue;
                }

                CCItem ccitem = item.Tag as CCItem;
                ResourceKeyRef keyRef = ccitem?.ReferenceOLD ?? ccitem.Parent?.ReferenceOLD;
                if (keyRef == null)
                {
                    continue;
                }

                CCItemInfo ccitemInfo = store_items[keyRef] as CCItemInfo;
                if (ccitemInfo == null)
                {
                    continue;
                }

                // A name still showing hex instance text is replaced with the store name. Any
                // other name is kept.
                if (item.SubItems[0].Text.StartsWith("0x"))
                {
                    item.SubItems[0].Text = ccitemInfo.Name;
                }

                // The category column is filled only when empty, so text already there is
                // preserved.
                if (item.SubItems[2].Text == "")
                {
                    item.SubItems[2].Text = String.Join("/", ccitemInfo.ObjectCategory, ccitemInfo.ObjectType ?? "???").Trim('/');
                }

                // Creator and homepage are always overwritten, and may become null when the store
                // entry lacks them.
                item.SubItems[5].Text = ccitemInfo.Creator?.Name;
                item.SubItems[6].Text = ccitemInfo.FirstHomepage;
            }
        }

        /// <summary>
        /// Resets the preview state and, when an item is selected, caches per-load values and
        /// starts the content load. Otherwise it clears both lists. The column-click and
        /// image-click handlers are detached here and not reattached by this method.
        /// </summary>
        private void LoadContent()
        {
            prevSelectedItem = null;

            ResetItemInfo();

            FormatLink(true);

            this.lvFileList.ColumnClick -= new ColumnClickEventHandler(this.LvFileList_ColumnClick);
            this.imageBox1.Click -= new EventHandler(this.ImageBox1_Click);

            if (SelectedItem != null)
            {
                // sizeFormats, stringFILENOTFOUND and userModDir are read later by GetFileInfos
                // and SetItemColorsOLD. Setting docPath to null makes GetShortDocumentsPath
                // re-read the documents folder.
                sizeFormats = StringsLocale.SizeFormats.Split('|');
                docPath = null;
                stringFILENOTFOUND = StringsLocale.DEPENDENCIES_NOTFOUND;
                userModDir = GameInstallation.UserDataModsDir;
                // A separator is appended when the mods path lacks one, so the StartsWith test in
                // SetItemColorsOLD matches whole folder names only.
                if (!userModDir.EndsWith("\\") && !userModDir.EndsWith("/"))
                {
                    userModDir += Path.DirectorySeparatorChar;
                }

                LoadContentFilesAsyncOLD(SelectedItem);
            }
            else
            {
                // With no selection both lists are emptied inside one Begin/EndUpdate pair each,
                // avoiding repeated redraws.
                lvFileList.BeginUpdate();
                lvCCInfoList.BeginUpdate();
                lvFileList.Items.Clear();
                lvCCInfoList.Items.Clear();
                lvFileList.EndUpdate();
                lvCCInfoList.EndUpdate();
            }
        }

        /// <summary>
        /// Opens the preview as a modal dialog only when an image is shown, the preview flag is set
        /// and the last selected item is content. The using blocks dispose the form and the
        /// SnapController after the dialog closes.
        /// </summary>
        private void ImageBox1_Click(object sender, EventArgs e)
        {
            if (imageBox1.Image != null && STATE_hasPreviewImage && prevSelectedItem != null && prevSelectedItem.IsContent)
            {
                using (ImageViewerForm form = new ImageViewerForm())
                {
                    using (new SnapController(form))
                    {
                        form.Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);
                        form.Image = imageBox1.Image;
                        form.ShowDialog(this);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the seven column texts for a file row and stores a CCItemFileInfo on the item.
        /// The columns are name, "folder (short parent path)", upper-case extension, empty, size
        /// and two empty columns. A null filename gives the not-found text, "--" for extension and
        /// size, and a null FileInfo on the item.
        /// </summary>
        private string[] GetFileInfos(string filename, CCItem item)
        {
            CCItem.CCItemFileInfo fileInfo;
            string items_3;
            string[] result;
            if (filename != null)
            {
                fileInfo = new CCItem.CCItemFileInfo(filename);
                // If the file cannot be read, the size shows "--". The fileInfo object is still
                // created and assigned, without the values that failed to load.
                try
                {
                    FileInfo fi = new FileInfo(filename);
                    fileInfo.LastWriteTime = fi.LastWriteTime;
                    fileInfo.Length = fi.Length;
                    items_3 = FileSizeConverter.ToString(fi.Length, FileSizeConverter.ByteUnit.Default, FileSizeConverterOptions.AddSpace | FileSizeConverterOptions.KeepUnitBytes, sizeFormats);
                }
                catch
                {
                    items_3 = "--";
                }
                string path = Path.GetDirectoryName(filename);
                // For "D:\Docs\Game\Mods\Hair\bob.package" with docPath "D:\Docs" this gives
                // "bob", "Hair (Docs\Game\Mods)" and "PACKAGE".
                result = new[]{
                    Path.GetFileNameWithoutExtension(filename),
                    string.Format("{0} ({1})", Path.GetFileName(path), GetShortDocumentsPath(Path.GetDirectoryName(path))),
                    Path.GetExtension(filename).Trim('.').ToUpper(),
                    "",
                    items_3,
                    "",
                    ""
                };
            }
            else
            {
                fileInfo = null;
                items_3 = "--";
                result = new[]{
                    stringFILENOTFOUND,
                    "",
                    "--",
                    "",
                    items_3,
                    "",
                    ""
                };
            }
            item.FileInfo = fileInfo;
            return result;
        }

        /// <summary>
        /// Creates a file row in the file's group with seven sub-items expected, since indexes 1 to
        /// 6 are coloured. Content entries get state image 8 and others 5. Content entries that are
        /// not files are indented by 14.
        /// </summary>
        private ListViewItem CreateView(CCItem file, params string[] items_text)
        {
            var lvItem = new ListViewItem(items_text, file.Group.View)
            {
                Name = file.Name,
                StateImageIndex = file.IsContent ? 8 : 5,
                Tag = file,
                UseItemStyleForSubItems = false
            };

            lvItem.SubItems[1].ForeColor = Color.DimGray;
            lvItem.SubItems[2].ForeColor = Color.DimGray;
            lvItem.SubItems[3].ForeColor = Color.DimGray;
            lvItem.SubItems[4].ForeColor = Color.DimGray;
            lvItem.SubItems[5].ForeColor = Color.DimGray;
            lvItem.SubItems[6].ForeColor = Sims4TrayImporter.Themes.ControlColors.CommandHot;

            if (file.IsContent && !file.IsFile)
            {
                lvItem.IndentCount = 14;
            }

            return lvItem;
        }

        /// <summary>
        /// Shortens a path so it starts at the documents folder's own name. With docPath "D:\Docs"
        /// (length 7, name "Docs" of length 4), startIndex is 3, so "D:\Docs\Game\Mods" becomes
        /// "Docs\Game\Mods". A start at index 2 or below, an empty docPath or a non-matching path
        /// returns the path unchanged.
        /// </summary>
        private string GetShortDocumentsPath(string path)
        {
            if (path != null)
            {
                if (docPath == null)
                {
                    // The documents path is fetched once per load and cached until LoadContent
                    // resets docPath.
                    docPath = GetDocumentsPath();
                }

                if (docPath.Length > 0 && path.StartsWith(docPath, StringComparison.InvariantCultureIgnoreCase))
                {
                    string docName = Path.GetFileName(docPath);
                    int startIndex = docPath.Length - docName.Length;
                    if (startIndex > 2)
                    {
                        return path.Substring(startIndex);
                    }
                    else
                    {
                        return path;
                    }
                }
            }
            return path;
        }

        /// <summary>
        /// Trailing separators are removed so Path.GetFileName returns the folder's name. A null
        /// directory yields an empty string, which GetShortDocumentsPath treats as "do not
        /// shorten".
        /// </summary>
        private string GetDocumentsPath()
        {
            string path = GameInstallation.GetDocumentsDir();
            if (path != null)
            {
                path = path.TrimEnd('\\', '/');
            }

            return path ?? "";
        }

        /// <summary>
        /// Returns whether a search is still flagged as running. With a canceler, cancellation is
        /// only requested and the flag stays set, so the result is true and justCancelled is true.
        /// Without a canceler the flag is cleared and false is returned. If Cancel throws,
        /// justCancelled stays false.
        /// </summary>
        private bool FindCCRunningCheck(out bool justCancelled)
        {
            justCancelled = false;
            if (STATE_isFindCCRunning)
            {
                if (STATE_canceler != null)
                {
                    try
                    {
                        STATE_canceler.Cancel();
                        justCancelled = true;
                    }
                    catch
                    {
                    }
                }
                else
                {
                    STATE_isFindCCRunning = false;
                }
            }
            return STATE_isFindCCRunning;
        }

        /// <summary>
        /// Requests cancellation of a running search and marks it as cancelled from outside this
        /// control. Nothing happens when no search is running.
        /// </summary>
        public void CancelLoadContentFiles()
        {
            if (STATE_isFindCCRunning)
            {
                STATE_canceler.Cancel();
                STATE_isCancelledByExternalSource = true;
            }
        }

        /// <summary>
        /// Returns the enabled custom search folders from settings, or an empty array when
        /// searching is off, no entries qualify or reading fails. Entries starting "1|" or "1," are
        /// kept without that prefix. Entries with a separator in their first two characters
        /// otherwise are dropped, and the rest are kept as they are. The list is sorted and
        /// case-insensitively distinct, so ["1|D:\A", "0|D:\B", "E:\C", "1,D:\A"] gives "D:\A" and
        /// "E:\C".
        /// </summary>
        private static string[] GetCustomFolders()
        {
            try
            {
                if (Settings.Default.GetValueOrDefault<bool>("CustomSearchEnabled"))
                {
                    var customfolders = Settings.Default.CustomSearchFolders;
                    var arr = customfolders?.Cast<string>().Where(k => k.StartsWith("1|") || k.StartsWith("1,") || (k.IndexOf('|', 0, 2) == -1 && k.IndexOf(',', 0, 2) == -1)).Select(k => (k.StartsWith("1|") || k.StartsWith("1,")) ? k.Substring(2) : k).OrderBy(k => k).Distinct(StringComparer.OrdinalIgnoreCase);
                    if (arr?.Any() == true)
                    {
                        return arr.ToArray();
                    }
                }
            }
            catch
            {
            }
            return new string[] { };
        }

        /// <summary>
        /// Runs a synchronous search for the tray item's content files under a wait cursor, then
        /// hands the found references to SortContentFilesOLD.
        /// </summary>
        private void LoadContentFilesOLD(TrayItem trayItem)
        {
            FindForm().Cursor = Cursors.WaitCursor;

            string[] folders = GetCustomFolders();
            CCTracker4 cctracker = new CCTracker4(true, true);
            try
            {
                // Custom search is enabled only when at least one folder qualifies. Any failure
                // while configuring it is ignored, and FindCC still runs.
                cctracker.AllowCustomSearch = folders.Length > 0;
                cctracker.CustomSearchFolders = folders;
            }
            catch
            {
            }
            List<ResourceKeyRef> files = cctracker.FindCC(trayItem);

            SortContentFilesOLD(trayItem, files);

            FindForm().ResetCursor();
        }
    }
}
