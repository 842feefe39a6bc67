/*
 * Turns Sims 4 trait resources into trait models and keeps every model it reads in a per-instance
 * cache keyed by trait id. Sim traits and aspirations are read from tuning tables through a
 * DataParser. Lot traits are found indirectly: the code scans a package's lot trait display info
 * entries for one whose zone modifier reference names the lot trait id. The Parse overloads and
 * ImportTraits fill models and send them through ReadTraitData, which stores the result in the
 * cache; CollectResources later adds localized text and decoded icons. A static table of exclusive
 * traits supplies a default type, text hashes, icon keys and embedded fallback images, applied
 * only to fields still unset.
 */
using DRASANEX.Sims4.Network.ResourceKeys;
using Sims4.GameData;
using Sims4.GameData.Component.Keys;
using Sims4.GameData.PackageHelper;
using Sims4.GameData.Resources;
using Sims4.Localization;
using Sims4TrayImporter.Converters;
using Sims4TrayImporter.LotData;
using Sims4TrayImporter.SimData;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ResourceKey = DRASANEX.Sims4.Network.ResourceKeys.ResourceKey;
using Keys = Sims4.GameData.Component.Keys;
using PackageHelper = Sims4.GameData.PackageHelper;

namespace Sims4TrayImporter.TraitData
{
    #region Manager

    /// <summary>
    /// Provides methods to manage traits.
    /// </summary>
    public partial class TraitManager
    {
        #region Fields

        /// <summary>
        /// Trait cache dictionary.
        /// </summary>
        private Dictionary<ulong, BaseTraitModel> _traitCache;

        /// <summary>
        /// Lot trait cache dictionary.
        /// </summary>
        private Dictionary<ulong, ulong> _lotTraitCache;

