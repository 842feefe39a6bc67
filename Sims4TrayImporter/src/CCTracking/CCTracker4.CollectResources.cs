/*
 * Gathers the custom-content identifiers that a tray item depends on into one SearchLists result.
 * CollectResources loads the tray's content files, then handles household, blueprint and room
 * content in that order, running each section only when its content object is present. Household
 * data yields CAS part, skin tone, aspiration, trait, sculpt and slider ids from each sim and each
 * of its occult forms. Blueprint and room data yield object definition ids, architecture resource
 * keys, mannequin CAS parts and skin tones, and blueprints also yield lot traits. All sections
 * assign into the same SearchLists, so a later section that finds mannequin parts or skin tones
 * replaces the arrays an earlier section set rather than merging with them.
 */
using DRASANEX.Sims4.Network;
using DRASANEX.Sims4.Network.LotTemplatePB;
using DRASANEX.Sims4.Network.ResourceKeys;
using DRASANEX.Sims4.Persistence;
using DRASANEX.Sims4.Persistence.FileSerialization;
using DRASANEX.Sims4.Persistence.Outfits;
using DRASANEX.Sims4.Persistence.SimObjectAttributes;
using Sims4.UserData;
using Sims4TrayImporter.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using static Sims4.UserData.RoomArchitecture;
using Sims4TrayImporter.CCTracking;
using System.Text.RegularExpressions;


