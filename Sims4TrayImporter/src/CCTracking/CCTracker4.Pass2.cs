/*
 * Finds mod resources whose references can't be resolved. ScanMissingReferences walks the cached
 * file trees of origins below Common and turns resources of chosen types into ResourceKeyRef
 * roots. It hands them to Pass2, which groups them by package, opens each package once, parses
 * each root and attaches a dependency for every key it names through the Pass2AddReferences
 * overloads. Pass2 then passes the collected dependencies to Pass3. ScanMissingReferences keeps
 * the roots whose dependency tree holds a reference with no FileSource. Roots are changed in place
 * as dependencies are added, and _contentCache is read only after LoadCache has been called.
 */
using DRASANEX.Sims4.Network.LotTemplatePB;
using DRASANEX.Sims4.Network.ResourceKeys;
using DRASANEX.Sims4.Persistence.Outfits;
using DRASANEX.Sims4.Persistence.SimObjectAttributes;
using Sims4.GameData.Component.Keys;
using Sims4.GameData.Enums;
using Sims4.GameData.Extensions;
using Sims4.GameData.PackageHelper;
using Sims4.GameData.Resources;
using Sims4.GameData;
using Sims4.UserData;
using System;
using System.Buffers;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Resources;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace Sims4TrayImporter.CCTracking
{
    internal partial class CCTracker4
    {
        /// <summary>
        /// Returns the roots found in mod packages that lead, directly or through nested
        /// dependencies, to a reference with no FileSource. Files flagged Broken or Unsupported are
        /// handed back through brokenFiles. Cancellation ends the call with
        /// OperationCanceledException instead of returning a partial list.
        /// </summary>
        public IEnumerable<ResourceKeyRef> ScanMissingReferences(string[] customFolders, out List<FileSource> brokenFiles, CancellationToken cancellationToken)
        {
            // Called before anything reads _contentCache, because the origin trees and per-file
            // type caches used here and in Pass2 come from it.
            LoadCache(customFolders, cancellationToken);
            // Full paths of the requested folders. When GetFullFolderPaths yields null the set is
            // empty, and every custom file then fails the root check below.
            HashSet<string> customFoldersHash = new HashSet<string>(GetFullFolderPaths(customFolders) ?? new string[0], EnvironmentHelper.StringComparer);
            brokenFiles = new List<FileSource>();
            int progressCurrent = 0;
            // Collects one root per distinct resource key of a chosen type. Pass2 adds
            // dependencies to these same objects in place.
            List<ResourceKeyRef> quickList = new List<ResourceKeyRef>(1000);
            foreach (FileTreeCache fileTreeCache in _contentCache.GetAllOrigins())
            {
                if (cancellationToken.IsCancellationRequested)
                    cancellationToken.ThrowIfCancellationRequested();
                // Game origins (Common and above) are never scanned, and neither are empty trees.
                if (fileTreeCache.Origin >= FileOrigin.Common || fileTreeCache.Count == 0)
                    continue;
                bool isCustom = fileTreeCache.Origin == FileOrigin.Custom;
                // A custom origin tree is read only when allowCustomSearch is set and at least one
                // folder was given. Other origins below Common are read without that condition.
                if (isCustom && (!allowCustomSearch || customFolders == null || customFolders.Length == 0))
                    continue;
                foreach (KeyValuePair<string, FileTreeEntry> fileTreeEntry in fileTreeCache.FileEntries)
                {
                    // Cancellation is polled once every eleven entries: the counter climbs from 0
                    // to 10, and the entry that finds it at 10 checks and resets it. The same
                    // counter carries on into the filtering loop below without being restarted.
                    if (progressCurrent == 10)
                    {
                        if (cancellationToken.IsCancellationRequested)
                            cancellationToken.ThrowIfCancellationRequested();
                        progressCurrent = 0;
                    }
                    else
                        progressCurrent++;

                    FileSource fileSource = fileTreeEntry.Value.FileSource;
                    // A broken or unsupported file is listed here but is still scanned unless it
                    // is also flagged Skip.
                    if ((fileSource.FileStates & (FileStates.Broken | FileStates.Unsupported)) != 0)
                        brokenFiles.Add(fileSource);
                    if ((fileSource.FileStates & FileStates.Skip) == FileStates.Skip)
                        continue;
                    // A custom file is kept only when its root folder is one of the requested
                    // folders. If reading Root.FullName throws, the exception is swallowed and the
                    // file is kept.
                    try
                    {
                        if (isCustom && !customFoldersHash.Contains(fileSource.Root.FullName))
                            continue;
                    }
                    catch { }

                    // Index entries are reduced to distinct type, group and instance keys, so a
                    // resource listed more than once in a package gives a single root.
                    foreach (Sims4.GameData.PackageHelper.ResourceKey key in fileTreeEntry.Value.FileCache.Entries.Select((Sims4.GameData.Package.IndexEntry entry) => new Sims4.GameData.PackageHelper.ResourceKey(entry.mType, entry.mGroup, entry.FullInstance)).Distinct())
                    {
                        // Only these resource types become roots and every other type is ignored.
                        // Pass2 parses just some of them, and a root it has no case for gets no
                        // dependencies from it.
                        switch (key.Type)
                        {
                            case FileTypes.CASPART:
                            case FileTypes.SKINTONE:
                            case 0x0418FE2A:
                            case 0x07936CE0:
                            case 0x1C1CF1F7:
                            case 0x1D6DF1CF:
                            case 0x2FAE983E:
                            case FileTypes.OBJCATALOG:
                            case 0x3F0C529A:
                            case 0x84C23219:
                            case 0x9151E6BC:
                            case 0x91EDBD3E:
                            case 0x99C07284:
                            case 0x9A20CD1C:
                            case 0xA057811C:
                            case 0xA5DFFCF3:
                            case 0xA9FADC5D:
                            case 0xB0311D0F:
                            case 0xB4F762C9:
                            case 0xC0DB5AE7:
                            case 0xCC09004D:
                            case 0xD5F0F921:
                            case 0xE7ADA79D:
                            case 0xEBCBB16C:
                            case 0xF1EDBD86:
                            case 0xFE33068E:
                            case 0xFF56010C:
                                quickList.Add(new ResourceKeyRef(new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(key.Type, key.Group, key.Instance), null, null, fileSource));
                                break;
                        }
                    }
                }
            }
            cancellationToken.ThrowIfCancellationRequested();
            // Pass2 attaches dependencies to the roots in quickList and calls Pass3 itself, so the
            // filtering below runs after both have returned.
            Pass2(quickList, cancellationToken);
            cancellationToken.ThrowIfCancellationRequested();
            cancellationToken.ThrowIfCancellationRequested();
            List<ResourceKeyRef> output = new List<ResourceKeyRef>(1000);
            foreach (ResourceKeyRef resourceKeyRef in quickList)
            {
                if (progressCurrent == 10)
                {
                    if (cancellationToken.IsCancellationRequested)
                        cancellationToken.ThrowIfCancellationRequested();
                    progressCurrent = 0;
                }
                else
                    progressCurrent++;

                // A root is reported when its dependency tree holds any reference with no
                // FileSource. Roots that have no dependencies are dropped.
                if (ContainsMissingReferences(resourceKeyRef))
                    output.Add(resourceKeyRef);
            }
            return output;
        }

        /// <summary>
        /// Depth-first search for a dependency whose FileSource is null, stopping at the first one
        /// found. Example: A depends on B, which has a source, and B depends on C, which has none.
        /// The call on A recurses into B and returns true at C.
        /// </summary>
        private bool ContainsMissingReferences(ResourceKeyRef reference)
        {
            if (reference.HasDependencies)
            {
                foreach (ResourceKeyRef dependentReference in reference.DependencyReferences)
                {
                    if (dependentReference.FileSource == null)
                        return true;
                    if (ContainsMissingReferences(dependentReference))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// These log helpers do nothing when _log is null, so scanning runs the same without a log
        /// attached.
        /// </summary>
        private void AddLogMessage(params string[] lines)
        {
            if (_log != null) _log.AddLine(lines);
        }
        private void AddLogError(params string[] errors)
        {
            if (_log != null) _log.AddError(errors);
        }
        /// <summary>
        /// Logs the exception type name as the first line. With trace set, the second line carries
        /// the message followed by the stack trace; otherwise it carries the message alone.
        /// </summary>
        private void AddLogError(Exception ex, bool trace = false)
        {
            if (_log != null) _log.AddError(ex.GetType().Name,
                trace ? ex.Message + Environment.NewLine + ex.StackTrace : ex.Message);
        }

        /// <summary>
        /// Gathers the CAS part ids worn by mannequins stored in a lot's object list, plus their
        /// nonzero skin tone GUIDs. Both results are null when the tray item reports no mannequins
        /// or when anything in the walk throws. When mannequins are reported but none are found in
        /// the list, both results are empty arrays.
        /// </summary>
        private ulong[] GetMannequinsCASPartIds(TrayItem trayItem, LotObjectList buildObjectList, out ulong[] skintones)
        {
            List<ulong> caspartIds;
            HashSet<ulong> skintonesGUIDs;

            uint count = trayItem.Metadata.MannequinCount;
            if (count > 0)
            {
                caspartIds = new List<ulong>(20); //20 is just an estimate to reduce List allocations
                skintonesGUIDs = new HashSet<ulong>();

                try
                {
                    // Building and running this lazy query both happen inside the try. Only
                    // objects whose attributes hold a MannequinComponent entry with sim data
                    // contribute.
                    IEnumerable<MannequinSimData> simDatas =
                        from k in buildObjectList.LotObjects
                        where k.Attributes != null && k.Attributes.Data != null
                        from data in k.Attributes.Data
                        where data.Type == PersistenceMaster.PersistableData.DataType.MannequinComponent && data.PersistableMannequinComponent?.SimInfoData != null
                        select data.PersistableMannequinComponent.SimInfoData;
                    int found = 0;
                    foreach (MannequinSimData simData in simDatas)
                    {
                        // Part ids of every outfit are appended with repeats and collapsed by
                        // Distinct on return. Example: parts {1,2} and {2,3} give {1,2,3}.
                        foreach (OutfitData outfit in simData.Outfits.Outfits)
                        {
                            if (outfit.Parts != null)
                                caspartIds.AddRange(outfit.Parts.Ids);
                        }
                        // A zero skin tone is left out, and the set merges mannequins that share a
                        // skin tone.
                        if (simData.SkinTone != 0)
                            skintonesGUIDs.Add(simData.SkinTone);
                        found++;
                    }
                    skintones = skintonesGUIDs.ToArray();
                    return caspartIds.Distinct().ToArray();
                }
                catch { }
            }
            skintones = null;
            return null;
        }

        /// <summary>
        /// Looks up the file's origin tree first and then the file inside it, returning that file's
        /// per-type cache. Returns null when either lookup fails.
        /// </summary>
        private Dictionary<CommonFileTypes, TypeCache> GetFileFromCache(FileSource file)
        {
            FileTreeCache fileTree;
            if (_contentCache.TryGetOrigin(file.Origin, out fileTree) && fileTree.TryGetValue(file, out Dictionary<CommonFileTypes, TypeCache> cache))
            {
                return cache;
            }
            return null;
        }

        /// <summary>
        /// Parses each root, adds a dependency for every key it names and collects those
        /// dependencies for Pass3. OBJCATALOG keys with no 0xC0DB5AE7 resource in the same package
        /// are queued and run through a nested Pass2 call. Every queued entry has type 0xC0DB5AE7,
        /// and only OBJCATALOG keys create entries, so the nested call never queues more and the
        /// recursion stays one level deep.
        /// </summary>
        private void Pass2(List<ResourceKeyRef> resourceKeyRefs, CancellationToken cancellationToken)
        {
            // Progress is reported only when progressValue is zero on entry. Once an outer call
            // has reported a package, progressValue is no longer zero, so the nested call for
            // pass3Extra reports nothing.
            bool showProgress = progressValue == 0;

            AddLogMessage("BEGIN PASS2");

            List<ResourceKeyRef> deepScanList = new List<ResourceKeyRef>();
            List<ResourceKeyRef> pass3Extra = new List<ResourceKeyRef>();

            // Grouping by FileSource lets each package be opened once for all of its resources.
            // References without a FileSource, or with a game origin (Common and above), are left out.
            foreach (IGrouping<FileSource, ResourceKeyRef> group in resourceKeyRefs
                .Where(k => k.Origin < FileOrigin.Common && k.FileSource != null).GroupBy(k => k.FileSource))
            {
                // This check sits outside the try, so cancellation escapes instead of being logged
                // by the catch below.
                if (cancellationToken.IsCancellationRequested)
                    cancellationToken.ThrowIfCancellationRequested();

                try
                {
                    string fullName = group.Key.FullName;
                    // The reported value is progressValue before the increment, one step per
                    // package.
                    if (showProgress && _progress != null) _progress.Report(new object[] { null, progressValue++ });

                    Dictionary<CommonFileTypes, TypeCache> sortedTypes = GetFileFromCache(group.Key);
                    // Without a type cache the whole package is skipped. Its roots then get no
                    // dependencies, so they are never reported as missing.
                    if (sortedTypes == null)
                    {
                        AddLogMessage(
                            "File not cached or Cache is empty");
                        continue;
                    }

                    // The package is opened once per group and disposed after all of its roots are
                    // read.
                    using (Sims4.GameData.Package package = Sims4.GameData.Package.Open(fullName, false))
                    {
                        foreach (ResourceKeyRef resourceKeyRef in group)
                        {
                            DRASANEX.Sims4.Network.ResourceKeys.ResourceKey key = resourceKeyRef.Key;
                            switch (key.Type)
                            {
                                case FileTypes.CASPART:
                                    #region PartData File
                                    // A failure while reading one resource is logged, and the loop
                                    // moves on to the next root in the same package.
                                    try
                                    {
                                        using (Stream dataStream = package.OpenResource(key.Type, key.Group, key.Instance, false))
                                        {
                                            PartDataResource partData = new PartDataResource(dataStream);
                                            // Empty keys are dropped, and the HashSet removes
                                            // repeats before each key is resolved.
                                            if (partData.KeyTable.count > 0)
                                                Pass2AddReferences(resourceKeyRef, new HashSet<ResourceKeyInverted>(partData.KeyTable.keys.Where(k => !k.IsEmpty)), sortedTypes, deepScanList);
                                        }
                                    }
                                    catch
                                    {
                                        AddLogError(
                                            "Read Resource Error: " +
                                            key.ToString());
                                    }
                                    #endregion
                                    break;

                                case FileTypes.SKINTONE:
                                    #region Skintone File
                                    try
                                    {
                                        using (Stream dataStream = package.OpenResource(key.Type, key.Group, key.Instance, false))
                                        {
                                            Skintone skintone = new Skintone(dataStream);
                                            // Each id list drops zero ids and repeats. Every id is
                                            // then resolved against each type in its type array
                                            // separately. So one overlay id checked against two
                                            // types yields up to two references, each with group
                                            // 0.
                                            IEnumerable<ulong> overlayTextures = skintone.OverlayTextures.Select(k => k.Value).Where(k => k != 0).Distinct();
                                            IEnumerable<ulong> materialTextures = skintone.TextureMaterials.Select(k => k.TextureId).Where(k => k != 0).Distinct();
                                            IEnumerable<ulong> bumpMapTextures = skintone.TextureMaterials.Select(k => k.BumpMapId).Where(k => k != 0).Distinct();

                                            Pass2AddReferences(resourceKeyRef, overlayTextures, OverlayTextureTypes, sortedTypes, deepScanList);
                                            Pass2AddReferences(resourceKeyRef, materialTextures, MaterialTextureTypes, sortedTypes, deepScanList);
                                            Pass2AddReferences(resourceKeyRef, bumpMapTextures, BumpMapTextureTypes, sortedTypes, deepScanList);
                                        }
                                    }
                                    catch
                                    {
                                        AddLogError(
                                            "Read Resource Error: " +
                                            key.ToString());
                                    }
                                    #endregion
                                    break;

                                case FileTypes.SCULPT:
                                case FileTypes.SLIDERMODIFIER:
                                    #region CASPreset File
                                    try
                                    {
                                        // Parses every CASPRESET entry of the same package that
                                        // isn't marked deleted, until one lists the key's
                                        // instance. Sculpts are searched for a SCULPT key and
                                        // modifiers otherwise, and a null array counts as empty.
                                        foreach (Sims4.GameData.Package.IndexEntry entry in package.Entries.Where(k => k.mType == FileTypes.CASPRESET && k.mnCompressionType != Sims4.GameData.Package.CompressionType.DeletedRecord))
                                        {
                                            using (Stream caspresetStream = package.OpenResource(entry, false))
                                            {
                                                CASPreset casPreset = new CASPreset(caspresetStream);
                                                if (key.Type == FileTypes.SCULPT
                                                    ? Array.FindIndex(casPreset.Sculpts ?? Array.Empty<CASPreset.Sculpt>(), k => k.Instance == key.Instance) != -1
                                                    : Array.FindIndex(casPreset.Modifiers ?? Array.Empty<CASPreset.Modifier>(), k => k.Instance == key.Instance) != -1)
                                                {
                                                    // Only the first matching preset is linked. The
                                                    // break leaves the entry loop, and the switch is
                                                    // left by the break after the try.
                                                    ResourceKeyRef casPresetSimData = new ResourceKeyRef(entry.mType, entry.mGroup, entry.FullInstance, null, resourceKeyRef);
                                                    resourceKeyRef.DependencyReferences.Add(casPresetSimData);
                                                    deepScanList.Add(casPresetSimData);
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    catch
                                    {
                                        AddLogError(
                                            "Read Resource Error: " +
                                            key.ToString());
                                    }
                                    #endregion
                                    break;

                                case FileTypes.OBJCATALOG:
                                case 0xC0DB5AE7:
                                    #region Object Definition
                                    try
                                    {
                                        // Both case types read the 0xC0DB5AE7 resource with the
                                        // key's group and instance, whatever the key's own type
                                        // is.
                                        using (Stream objectDefinitionStream = package.OpenResource(0xC0DB5AE7, key.Group, key.Instance, false))
                                        {
                                            // When that resource is absent, an OBJCATALOG key is
                                            // queued in pass3Extra as a new 0xC0DB5AE7 reference
                                            // with the same group and instance. A 0xC0DB5AE7 key
                                            // whose stream is null gets nothing.
                                            if (objectDefinitionStream != null)
                                            {
                                                // Empty property keys are dropped, and the HashSet
                                                // removes repeats.
                                                HashSet<ResourceKeyInstanceFirst> references = new HashSet<ResourceKeyInstanceFirst>(new ObjectDef(objectDefinitionStream).Properties.ResourceKeys.Select(k => k.Value).Where(k => !k.IsEmpty));
                                                Pass2AddReferences(resourceKeyRef, references, sortedTypes, deepScanList);
                                            }
                                            else if (key.Type == FileTypes.OBJCATALOG)
                                                pass3Extra.Add(new ResourceKeyRef(0xC0DB5AE7, key.Group, key.Instance, null, resourceKeyRef));
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        AddLogError(
                                            "Read Resource Error: " +
                                            key.ToString());
                                    }
                                    #endregion
                                    break;
                            }
                        }
                    }
                }
                catch
                {
                    AddLogError(
                        "Caught Unhandled Error");
                }
            }
            // The nested call runs its own Pass3 on the dependencies it found. Afterwards the
            // queued references themselves are added to this call's deepScanList.
            if (pass3Extra.Count > 0)
            {
                AddLogMessage("BEGIN EXTRA PASS2");
                Pass2(pass3Extra, cancellationToken);
                deepScanList.AddRange(pass3Extra);
                AddLogMessage("END EXTRA PASS2");
            }

            // Pass3 runs once per Pass2 call, after every package of that call has been read.
            if (deepScanList.Count > 0)
                Pass3(deepScanList, cancellationToken);

            AddLogMessage("END PASS2");
        }

        /// <summary>
        /// Resolves each key against the current file's type cache, adds a dependency to the root
        /// and queues it for Pass3. handleErrors is false at every call in Pass2. So a failure is
        /// rethrown to the caller's catch, logged there as a read error, and ends the loop for that
        /// resource's remaining keys.
        /// </summary>
        private void Pass2AddReferences(ResourceKeyRef resourceKeyRef, HashSet<ResourceKeyInstanceFirst> references, Dictionary<CommonFileTypes, TypeCache> sortedTypes, List<ResourceKeyRef> deepScanList, bool handleErrors = false)
        {
            foreach (ResourceKeyInstanceFirst key in references)
            {
                try
                {
                    ResourceContainers resourceContainers = ResourceContainers.None;
                    FileSource source = null;
                    // A key found in this file's cache and owned by a mod origin (below Common)
                    // gets no dependency entry at all. A key found under a game origin is
                    // recorded with this file as its source. A key that is not found is recorded
                    // with a null FileSource, which ContainsMissingReferences treats as missing.
                    if (sortedTypes.TryGetValue((CommonFileTypes)key.Type, out TypeCache typeCache)
                        && typeCache.TryGetValue(key, out Sims4.GameData.Package.IndexEntry _))
                    {
                        // The test uses the root's origin, not the key's. Roots reaching here from
                        // Pass2 are all below Common, so a key found in this file's cache is left
                        // out. The continue skips only this key.
                        if (resourceKeyRef.Origin < FileOrigin.Common)
                            continue;
                        resourceContainers = ResourceContainers.Self | ResourceContainers.Game;
                        source = resourceKeyRef.FileSource;
                    }
                    ResourceKeyRef reference = new ResourceKeyRef(key.Type, key.Group, key.Instance, null, resourceKeyRef)
                    {
                        FileSource = source,
                        Containers = resourceContainers
                    };
                    resourceKeyRef.DependencyReferences.Add(reference);
                    deepScanList.Add(reference);
                }
                catch
                {
                    if (handleErrors)
                        AddLogError("Enum ResourceKeys Error: " + key.ToString());
                    else
                        throw;
                }
            }
        }

        /// <summary>
        /// Same resolution as the overload above, for ResourceKeyInverted keys such as those read
        /// from CASPART key tables.
        /// </summary>
        private void Pass2AddReferences(ResourceKeyRef resourceKeyRef, HashSet<ResourceKeyInverted> references, Dictionary<CommonFileTypes, TypeCache> sortedTypes, List<ResourceKeyRef> deepScanList, bool handleErrors = false)
        {
            foreach (ResourceKeyInverted key in references)
            {
                try
                {
                    ResourceContainers resourceContainers = ResourceContainers.None;
                    FileSource source = null;
                    // The same resolution rules as the ResourceKeyInstanceFirst overload apply:
                    // found under a mod origin means skipped, under a game origin means sourced from this
                    // file, not found means a null FileSource.
                    if (sortedTypes.TryGetValue((CommonFileTypes)key.Type, out TypeCache typeCache)
                        && typeCache.TryGetValue(key, out Sims4.GameData.Package.IndexEntry _))
                    {
                        if (resourceKeyRef.Origin < FileOrigin.Common)
                            continue;
                        resourceContainers = ResourceContainers.Self | ResourceContainers.Game;
                        source = resourceKeyRef.FileSource;
                    }
                    ResourceKeyRef reference = new ResourceKeyRef(key.Type, key.Group, key.Instance, null, resourceKeyRef)
                    {
                        FileSource = source,
                        Containers = resourceContainers
                    };
                    resourceKeyRef.DependencyReferences.Add(reference);
                    deepScanList.Add(reference);
                }
                catch
                {
                    if (handleErrors)
                        AddLogError("Enum ResourceKeys Error: " + key.ToString());
                    else
                        throw;
                }
            }
        }

        /// <summary>
        /// Resolves bare instance ids, which carry no type or group, by trying each type in types
        /// and matching on instance alone through ResourceIds. A type counts as found when any
        /// entry with that instance exists. A reference with group 0 is made for each id and type
        /// pair that isn't found.
        /// </summary>
        private void Pass2AddReferences(ResourceKeyRef resourceKeyRef, IEnumerable<ulong> ids, uint[] types, Dictionary<CommonFileTypes, TypeCache> sortedTypes, List<ResourceKeyRef> deepScanList, bool logErrors = false)
        {
            foreach (ulong instance in ids)
            {
                for (int i = 0; i < types.Length; i++)
                {
                    try
                    {
                        ResourceContainers resourceContainers = ResourceContainers.None;
                        FileSource source = null;
                        if (sortedTypes.TryGetValue((CommonFileTypes)types[i], out TypeCache typeCache)
                            && typeCache.ResourceIds.TryGetValue(instance, out TypeCache.EntryRange range)
                            && range.Count > 0)
                        {
                            // The continue moves on to the next type for the same id, not to the
                            // next id.
                            if (resourceKeyRef.Origin < FileOrigin.Common)
                                continue;
                            resourceContainers = ResourceContainers.Self | ResourceContainers.Game;
                            source = resourceKeyRef.FileSource;
                        }
                        ResourceKeyRef reference = new ResourceKeyRef(types[i], 0, instance, null, resourceKeyRef)
                        {
                            FileSource = source,
                            Containers = resourceContainers
                        };
                        resourceKeyRef.DependencyReferences.Add(reference);
                        deepScanList.Add(reference);
                    }
                    catch
                    {
                        if (logErrors)
                            AddLogError("Enum ResourceKeys Error: " + new ResourceKeyInstanceFirst(instance, types[0], 0).ToString());
                        else
                            throw;
                    }
                }
            }
        
        }

        private void Pass2Extras(List<ResourceKeyRef> resourceKeyRefs, CancellationToken cancellationToken)
        {

        }
    }
}
