/*
 * Builds the option lists for a set of filter drop-downs over a tray item's custom-content key
 * references, and narrows that key reference list to match what is selected. Assigning TrayItem
 * loads its content file, and that rebuilds all five option lists; assigning KeyRefList replaces
 * only the file-type entries. Every list reports selection changes to
 * Collection_SelectedItemChanged. That handler enables only the list that follows the changed one
 * in AllCollections, then calls ApplyFilters unless Reset is running (STATE_UpdateCount).
 * ApplyFilters turns the enabled, non-default selections into CCFilterOptions, filters households
 * by sim data and other items by type only, and then raises FiltersChanged.
 */
using DRASANEX.Sims4.Persistence;
using DRASANEX.Sims4.Persistence.FileSerialization;
using DRASANEX.Sims4.Persistence.Outfits;
using DRASANEX.Sims4.Persistence.PersistenceBlobs;
using DRASANEX.Sims4.Persistence.SimObjectAttributes;
using Sims4.Common.Enums;
using Sims4.GameData.Enums;
using Sims4.GameData.PackageHelper;
using Sims4.UserData;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Sims4TrayImporter.CCTracking
{
    using SimData = DRASANEX.Sims4.Persistence.FileSerialization.SimData; // namespace Sims4TrayImporter.SimData hides the class
    /// <summary>
    /// Holds the current tray item, its parsed content and the key reference list being filtered.
    /// Callers must set IsAttached before any filtering takes effect.
    /// </summary>
    internal class CCFilter : IDisposable
    {
        #region added
        /// <summary>
        /// Raised at the end of every ApplyFilters call that gets past the IsAttached check,
        /// including calls that only reset the key reference list.
        /// </summary>
        public event EventHandler FiltersChanged;
        protected void OnFiltersChanged(EventArgs e)
        {
            FiltersChanged?.Invoke(this, e);
        }
        #endregion

        #region fields
        /// <summary>
        /// Changed only through the TrayItem property, so that the content file and the option
        /// lists stay in step with it.
        /// </summary>
        private TrayItem trayItem = null;
        private TrayContentFileAll trayContentFile = null;
        /// <summary>
        /// The list whose AvailableKeyRefs this class narrows; AllAvailableKeyRefs is read as the
        /// unfiltered source.
        /// </summary>
        private CCFilterKeyRefs keyRefList = null;
        /// <summary>
        /// Nesting counter: while it is above zero, UpdateCollections skips ApplyFilters. Reset
        /// raises it around its batch of selection changes.
        /// </summary>
        private int STATE_UpdateCount = 0;
        #endregion

        #region properties
        /// <summary>
        /// ApplyFilters returns at once while this is false. Dispose sets it back to false.
        /// </summary>
        public bool IsAttached { get; set; } = false;
        /// <summary>
        /// Assigning a different item parses a new TrayContentFileAll from it, and assigning null
        /// clears it. Either way the TrayContentFile setter rebuilds every option list, so all
        /// selections start over at their defaults.
        /// </summary>
        public TrayItem TrayItem
        {
            get => trayItem;
            set
            {
                if (value != trayItem)
                {
                    trayItem = value;
                    TrayContentFile = value == null ? null : TrayContentFileAll.FromTrayItem(value);
                }
            }
        }
        /// <summary>
        /// A new content file replaces all five lists with new objects. Code holding references to
        /// the old lists will not see later selections.
        /// </summary>
        public TrayContentFileAll TrayContentFile
        {
            get => trayContentFile;
            set
            {
                if (value != trayContentFile)
                {
                    trayContentFile = value;
                    CreateCollections();
                }
            }
        }
        /// <summary>
        /// Only the file-type items are rebuilt here, so the type entries match the new list; the
        /// other lists keep their items. If the collections were never created, the new list is
        /// only stored.
        /// </summary>
        public CCFilterKeyRefs KeyRefList
        {
            get => keyRefList;
            set
            {
                if (value != keyRefList)
                {
                    keyRefList = value;
                    // A null key ref list yields just the "AllTypes" entry, because an empty
                    // sequence is passed.
                    if (FileTypes != null)
                        FileTypes.Items = CreateTypeItems(
                        (
                            from k in keyRefList?.AllAvailableKeyRefs ?? new List<ResourceKeyRef>()
                            select k.Key.Type
                        ));
                }
            }
        }
        #endregion

        #region collections
        /// <summary>
        /// FileTypes Collection
        /// </summary>
        public CCFilterOptionList<uint> FileTypes { get; set; } = null;

        /// <summary>
        /// Sims Collection
        /// </summary>
        public CCFilterOptionList<SimData> Sims { get; set; } = null;

        /// <summary>
        /// Occult Collection
        /// </summary>
        public CCFilterOptionList<OccultType> OccultTypes { get; set; } = null;

        /// <summary>
        /// Outfit Types Collection
        /// </summary>
        public CCFilterOptionList<OutfitCategory> OutfitTypes { get; set; } = null;

        /// <summary>
        /// OutfitIndex Collection
        /// </summary>
        public CCFilterOptionList<int> OutfitIndices { get; set; } = null;

        /// <summary>
        /// All filter-collections
        /// </summary>
        public ReadOnlyCollection<ICCFilterOptionList> AllCollections { get; set; } = null;

        /// <summary>
        /// Rebuilds all available filter-collections
        /// </summary>
        public void CreateCollections()
        {
            // Categories & KeyRefs
            FileTypes = CreateCategoryList(
                (
                    from k in keyRefList?.AllAvailableKeyRefs ?? new List<ResourceKeyRef>()
                    select k.Key.Type
                ));

            // Sims
            Sims = CreateSimList(trayContentFile?.HhContent?.HhMetadata.FamilyAccount.Sims);

            // Occults
            OccultTypes = CreateOccultList();

            // OutfitTypes
            OutfitTypes = CreateOutfitList();

            // Outfit indices do not depend on the content file; they are always the fixed 1..8 set
            // built by CreateOutfitIdItems.
            OutfitIndices = CreateOutfitIdList();

            // The order here matters: ToggleCollection uses each list's position to decide which
            // list comes next. FileTypes sits at position 0, so a change to it never enables or
            // disables the others.
            AllCollections = new ReadOnlyCollection<ICCFilterOptionList>(new List<ICCFilterOptionList>()
            {
                FileTypes,
                Sims,
                OccultTypes,
                OutfitTypes,
                OutfitIndices,
            });
        }

        #region helper
        /// <summary>
        /// Creates the internal used types (FileTypes) items array
        /// </summary>
        /// <param name="values"></param>
        private CCFilterOptionItem<uint>[] CreateTypeItems(IEnumerable<uint> values)
        {
            // The set drops repeated type ids, so each resource type appears once however many key
            // refs share it. Item order follows the set's enumeration.
            HashSet<uint> hashedValues = new HashSet<uint>(values);

            // One extra slot is kept for the default "AllTypes" entry at index 0. Its value 0u is
            // ignored because it is flagged as default.
            CCFilterOptionItem<uint>[] items
                = new CCFilterOptionItem<uint>[hashedValues.Count() + /*AllTypes*/1];
            items[0] = new CCFilterOptionItem<uint>("AllTypes", StringsLocale.Filter_Types, 0u, true);

            int i = 1;
            foreach (uint item in hashedValues)
            {
                // The key is the type in eight-digit hex; for example, type 255 gives
                // "0x000000FF". The display text adds the type name from FileTypes.GetName.
                string name = "0x" + item.ToString("X8");

                items[i] = new CCFilterOptionItem<uint>
                (
                    name, // Key - Name
                    $"{name} ({Sims4.GameData.PackageHelper.FileTypes.GetName(item)})", // Value - DisplayText
                    item,
                    false
                );
                i++;
            }

            return items;
        }

        /// <summary>
        ///  Creates the internal used sims items array
        /// </summary>
        /// <param name="values"></param>
        private CCFilterOptionItem<SimData>[] CreateSimItems(IEnumerable<SimData> values)
        {
            // The input is enumerated twice, once for Count and once in the loop, so it must yield
            // the same sims both times. A null input gives only the "AllSims" entry.
            CCFilterOptionItem<SimData>[] items
                = new CCFilterOptionItem<SimData>[(values == null ? 0 : values.Count()) + /*All*/1];
            items[0] = new CCFilterOptionItem<SimData>("AllSims", StringsLocale.Filter_Sims, null, true);

            if (values != null)
            {
                // Used as the family name when a sim has no HouseholdName. This needs trayItem to
                // be set whenever sims are passed in.
                string initial = trayItem.Metadata.Name;
                int i = 1;
                foreach (var item in values)
                {
                    // Example: HouseholdName is null, the tray item is named "Smith" and the sim's
                    // LastName is "Smith", so only the first name is shown. A sim with a different
                    // last name gets the localized first/last name format.
                    string name = item.LastName == (item.HouseholdName ?? initial) ? item.FirstName : string.Format(StringsLocale.ThumbInfo_SimNameFormat, item.FirstName, item.LastName);

                    // Keys run "Sim1", "Sim2" and so on, in the order the household lists its
                    // sims.
                    items[i] = new CCFilterOptionItem<SimData>("Sim" + i, name, item, false);
                    i++;
                }
            }

            return items;
        }

        /// <summary>
        /// Creates the internal used occult types items array
        /// </summary>
        private CCFilterOptionItem<OccultType>[] CreateOccultItems()
        {
            // Every defined occult type except None becomes an entry; None is kept for the default
            // item's value.
            OccultType[] occultTypes =
                (from k in Enum.GetValues(typeof(OccultType)).OfType<OccultType>()
                 where k != OccultType.None
                 select k).ToArray();

            CCFilterOptionItem<OccultType>[] items
                = new CCFilterOptionItem<OccultType>[occultTypes.Count() + /*All*/1];
            items[0] = new CCFilterOptionItem<OccultType>("AllOccults", StringsLocale.Filter_Occults, OccultType.None, true);

            int i = 1;
            foreach (OccultType item in occultTypes)
            {
                string occult = item.ToString();
                // The display text is looked up under "Filter_Occult" plus the enum name, and
                // falls back to the bare enum name when the lookup returns null.
                items[i++] = new CCFilterOptionItem<OccultType>(occult, StringsLocale.GetString("Filter_Occult" + occult) ?? occult, item, false);
            }

            return items;
        }
        /// <summary>
        /// Creates the internal used outfit types items array
        /// </summary>
        private CCFilterOptionItem<OutfitCategory>[] CreateOutfitItems()
        {
            // Only categories with numeric values from 0 to 11 are offered. Other defined values
            // never appear as choices.
            OutfitCategory[] outfitTypes =
                (from k in Enum.GetValues(typeof(OutfitCategory)).OfType<OutfitCategory>()
                 where k >= 0 && (int)k < 12
                 select k).ToArray();

            CCFilterOptionItem<OutfitCategory>[] items
                = new CCFilterOptionItem<OutfitCategory>[outfitTypes.Count() + /*All*/1];
            // The value is the enum's zero; CreateFilterOptions relies on the IsDefault flag, not
            // on this value, to treat the entry as "all outfits".
            items[0] = new CCFilterOptionItem<OutfitCategory>("AllOutfits", StringsLocale.Filter_Outfits, default(OutfitCategory), true);

            int i = 1;
            foreach (var item in outfitTypes)
            {
                string outfit = item.ToString();
                items[i++] = new CCFilterOptionItem<OutfitCategory>(item.ToString(), StringsLocale.GetString("Filter_Outfit" + outfit) ?? outfit, item, false);
            }

            return items;
        }

        /// <summary>
        /// Creates the internal used outfit indices items array
        /// </summary>
        private CCFilterOptionItem<int>[] CreateOutfitIdItems()
        {
            // Slot 0 is the default entry, so indices 1 to 8 are offered.
            const int availableOutfits = 9; // note that only above 8 items with greater index number can be equipped

            CCFilterOptionItem<int>[] items
                = new CCFilterOptionItem<int>[availableOutfits];
            items[0] = new CCFilterOptionItem<int>("AllIndices", StringsLocale.Filter_OutfitsIndex, 0, true);

            for (int i = 1; i < availableOutfits; i++)
            {
                // Indices shown to the user start at 1; ApplyHHFilters subtracts 1 to get how many
                // outfits of a category to skip.
                items[i] = new CCFilterOptionItem<int>(i.ToString(), i.ToString(), i, false);
            }

            return items;
        }
        #endregion

        /// <summary>
        /// Creates FileType items from the given KeyRefs
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        private CCFilterOptionList<uint> CreateCategoryList(IEnumerable<uint> values)
        {
            // Every list is wired to the same Collection_SelectedItemChanged handler, which tells
            // the lists apart by their position in AllCollections.
            return new CCFilterOptionList<uint>
            (
                "Types",
                CreateTypeItems(values),
                Collection_SelectedItemChanged,
                null
            );
        }
        /// <summary>
        /// Creates Sim items from the given SimDatas
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        private CCFilterOptionList<SimData> CreateSimList(IEnumerable<SimData> values)
        {
            return new CCFilterOptionList<SimData>
            (
                "Sims",
                CreateSimItems(values),
                Collection_SelectedItemChanged,
                null
            );
        }
        /// <summary>
        /// Creates Occult items from the internal given OccultTypes
        /// </summary>
        /// <returns></returns>
        private CCFilterOptionList<OccultType> CreateOccultList()
        {
            return new CCFilterOptionList<OccultType>
            (
                "Occults",
                CreateOccultItems(),
               Collection_SelectedItemChanged,
                null
            );
        }
        /// <summary>
        /// Creates Outfit types items from the internal given types
        /// </summary>
        /// <returns></returns>
        private CCFilterOptionList<OutfitCategory> CreateOutfitList()
        {
            return new CCFilterOptionList<OutfitCategory>
            (
                "Outfits",
                CreateOutfitItems(),
                Collection_SelectedItemChanged,
                null
            );
        }
        /// <summary>
        /// Creates Outfit id items from the internal given indices
        /// </summary>
        /// <returns></returns>
        private CCFilterOptionList<int> CreateOutfitIdList()
        {
            return new CCFilterOptionList<int>
            (
                "Indices",
                CreateOutfitIdItems(),
                Collection_SelectedItemChanged,
                null
            );
        }
        #endregion

        #region methods
        #region combobox handling
        /// <summary>
        /// Fires whenever any collection was updated an the filters should be applied
        /// </summary>
        private void UpdateCollections()
        {
            // A negative counter is clamped back to zero so that a stray extra decrement cannot
            // block filtering for good.
            if (STATE_UpdateCount < 0) 
                STATE_UpdateCount = 0;
            if (STATE_UpdateCount > 0)
                return;

            ApplyFilters();
        }
        /// <summary>
        /// A collection item has been selected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Collection_SelectedItemChanged(object sender, EventArgs e)
        {
            // sender is one of our items
            ToggleCollection(sender as ICCFilterOptionList);

            // update filters when queried
            UpdateCollections();
        }
        /// <summary>
        /// Toggles all "sub" filter-collections depending on the selected index
        /// </summary>
        private void ToggleCollection(ICCFilterOptionList collection)
        {
            // An unknown sender, or collections not yet built, gives -1. Because the check is
            // index > 0, FileTypes (position 0) is excluded as well.
            int index = AllCollections?.IndexOf(collection) ?? -1;
            if (index > 0)
            {
                bool isEnabled = collection.SelectedIndex > 0;
                // Example: choosing a sim in Sims (position 1) enables OccultTypes and disables
                // OutfitTypes and OutfitIndices. Going back to "AllSims" (SelectedIndex 0)
                // disables all three. This keeps the later selections meaningful only as a chain.
                for (int i = AllCollections.Count, j = index + 1; j < i; j++)
                    AllCollections[j].IsEnabled = isEnabled && j == index + 1;
            }
        }
        #endregion

        /// <summary>
        /// Creates the current filter-options
        /// </summary>
        private CCFilterOptions CreateFilterOptions()
        {
            // Each option is set only when its list is enabled, has a selection and that selection
            // is not the default entry; otherwise it stays null. The Sim line is written as the
            // negation but applies the same rule.
            CCFilterOptions result = new CCFilterOptions
            {
                Category = FileTypes.IsEnabled && FileTypes.SelectedItem != null && !FileTypes.SelectedItem.IsDefault ? FileTypes.SelectedItem?.Value : null,
                Sim = !Sims.IsEnabled || Sims.SelectedItem == null || Sims.SelectedItem.IsDefault ? null : Sims.SelectedItem?.Value,
                OccultType = OccultTypes.IsEnabled && OccultTypes.SelectedItem != null && !OccultTypes.SelectedItem.IsDefault ? OccultTypes.SelectedItem?.Value : null,
                Outfit = OutfitTypes.IsEnabled && OutfitTypes.SelectedItem != null && !OutfitTypes.SelectedItem.IsDefault ? OutfitTypes.SelectedItem?.Value : null,
                OutfitIndex = OutfitIndices.IsEnabled && OutfitIndices.SelectedItem != null && !OutfitIndices.SelectedItem.IsDefault ? OutfitIndices.SelectedItem?.Value : null,
            };

            return result;
        }

        /// <summary>
        /// Applies all filters to the given keyrefs
        /// </summary>
        public void ApplyFilters()
        {
            if (!IsAttached) return;

            CCFilterOptions filterOptions = CreateFilterOptions();

            // no filters currently available
            if (!filterOptions.Category.HasValue && filterOptions.Sim == null && !filterOptions.OccultType.HasValue && !filterOptions.Outfit.HasValue && !filterOptions.OutfitIndex.HasValue)
            {
                // When nothing specific is selected, the key ref list is restored to its
                // unfiltered state instead of being filtered.
                keyRefList?.Reset();
            }
            else
            {
                // create filtered keyrefs
                //    at least one filter value is available

                // hh
                if (trayItem.Metadata.Type == DRASANEX.Sims4.Network.Consts.ExchangeItemTypes.Household)
                {
                    // Only household items have sims, occults and outfits to match against; every
                    // other item type can only be narrowed by resource type.
                    ApplyHHFilters(filterOptions);
                }
                // others
                else
                {
                    ApplyGlobalFilters(filterOptions);
                }
            }

            // Raised after a reset as well as after filtering, so listeners can always redraw from
            // AvailableKeyRefs.
            OnFiltersChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Filter for households
        /// </summary>
        private void ApplyHHFilters(CCFilterOptions filterOptions)
        {
            // An empty or missing source list resets rather than filters. A missing key ref
            // list is treated the same way.
            if (keyRefList?.AllAvailableKeyRefs == null || keyRefList.AllAvailableKeyRefs.Count == 0)
            {
                // Both the null and the empty case reset when possible and then stop, so the sim
                // lookups below never run without a source list.
                keyRefList?.Reset();
                return;
            }

            // With no sim selected, every household member is matched; otherwise only the member
            // with the same SimId. The query runs again at Any and at the loop.
            SimData currentSimData = filterOptions.Sim;
            var members = from k in trayContentFile.HhContent.HhMetadata.FamilyAccount.Sims
                          where currentSimData == null || k.SimId == currentSimData.SimId
                          select k;

            // A selected sim that is no longer in the household leads to a reset in the else
            // branch.
            if (members.Any())
            {
                // Each later option counts only when the one before it is set (sim, then occult,
                // then outfit category, then index), matching the chain enabled by
                // ToggleCollection.
                bool hasType = !(filterOptions.Category == null);
                var categoryType = hasType ? (uint)filterOptions.Category.Value : 0;

                bool hasSim = !(currentSimData == null);
                bool hasOccultType = hasSim && filterOptions.OccultType != null;
                var occultType = hasOccultType ? (OccultType)filterOptions.OccultType.Value : 0;

                bool hasOutfitCat = hasOccultType && filterOptions.Outfit != null;
                var outfitCat = hasOutfitCat ? (OutfitCategory)filterOptions.Outfit.Value : 0;

                bool hasOutfitId = hasOutfitCat && filterOptions.OutfitIndex != null;
                // Example: OutfitIndex 3 gives outfitId 2, so two outfits of the chosen category
                // are skipped and the third is kept.
                var outfitId = hasOutfitId ? filterOptions.OutfitIndex.Value -1 : 0;

                List<ResourceKeyRef> resultRefs = new List<ResourceKeyRef>();
                // With a type selected, only refs of that type are queued. The queue keeps
                // AllAvailableKeyRefs order, and the parent check below depends on that order.
                Queue<ResourceKeyRef> queue = new Queue<ResourceKeyRef>(hasType ? (from k in keyRefList.AllAvailableKeyRefs where k.Key.Type == categoryType select k) : keyRefList.AllAvailableKeyRefs);

                List<SimDataTuple> simIds = new List<SimDataTuple>();
                // With an occult selected, only occult infos of that type are used. Only when the
                // tracker chain itself is null does Human fall back to the sim, and other types
                // skip it. An existing tracker with no match gives an empty set, and the outfit
                // check then skips the sim.
                foreach (SimData item in members)
                {
                    // get main occult only when set. but, all occults if main trait value is set or item is humanoid
                    // base-game ai lab mummies are just simdatas that don't have an occult named ("mummy trait")
                    IEnumerable<ISimData> occults = hasOccultType
                         ? item.Attributes?.OccultTracker?.OccultSimInfos?.Where(k => !hasOccultType || k.OccultType == occultType) as IEnumerable<ISimData>
                                ?? (occultType == OccultType.Human ? new ISimData[] { item } : null)
                         : new ISimData[] { item };
                    if (occults == null) continue; // not every occult is available in our sims records

                    // get all outfits
                    IEnumerable<OutfitData> outfits = (from k in occults.SelectMany(k => k.Outfits?.Outfits ?? Enumerable.Empty<OutfitData>()) where !hasOutfitCat || outfitCat == k.Category select k)
                        .GroupBy(k => k.Category, (key, group) => new { key, items = !hasOutfitId ? group : group.Skip(outfitId).Take(1) }).SelectMany(k => k.items);
                    // Outfits are grouped by category, and with an index selected only the nth
                    // outfit of each category is kept. A sim left with no outfits adds no ids at
                    // all, not even genetic, skin tone or trait ids.
                    if (!outfits.Any()) continue; // not every occult type has an outfit

                    IEnumerable<ulong> outfitPartData = outfits.SelectMany(k => k.Parts?.Ids ?? Enumerable.Empty<ulong>()); // this keys are not necessarily part of the genetic identity-parts but can be previewed in the genetics panel

                    // Genetic parts come from every selected occult info, and suntan outfit parts
                    // are added from the sim's own attributes.
                    IEnumerable<ulong> geneticPartData = occults.SelectMany(k => k.GeneticData?.PartsList?.Parts ?? Enumerable.Empty<PartData>()).Select(k => k.Id); // some are not in the outfits parts
                    if (item.Attributes?.SuntanTracker?.OutfitPartDataList != null)
                        geneticPartData = geneticPartData.Concat(item.Attributes.SuntanTracker.OutfitPartDataList.Select(k => k.Id)); // some are not in the genetic parts

                    // One entry per matched sim gathers every instance id a key ref may be
                    // compared against. Skin tones, sculpts and modifiers come from the selected
                    // occult infos, while aspiration and traits come from the sim itself.
                    simIds.Add(new SimDataTuple()
                    {
                        GeneticPartIds = geneticPartData.ToArray(),
                        OutfitPartIds = outfitPartData.ToArray(),
                        SkinToneIds = occults.Select(k => k.SkinTone).ToArray(),

                        PrimaryAspiration = item.PrimaryAspiration,
                        TraitIds = (item.Attributes?.TraitTracker?.TraitIds ?? Enumerable.Empty<ulong>()).ToArray(),

                        Sculpts = occults.Select(k => k.FacialAttributes).SelectMany(k => k?.Sculpts ?? Enumerable.Empty<ulong>()),
                        Modifiers
                            = occults.Select(k => k.FacialAttributes).SelectMany(k => k?.FaceModifiers?.Select(m => m.Key) ?? Enumerable.Empty<ulong>())
                            .Concat(occults.Select(k => k.FacialAttributes).SelectMany(k => k?.BodyModifiers?.Select(m => m.Key) ?? Enumerable.Empty<ulong>()))
                            .ToArray(),
                    });
                }

                // Each queued ref is tested against every collected sim. The first sim that
                // matches adds it and ends the search, so a ref is added at most once from this
                // loop.
                while (queue.Count > 0)
                {
                    var item = queue.Dequeue();

                    // if we found something (maybe instance/group) or the file is obviously unrelated
                    bool found = false;
                    foreach (var sim in simIds)
                    {
                        // Matching is by instance id against the set that fits the resource type.
                        // Types not listed here never match directly and can only be kept through
                        // the parent check below.
                        switch (item.Key.Type)
                        {
                            case Sims4.GameData.PackageHelper.FileTypes.CASPART: // outfit or genetic parts
                                if (sim.OutfitPartIds.Contains(item.Key.Instance) ||
                                    sim.GeneticPartIds.Contains(item.Key.Instance))
                                {
                                    resultRefs.Add(item);
                                    found = true;
                                }
                                break;

                            case Sims4.GameData.PackageHelper.FileTypes.SKINTONE: // skin tones
                                if (sim.SkinToneIds.Contains(item.Key.Instance))
                                {
                                    resultRefs.Add(item);
                                    found = true;
                                }
                                break;

                            case Sims4.GameData.PackageHelper.FileTypes.TRAIT_DATA: // aspiration and traits
                                // A trait-data ref matches either the primary aspiration or any of
                                // the sim's trait ids.
                                if (sim.PrimaryAspiration == item.Key.Instance || sim.TraitIds.Contains(item.Key.Instance))
                                {
                                    resultRefs.Add(item);
                                    found = true;
                                }
                                break;

                            case Sims4.GameData.PackageHelper.FileTypes.SCULPT: // sculpts
                                if (sim.Sculpts.Contains(item.Key.Instance))
                                {
                                    resultRefs.Add(item);
                                    found = true;
                                }
                                break;

                            case Sims4.GameData.PackageHelper.FileTypes.SLIDERMODIFIER: // face and body modifiers
                                if (sim.Modifiers.Contains(item.Key.Instance))
                                {
                                    resultRefs.Add(item);
                                    found = true;
                                }
                                break;
                        }

                        if (found)
                            break;
                    }

                    // this serialization is a bit tricky and can't be filtered directly
                    if (!found)
                    {
                        // An unmatched ref is kept when its Parent or DuplicateMaster is already
                        // in the results. In this single pass that only works when the related ref
                        // came earlier in the queue.
                        if (resultRefs.Contains(item.Parent) || resultRefs.Contains(item.DuplicateMaster))
                        {
                            resultRefs.Add(item);
                        }
                    }
                }

                // Replaces the visible refs with the matches; AllAvailableKeyRefs is left
                // untouched, so a later Reset can restore it.
                keyRefList.AvailableKeyRefs = resultRefs;
            }
            else
            {
                // Reached when no household member passes the sim filter; the list is reset
                // instead of being emptied.
                keyRefList?.Reset();
            }
        }

        /// <summary>
        /// Per-sim lookup sets filled in ApplyHHFilters and compared against key ref instance ids
        /// there.
        /// </summary>
        private class SimDataTuple
        {
            public IEnumerable<ulong> OutfitPartIds { get; set; }
            public IEnumerable<ulong> GeneticPartIds { get; set; }

            public IEnumerable<ulong> SkinToneIds { get; set; }

            public ulong PrimaryAspiration { get; set; }
            public IEnumerable<ulong> TraitIds { get; set; }

            public IEnumerable<ulong> Sculpts { get; set; }
            public IEnumerable<ulong> Modifiers { get; set; }
        }

        /// <summary>
        /// Filter for global tray and pictures
        /// </summary>
        private void ApplyGlobalFilters(CCFilterOptions filterOptions)
        {
            // Only the type selection is applied here; sim, occult and outfit options are ignored
            // for non-household items.
            if (filterOptions.Category != null)
                keyRefList.AvailableKeyRefs = new List<ResourceKeyRef>(from k in keyRefList.AllAvailableKeyRefs where k.Key.Type == filterOptions.Category.Value select k);
            else
                keyRefList?.Reset();
        }

        /// <summary>
        /// Resets all filter-collections
        /// </summary>
        public void Reset()
        {
            try
            {
                // The counter is raised first so that the selection changes below do not start
                // ApplyFilters. Reset raises no FiltersChanged, even though the key ref list is
                // reset as well.
                STATE_UpdateCount++;

                keyRefList?.Reset();
                // Each list goes back to its first entry, the default one, which also disables the
                // lists that follow if the change handler runs.
                FileTypes.SelectedItem = FileTypes.Items.FirstOrDefault();
                Sims.SelectedItem = Sims.Items.FirstOrDefault();
                OccultTypes.SelectedItem = OccultTypes.Items.FirstOrDefault();
                OutfitTypes.SelectedItem = OutfitTypes.Items.FirstOrDefault();
                OutfitIndices.SelectedItem = OutfitIndices.Items.FirstOrDefault();
            }
            finally 
            { 
                // Lowered in finally, so an exception during the selection changes still lets
                // later changes apply filters.
                STATE_UpdateCount--; 
            }
        }
        #endregion

        #region disposable pattern
        /// <summary>
        /// Guards against disposing twice; after the first call, further calls do nothing.
        /// </summary>
        private bool isDisposed = false;
        /// <summary>
        /// Managed option lists are disposed only when called with true. The references and
        /// IsAttached are cleared in both cases, so any later ApplyFilters returns at once.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!isDisposed)
            {
                if (disposing)
                {
                    // Free any other managed objects here.
                    FileTypes?.Dispose();

                    Sims?.Dispose();
                    OccultTypes?.Dispose();
                    OutfitTypes?.Dispose();
                    OutfitIndices?.Dispose();
                }

                IsAttached = false;
                trayItem = null;
                trayContentFile = null;
                keyRefList = null;

                FileTypes = null;
                Sims = null;
                OccultTypes = null;
                OutfitTypes = null;
                OutfitIndices = null;

                isDisposed = true;
            }
        }

        /// <summary>
        /// Calls Dispose(true) so the option lists are disposed along with the cleared references.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