namespace Sims4TrayImporter.CCTracking
{
    using SimData = DRASANEX.Sims4.Persistence.FileSerialization.SimData; // namespace Sims4TrayImporter.SimData hides the class
    internal partial class CCTracker4
    {
        /// <summary>
        /// Returns the ids and keys to search for, or an empty SearchLists when the item has no
        /// household, blueprint or room content. Cancellation is checked before loading, at the
        /// start of each section and again before each section stores its results. Most read
        /// failures are logged and skipped, so the result can be partial.
        /// </summary>
        SearchLists CollectResources(TrayItem trayItem, CancellationToken cancellationToken, 
            Func<TrayItem,TrayContentFileAll> binaryLoader = null)
        {

            // Throws OperationCanceledException before any file is loaded if cancellation was
            // already requested.
            cancellationToken.ThrowIfCancellationRequested();

            SearchLists download_list = new SearchLists();

            AddLogMessage("LOAD CONTENT FILES");

                // A caller-supplied binaryLoader replaces TrayContentFileAll.FromTrayItem, so the
                // content can come from a source other than the tray item's own files.
                TrayContentFileAll binaries = binaryLoader == null ? TrayContentFileAll.FromTrayItem(trayItem) : binaryLoader(trayItem);

               if (binaries.HhContent != null)
               {
                   AddLogMessage("COLLECT HH REQUIREMENTS");
                   if (cancellationToken.IsCancellationRequested)
                   { cancellationToken.ThrowIfCancellationRequested(); }
                   // SortedSet removes duplicates and keeps ascending order, so an id shared by
                   // several sims or outfits appears once in the stored arrays.
                   SortedSet<ulong> cas_list = new SortedSet<ulong>();
                   SortedSet<ulong> skin_list = new SortedSet<ulong>();
                   SortedSet<ulong> aspiration_list = new SortedSet<ulong>();
                   SortedSet<ulong> trait_list = new SortedSet<ulong>();
                   SortedSet<ulong> scup_list = new SortedSet<ulong>();
                   SortedSet<ulong> facesliders_list = new SortedSet<ulong>();
                   SortedSet<ulong> bodysliders_list = new SortedSet<ulong>();
                   // The empty catch below covers failures in reaching
                   // HhMetadata.FamilyAccount.Sims or in moving to the next sim; enumeration stops
                   // silently, but ids already gathered are still stored.
                   try
                    {
                        foreach (SimData simData in binaries.HhContent.HhMetadata.FamilyAccount.Sims)
                        {
                            if (simData != null)
                            {//cas data
                                // A failure inside one sim is logged and skipped, and that sim's
                                // ids unioned before the failure stay in the sets.
                                try
                                {
                                    // The null-conditional chains give null when outfits or parts
                                    // are missing instead of throwing.
                                    cas_list.UnionWithIfNotNull(simData.Outfits?.Outfits?.SelectMany((outfit) => { return outfit?.Parts?.Ids; }));
                                    // Null parts are filtered out before their Id is read.
                                    cas_list.UnionWithIfNotNull(simData.GeneticData?.PartsList?.Parts?.Where((part) => { return part != null; })
                                        .Select((part) => { return part.Id; }));
                                    // A skin tone of 0 is treated as "no skin tone" and is not
                                    // added.
                                    if (simData.SkinTone != 0) { skin_list.Add(simData.SkinTone); }
                                    // Sculpts and slider ids are read from both FacialAttributes
                                    // and GeneticData.SculptsAndModsAttr; the sets merge ids that
                                    // occur in both.
                                    if (simData.FacialAttributes != null)
                                    {
                                        scup_list.UnionWithIfNotNull(simData.FacialAttributes.Sculpts);
                                        // Only the Key of each modifier entry is kept; the
                                        // modifier values are not needed for the search.
                                        facesliders_list.UnionWithIfNotNull(simData.FacialAttributes.FaceModifiers?.Select((k) => { return k.Key; }));
                                        bodysliders_list.UnionWithIfNotNull(simData.FacialAttributes.BodyModifiers?.Select((k) => { return k.Key; }));
                                    }
                                    if (simData.GeneticData?.SculptsAndModsAttr != null)
                                    {
                                        scup_list.UnionWithIfNotNull(simData.GeneticData.SculptsAndModsAttr.Sculpts);
                                        facesliders_list.UnionWithIfNotNull(simData.GeneticData.SculptsAndModsAttr.FaceModifiers?.Select((k) => { return k.Key; }));
                                        bodysliders_list.UnionWithIfNotNull(simData.GeneticData.SculptsAndModsAttr.BodyModifiers?.Select((k) => { return k.Key; }));
                                    }
                                    // Occult forms are read only when the tracker reports
                                    // OccultFormAvailable and has a non-null OccultSimInfos
                                    // collection.
                                    PersistableOccultTracker modifiers = simData.Attributes?.OccultTracker;
                                    if (modifiers != null && modifiers.OccultFormAvailable && modifiers.OccultSimInfos != null)
                                    {
                                        //Occult
                                        //- outfits
                                        //- skin_tone
                                        foreach (PersistableOccultTracker.OccultSimData occultSimInfo in modifiers.OccultSimInfos)
                                        {
                                            if (occultSimInfo != null)
                                            {
                                                // Each occult form has its own try, so one bad form
                                                // is logged and the next form is still read.
                                                try
                                                {
                                                    // Each occult form is read the same way as the base
                                                    // sim, and its ids go into the same sets.
                                                    cas_list.UnionWithIfNotNull(occultSimInfo.Outfits?.Outfits?.SelectMany((outfit) => { return outfit?.Parts.Ids; }));
                                                    cas_list.UnionWithIfNotNull(occultSimInfo.GeneticData?.PartsList?.Parts?.Where((part) => { return part != null; })
                                                        .Select((part) => { return part.Id; }));
                                                    if (occultSimInfo.SkinTone != 0) { skin_list.Add(occultSimInfo.SkinTone); }
                                                    if (occultSimInfo.FacialAttributes != null)
                                                    {
                                                        scup_list.UnionWithIfNotNull(occultSimInfo.FacialAttributes.Sculpts);
                                                        facesliders_list.UnionWithIfNotNull(occultSimInfo.FacialAttributes.FaceModifiers?.Select((k) => { return k.Key; }));
                                                        bodysliders_list.UnionWithIfNotNull(occultSimInfo.FacialAttributes.BodyModifiers?.Select((k) => { return k.Key; }));
                                                    }
                                                    if (occultSimInfo.GeneticData?.SculptsAndModsAttr != null)
                                                    {
                                                        scup_list.UnionWithIfNotNull(occultSimInfo.GeneticData.SculptsAndModsAttr.Sculpts);
                                                        facesliders_list.UnionWithIfNotNull(occultSimInfo.GeneticData.SculptsAndModsAttr.FaceModifiers?.Select((k) => { return k.Key; }));
                                                        bodysliders_list.UnionWithIfNotNull(occultSimInfo.GeneticData.SculptsAndModsAttr.BodyModifiers?.Select((k) => { return k.Key; }));
                                                    }
                                                }
                                                catch
                                                {
                                                    // After this error the sim's aspiration and traits
                                                    // are still collected.
                                                    AddLogError("Oops! Error while enumerating SimInfo.");
                                                }
                                            }
                                        }
                                    }
                                    //- aspirations
                                    aspiration_list.Add(simData.PrimaryAspiration);
                                    //- traits
                                    if ((simData.Attributes?.TraitTracker?.TraitIds?.Length ?? 0) > 0)
                                    { trait_list.UnionWith(simData.Attributes.TraitTracker.TraitIds); }
                                }
                                catch
                                {
                                    // Logged once per failing sim; the loop goes on to the next
                                    // sim.
                                    AddLogError("Oops! Error while enumerating Sim.");
                                }

                            }
                        }
                    }
                    catch
                    {
                    }
                    // If cancellation arrived during enumeration, nothing is stored and the counts
                    // are not logged. The method then continues, and it throws only if a later
                    // section is present.
                    if (!cancellationToken.IsCancellationRequested)
                    {
                        // An array is assigned only when its set is non-empty, so an empty
                        // category keeps whatever value SearchLists starts with.
                        if (cas_list.Count > 0) { download_list.CASParts = cas_list.ToArray(); }
                        if (skin_list.Count > 0) { download_list.SkinTones = skin_list.ToArray(); }
                        // PrimaryAspiration is added for every sim without a zero check, so any
                        // household with at least one readable sim gives a non-empty aspiration
                        // list.
                        if (aspiration_list.Count > 0) { download_list.SimAspirations = aspiration_list.ToArray(); }
                        if (trait_list.Count > 0) { download_list.SimTraits = trait_list.ToArray(); }
                        AddLogMessage("- cas_ids: " + cas_list.Count.ToString());
                        AddLogMessage("- skin_ids: " + skin_list.Count.ToString());
                        AddLogMessage("- aspiration_ids: " + aspiration_list.Count.ToString());
                        AddLogMessage("- trait_ids: " + trait_list.Count.ToString());
                        if (scup_list.Count > 0) { download_list.CASPresets = scup_list.ToArray(); }
                        if (facesliders_list.Count > 0) { download_list.FaceSliders = facesliders_list.ToArray(); }
                        if (bodysliders_list.Count > 0) { download_list.BodySliders = bodysliders_list.ToArray(); }
                        AddLogMessage("- preset_ids: " + scup_list.Count.ToString());
                        AddLogMessage("- faceslider_ids: " + facesliders_list.Count.ToString());
                        AddLogMessage("- bodyslider_ids: " + bodysliders_list.Count.ToString());
                    }
                }

            // Blueprint section: object ids come from the metadata lot objects and from the parsed
            // architecture, and resource keys come from architecture tables 00 and 05.
            if (binaries.BpContent != null)
            {
                AddLogMessage("COLLECT BP REQUIREMENTS");
                if (cancellationToken.IsCancellationRequested)
                { cancellationToken.ThrowIfCancellationRequested(); }
                try
                {
                    SortedSet<ulong> trait_list = new SortedSet<ulong>();
                    List<ResourceKey> archKeys;
                    var metadata = binaries.BpContent.BpMetadata;
                    // A missing lot object list gives an empty set, so the architecture step below
                    // can still add objects.
                    SortedSet<ulong> object_list = new SortedSet<ulong>(metadata?.LotObjectList?.LotObjects?.Select((k) => { return k.ObjectDefGuid64; }) ?? Enumerable.Empty<ulong>());
                    try
                    {
                        BlueprintArchitecture archModel = new BlueprintArchitecture();
                        // Parsing starts at offset 0 of the architecture blob and uses the
                        // metadata version to read it.
                        archModel.Parse(metadata.Architecture, 0, metadata.Version);
                        // Objects placed through architecture table 20 are merged into the
                        // metadata objects; the set drops duplicates.
                        object_list.UnionWith(archModel.LDNB.Tables.Table20.LotObjectList?.LotObjects?.Select((k) => { return k.ObjectDefGuid64; })?? Enumerable.Empty<ulong>());
                        var resources00 = archModel.LDNB.Tables.Table00.ResourceKeys ?? new Sims4.GameData.Component.Keys.ResourceKey[0];
                        var resources05_a = archModel.LDNB.Tables.Table05.ResourceKeys1 ?? new BlueprintArchitecture.LDNBModel.ResourceKeyUsageModel[0];
                        var resources05_b = archModel.LDNB.Tables.Table05.ResourceKeys2 ?? new BlueprintArchitecture.LDNBModel.ResourceKeyUsageModel[0];
                        // Capacity is the total key count before filtering, so the list does not
                        // grow while the three ranges are added.
                        archKeys = new List<ResourceKey>(resources00.Length + resources05_a.Length + resources05_b.Length);
                        // Keys whose type is 0 or either of the two listed type values are
                        // dropped; the same filter is applied to both table 05 key lists.
                        archKeys.AddRange(resources00.Where((k) => { return k.Type != 0 && k.Type != 0x9F5CFF10u && k.Type != 0x9151E6BCu; })
                            .Select((k) => { return new ResourceKey(k.Type, k.Group, k.Instance); }));
                        archKeys.AddRange(resources05_a.Where((k) => { return k.Key.Type != 0 && k.Key.Type != 0x9F5CFF10u && k.Key.Type != 0x9151E6BCu; })
                            .Select((k) => { return new ResourceKey(k.Key.Type, k.Key.Group, k.Key.Instance); }));
                        archKeys.AddRange(resources05_b.Where((k) => { return k.Key.Type != 0 && k.Key.Type != 0x9F5CFF10u && k.Key.Type != 0x9151E6BCu; })
                            .Select((k) => { return new ResourceKey(k.Key.Type, k.Key.Group, k.Key.Instance); }));
                    }
                    catch
                    {
                        archKeys = null;
                        //ERROR arch read
                        AddLogError("Failed to get the Lot Objects list from Architecture");
                    }
                    // Lot traits are read from the tray item's own metadata, not from the loaded
                    // binaries.
                    if (trayItem?.Metadata?.Metadata?.BpMetadata?.LotTraits?.Length > 0)
                    { trait_list.UnionWith(trayItem.Metadata.Metadata.BpMetadata.LotTraits); }
                    // Returns the mannequin CAS part ids and gives their skin tones through mcs;
                    // both come from the blueprint's lot object list.
                    ulong[] mcc = GetMannequinsCASPartIds(trayItem, metadata.LotObjectList, out var mcs);
                    // HashSet removes keys repeated across the three tables.
                    HashSet<ResourceKey> sortedKeys = new HashSet<ResourceKey>(archKeys ?? new List<ResourceKey>());
                    // An all-zero key is removed because it refers to no resource.
                    sortedKeys.Remove(new ResourceKey(0, 0, 0));
                    // Each object id is tested by a linear scan of sortedKeys comparing Instance
                    // values, so the cost grows with objects times keys; RemoveWhere drops the ids
                    // for which the test holds.
                    if (object_list != null) { object_list.RemoveWhere((k) => { return null != sortedKeys.FirstOrDefault((k1) => { return k1.Instance == k; }); }); }
                    if (!cancellationToken.IsCancellationRequested)
                    {
                        //add mannequins
                        if (mcc != null && mcc.Length > 0) { download_list.CASParts = mcc; }
                        if (mcs != null && mcs.Length > 0) { download_list.SkinTones = mcs; }
                        if (object_list?.Count > 0) { download_list.Objects = object_list.ToArray(); }
                        if (sortedKeys?.Count > 0) { download_list.ResourceKeys = sortedKeys.ToArray(); }
                        if (trait_list.Count > 0) { download_list.LotTraits = trait_list.ToArray(); }
                    }
                }
                catch
                {
                    // Reached when metadata or the mannequin lookup fails; any values already
                    // assigned to download_list in this section remain.
                    AddLogError("Failed to get the Lot Objects list from Architecture");
                }
            }

            // Room section: keys come from the build/buy unlock list, architecture sections 1 and
            // 4, and the architecture object id list.
            if (binaries.RoContent != null)
            {
                if (cancellationToken.IsCancellationRequested)
                { cancellationToken.ThrowIfCancellationRequested(); }
                try
                {
                    AddLogMessage("COLLECT RO REQUIREMENTS");
                    // Initial capacity of 20 is only a starting size; the list grows as needed.
                    List<ResourceKey> installKeys = new List<ResourceKey>(20);
                    RoomData metadata = binaries.RoContent.RoMetadata;
                    // The unlock keys are added before architecture parsing, so they survive a
                    // parse failure; a failure here goes to the outer catch and skips the whole
                    // section.
                    installKeys.AddRange(metadata.BuildBuyUnlockList.ResourceKeys);
                    try
                    {
                        RoomArchitecture archModel = new RoomArchitecture();
                        bool archDecompiled = false;
                        try
                        {
                            archModel.Parse(metadata.Architecture);
                            archDecompiled = true;
                        }
                        catch
                        { AddLogError("Warning: The Room file may contains errors!"); }
                        if (archDecompiled)
                        {
                            // Keys from sections 1 and 4 are combined, empty keys are dropped, and
                            // each key is converted to the network ResourceKey type.
                            var archKeys = archModel.section1.SelectMany((k) => { return k.resourceKeys.values; })
                                .Concat(archModel.section4.SelectMany((k) => { return k.resourceKeys.values; }))
                                .Where((k) => { return !k.IsKeyEmpty; })
                                .Select((k) => { return new ResourceKey(k.type, k.group, k.instance); });
                            installKeys.AddRange(archKeys); 
                            if (archModel.objectIDList != null)
                            {
                                // Each object id becomes an OBJCATALOG key with group 0 so that it
                                // is searched like any other resource key.
                                var objKeys = archModel.objectIDList.Indices.Select((k) => { return k.Id; })
                                    .Select((k) => { return new ResourceKey(Sims4.GameData.PackageHelper.FileTypes.OBJCATALOG, 0, k); });
                                installKeys.AddRange(objKeys);
                            }
                        }
                    }
                    catch
                    {
                        //ERROR arch read
                        AddLogError("Failed to get the Room Objects list from Architecture");
                    }
                    // Mannequin lookup uses the room's lot object list; the result overwrites
                    // household CAS parts and skin tones when non-empty.
                    ulong[] mcc = GetMannequinsCASPartIds(trayItem, metadata.LotObjectList, out var mcs);
                    // object_list is null when the room has no lot objects, and the null checks
                    // below depend on that.
                    var object_list = metadata.LotObjectList?.LotObjects?.Length > 0 ? new SortedSet<ulong>(metadata.LotObjectList.LotObjects.Select((k) => { return k.ObjectDefGuid64; })) : null;
                    HashSet<ResourceKey> sortedKeys = new HashSet<ResourceKey>(installKeys);
                    // ResourceKey.Empty is removed so that an empty key never reaches the search.
                    sortedKeys.Remove(ResourceKey.Empty);
                    // Unlike the blueprint filter, a match here also requires the key type to be
                    // OBJCATALOG, so only the catalog keys built above can remove object ids.
                    if (object_list != null) { object_list.RemoveWhere((k) => { return null != sortedKeys.FirstOrDefault((k1) => { return k1.Type == Sims4.GameData.PackageHelper.FileTypes.OBJCATALOG && k1.Instance == k; }); }); }
                    if (!cancellationToken.IsCancellationRequested)
                    {
                        //add mannequins
                        if (mcc != null && mcc.Length > 0) { download_list.CASParts = mcc; }
                        if (mcs != null && mcs.Length > 0) { download_list.SkinTones = mcs; }
                        if (object_list?.Count > 0) { download_list.Objects = object_list.ToArray(); }
                        if (sortedKeys?.Count > 0) { download_list.ResourceKeys = sortedKeys.ToArray(); }
                        // This step message is logged only in the room path, and only when the run
                        // was not cancelled.
                        AddLogMessage("BUILD PACKAGE LIST");
                    }
                }
                catch
                {
                    // Logged when the unlock list or mannequin lookup fails; keys gathered up to
                    // that point are not stored.
                    AddLogError("Failed to get the Room Objects list");
                }
            }


            // The result may be partly filled when a section failed or cancellation was seen
            // before storing.
            return download_list;
        }

    }
}
