/*
 * Builds TraitModel records from trait tuning data and keeps them in a cache keyed by trait id.
 * ReadTraitData reads the single record of a parsed data table and picks its columns by name,
 * depending on whether the trait is an aspiration. It stores the name, the localization hashes and
 * the icon key, and every model it sees is written to the cache. ImportTraits finds the data for
 * traits that still have no display-name hash in the game's package files and feeds it through
 * ReadTraitData, while PatchExclusiveTraits fills the remaining gaps from a fixed table.
 * CollectResources then uses those hashes and icon keys to load localized text and icon images, so
 * it depends on the earlier steps having set them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Sims4.GameData.Component;
using Sims4.GameData.Component.Keys;
using Sims4.GameData.PackageHelper;
using Sims4.GameData.Resources;
using Sims4.GameInfo;
using Sims4TrayImporter.Converters;
using Sims4TrayImporter.SimData;
using Sims4TrayImporter.TraitData;

namespace Sims4TrayImporter.Helpers {
    public class TraitManager {

        /// <summary>
        /// Keyed by trait Id. Every ReadTraitData call and the seeding constructor overwrite an
        /// existing entry, so the last model written for an id wins.
        /// </summary>
        private Dictionary<ulong, TraitModel> _traitCache;

        public TraitManager() {
            _traitCache = new Dictionary<ulong, TraitModel>();
        }

        /// <summary>
        /// Seeds the cache from models read earlier. A null array leaves the cache empty, and a
        /// duplicate id keeps the later element.
        /// </summary>
        public TraitManager(TraitModel[] traitsCached) : this() {
            if (traitsCached != null) {
                foreach (TraitModel trait in traitsCached) {
                    _traitCache[trait.Id] = trait;
                }
            }
        }

        /// <summary>
        /// Returns the live dictionary rather than a copy, so changes a caller makes affect later
        /// GetTrait lookups.
        /// </summary>
        public Dictionary<ulong, TraitModel> TraitCache { get { return _traitCache; } }

        /// <summary>
        /// Reads into a new model, and through ReadTraitData that model also replaces any cached
        /// model with the same id.
        /// </summary>
        public TraitModel Parse(ulong id, Stream traitData) {
            TraitModel ret = new TraitModel(id);
            ReadTraitData(ret, traitData);
            return ret;
        }

        /// <summary>
        /// Only the SimAspiration group presets Type to Aspiration, which steers ReadTraitData to
        /// the aspiration column names. Any other group leaves Type as the constructor set it.
        /// </summary>
        public TraitModel Parse(ulong id, uint group, Stream traitData) {
            TraitModel ret = new TraitModel(id);
            if (group == FileGroups.SimAspiration) {
                ret.Type = TraitType.Aspiration;
            }
            ReadTraitData(ret, traitData);
            return ret;
        }

        /// <summary>
        /// Cache lookup only. A miss returns null; nothing is loaded.
        /// </summary>
        public TraitModel GetTrait(ulong id) {
            TraitModel ret;
            if (_traitCache.TryGetValue(id, out ret)) {
                return ret;
            }
            return null;
        }

        /// <summary>
        /// Throws ArgumentException for an empty key, a type other than TRAIT_DATA, or a group
        /// other than the two trait groups. The lookup then uses only the instance, so the group is
        /// not part of the cache key.
        /// </summary>
        public TraitModel GetTrait(Sims4.GameData.Component.Keys.ResourceKey key) {
            if (key.IsEmpty) {
                throw new ArgumentException("ResourceKey is empty!");
            }
            if (key.Type != FileTypes.TRAIT_DATA) {
                throw new ArgumentException("Invalid sim trait type!");
            }
            if (key.Group != FileGroups.SimAspiration && key.Group != FileGroups.SimTrait) {
                throw new ArgumentException("Invalid sim trait group!");
            }
            return GetTrait(key.Instance);
        }

        /// <summary>
        /// Copies the network key's type, group and instance into the component key type, so the
        /// same validation and exceptions apply.
        /// </summary>
        public TraitModel GetTrait(DRASANEX.Sims4.Network.ResourceKeys.ResourceKey key) {
            return GetTrait(new Sims4.GameData.Component.Keys.ResourceKey(key.Type, key.Group, key.Instance));
        }

        /// <summary>
        /// Reads only the first row of the first table. A null stream marks the model missing, but
        /// the model is still cached, so GetTrait returns it as a placeholder.
        /// </summary>
        public void ReadTraitData(TraitModel trait, Stream traitData) {
            if (traitData != null) {
                DataParser parser = DataParser.Open(traitData);

                int displayNameIdColumn = -1,
                    displayNameCSColumn = -1,
                    descriptionCSColumn = -1,
                    iconColumn = -1;

                // Infers the kind of trait when it is still Invalid. If both display_text and
                // description_text columns exist, the trait is treated as an aspiration. After
                // that, a trait_type column, if present, writes its value to trait.type, and a
                // null value becomes 0. The check on Type below sees the result of this step.
                if (trait.Type == TraitType.Invalid) {
                    int aspiColumn = DataFindColumn(parser, "display_text");
                    int aspiDescColumn = DataFindColumn(parser, "description_text");
                    if (aspiColumn != -1 && aspiDescColumn != -1) {
                        // Might be an aspiration hidden trait.
                        trait.Type = TraitType.Aspiration;
                    }
                    int typeColumn = DataFindColumn(parser, "trait_type");
                    if (typeColumn != -1) {
                        object val;
                        // Unboxing to ulong? succeeds only for a boxed ulong or null, which the
                        // object fallback in DataGetValue returns for plain column values.
                        if (DataGetValue(parser, typeColumn, out val)) {
                            trait.type = ((ulong?)val) ?? 0;
                        }
                    }
                }

                // No "name" column is read here, so Name stays unset for aspirations.
                if (trait.Type == TraitType.Aspiration) {
                    // Only field available to us is localization, and only as hash/string.
                    displayNameCSColumn = DataFindColumn(parser, "display_text");

                    descriptionCSColumn = DataFindColumn(parser, "description_text");

                    if (displayNameCSColumn == -1) {
                        displayNameCSColumn = DataFindColumn(parser, "display_name");
                    }
                    if (descriptionCSColumn == -1) {
                        descriptionCSColumn = DataFindColumn(parser, "trait_description");
                    }
                } else {
                    // Non-aspiration path. trait_type is read again here even when the inference
                    // block above already read it.
                    int typeColumn = DataFindColumn(parser, "trait_type");
                    if (typeColumn != -1) {
                        object val;
                        if (DataGetValue(parser, typeColumn, out val)) {
                            trait.type = ((ulong?)val) ?? 0;
                        }
                    }

                    displayNameIdColumn = DataFindColumn(parser, "name");

                    displayNameCSColumn = DataFindColumn(parser, "display_name");

                    // trait_origin_description is used only when no trait_description column
                    // exists.
                    descriptionCSColumn = DataFindColumn(parser, "trait_description");
                    if (descriptionCSColumn == -1) {
                        descriptionCSColumn = DataFindColumn(parser, "trait_origin_description");
                    }
                }

                // Icon columns are tried in the order icon, icon_hires, cas_selected_icon. The
                // first column that exists is used even if its key is empty; in that case
                // DataGetValue fails and later columns are not tried.
                iconColumn = DataFindColumn(parser, "icon");
                if (iconColumn == -1) {
                    iconColumn = DataFindColumn(parser, "icon_hires");
                }
                if (iconColumn == -1) {
                    iconColumn = DataFindColumn(parser, "cas_selected_icon");
                }

                string value;

                // Reading as string succeeds only when the column holds a non-zero
                // LocalizationKey, which is resolved to text; a plain string cell returns false
                // and Name is left as it was.
                if (displayNameIdColumn != -1 && DataGetValue(parser, displayNameIdColumn, out value)) {
                    trait.Name = value;
                }

                uint field;

                // Reading as uint yields the raw hash only for a non-zero LocalizationKey. A zero
                // key leaves the hash at 0, which ImportTraits and PatchExclusiveTraits treat as
                // still unknown.
                if (displayNameCSColumn != -1 && DataGetValue(parser, displayNameCSColumn, out field)) {
                    trait.DisplayNameHash = field;
                }

                if (descriptionCSColumn != -1 && DataGetValue(parser, descriptionCSColumn, out field)) {
                    trait.DescriptionHash = field;
                }

                DRASANEX.Sims4.Network.ResourceKeys.ResourceKey iconKey;

                // Succeeds only for a non-empty ResourceKeyInstanceFirst, which is copied field by
                // field into a network key.
                if (iconColumn != -1 && DataGetValue(parser, iconColumn, out iconKey)) {
                    trait.ImageKey = iconKey;
                }
            } else {
                trait.IsMissing = true;
            }
            // Runs for every call, including missing data and models that did not come from Parse,
            // such as those passed in by ImportTraits.
            _traitCache[trait.Id] = trait;
        }

        /// <summary>
        /// Find a column of the core table by name.
        /// </summary>
        /// <param name="data">The parsed table data.</param>
        /// <param name="name">The column name, compared case-insensitively.</param>
        /// <returns>The column index; otherwise, -1.</returns>
        private int DataFindColumn(DataParser data, string name) {
            // Only Schemas[0] is searched, and the first matching column wins.
            for (int i = 0; i < data.Schemas[0].Columns.Length; i++) {
                if (data.Schemas[0].Columns[i].Name.Equals(name, StringComparison.InvariantCultureIgnoreCase)) {
                    return i;
                }
            }
            return -1;
        }


        /// <summary>
        /// Retrieve an auxiliary data value from the core table. Tables other than 
        /// the core table are not supported.
        /// </summary>
        /// <param name="data">The parsed table data.</param>
        /// <param name="column">The table column index.</param>
        /// <param name="result">The result value.</param>
        /// <returns>true if the value could be retrieved and cast; otherwise, false.</returns>
        private bool DataGetValue<T>(DataParser data, int column, out T result) {
            // The record's Value is an object array indexed in the same order as
            // Schemas[0].Columns, so indexes from DataFindColumn address it directly.
            object aux = ((object[])data.TableData[0].Row[0].Value)[column];
            if (aux != null) {
                // A LocalizationKey with key 0 yields nothing for string, uint or LocalizationKey
                // targets. It falls through to the object fallback instead, so a uint request on
                // key 0 returns false.
                if (aux is LocalizationKey) {
                    LocalizationKey val = (LocalizationKey)aux;

                    if (val.Key != 0) {
                        if (typeof(T) == typeof(string)) {
                            // Resolved through LocaleStringFinder3 without a locale argument,
                            // unlike CollectResources, which can pass one.
                            result = (T)(object)LocaleStringFinder3.GetString(val.Key);
                            return true;
                        } else if (typeof(T) == typeof(uint)) {
                            result = (T)(object)val.Key;
                            return true;
                        } else if (typeof(T) == typeof(LocalizationKey)) {
                            result = (T)(object)val;
                            return true;
                        }
                    }
                } else if (aux is ResourceKeyInstanceFirst) {
                    ResourceKeyInstanceFirst val = (ResourceKeyInstanceFirst)aux;

                    // A non-empty key requested as an unsupported type returns false without
                    // reaching the object fallback. An empty key does reach the fallback.
                    if (!val.IsEmpty) {
                        if (typeof(T) == typeof(Sims4.GameData.Component.Keys.ResourceKeyInstanceFirst)) {
                            result = (T)aux;
                            return true;
                        } else if (typeof(T) == typeof(Sims4.GameData.Component.Keys.ResourceKeyInverted)) {
                            result = (T)(object)(Sims4.GameData.Component.Keys.ResourceKeyInverted)val;
                            return true;
                        } else if (typeof(T) == typeof(Sims4.GameData.Component.Keys.ResourceKey)) {
                            result = (T)(object)(Sims4.GameData.Component.Keys.ResourceKey)val;
                            return true;
                        } else if (typeof(T) == typeof(DRASANEX.Sims4.Network.ResourceKeys.ResourceKey)) {
                            DRASANEX.Sims4.Network.ResourceKeys.ResourceKey networkKey = new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(val.Type, val.Group, val.Instance);
                            result = (T)(object)networkKey;
                            return true;
                        } else if (typeof(T) == typeof(System.Drawing.Image)) {
                            // Looks the image resource up through ResourceFinder3.Default and
                            // decodes it with DDSConverter. It returns false when no resource is
                            // found.
                            ResourceReference value = ResourceFinder3.Default.Find(val.Type, val.Group, val.Instance);
                            if (value != null) {
                                result = (T)(new Converters.DDSConverter().Convert(value.GetResource(), typeof(T), null, null));
                                return true;
                            }
                            result = default(T);
                            return false;
                        }
                        result = default(T);
                        return false;
                    }
                } else if (aux is DataParser.TableSetReference) {
                    // The reference's Value is returned by a direct cast, whatever T is.
                    DataParser.TableSetReference val = (DataParser.TableSetReference)aux;
                    result = (T)(object)val.Value;
                    return true;
                }
                // Fallback
                if (typeof(T) == typeof(object)) {
                    result = (T)aux;
                    return true;
                }
            }
            result = default(T);
            return false;
        }

        /// <summary>
        /// Static, so shared by all instances, and read only by PatchExclusiveTraits. Each entry
        /// holds id, type, display-name hash, description hash and image instance, in constructor
        /// order. Entries with 0u hashes leave a patched trait's hashes at 0.
        /// </summary>
        private static Dictionary<ulong, ExclusiveTraitInfo> _exclusiveTraitsCache = new Dictionary<ulong, ExclusiveTraitInfo> {
            { 108621UL, new ExclusiveTraitInfo(108621UL, TraitType.Aspiration, 769910098u, 81028510u, 1969704030212606731UL) },
            { 125437UL, new ExclusiveTraitInfo(125437UL, TraitType.Personality, 1939260545u, 3328955256u, 7541810069259247511UL) },
            { 126088UL, new ExclusiveTraitInfo(126088UL, TraitType.Personality, 3144422643u, 3656708818u, 3106674958869040940UL) },
            { 144947UL, new ExclusiveTraitInfo(144947UL, TraitType.Aspiration, 859645760u, 2353475572u, 8523475784427182340UL) },
            { 144199UL, new ExclusiveTraitInfo(144199UL, TraitType.Aspiration, 4032289372u, 2741446675u, 5906963266871873908UL) },
            { 155320UL, new ExclusiveTraitInfo(155320UL, TraitType.Aspiration, 0u, 0u, 15353565757108445756UL) },
            { 154779UL, new ExclusiveTraitInfo(154779UL, TraitType.Aspiration, 0u, 0u, 3751142484159872079UL) },
            { 155355UL, new ExclusiveTraitInfo(155355UL, TraitType.Aspiration, 0u, 0u, 17082119977492744974UL) }
        };

        /// <summary>
        /// Default values for one entry of the exclusive-traits table.
        /// </summary>
        private class ExclusiveTraitInfo {

            public ExclusiveTraitInfo(ulong id, TraitType type, uint title, uint desc, ulong icon) {
                this.Id = id;
                this.Type = type;
                this.DisplayNameHash = title;
                this.DescriptionHash = desc;
                this.ImageKey = icon;
            }

            public ulong Id { get; set; }
            public TraitType Type { get; set; }
            public uint DisplayNameHash { get; set; }
            public uint DescriptionHash { get; set; }
            public ulong ImageKey { get; set; }

            public string FallbackDisplayName { get; set; }
            public string FallbackDescription { get; set; }
            public ulong FallbackImageKey { get; set; }

            private System.Drawing.Image fallbackImage;
            public System.Drawing.Image FallbackImage {
                // The first read picks an embedded image by Id and stores it, so later reads reuse
                // the stored image. An Id with no branch, such as 144199, yields null.
                get { return fallbackImage ?? GetFallbackImage(); }
                set { fallbackImage = value; }
            }

            private System.Drawing.Image GetFallbackImage() {
                if (this.Id == 108621UL) {
                    this.fallbackImage = Properties.Resources.GP01_TRAIT_OUTDOORENTHUSIAST_DDS_0x1b55cb61297a4b0b;
                } else if (Id == 125437UL) {
                    fallbackImage = Properties.Resources.EP02_TRAIT_INSIDER_DDS_7541810069259247511;
                } else if (Id == 126088UL) {
                    fallbackImage = Properties.Resources.EP02_TRAIT_DANCEMACHINE_DDS_3106674958869040940;
                } else if (Id == 144947UL) {
                    fallbackImage = Properties.Resources.EP03_TRAIT_CITYNATIVE_DDS_0x764978110e6d1904;
                } else if (Id == 155320UL) {
                    fallbackImage = Properties.Resources.GP04_TRAIT_MASTERVAMPIRE_DDS_0xd512d2b59c0ce23c;
                } else if (Id == 154779UL) {
                    fallbackImage = Properties.Resources.GP04_TRAIT_GOODVAMPIRE_DDS_0x340ebc370639bc4f;
                } else if (Id == 155355UL) {
                    fallbackImage = Properties.Resources.GP04_TRAIT_FAMILYVAMPIRE_DDS_0xed0fe19d550f0b0e;
                }
                return this.fallbackImage;
            }
        }

        /// <summary>
        /// Copies the array into a list. A null array makes the List constructor throw
        /// ArgumentNullException.
        /// </summary>
        public void PatchExclusiveTraits(TraitModel[] traits) {
            PatchExclusiveTraits(new List<TraitModel>(traits));
        }

        /// <summary>
        /// Only fields that are still unset are filled: a null type, zero hashes, a null ImageKey
        /// and a null FallbackImage. Traits whose id is not in the table are left unchanged.
        /// </summary>
        private void PatchExclusiveTraits(List<TraitModel> traits) {
            List<TraitModel> tmp = new List<TraitModel>();
            if (traits != null) {
                tmp.AddRange(traits);
            }
            foreach (TraitModel trait in tmp) {
                ExclusiveTraitInfo value;
                if (_exclusiveTraitsCache.TryGetValue(trait.Id, out value)) {
                    // Tests the nullable trait.type field, but assigns through the Type property.
                    if (!trait.type.HasValue) {
                        trait.Type = value.Type;
                    }
                    if (trait.DisplayNameHash == 0) {
                        trait.DisplayNameHash = value.DisplayNameHash;
                    }
                    if (trait.DescriptionHash == 0) {
                        trait.DescriptionHash = value.DescriptionHash;
                    }
                    if (trait.ImageKey == null) {
                        // For example, trait 125437 with no icon gets the key (IMG_DDS, group 0,
                        // instance 7541810069259247511).
                        trait.ImageKey = new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(FileTypes.IMG_DDS, 0, value.ImageKey);
                    }
                    if (trait.FallbackImage == null) {
                        trait.FallbackImage = value.FallbackImage;
                    }
                }
            }
        }

        public void ImportTrait(TraitModel trait, Stream traitData) {
        }

        /// <summary>
        /// Copies the array into a list, so a null array throws ArgumentNullException here.
        /// </summary>
        public void ImportTraits(TraitModel[] traits) {
            ImportTraits(new List<TraitModel>(traits));
        }

        /// <summary>
        /// Only traits whose DisplayNameHash is still 0 are searched for, so traits already read or
        /// patched are skipped.
        /// </summary>
        private void ImportTraits(List<TraitModel> traits) {
            List<TraitModel> remaining = new List<TraitModel>(8);
            uint[] instGroup = new uint[] { FileGroups.SimAspiration, FileGroups.SimTrait };
            for (int i = 0; i < traits.Count; i++) {
                if (traits[i].DisplayNameHash == 0) {
                    remaining.Add(traits[i]);
                }
            }
            if (remaining.Count > 0) {
                // Starts with ClientDeltaBuild0.package in the install folder and adds every
                // Client*Build0.package in the Data folder. Union drops any path that is already
                // listed.
                var installedPacks = ResourceFinder3.GetPackageFiles(GameDirectories.GameInstallationDirectory, SearchOption.TopDirectoryOnly, "ClientDeltaBuild0.package");
                installedPacks = installedPacks.Union(ResourceFinder3.GetPackageFiles(GameDirectories.Data, SearchOption.TopDirectoryOnly, "Client*Build0.package"));
                // If any remaining id is above 0xFFFFF (1048575), the Events folder is searched
                // recursively as well. A list containing only id 155320 would not trigger this.
                if (remaining.FirstOrDefault((TraitModel k) => {
                    return k.Id > 0xFFFFFuL;
                }) != null) {
                    // Service records aren't always included on base-game.
                    installedPacks = installedPacks.Union(ResourceFinder3.GetPackageFiles(GameDirectories.Events, SearchOption.AllDirectories, "*.package"));
                }
                // A single search covers both trait groups and all remaining ids at once.
                var reference = ResourceFinder3.Default.Find(installedPacks, FileTypes.TRAIT_DATA, instGroup, remaining.Select(k => { return k.Id; }).ToArray());
                if (reference.FirstOrDefault() != null) {
                    // Grouping by source lets each package be opened once. The resources are
                    // returned in the same order as entries, so the same index addresses both.
                    foreach (var group in reference.GroupBy((k) => { return k.Source; })) {
                        var entries = group.Select(k => { return k.Entry; }).ToArray();
                        var resources = Sims4.GameData.Package.ExtractResources(group.Key.Path, entries);
                        for (int i = 0; i < entries.Length; i++) {
                            if (resources[i] != null) {
                                // The model is matched by entries[i].FullInstance, and
                                // ReadTraitData then makes it the cached model for that id.
                                var model = remaining.FirstOrDefault((k) => { return k.Id == entries[i].FullInstance; });
                                ReadTraitData(model, resources[i]);
                                // Thumbnails and DLCCache sources always mark custom content.
                                // Unknown sources are marked only when the path lies under the
                                // user mods folder, and other locations leave the flag unchanged.
                                switch (group.Key.SourceLocation) {
                                    case SourceLocation.Thumbnails:
                                    case SourceLocation.DLCCache: {
                                            model.IsCustomContent = true;
                                            break;
                                        }
                                    case SourceLocation.Unknown: {
                                            model.IsCustomContent = group.Key.Path.StartsWith(GameInstallation.UserDataModsDir);
                                            break;
                                        }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Public entry point, with no separate aspiration or bonus trait.
        /// </summary>
        public void CollectResources(TraitModel[] traits, Sims4.Localization.LocaleCode? locale) {
            CollectResources(null, null, new List<TraitModel>(traits), locale);
        }

        /// <summary>
        /// The work list holds the aspiration first, then the bonus unless traits already contains
        /// it, then the traits themselves.
        /// </summary>
        private void CollectResources(TraitModel aspiration, TraitModel bonus, List<TraitModel> traits, Sims4.Localization.LocaleCode? locale) {
            List<TraitModel> remaining = new List<TraitModel>(10);
            if (aspiration != null) {
                remaining.Add(aspiration);
            }
            if (bonus != null && traits.IndexOf(bonus) == -1) {
                remaining.Add(bonus);
            }
            remaining.AddRange(traits);
            foreach (var trait in remaining) {
                // Strings are fetched only for unloaded traits that lack a display name or a
                // description. A null locale uses LocaleStringFinder3's default lookup. Any
                // exception is swallowed, so that trait keeps its null text and the loop goes on.
                if (trait.IsLoaded == false) {
                    if (trait.displayName == null || trait.description == null) {
                        try {
                            string[] result;
                            if (locale == null) {
                                result = LocaleStringFinder3.GetStrings(trait.DisplayNameHash, trait.DescriptionHash);
                            } else {
                                result = LocaleStringFinder3.GetStrings(locale.Value, trait.DisplayNameHash, trait.DescriptionHash);
                            }
                            // Index 0 is read as the display name and index 1 as the description,
                            // matching the order of the two hashes passed in.
                            if (result.Length > 0) {
                                trait.displayName = result[0];
                                trait.description = result[1];
                            }
                        } catch {
                        }
                    }
                }
            }
            // A deferred LINQ query, so it is evaluated again for ToArray and for each
            // FirstOrDefault below, and it reflects the trait state at each of those moments.
            var traitimgtodo = remaining.Where((k) => { return (k.IsLoaded == false) && (k.image == null) && (k.ImageKey != null); });
            var traitimgkeys = traitimgtodo.Select((k) => { return new Sims4.GameData.PackageHelper.ResourceKey(k.ImageKey.Type, k.ImageKey.Group, k.ImageKey.Instance); }).ToArray();
            var finder = ResourceFinder3.Default;
            // Keeps install-folder Client*Build?.package files whose name ends in a character
            // above '5'. For example, ClientFullBuild7 is kept and ClientFullBuild0 is dropped.
            // All matching Data-folder packages are then added.
            var avail = ResourceFinder3.GetPackageFiles(GameDirectories.GameInstallationDirectory, SearchOption.TopDirectoryOnly, "Client*Build?.package").Where((k) => {
                return Path.GetFileNameWithoutExtension(k).LastOrDefault<char>() > '5';
            });
            avail = avail.Union(ResourceFinder3.GetPackageFiles(GameDirectories.Data, SearchOption.TopDirectoryOnly, "Client*Build?.package"));
            if (remaining.FirstOrDefault((TraitModel k) => {
                return k.Id > 0xFFFFFuL;
            }) != null) {
                avail = avail.Union(ResourceFinder3.GetPackageFiles(GameDirectories.Events, SearchOption.AllDirectories, "*.package"));
            }
            // ToArray never yields null, so in practice only the length decides whether any search
            // runs.
            if (traitimgkeys != null && traitimgkeys.Length > 0) {
                // Grouped by package path so each package is extracted once.
                var grouped = finder.Find(avail, traitimgkeys).GroupBy((k) => { return k.Source.Path; });
                var converter = new DDSConverter();
                foreach (var group in grouped) {
                    // A failure for one package skips only that package's images.
                    try {
                        var entries = group.Select(k => { return k.Entry; }).ToArray();
                        var resources = Sims4.GameData.Package.ExtractResources(group.Key, entries);
                        for (int i = 0; i < entries.Length; i++) {
                            if (resources[i] != null) {
                                try {
                                    // Assigns the decoded image to the first pending trait whose
                                    // ImageKey instance equals the entry's FullInstance. Any
                                    // exception while decoding or assigning is caught, and that
                                    // image is skipped.
                                    System.Drawing.Image image = (converter.Convert(resources[i], typeof(System.Drawing.Image), null, null) as System.Drawing.Image);
                                    traitimgtodo.FirstOrDefault((k) => { return (k.ImageKey?.Instance == entries[i].FullInstance); }).Image = image;
                                } catch {
                                }
                            }
                        }
                    } catch {
                    }
                }
            }
        }

    }
}