        /// <summary>
        /// Lot trait info cache dictionary.
        /// </summary>
        private Dictionary<ulong, XElement> _lotTraitInfoCache;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TraitManager"/> class.
        /// </summary>
        public TraitManager()
        {
            // Only the trait cache, keyed by trait id, is created here. The lot trait id cache and
            // the display info cache stay null until GetLotTraitDisplayInfo first runs and creates
            // them.
            _traitCache = new Dictionary<ulong, BaseTraitModel>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TraitManager"/> class with items in cache.
        /// </summary>
        /// <param name="traitsCached">Trait items in cache.</param>
        public TraitManager(BaseTraitModel[] traitsCached)
        {
            _traitCache = new Dictionary<ulong, BaseTraitModel>();

            // A null or empty array leaves the cache empty. Traits are keyed by Id, so when two
            // entries share an id the later one replaces the earlier.
            if (traitsCached != null && traitsCached.Length > 0)
            {
                foreach (BaseTraitModel trait in traitsCached)
                {
                    _traitCache[trait.Id] = trait;
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets a read-only cache of traits.
        /// </summary>
        public IReadOnlyDictionary<ulong, BaseTraitModel> TraitCache => _traitCache;

        #endregion

        #region Public methods

        #region Create methods

        /// <summary>
        /// Creates a trait from given resource key.
        /// </summary>
        /// <param name="key">The resource key of the trait to create.</param>
        /// <param name="patchExclusiveTraits">If true, patches exclusive traits with default values.</param>
        /// <returns>New trait instance.</returns>
        public BaseTraitModel CreateTrait(ResourceKey key, bool patchExclusiveTraits = false)
        {
            BaseTraitModel trait;

            // The key's group picks the model. The aspiration group makes a sim trait model marked
            // as an aspiration, the lot trait group makes a lot trait model, and the sim trait
            // group makes a plain sim trait model; any other group throws NotSupportedException.
            // The new model holds only its instance id and is not put in the cache.
            switch (key.Group)
            {
                case FileGroups.SimAspiration:    // Aspiration
                    trait = new SimTraitModel(key.Instance) { Type = TraitType.Aspiration };
                    break;
                case FileGroups.LotTrait:    // Lot trait
                    trait = new LotTraitModel(key.Instance);
                    break;
                case FileGroups.SimTrait:    // Sim trait
                    trait = new SimTraitModel(key.Instance);
                    break;
                default:
                    throw new NotSupportedException();
            }

            // Patching fills only fields that are still unset, from the static exclusive trait
            // table, so it changes only the ids listed there.
            if (patchExclusiveTraits == true)
            {
                PatchExclusiveTraits(new BaseTraitModel[] { trait });
            }

            return trait;
        }

        #endregion

        #region Parse methods

        /// <summary>
        /// Parses trait resource data.
        /// </summary>
        /// <param name="id">The trait instance id.</param>
        /// <param name="group">The trait resource group.</param>
        /// <param name="traitData">The trait tuning or trait display info resource data.</param>
        /// <returns>SimTraitModel instance if parsed successfully.</returns>
        public BaseTraitModel Parse(ulong id, uint group, Stream traitData)
        {
            BaseTraitModel trait;

            // Uses the same group-to-model mapping as CreateTrait. ReadTraitData then reads the
            // stream and stores the model in the cache, so a null stream still yields a cached
            // model marked missing.
            switch (group)
            {
                case FileGroups.SimAspiration:    // Aspiration
                    trait = new SimTraitModel(id) { Type = TraitType.Aspiration };
                    break;
                case FileGroups.LotTrait:    // Lot trait
                    trait = new LotTraitModel(id);
                    break;
                case FileGroups.SimTrait:    // Sim trait
                    trait = new SimTraitModel(id);
                    break;
                default:
                    throw new NotSupportedException();
            }

            ReadTraitData(trait, traitData);

            return trait;
        }

        /// <summary>
        /// Parses trait resource data.
        /// </summary>
        /// <param name="id">The trait instance id.</param>
        /// <param name="group">The trait resource group.</param>
        /// <param name="traitData">The trait tuning or trait display info resource data.</param>
        /// <returns>SimTraitModel instance if parsed successfully.</returns>
        public BaseTraitModel Parse(ulong id, uint group, XElement traitData)
        {
            BaseTraitModel trait;

            // Mirrors the stream overload but passes the data in XML form, as produced for lot
            // trait display info, to the XElement reader.
            switch (group)
            {
                case FileGroups.SimAspiration:    // Aspiration
                    trait = new SimTraitModel(id) { Type = TraitType.Aspiration };
                    break;
                case FileGroups.LotTrait:    // Lot trait
                    trait = new LotTraitModel(id);
                    break;
                case FileGroups.SimTrait:    // Sim trait
                    trait = new SimTraitModel(id);
                    break;
                default:
                    throw new NotSupportedException();
            }

            ReadTraitData(trait, traitData);

            return trait;
        }

        /// <summary>
        /// Parses trait resource data.
        /// </summary>
        /// <param name="id">The trait instance id.</param>
        /// <param name="group">The trait resource group.</param>
        /// <param name="packagePath">The trait package path.</param>
        /// <returns>SimTraitModel instance if parsed successfully.</returns>
        public BaseTraitModel Parse(ulong id, uint group, string packagePath)
        {
            // Every group needs the path, so it is checked before the group is inspected.
            if (packagePath == null)
            {
                throw new ArgumentNullException(nameof(packagePath));
            }

            // Sim traits and aspirations are looked up directly as trait data resources with this
            // group and instance in the package. Lot traits are not: their display info lives
            // under a different instance, so the lot trait case first resolves it through
            // GetLotTraitDisplayInfo.
            switch (group)
            {
                case FileGroups.SimAspiration:    // Aspiration
                case FileGroups.SimTrait:    // Sim trait
                case FileGroups.LotTraitDisplayInfo:
                    // The stream and then the package are disposed when the using blocks end,
                    // including on the early return, so the stream is fully parsed before the
                    // package closes.
                    using (var pkg = Package.Open(packagePath))
                    {
                        Package.IndexEntry? entry = pkg.Find(FileTypes.TRAIT_DATA, group, id);

                        if (entry.HasValue)
                        {
                            using (Stream tuningData = pkg.OpenResource(entry.Value))
                            {
                                return Parse(id, group, tuningData);
                            }
                        }
                    }
                    // A null result here means the package held no matching entry, and nothing is
                    // cached in that case.
                    return null;
                case FileGroups.LotTrait:    // Lot trait
                    // Resolution results are cached by lot trait id, so asking again for the same
                    // id does not reopen the package.
                    XElement traitInfo = GetLotTraitDisplayInfo(id, packagePath);

                    if (traitInfo != null)
                    {
                        return Parse(id, group, traitInfo);
                    }
                    return null;
                default:
                    throw new NotSupportedException();
            }
        }

        #endregion

        #region Get methods

        /// <summary>
        /// Gets a trait from cache with id.
        /// </summary>
        /// <param name="id">The trait id.</param>
        /// <returns>Trait instance or null;</returns>
        public BaseTraitModel GetTrait(ulong id)
        {
            // Looks only in the cache. A trait that was never parsed, imported or passed to the
            // constructor gives null.
            if (_traitCache.TryGetValue(id, out BaseTraitModel trait))
            {
                return trait;
            }

            return null;
        }

        /// <summary>
        /// Gets a trait from cache with resource key.
        /// </summary>
        /// <param name="key">The resource key of the trait.</param>
        /// <returns>Trait instance or null;</returns>
        public BaseTraitModel GetTrait(Keys.ResourceKey key)
        {
            // All three checks throw ArgumentException before the cache is touched. The key must
            // be non-empty, of the trait data type, and in the aspiration, sim trait or lot trait
            // group.
            if (key.IsEmpty == true)
            {
                throw new ArgumentException("ResourceKey is empty!");
            }

            if (key.Type != FileTypes.TRAIT_DATA)
            {
                throw new ArgumentException("Invalid sim/lot trait type!");
            }

            if (key.Group != FileGroups.SimAspiration && key.Group != FileGroups.SimTrait && key.Group != FileGroups.LotTrait)
            {
                throw new ArgumentException("Invalid sim/lot trait group!");
            }

            // Only the instance is used for the lookup, so a sim trait and a lot trait with the
            // same instance id map to the same cache entry.
            if (_traitCache.TryGetValue(key.Instance, out BaseTraitModel trait))
            {
                return trait;
            }

            return null;
        }

        /// <summary>
        /// Gets a trait from cache with resource key.
        /// </summary>
        /// <param name="key">The resource key of the trait.</param>
        /// <returns>Trait instance or null;</returns>
        public BaseTraitModel GetTrait(ResourceKey key)
        {
            // Converts to the other key type so that the same validation applies.
            return GetTrait(new Keys.ResourceKey(key.Type, key.Group, key.Instance));
        }

        #endregion

        #region Patch methods

        /// <summary>
        /// Patches exclusive traits with default values.
        /// </summary>
        /// <param name="traits">Traits to be patched.</param>
        public void PatchExclusiveTraits(BaseTraitModel[] traits)
        {
            // Copies the array into a list and hands it to the private overload, which does the
            // patching.
            PatchExclusiveTraits(new List<BaseTraitModel>(traits));
        }

        #endregion

        #region Import methods

        /// <summary>
        /// Imports resource data from packages.
        /// </summary>
        /// <param name="traits">Traits to import resource data.</param>
        public void ImportTraits(BaseTraitModel[] traits)
        {
            // Copies the array into a list and hands it to the private overload, which reads data
            // only for traits that have no display name hash yet.
            ImportTraits(new List<BaseTraitModel>(traits));
        }

        #endregion

        #region Optional methods

        /// <summary>
        /// Collects additional resources and creates a warm cache to be utilized later.
        /// </summary>
        /// <param name="traits">Traits to collect resources for.</param>
        /// <param name="locale">Specify a gateway to string tables with a locale code.</param>
        public void CollectResources(BaseTraitModel[] traits,
            LocaleCode? locale)
        {
            // No aspiration or bonus trait is passed, so only the given traits are processed.
            CollectResources(null, null, new List<BaseTraitModel>(traits), locale);
        }

        #endregion

        #endregion

        #region Private methods

        #region Import core methods

        /// <summary>
        /// Imports resource data from game and user packages.
        /// </summary>
        /// <param name="traits">Traits to import resource data.</param>
        private void ImportTraits(List<BaseTraitModel> traits)
        {
            List<BaseTraitModel> pendingTraits = new List<BaseTraitModel>(8);
            // Only the aspiration and sim trait groups are searched, so lot traits in the list are
            // never filled by this method.
            uint[] types = new uint[]         // Resource groups to look for
            {
                FileGroups.SimAspiration,       // Aspiration tuning
                FileGroups.SimTrait             // Sim trait tuning
            };

            // A zero display name hash marks a trait as not yet read. Traits already holding a
            // hash, whether from an earlier read or from PatchExclusiveTraits, are skipped.
            for (int i = 0; i < traits.Count; i++)
            {
                if (traits[i].DisplayNameHash == 0)
                {
                    pendingTraits.Add(traits[i]);
                }
            }

            if (pendingTraits.Count > 0)
            {
                // Searches the first delta build package plus the full build packages whose names
                // end in 0. Union drops any path that both searches find.
                IEnumerable<string> disc = ResourceFinder3.GetPackageFiles(PackageHelper.GameDirectories.ClientDeltaBuild, SearchOption.TopDirectoryOnly, "ClientDeltaBuild0.package");

                disc = disc.Union(ResourceFinder3.GetPackageFiles(PackageHelper.GameDirectories.ClientFullBuild, SearchOption.TopDirectoryOnly, "Client*Build0.package"));

                // If any pending id is above 0xFFFFF, the search widens to every package under the
                // user data directory, recursively.
                if (pendingTraits.FirstOrDefault(k => k.Id > 0xFFFFF) != null)           // Search user data directory
                {
                    disc = disc.Union(ResourceFinder3.GetPackageFiles(PackageHelper.GameDirectories.UserData, SearchOption.AllDirectories, "*.package"));
                }

                // One search covers all pending ids at once. Each hit names the package and the
                // index entry where a matching resource lives.
                IEnumerable<ResourceReference> discSearch = ResourceFinder3.Default.Find(disc, FileTypes.TRAIT_DATA, types, pendingTraits.Select(k => k.Id).ToArray());

                if (discSearch.FirstOrDefault() != null)
                {
                    // Grouping by source lets each package be opened once and all its hits be
                    // extracted in one call. The results array lines up with the entries array by
                    // index, and a null slot means that resource could not be extracted.
                    foreach (var group in discSearch.GroupBy(k => k.Source))
                    {
                        Package.IndexEntry[] entries = group.Select(k => k.Entry).ToArray();
                        Stream[] results = Package.ExtractResources(group.Key.Path, entries);

                        for (int i = 0; i < entries.Length; i++)
                        {
                            if (results[i] != null)
                            {
                                // The trait is matched by full instance id. ReadTraitData then
                                // sets fields from whichever columns the tuning provides and
                                // stores the trait in the cache. A trait found in several packages
                                // is read once per hit, so later hits can replace earlier values.
                                BaseTraitModel trait = pendingTraits.FirstOrDefault(k => k.Id == entries[i].FullInstance);

                                ReadTraitData(trait, results[i]);

                                // For an unknown source location, the custom content flag is set
                                // by testing the path against the mods directory prefix. Mods and
                                // Downloads sources always count as custom content, and any other
                                // location leaves the flag as it was.
                                switch (group.Key.SourceLocation)
                                {
                                    case PackageHelper.SourceLocation.Unknown:
                                        trait.IsCustomContent = group.Key.Path.StartsWith(Sims4.GameInfo.GameInstallation.UserDataModsDir);
                                        break;
                                    case PackageHelper.SourceLocation.Mods:
                                    case PackageHelper.SourceLocation.Downloads:
                                        trait.IsCustomContent = true;
                                        break;
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region Collect core methods

        /// <summary>
        /// Fills display text and icon images for the aspiration, the bonus and the given traits.
        /// The bonus is added only when it is not already in the traits list, so it is not
        /// processed twice; the aspiration gets no such check. The first pass looks up strings by
        /// hash, and the second finds icon resources in game and user packages and decodes them as
        /// DDS images.
        /// </summary>
        private void CollectResources(SimTraitModel aspiration, SimTraitModel bonus, List<BaseTraitModel> traits,
            LocaleCode? locale)
        {
            List<BaseTraitModel> pendingTraits = new List<BaseTraitModel>(10);

            if (aspiration != null)
            {
                pendingTraits.Add(aspiration);
            }

            if (bonus != null && traits.IndexOf(bonus) == -1)
            {
                pendingTraits.Add(bonus);
            }

            pendingTraits.AddRange(traits);

            foreach (var trait in pendingTraits)
            {
                // Text lookup runs only for traits that are not yet loaded and lack either the
                // display name or the description. When it succeeds, both strings are replaced
                // together.
                if (trait.IsLoaded == false)
                {
                    if (trait.displayName == null || trait.description == null)
                    {
                        // Any exception from the string lookup is swallowed, so one failing trait
                        // does not stop the others. That trait simply keeps its null text.
                        try
                        {
                            string[] result;

                            // Without a locale the finder's default string tables are used; with
                            // one, the tables for that locale code.
                            if (locale == null)
                            {
                                result = LocaleStringFinder3.GetStrings(trait.DisplayNameHash, trait.DescriptionHash);
                            }
                            else
                            {
                                result = LocaleStringFinder3.GetStrings(locale.Value, trait.DisplayNameHash, trait.DescriptionHash);
                            }

                            // An empty result leaves both strings unset, so a later call tries
                            // again. The first element becomes the name and the second the
                            // description, matching the order in which the hashes were passed.
                            if (result.Length > 0)
                            {
                                trait.displayName = result[0];
                                trait.description = result[1];
                            }
                        }
                        catch { }
                    }
                }
            }

            // The query is lazy, so it is evaluated again each time it is enumerated. It selects
            // unloaded traits that have an icon key but no decoded image, and each key is
            // converted to the package helper key type that the finder expects.
            IEnumerable<BaseTraitModel> pendingJobs = pendingTraits.Where(k => k.IsLoaded == false && k.image == null && k.ImageKey != null);
            PackageHelper.ResourceKey[] requestedFiles = pendingJobs.Select(k => new PackageHelper.ResourceKey(k.ImageKey.Type, k.ImageKey.Group, k.ImageKey.Instance)).ToArray();

            // Nothing is searched when no unloaded trait is missing an image.
            if (requestedFiles != null && requestedFiles.Length > 0)
            {
                ResourceFinder3 finder = ResourceFinder3.Default;
                // Delta build packages are filtered by the last character of the file name without
                // extension. With the 'Client*Build?' pattern that character is the single digit,
                // so ClientDeltaBuild7 passes the '> 5' test and ClientDeltaBuild3 does not. All
                // matching full build packages are kept.
                IEnumerable<string> directories = ResourceFinder3.GetPackageFiles(PackageHelper.GameDirectories.ClientDeltaBuild, SearchOption.TopDirectoryOnly, "Client*Build?.package").Where(k => Path.GetFileNameWithoutExtension(k).LastOrDefault() > '5');

                directories = directories.Union(ResourceFinder3.GetPackageFiles(PackageHelper.GameDirectories.ClientFullBuild, SearchOption.TopDirectoryOnly, "Client*Build?.package"));

                // Uses the same user data rule as ImportTraits: any pending id above 0xFFFFF adds
                // every user data package.
                if (pendingTraits.FirstOrDefault(k => k.Id > 0xFFFFF) != null)           // Search user data directory
                {
                    directories = directories.Union(ResourceFinder3.GetPackageFiles(PackageHelper.GameDirectories.UserData, SearchOption.AllDirectories, "*.package"));
                }

                IEnumerable<ResourceReference> discSearch = finder.Find(directories, requestedFiles);

                if (discSearch.FirstOrDefault() != null)
                {
                    // Grouping by path lets each package be extracted once, and one DDS converter
                    // is reused for every image.
                    IEnumerable<IGrouping<string, ResourceReference>> groups = discSearch.GroupBy(k => k.Source.Path);
                    DDSConverter converter = new DDSConverter();

                    foreach (var group in groups)
                    {
                        // Failures are caught per package and per image, so an unreadable package
                        // or image skips only its own results.
                        try
                        {
                            Package.IndexEntry[] entries = group.Select(k => k.Entry).ToArray();
                            Stream[] results = Package.ExtractResources(group.Key, entries);

                            for (int i = 0; i < entries.Length; i++)
                            {
                                if (results[i] != null)
                                {
                                    try
                                    {
                                        Image image = converter.Convert(results[i], typeof(Image), null, null) as Image;

                                        // The decoded image goes to the first pending trait whose
                                        // icon key instance equals the entry's full instance.
                                        pendingJobs.FirstOrDefault(k => k.ImageKey?.Instance == entries[i].FullInstance).Image = image;
                                    }
                                    catch { }
                                }
                            }
                        }
                        catch { }
                    }
                }
            }
        }

        #endregion

        #region Read methods

        #region Sim trait tuning core methods

        /// <summary>
        /// Reads trait resource data for the given trait and stores it.
        /// </summary>
        /// <param name="trait">The trait to read resource data for.</param>
        /// <param name="traitData">The trait tuning or trait display info resource data.</param>
        private void ReadTraitData(BaseTraitModel trait, Stream traitData)
        {
            // A null stream marks the trait missing instead of being read. A model that is neither
            // a sim trait nor a lot trait throws before it reaches the cache.
            if (traitData != null)
            {
                if (trait.IsSimTrait == true)
                {
                    ReadSimTraitData(trait, traitData);
                }
                else if (trait.IsLotTrait == true)
                {
                    ReadLotTraitData(trait, traitData);
                }
                else
                {
                    throw new NotSupportedException();
                }
            }
            else
            {
                trait.IsMissing = true;
            }

            // The model is stored after reading in every other case, including missing ones, so
            // GetTrait returns it. Any model already cached under the same id is replaced.
            _traitCache[trait.Id] = trait;
        }

        /// <summary>
        /// Reads trait display info data for the given sim trait model.
        /// </summary>
        /// <param name="trait">SimTraitModel to read resource data for.</param>
        /// <param name="traitData">The trait tuning or trait display info resource data.</param>
        private void ReadSimTraitData(BaseTraitModel trait, Stream traitData)
        {
            if (traitData != null)
            {
                // The parser reads the tuning as a table. Every column lookup below uses its first
                // schema and its first row.
                DataParser parser = DataParser.Open(traitData);

                // Type inference runs only for models still marked Invalid. If both display_text
                // and description_text columns exist, the trait is treated as an aspiration; the
                // raw trait_type value is then stored as well, or 0 when the value read is null.
                if (trait.Type == TraitType.Invalid)
                {
                    if (DataFindColumn(parser, "display_text") != -1 && DataFindColumn(parser, "description_text") != -1)
                    {
                        trait.Type = TraitType.Aspiration;
                    }

                    int typeIndex = DataFindColumn(parser, "trait_type");

                    if (typeIndex != -1 && DataGetValue(parser, typeIndex, out object type))
                    {
                        trait.type = (ulong?)type ?? 0;
                    }
                }

                int nameIndex, titleIndex, descIndex;

                // Aspirations take their title and description from display_text and
                // description_text, falling back to display_name and trait_description, and read
                // no name column. Other traits read trait_type, name, display_name and
                // trait_description, with trait_origin_description as the fallback for the
                // description.
                if (trait.Type == TraitType.Aspiration)
                {
                    nameIndex = -1;
                    titleIndex = DataFindColumn(parser, "display_text");
                    descIndex = DataFindColumn(parser, "description_text");

                    if (titleIndex == -1)
                    {
                        titleIndex = DataFindColumn(parser, "display_name");
                    }

                    if (descIndex == -1)
                    {
                        descIndex = DataFindColumn(parser, "trait_description");
                    }
                }
                else
                {
                    int typeIndex = DataFindColumn(parser, "trait_type");

                    if (typeIndex != -1 && DataGetValue(parser, typeIndex, out object type))
                    {
                        trait.type = (ulong?)type ?? 0;
                    }

                    nameIndex = DataFindColumn(parser, "name");
                    titleIndex = DataFindColumn(parser, "display_name");
                    descIndex = DataFindColumn(parser, "trait_description");

                    if (descIndex == -1)
                    {
                        descIndex = DataFindColumn(parser, "trait_origin_description");
                    }
                }

                // Icon columns are tried in the order icon, icon_hires, cas_selected_icon. The
                // first one present is used, even if its value later turns out empty.
                int iconIndex = DataFindColumn(parser, "icon");

                if (iconIndex == -1)
                {
                    iconIndex = DataFindColumn(parser, "icon_hires");
                }

                if (iconIndex == -1)
                {
                    iconIndex = DataFindColumn(parser, "cas_selected_icon");
                }

                // Each field is assigned only when its column exists and DataGetValue returns
                // true, so values already on the model, for example from patching, survive when
                // the tuning lacks them. The name uses the string path of DataGetValue, which
                // turns a localization key into text; the title and description keep only the raw
                // key hash.
                if (nameIndex != -1 && DataGetValue(parser, nameIndex, out string name))
                {
                    trait.Name = name;
                }

                if (titleIndex != -1 && DataGetValue(parser, titleIndex, out uint title))
                {
                    trait.DisplayNameHash = title;
                }

                if (descIndex != -1 && DataGetValue(parser, descIndex, out uint desc))
                {
                    trait.DescriptionHash = desc;
                }

                if (iconIndex != -1 && DataGetValue(parser, iconIndex, out ResourceKey icon))
                {
                    trait.ImageKey = icon;
                }
            }
            else
            {
                // A null stream marks the trait missing, the same outcome ReadTraitData gives.
                trait.IsMissing = true;
            }
        }

        /// <summary>
        /// Finds a column index of specified name.
        /// </summary>
        /// <param name="data">DataParser instance.</param>
        /// <param name="name">Column name to find index for.</param>
        /// <returns>Index of item in the TableData.Columns array. Returns -1 if not found.</returns>
        private int DataFindColumn(DataParser data, string name)
        {
            // Only the first schema's columns are scanned, in order, and the first name that
            // matches regardless of case wins. For example, 'Display_Name' matches a request for
            // 'display_name'; -1 means no such column exists.
            for (int column = 0; column < data.Schemas[0].Columns.Length; column++)
            {
                if (data.Schemas[0].Columns[column].Name.Equals(name, StringComparison.InvariantCultureIgnoreCase) == true) // Ignore case comparison
                {
                    return column;
                }
            }

            return -1;
        }

        /// <summary>
        /// Gets data from a column index.
        /// </summary>
        /// <typeparam name="T">LocalizationKey, uint, ResourceKey or string</typeparam>
        /// <param name="data">DataParser instance.</param>
        /// <param name="column">Column index.</param>
        /// <param name="result">Result value.</param>
        /// <returns>Returns true if success.</returns>
        private bool DataGetValue<T>(DataParser data, int column, out T result)
        {
            // The value comes from the first row of the first table, whose row value is an object
            // array indexed by column. Callers pass indexes that DataFindColumn found on the same
            // parser.
            object value = ((object[])data.TableData[0].Row[0].Value)[column];

            if (value != null)
            {
                // A localization key of zero counts as no text: it falls through and succeeds only
                // when T is object. A nonzero key gives the resolved text for string, the raw hash
                // for uint, or the key itself for LocalizationKey.
                if (value is LocalizationKey)
                {
                    LocalizationKey realValue = (LocalizationKey)value;

                    if (realValue.Key != 0) // String
                    {
                        if (typeof(T) == typeof(string))
                        {
                            result = (T)(object)LocaleStringFinder3.GetString(realValue.Key);
                            return true;
                        }
                        else if (typeof(T) == typeof(uint))
                        {
                            result = (T)(object)realValue.Key;
                            return true;
                        }
                        else if (typeof(T) == typeof(LocalizationKey))
                        {
                            result = (T)(object)realValue;
                            return true;
                        }
                    }
                }
                else if (value is ResourceKeyInstanceFirst)
                {
                    ResourceKeyInstanceFirst realValue = (ResourceKeyInstanceFirst)value;

                    // An empty resource key counts as no icon. A non-empty key is converted to
                    // whichever key form T names; for Image the resource is found through the
                    // default finder and decoded as DDS, and the method returns false when it
                    // cannot be found. Any other T returns false.
                    if (realValue.IsEmpty == false) // Icon
                    {
                        if (typeof(T) == typeof(ResourceKeyInstanceFirst))
                        {
                            result = (T)value;
                        }
                        else if (typeof(T) == typeof(ResourceKeyInverted))
                        {
                            result = (T)(object)(ResourceKeyInverted)realValue;
                        }
                        else if (typeof(T) == typeof(Keys.ResourceKey))
                        {
                            result = (T)(object)(Keys.ResourceKey)realValue;
                        }
                        else if (typeof(T) == typeof(ResourceKey))
                        {
                            ResourceKey key = new ResourceKey(realValue.Type, realValue.Group, realValue.Instance);

                            result = (T)(object)key;
                        }
                        else if (typeof(T) == typeof(Image))
                        {
                            PackageHelper.ResourceReference imageReference = ResourceFinder3.Default.Find(realValue.Type, realValue.Group, realValue.Instance);

                            if (imageReference == null)
                            {
                                result = default(T);
                                return false;
                            }

                            result = (T)new DDSConverter().Convert(imageReference.GetResource(), typeof(T), null, null);
                        }
                        else
                        {
                            result = default(T);
                            return false;
                        }

                        return true;
                    }
                }
                else if (value is DataParser.TableSetReference)
                {
                    // A table set reference yields its Value cast to T, with no type check first.
                    DataParser.TableSetReference realValue = (DataParser.TableSetReference)value;

                    result = (T)(object)realValue.Value;
                    return true;
                }

                // Any other non-null value, such as a string or number stored directly in the
                // table, is returned only when T is object. Every remaining combination ends with
                // default(T) and false.
                if (typeof(T) == typeof(object))
                {
                    result = (T)value;
                    return true;
                }
            }

            result = default(T);
            return false;
        }

        #endregion

        #region Lot trait tuning core methods

        /// <summary>
        /// Gets an instance of XElement containing lot trait tuning data with given id.
        /// </summary>
        /// <param name="id">The lot trait id.</param>
        /// <param name="packagepath">Path to the Sims4 package containing lot trait tuning data with following id.</param>
        /// <returns>XElement instance on success, otherwise null.</returns>
        private XElement GetLotTraitDisplayInfo(ulong id, string packagepath)
        {
            // Id 0 returns null without touching the caches. Both caches are created on first use
            // with room for 32 entries.
            if (id != 0)
            {
                if (_lotTraitCache == null)
                {
                    _lotTraitCache = new Dictionary<ulong, ulong>(32);
                }

                if (_lotTraitInfoCache == null)
                {
                    _lotTraitInfoCache = new Dictionary<ulong, XElement>(32);
                }

                // Resolve id

                if (_lotTraitCache.TryGetValue(id, out ulong resolvedId) == false)
                {
                    // The package is opened only on a cache miss. The resolved display info
                    // instance, or 0 when nothing matched, is cached per lot trait id, so the
                    // lookup is not repeated for that id, even with a different package path.
                    using (Package package = Package.Open(packagepath))
                    {
                        _lotTraitCache[id] = resolvedId = GetLotTraitDisplayInfoCore(id, package);
                    }
                }

                // Cache elements and return value

                _lotTraitInfoCache.TryGetValue(resolvedId, out XElement result);

                // The XElement comes from the info cache, which GetLotTraitDisplayInfoCore fills
                // while it scans. That cache is keyed by display info instance, not by lot trait
                // id.
                return result;
            }

            return null;
        }

        /// <summary>
        /// Gets an instance of XElement containing lot trait tuning data with given id.
        /// </summary>
        /// <param name="id">The lot trait id.</param>
        /// <param name="package">Sims4 package containing lot trait tuning data with following id.</param>
        /// <returns>XElement instance on success, otherwise null.</returns>
        private XElement GetLotTraitDisplayInfo(ulong id, Package package)
        {
            // Works like the path overload but uses a package the caller has already opened and
            // still owns; it is not disposed here.
            if (id != 0)
            {
                if (_lotTraitCache == null)
                {
                    _lotTraitCache = new Dictionary<ulong, ulong>(32);
                }

                if (_lotTraitInfoCache == null)
                {
                    _lotTraitInfoCache = new Dictionary<ulong, XElement>(32);
                }

                // Resolve id

                if (_lotTraitCache.TryGetValue(id, out ulong resolvedId) == false)
                {
                    // The caller's package is scanned only when this id has not been resolved
                    // before.
                    _lotTraitCache[id] = resolvedId = GetLotTraitDisplayInfoCore(id, package);
                }

                // Cache elements and return value

                _lotTraitInfoCache.TryGetValue(resolvedId, out XElement result);

                return result;
            }

            return null;
        }

        /// <summary>
        /// Resolves the instance id of the lot trait display info that references the given lot trait id.
        /// </summary>
        /// <param name="id">The lot trait id.</param>
        /// <param name="package">Sims4 package containing lot trait tuning data with following id.</param>
        /// <returns>Instance id of the display info on success, otherwise 0.</returns>
        private ulong GetLotTraitDisplayInfoCore(ulong id, Package package)
        {
            try
            {
                // Every lot trait display info entry in the package is a candidate. The match is
                // the one whose zone_modifier_reference names this lot trait id.
                IEnumerable<Package.IndexEntry> entries = package.FindAll(FileTypes.TRAIT_DATA, FileGroups.LotTraitDisplayInfo);
                // The id is written as '0x' plus uppercase hex padded to at least eight digits:
                // 305419896 becomes '0x12345678' and 6699 becomes '0x00001A2B'. The comparison
                // below is textual and ignores case, so the tuning value must use the same
                // padding.
                string idText = "0x" + id.ToString("X8");

                foreach (Package.IndexEntry entry in entries)
                {
                    // Parsed entries are kept in the info cache by instance id, so each display
                    // info resource is converted to XML at most once per manager, across all
                    // lookups. A failed open or conversion is swallowed and not cached, so parser
                    // stays null; the entry is skipped now and retried on a later scan.
                    if (_lotTraitInfoCache.TryGetValue(entry.FullInstance, out XElement parser) == false)
                    {
                        try
                        {
                            using (Stream stream = package.OpenResource(entry))
                            {
                                _lotTraitInfoCache[entry.FullInstance] = parser = DataParserXElementConverter.Default.ToXElement(DataParser.Open(stream));
                            }
                        }
                        catch { }
                    }

                    if (parser != null)
                    {
                        // A missing reference element yields null and a missing attribute defaults
                        // to '0', and neither equals the padded id text.
                        if (string.Equals(idText, parser.Element("zone_modifier_reference")?.GetAttributeValue("data_value", "0"), StringComparison.OrdinalIgnoreCase))
                        {
                            // The first match wins, and entries after it are not parsed in this
                            // call.
                            return entry.FullInstance;
                        }
                    }
                }
            }
            catch { }

            // 0 signals no match, including when finding or enumerating the entries throws.
            return 0;
        }

        #endregion

        #region Read tuning core methods

        /// <summary>
        /// Reads trait resource data for the given trait and stores it.
        /// </summary>
        /// <param name="trait">The trait to read resource data for.</param>
        /// <param name="traitData">The trait tuning or trait display info resource data.</param>
        private void ReadTraitData(BaseTraitModel trait, XElement traitData)
        {
            // Works like the stream overload: null data marks the trait missing, the model is
            // cached either way, and a model of unknown kind throws before caching.
            if (traitData != null)
            {
               if (trait.IsSimTrait == true)
                {
                    ReadSimTraitData(trait, traitData);
                }
                else if (trait.IsLotTrait == true)
                {
                    ReadLotTraitData(trait, traitData);
                }
                else
                {
                    throw new NotSupportedException();
                }
            }
            else
            {
                trait.IsMissing = true;
            }

            _traitCache[trait.Id] = trait;
        }

        /// <summary>
        /// Reads trait display info data for the given lot trait model.
        /// </summary>
        /// <param name="trait">LotTraitModel to read resource data for.</param>
        /// <param name="traitData">The trait tuning or trait display info resource data.</param>
        private void ReadLotTraitData(BaseTraitModel trait, XElement traitData)
        {
            if (traitData != null)
            {
                // The trait name comes from the name attribute of the root element.
                trait.Name = traitData.GetAttributeValue("name");

                // The text hashes and the icon key are read from each element's data_value
                // attribute. A missing element or an unparsable value leaves that field as it was.
                if (IntegerParsers.TryParseUInt32(traitData.GetElement("zone_modifier_name")?.GetAttributeValue("data_value"), out uint title))
                {
                    trait.DisplayNameHash = title;
                }

                if (IntegerParsers.TryParseUInt32(traitData.GetElement("zone_modifier_description")?.GetAttributeValue("data_value"), out uint desc))
                {
                    trait.DescriptionHash = desc;
                }

                if (ResourceKey.TryParse(traitData.GetElement("zone_modifier_icon")?.GetAttributeValue("data_value"), out ResourceKey key))
                {
                    trait.ImageKey = key;
                }
            }
            else
            {
                trait.IsMissing = true;
            }
        }

        #endregion

        #region Patch method core methods

        /// <summary>
        /// Patches exclusive traits with custom default values.
        /// </summary>
        /// <param name="traits">Traits to patch.</param>
        private void PatchExclusiveTraits(List<BaseTraitModel> traits)
        {
            // Copying into a new list turns a null argument into a no-op.
            List<BaseTraitModel> safeTraitList = new List<BaseTraitModel>();

            if (traits != null)
            {
                safeTraitList.AddRange(traits);
            }

            foreach (var trait in safeTraitList)
            {
                // Only ids present in the static exclusive table are touched. Only fields still at
                // their unset value are filled (a null type, image key or fallback image, or a
                // zero hash), so values already set, such as those read from tuning, win over
                // these defaults.
                if (_exclusiveTraitsCache.TryGetValue(trait.Id, out ExclusiveTraitInfo info) == true)
                {
                    // The check is on the raw type value, so a sim trait that got trait_type from
                    // its tuning keeps it.
                    if (trait is SimTraitModel simTrait && simTrait.type == null)
                    {
                        simTrait.Type = info.Type;
                    }

                    // For entries whose table hashes are 0, the hash stays at 0.
                    if (trait.DisplayNameHash == 0)
                    {
                        trait.DisplayNameHash = info.DisplayNameHash;
                    }

                    if (trait.DescriptionHash == 0)
                    {
                        trait.DescriptionHash = info.DescriptionHash;
                    }

                    if (trait.ImageKey == null)
                    {
                        // The icon key is built as a DDS image key in group 0, using the table's
                        // instance id.
                        trait.ImageKey = new ResourceKey(FileTypes.IMG_DDS, 0x00000000, info.ImageKey);
                    }

                    // Reading info.FallbackImage triggers the lazy lookup of the embedded image
                    // for this id.
                    if (trait.FallbackImage == null)
                    {
                        trait.FallbackImage = info.FallbackImage;
                    }
                }
            }
        }

        #endregion

        #endregion

        #endregion

        /// <summary>
        /// Default values for one exclusive trait: its type, its display name and description
        /// hashes, and the DDS instance id of its icon, plus an embedded fallback image chosen by
        /// id on first read.
        /// </summary>
        private class ExclusiveTraitInfo
        {
            private Image fallbackImage;

            public ExclusiveTraitInfo(ulong id, TraitType type, uint title, uint desc, ulong icon)
            {
                Id = id; Type = type; DisplayNameHash = title; DescriptionHash = desc; ImageKey = icon;
            }

            public ulong Id { get; set; }
            public TraitType Type { get; set; }
            public uint DisplayNameHash { get; set; }
            public uint DescriptionHash { get; set; }
            public ulong ImageKey { get; set; }
            public string FallbackDisplayName { get; set; }
            public string FallbackDescription { get; set; }
            public ulong FallbackImageKey { get; set; }

            public Image FallbackImage
            {
                // An image set through the setter always wins. Otherwise the getter picks an
                // embedded resource by Id and stores it, so later reads reuse it.
                get { return fallbackImage ?? GetFallbackImage(); }
                set { fallbackImage = value; }
            }

            private Image GetFallbackImage()
            {
                // Only seven ids have an embedded image. Any other id, including 144199 from the
                // table, gets null, and the lookup is repeated on each read.
                if (Id == 108621)
                {
                    fallbackImage = Properties.Resources.GP01_TRAIT_OUTDOORENTHUSIAST_DDS_0x1b55cb61297a4b0b;
                }
                else if (Id == 125437)
                {
                    fallbackImage = Properties.Resources.EP02_TRAIT_INSIDER_DDS_7541810069259247511;
                }
                else if (Id == 126088)
                {
                    fallbackImage = Properties.Resources.EP02_TRAIT_DANCEMACHINE_DDS_3106674958869040940;
                }
                else if (Id == 144947)
                {
                    fallbackImage = Properties.Resources.EP03_TRAIT_CITYNATIVE_DDS_0x764978110e6d1904;
                }
                else if (Id == 155320)
                {
                    fallbackImage = Properties.Resources.GP04_TRAIT_MASTERVAMPIRE_DDS_0xd512d2b59c0ce23c;
                }
                else if (Id == 154779)
                {
                    fallbackImage = Properties.Resources.GP04_TRAIT_GOODVAMPIRE_DDS_0x340ebc370639bc4f;
                }
                else if (Id == 155355)
                {
                    fallbackImage = Properties.Resources.GP04_TRAIT_FAMILYVAMPIRE_DDS_0xed0fe19d550f0b0e;
                }

                return fallbackImage;
            }
        }

        #region Exclusive data (Sane)

        /// <summary>
        /// Static and shared by every manager instance, and each key equals the Id passed to its
        /// entry's constructor. The arguments are id, trait type, display name hash, description
        /// hash and icon instance id; for the three entries whose hashes are 0, only the type, icon
        /// and fallback image can be patched in.
        /// </summary>
        private static Dictionary<ulong, ExclusiveTraitInfo> _exclusiveTraitsCache = new Dictionary<ulong, ExclusiveTraitInfo>()
        {
            // Outdoor Enthusiast
            {
                108621,
                new ExclusiveTraitInfo(108621, TraitType.Aspiration, 769910098, 81028510, 1969704030212606731)
            },

            // Insider
            {
                125437,
                new ExclusiveTraitInfo(125437, TraitType.Personality, 1939260545, 3328955256, 7541810069259247511)
            },

            // Dance Machine
            {
                126088,
                new ExclusiveTraitInfo(126088, TraitType.Personality, 3144422643, 3656708818, 3106674958869040940)
            },

            // City Native
            {
                144947,
                new ExclusiveTraitInfo(144947, TraitType.Aspiration, 859645760, 2353475572, 8523475784427182340)
            },

            {
                144199,
                new ExclusiveTraitInfo(144199, TraitType.Aspiration, 4032289372, 2741446675, 5906963266871873908)
            },

            // Vampire - Master
            {
                155320,
                new ExclusiveTraitInfo(155320, TraitType.Aspiration, 0, 0, 15353565757108445756)
            },

            // Vampire - Good Vampire
            {
                154779,
                new ExclusiveTraitInfo(154779, TraitType.Aspiration, 0, 0, 3751142484159872079)
            },

            // Vampire - Family
            {
                155355,
                new ExclusiveTraitInfo(155355, TraitType.Aspiration, 0, 0, 17082119977492744974)
            }
        };

        #endregion
    }

    #endregion
}
