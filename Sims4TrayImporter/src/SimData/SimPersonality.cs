/*
 * Builds a sim's personality view from a tray item. LoadFrom takes the serialized sim record and
 * the tray metadata for one sim and runs a fixed pipeline: it gathers trait and aspiration models,
 * adds hidden gender and age traits, fills gaps from a built-in table of exclusive traits, reads
 * missing trait data from game and mod packages, and finally loads localized strings and icon
 * images. Trait models are shared through static caches keyed by trait id, plus a second cache
 * keyed by display-name hash for a frame bonus that arrives without an id. Both caches are rebuilt
 * whenever the effective locale changes. The results are exposed as wrapped aspiration and trait
 * lists, with separate picks for personality traits, the aspiration bonus, age and gender.
 */
using DRASANEX.Sims4.Network.ResourceKeys;
using DRASANEX.Sims4.Persistence.FileSerialization;
using DRASANEX.Sims4.Network.Exchange;
using Sims4.GameData;
using Sims4.GameData.Enums;
using Sims4.GameData.Resources;
using Sims4.UserData;
using Sims4TrayImporter.Converters;
using Sims4TrayImporter.Properties;
using Sims4TrayImporter.TraitData;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using Sims4.GameInfo;
using Sims4.GameData.PackageHelper;
using Sims4.Localization;
using Sims4.GameData.Component.Keys;
using ResourceKey = DRASANEX.Sims4.Network.ResourceKeys.ResourceKey;

namespace Sims4TrayImporter.SimData
{
    public class SimPersonality
    {
        /// <summary>
        /// Built-in data for a few trait ids. It fills a trait model's type, name and description
        /// hashes and icon instance when those are missing, and supplies an embedded fallback image
        /// chosen by id.
        /// </summary>
        private class ExclusiveTraitInfo
        {
            public ExclusiveTraitInfo(ulong id, TraitType type, uint title, uint desc, ulong icon)
            {
                this.Id = id;
                this.Type = type;
                this.DisplayNameHash = title;
                this.DescriptionHash = desc;
                this.ImageKey = icon;
            }

            /// <summary>
            /// Backing store for FallbackImage. It stays null until a value is assigned or until
            /// the getter resolves an embedded image.
            /// </summary>
            private System.Drawing.Image fallbackImage;

            public ulong Id { get; set; }
            public TraitType Type { get; set; }
            public uint DisplayNameHash { get; set; }
            public uint DescriptionHash { get; set; }
            /// <summary>
            /// Only the instance part of the icon resource. PatchExclusiveTraits pairs it with the
            /// DDS type and group 0 to form a full key.
            /// </summary>
            public ulong ImageKey { get; set; }
            public string FallbackDisplayName { get; set; }
            public string FallbackDescription { get; set; }
            public ulong FallbackImageKey { get; set; }
            /// <summary>
            /// The getter is lazy: when nothing was assigned, GetFallbackImage looks up an image by
            /// Id and stores it. A found image is kept for later reads. An id with no embedded
            /// image returns null and is looked up again on every read.
            /// </summary>
            public System.Drawing.Image FallbackImage {
                get => this.fallbackImage ?? this.GetFallbackImage();
                set => this.fallbackImage = value;
            }

            /// <summary>
            /// Maps seven of the table's ids to images compiled into the project resources. Any
            /// other id, for example 144199, leaves the field unchanged and returns its current
            /// value.
            /// </summary>
            private System.Drawing.Image GetFallbackImage()
            {
                if (this.Id == 108621)
                    this.fallbackImage = Resources.GP01_TRAIT_OUTDOORENTHUSIAST_DDS_0x1b55cb61297a4b0b;
                else if (this.Id == 125437)
                    this.fallbackImage = Resources.EP02_TRAIT_INSIDER_DDS_7541810069259247511;
                else if (this.Id == 126088)
                    this.fallbackImage = Resources.EP02_TRAIT_DANCEMACHINE_DDS_3106674958869040940;
                else if (this.Id == 144947)
                    this.fallbackImage = Resources.EP03_TRAIT_CITYNATIVE_DDS_0x764978110e6d1904;
                else if (this.Id == 155320)
                    this.fallbackImage = Resources.GP04_TRAIT_MASTERVAMPIRE_DDS_0xd512d2b59c0ce23c;
                else if (this.Id == 154779)
                    this.fallbackImage = Resources.GP04_TRAIT_GOODVAMPIRE_DDS_0x340ebc370639bc4f;
                else if (this.Id == 155355)
                    this.fallbackImage = Resources.GP04_TRAIT_FAMILYVAMPIRE_DDS_0xed0fe19d550f0b0e;
                return this.fallbackImage;
            }
        }

        /// <summary>
        /// Personality trait data
        /// </summary>
        private static Dictionary<ulong, ExclusiveTraitInfo> _exclusiveTraitsCache = new Dictionary<ulong, ExclusiveTraitInfo>()
        {
            { 108621, new ExclusiveTraitInfo(108621, TraitType.Aspiration, 769910098, 81028510, 1969704030212606731) },
            { 125437, new ExclusiveTraitInfo(125437, TraitType.Personality, 1939260545, 3328955256, 7541810069259247511) },
            { 126088, new ExclusiveTraitInfo(126088, TraitType.Personality, 3144422643, 3656708818, 3106674958869040940) },
            { 144947, new ExclusiveTraitInfo(144947, TraitType.Aspiration, 859645760, 2353475572, 8523475784427182340) },
            { 144199, new ExclusiveTraitInfo(144199, TraitType.Aspiration, 4032289372, 2741446675, 5906963266871873908) },
            { 155320, new ExclusiveTraitInfo(155320, TraitType.Aspiration, 0, 0, 15353565757108445756) },
            { 154779, new ExclusiveTraitInfo(154779, TraitType.Aspiration, 0, 0, 3751142484159872079) },
            { 155355, new ExclusiveTraitInfo(155355, TraitType.Aspiration, 0, 0, 17082119977492744974) },
        };


        /// <summary>
        /// Serialized sim record taken from the tray content file in LoadFrom and exposed unchanged
        /// through SimData.
        /// </summary>
        private DRASANEX.Sims4.Persistence.FileSerialization.SimData _simData;
        /// <summary>
        /// Tray metadata entry for the same sim index. Its Age and Gender drive the age- and
        /// gender-dependent rules in this class.
        /// </summary>
        private TraySimMetadata _simMetadata;

        /// <summary>
        /// Aspiration of the sim
        /// </summary>
        public PersonalityTraitModel innerAspiration;
        /// <summary>
        /// Wrapped trait list rebuilt on each LoadFrom. Besides the regular traits, it can also
        /// hold the aspiration bonus and the hidden gender and age traits.
        /// </summary>
        private IList<PersonalityTraitModel> innerTraits;
        private SimAge simAge;
        private SimGender simGender;
        private SimSpecies simSpecy;

        /// <summary>
        /// Aspiration of the sim
        /// </summary>
        public PersonalityTraitModel Aspiration {
            get => this.innerAspiration;
        }

        /// <summary>
        /// Common traits
        /// </summary>
        public IList<PersonalityTraitModel> Traits {
            get => this.innerTraits;
        }

        /// <summary>
        /// Raw source data
        /// </summary>
        public DRASANEX.Sims4.Persistence.FileSerialization.SimData SimData {
            get => this._simData;
        }

        /// <summary>
        /// Raw source metadata
        /// </summary>
        public TraySimMetadata SimMetaData {
            get => this._simMetadata;
        }

        /// <summary>
        /// Count of allowed personality traits
        /// </summary>
        public int PersonalityTraitCount {
            // Maps the metadata age to how many personality traits apply: toddler and child allow
            // 1, teen 2, young adult through elder 3, and baby or any unlisted age 0. A count of 0
            // also stops LoadFrom from filling PersonalityTraits and the related picks.
            get {
                switch (simAge)
                {
                    case SimAge.Toddler:
                    case SimAge.Child:
                        return 1;
                    case SimAge.Teen:
                        return 2;
                    case SimAge.YoungAdult:
                    case SimAge.Adult:
                    case SimAge.Elder:
                        return 3;
                    case SimAge.Baby:
                    default:
                        return 0;
                }
            }
        }

        /// <summary>
        /// List of personality traits
        /// </summary>
        public IList<SimTraitModel> PersonalityTraits {
            get => this._personalityTraits;
            // Assignments are discarded here and in the matching setters below. The backing fields
            // change only inside LoadFrom.
            set { }
        }
        private IList<SimTraitModel> _personalityTraits;

        /// <summary>
        /// Frame bonus trait
        /// </summary>
        public SimTraitModel AspirationBonus {
            get => this._aspirationBonus;
            set { }
        }
        private SimTraitModel _aspirationBonus;

        /// <summary>
        /// Age of the sim
        /// </summary>
        public SimTraitModel Age {
            get => this._simAge;
            set { }
        }
        private SimTraitModel _simAge;

        /// <summary>
        /// Gender of the sim
        /// </summary>
        public SimTraitModel Gender {
            get => this._simGender;
            set { }
        }
        private SimTraitModel _simGender;

        /// <summary>
        /// Species of the sim
        /// </summary>
        public SimTraitModel Specy {
            get => this._simSpecy;
            set { }
        }
        private SimTraitModel _simSpecy;

        public bool IsAspirationBonusVisible
        {
            // Relies on the declaration order of SimAge: any age after Child shows the bonus. The
            // same comparison gates frame-bonus handling in CollectWebTraits and ImportTraits.
            get => this.simAge > SimAge.Child;
        }

        /// <summary>
        /// Special traits cache
        /// </summary>
        private static Dictionary<ulong, SimTraitModel> _traitCache;
        /// <summary>
        /// Second cache for frame-bonus models, keyed by display-name hash. It is needed because
        /// the web bonus info carries no trait id.
        /// </summary>
        private static Dictionary<uint, SimTraitModel> _traitCacheAlt;
        /// <summary>
        /// Locale the two static caches were filled for. The caches are shared by every instance,
        /// and a different locale on a later load discards them because cached models keep
        /// localized text.
        /// </summary>
        private static LocaleCode _localeCache;


        /// <summary>
        /// Main string presentation
        /// </summary>
        public override string ToString()
        {
            // Reports only the personality-trait count. It shows 0 before a load, or when the age
            // allowed no personality traits.
            return "count: " + (_personalityTraits == null ? 0 : _personalityTraits.Count);
        }

        /// <summary>
        /// Load data from a specified tray item
        /// </summary>
        public void LoadFrom(TrayItem trayItem, int simIndex = 0, LocaleCode? locale = null)
        {
            // The caches are dropped whenever the effective locale differs from the one they were
            // built for. An explicit locale wins; otherwise the current UI culture name is mapped
            // to a locale code.
            if (locale != null)
            {
                if (SimPersonality._localeCache != locale.Value)
                {
                    SimPersonality._localeCache = locale.Value;
                    _traitCache = new Dictionary<ulong, SimTraitModel>();
                    _traitCacheAlt = new Dictionary<uint, SimTraitModel>();
                }
            }
            else
            {
                var code = LocaleCodes.GetCode(CultureInfo.CurrentUICulture.Name);
                if (SimPersonality._localeCache != code)
                {
                    SimPersonality._localeCache = code;
                    _traitCache = new Dictionary<ulong, SimTraitModel>();
                    _traitCacheAlt = new Dictionary<uint, SimTraitModel>();
                }
            }

            // Covers a first load where the effective locale already equals the cached code's
            // default value. In that case no reset ran, so the dictionaries would otherwise still
            // be null.
            if (_traitCache == null) _traitCache = new Dictionary<ulong, SimTraitModel>();
            if (_traitCacheAlt == null) _traitCacheAlt = new Dictionary<uint, SimTraitModel>();

            // Both lookups use the same sim position, so simIndex must be valid in the family
            // account list and in the metadata sim list. The serialized record comes from the
            // first content file built from the tray item.
            var ext = TrayContentFile.FromTrayItem(trayItem).FirstOrDefault().HhMetadata.FamilyAccount.Sims[simIndex];
            var meta = trayItem.Metadata.Metadata.HhMetadata.SimData[simIndex];
            var game = GameInstallation.InstallDir;

            this._simData = ext;
            this._simMetadata = meta;
            // Age and gender come from the metadata, not the serialized record. They must be set
            // before the collectors run, because the collectors read them.
            this.simAge = meta.Age;
            this.simGender = meta.Gender;

            // Reset so the wrapped aspiration and trait list reflect only this load.
            this.innerAspiration = null;
            this.innerTraits = new List<PersonalityTraitModel>();

            // Collect all sources first
            SimTraitModel webAspiration = null, webAspirationBonus = null;
            var webTraits = new List<SimTraitModel>();

            // The order matters. Serialized ids come first, then web metadata adds names, hashes
            // and the frame bonus, then the hidden gender and age traits are added. Patching
            // exclusive traits before ImportTraits gives them hashes, so they skip the package
            // lookup, which only handles models whose display hash is still 0. CollectResources
            // runs last because it needs those hashes and icon keys.
            CollectSerializedTraits(ext, ref webAspiration, webTraits);
            CollectWebTraits(meta, ref webAspiration, ref webAspirationBonus, webTraits);
            AddMissingTraits(meta, webTraits);

            // Patch legacy traits
            PatchExclusiveTraits(ref webAspiration, ref webAspirationBonus, webTraits);

            // Collect appropriate metadata
            ImportTraits(ref webAspiration, ref webAspirationBonus, webTraits);

            // Collect resources at the end
            CollectResources(webAspiration, webAspirationBonus, webTraits, locale);

            // webAspiration is non-null here. CollectSerializedTraits always assigns one, and the
            // later steps only ever replace it with another model.
            this.innerAspiration = new PersonalityTraitModel(this, webAspiration);

            // The frame bonus joins the trait list only when it is not already an entry. It is
            // already an entry when ImportTraits matched it to an existing trait.
            if (webAspirationBonus != null && webTraits.IndexOf(webAspirationBonus) == -1)
                webTraits.Add(webAspirationBonus);

            foreach (var w in webTraits)
                this.innerTraits.Add(new PersonalityTraitModel(this, w));

            // These picks scan the wrapped list by type: every personality trait, the first
            // aspiration-typed entry as the bonus, the first hidden trait with id 34314 to 34320
            // as age, and the hidden 102447 or 102448 trait as gender. All of them are skipped
            // when PersonalityTraitCount is 0.
            if (this.PersonalityTraitCount > 0 && this.innerTraits != null)
            {
                this._personalityTraits = this.innerTraits.Where((k) => k != null && k.Type == TraitType.Personality).ToArray();
                this._aspirationBonus = this.innerTraits.Where((k) => k != null && k.Type == TraitType.Aspiration).FirstOrDefault();
                this._simAge = this.innerTraits.Where((k) => k != null && k.Type == TraitType.Hidden && k.Id >= 34314 && k.Id <= 34320).FirstOrDefault();
                this._simGender = this.innerTraits.Where((k) => k != null && (k.Type == TraitType.Hidden && (k.Id == 102447 || k.Id == 102448))).FirstOrDefault();
            }
        }

        /// <summary>
        /// Makes sure the hidden gender and age traits are present, reusing cached models so that
        /// every sim with the same trait shares one object. Each trait is inserted at the front
        /// only when no model with that id is already in the list. Because the age trait is
        /// inserted last, it ends up first.
        /// </summary>
        private void AddMissingTraits(TraySimMetadata simdata, List<SimTraitModel> traits)
        {
            // Female maps to trait 102448; every other gender value gets 102447.
            if (this.simGender == SimGender.Female)
            {
                SimTraitModel model;
                if (!_traitCache.TryGetValue(102448, out model))
                {
                    model = new SimTraitModel(102448) { Type = TraitType.Hidden };
                    _traitCache[102448] = model;
                }
                if (traits.FirstOrDefault((k) => k.Id == 102448) == null)
                    traits.Insert(0, model);
            }
            else
            {
                SimTraitModel model;
                if (!_traitCache.TryGetValue(102447, out model))
                {
                    model = new SimTraitModel(102447) { Type = TraitType.Hidden };
                    _traitCache[102447] = model;
                }
                if (traits.FirstOrDefault((k) => k.Id == 102447) == null)
                    traits.Insert(0, model);
            }

            // The age trait id is the base-2 logarithm of the age enum value, truncated. For
            // example, a value of 8 gives 3, which becomes 34314 + 3 = 34317, while a value of 2
            // gives 1, which maps to 133125 instead. Logarithms outside 1 to 7 add no age trait.
            var ageTraitId = (ulong)Math.Log((ulong)this.simAge, 2);
            if (ageTraitId > 0 && ageTraitId < 8)
            {
                if (ageTraitId == 1)
                    ageTraitId = 133125;
                else
                    ageTraitId += 34314;
                SimTraitModel model;
                if (!_traitCache.TryGetValue(ageTraitId, out model))
                {
                    model = new SimTraitModel(ageTraitId) { Type = TraitType.Hidden };
                    _traitCache[ageTraitId] = model;
                }
                if (traits.FirstOrDefault((k) => k.Id == ageTraitId) == null)
                    traits.Insert(0, model);
            }
        }

        /// <summary>
        /// Seeds the aspiration from the serialized primary aspiration id. It then adds one cached
        /// model per serialized trait id, in order and without checking for duplicates. New trait
        /// models have no type yet; later steps fill it in. The method always returns true.
        /// </summary>
        private bool CollectSerializedTraits(DRASANEX.Sims4.Persistence.FileSerialization.SimData simData, ref SimTraitModel aspiration, List<SimTraitModel> traits)
        {
            // TryGetValue sets aspiration to null on a miss, so the new model is stored in the
            // cache and assigned in the same statement.
            if (!_traitCache.TryGetValue(simData.PrimaryAspiration, out aspiration))
                _traitCache[simData.PrimaryAspiration] = aspiration = new SimTraitModel(simData.PrimaryAspiration) { Type = TraitType.Aspiration };

            foreach (var id in simData.Attributes.TraitTracker.TraitIds)
            {
                SimTraitModel model;
                if (!_traitCache.TryGetValue(id, out model))
                    _traitCache[id] = model = new SimTraitModel(id);
                traits.Add(model);
            }

            return true;
        }

        /// <summary>
        /// Merges the web-facing metadata into the models: the aspiration, the frame bonus and each
        /// listed trait. Cached models with a display hash of 0 are completed through Parse; models
        /// that already have a hash are left untouched. The result is false when either metadata
        /// block is absent or any step throws. Failures are contained per section and per trait, so
        /// one bad entry does not stop the others.
        /// </summary>
        private bool CollectWebTraits(TraySimMetadata meta, ref SimTraitModel aspiration, ref SimTraitModel bonus, List<SimTraitModel> traits)
        {
            bool complete = true;

            // Missing localized strings
            if (meta.WebAspirationInfo != null)
            {
                SimTraitModel model;

                #region AdditionalMetadata
                WebAspirationInfo md = meta.WebAspirationInfo;

                try
                {
                    // A model cached under the metadata aspiration id replaces the serialized
                    // aspiration whenever the two ids differ.
                    if (!_traitCache.TryGetValue(meta.AspirationId, out model))
                    {
                        model = new SimTraitModel(meta.AspirationId)
                        {
                            DisplayNameHash = md.DisplayHash,
                            DescriptionHash = md.DescriptionHash,
                            FallbackDisplayName = md.DisplayString,
                            FallbackDescription = md.DescriptionString,
                            ImageKey = md.Icon,
                            Type = TraitType.Aspiration,
                            IsPrimaryAspiration = true,
                        };
                        _traitCache[meta.AspirationId] = model;
                    }
                    else if (model.DisplayNameHash == 0)
                    {
                        model.Parse(md);
                        model.Type = TraitType.Aspiration;
                        model.IsPrimaryAspiration = true;
                    }
                    aspiration = model;
                }
                catch
                {
                    complete = false;
                }
                #endregion

                #region FrameBonus
                // The frame bonus is read only for ages after Child, matching
                // IsAspirationBonusVisible.
                if (this.simAge > SimAge.Child) 
                {
                    try
                    {
                        WebTraitTracker md2 = meta.WebAspirationInfo.PrimaryTrait;
                        // The web bonus has no id, so it is matched by display-name hash: first
                        // against any model in the main cache, then in the hash-keyed second
                        // cache.
                        var td = _traitCache.Where((k) => k.Value != null && k.Value.DisplayNameHash == md2.NameHash).FirstOrDefault();
                        // FirstOrDefault on a dictionary returns a default pair, with key 0 and a
                        // null value, when nothing matched.
                        if (td.Key == 0 && td.Value == null)
                        {
                            _traitCacheAlt.TryGetValue(md2.NameHash, out model);
                        }
                        else
                        {
                            model = td.Value;
                        }
                        if (model == null)
                        {
                            // Created with id 0 and stored only in the hash-keyed cache.
                            // ImportTraits later tries to give it a real id by matching display
                            // hashes against the trait list.
                            model = new SimTraitModel(0)
                            {
                                DisplayNameHash = md2.NameHash,
                                DescriptionHash = md2.DescriptionHash,
                                FallbackDisplayName = md2.NameString,
                                FallbackDescription = md2.DescriptionString,
                                ImageKey = md2.IconKey,
                                type = (ulong)(md2.TraitType),
                                IsAspirationBonus = true,
                            };
                            _traitCacheAlt[md2.NameHash] = model;
                        }
                        else if (model.DisplayNameHash == 0)
                        {
                            model.Parse(md2);
                            model.IsAspirationBonus = true;
                        }
                        bonus = model;
                    }
                    catch
                    {
                        complete = false;
                    }
                }
                #endregion
            }
            else
                complete = false;

            // Missing localized strings and resource keys
            if (meta.TraitTracker != null)
            {
                try
                {
                    var traitIds = meta.TraitTracker.TraitIds;
                    // Entry i of the web tracker is treated as describing trait id i, so both
                    // arrays must line up. An index out of range fails only that one trait,
                    // through the inner catch.
                    for (int i = 0; i < traitIds.Length; i++)
                    {
                        try
                        {
                            SimTraitModel model;
                            if (!_traitCache.TryGetValue(traitIds[i], out model))
                            {
                                var md = meta.WebTraitTracker[i];
                                model = new SimTraitModel(traitIds[i])
                                {
                                    DisplayNameHash = md.NameHash,
                                    DescriptionHash = md.DescriptionHash,
                                    FallbackDisplayName = md.NameString,
                                    FallbackDescription = md.DescriptionString,
                                    ImageKey = md.IconKey,
                                    type = (ulong)(md.TraitType),
                                };
                                _traitCache[traitIds[i]] = model;
                            }
                            else if (model.DisplayNameHash == 0)
                            {
                                model.Parse(meta.WebTraitTracker[i]);
                            }
                            // Skips models already collected from the serialized record, since
                            // both sources share the same cached objects.
                            if (traits.IndexOf(model) == -1)
                                traits.Add(model);
                        }
                        catch
                        {
                            complete = false;
                        }
                    }
                }
                catch
                {
                    complete = false;
                }
            }
            else
                complete = false;

            return complete;
        }

        /// <summary>
        /// Import traits metadata from game data.
        /// </summary>
        private void ImportTraits(ref SimTraitModel aspiration, ref SimTraitModel bonus, List<SimTraitModel> traits)
        {
            // Reads trait data from game packages for models that still lack a display-name hash,
            // plus a frame bonus that already has an id. It then resolves a frame bonus whose id
            // is still 0.
            var models = new List<SimTraitModel>(8);
            // Resource groups to search: the aspiration group when the aspiration needs data, and
            // the trait group when the bonus or any trait does. Each group is added at most once,
            // so the list holds at most two entries.
            var types = new List<uint>(2);

            if (aspiration.DisplayNameHash == 0)
            {
                models.Add(aspiration);
                types.Add(FileGroups.SimAspiration);
            }

            // A bonus still at id 0 cannot be found by instance, so it is left to the display-hash
            // match at the end.
            if (bonus != null && bonus.Id != 0)
            {
                models.Add(bonus);
                types.Add(FileGroups.SimTrait);
            }

            for (var i = 0; i < traits.Count; i++)
            {
                if (traits[i].DisplayNameHash == 0)
                {
                    models.Add(traits[i]);
                    if (types.Count < 2 && types.IndexOf(FileGroups.SimTrait) == -1) types.Add(FileGroups.SimTrait);
                }
            }

            if (models.Count > 0)
            {
                // Searches the delta build package in the EP directory and the Client*Build0
                // packages in the GP directory. Mod packages are added only when some model id is
                // above 0xFFFFF, that is, 1048576 or higher.
                var paths = ResourceFinder3.GetPackageFiles(GameDirectories.EP, SearchOption.TopDirectoryOnly, "ClientDeltaBuild0.package");
                paths = paths.Union(ResourceFinder3.GetPackageFiles(GameDirectories.GP, SearchOption.TopDirectoryOnly, "Client*Build0.package"));

                if (models.FirstOrDefault((k) => k.Id > 0xFFFFF) != null)
                    paths = paths.Union(ResourceFinder3.GetPackageFiles(GameDirectories.Mods, SearchOption.AllDirectories, "*.package"));

                // Any exception from finding, extracting or reading stops the remaining updates in
                // this batch. Models not yet read keep their current values.
                try
                {
                    var result = ResourceFinder3.Default.Find(paths, FileTypes.TRAIT_DATA, types.ToArray(), models.Select((k) => k.Id).ToArray());
                    if (result.FirstOrDefault() != null)
                    {
                        // Grouping by source lets all matches from one package be extracted in a
                        // single call. Streams are matched to entries by position, and each entry
                        // is matched back to its model by full instance.
                        foreach (var res in result.GroupBy((k) => k.Source))
                        {
                            var entries = res.Select((k) => k.Entry).ToArray();
                            var streams = Sims4.GameData.Package.ExtractResources(res.Key.Path, entries);

                            for (var i = 0; i < entries.Length; i++)
                            {
                                if (streams[i] != null)
                                {
                                    var trait = models.FirstOrDefault((k) => k.Id == entries[i].FullInstance);
                                    this.ReadTraitData(trait, streams[i]);
                                    // A source with an unknown location counts as custom content
                                    // when its path lies under the user mods folder. The two mod
                                    // locations always count as custom content, and any other
                                    // location leaves the flag unchanged.
                                    switch (res.Key.SourceLocation)
                                    {
                                        case SourceLocation.Unknown:
                                            trait.IsCustomContent = res.Key.Path.StartsWith(GameInstallation.UserDataModsDir);
                                            break;
                                        case SourceLocation.SimModsDirectory:
                                        case SourceLocation.PackagesDirectory:
                                            trait.IsCustomContent = true;
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                {
                    // Missing packages
                }

                if (this.simAge > SimAge.Child)
                {
                    // A bonus with id 0 takes the id of the first trait that shares its display
                    // hash. Its fallback text, fallback image, missing hashes, icon key and bonus
                    // flag move to that trait. That trait then becomes the bonus, so the two are
                    // not listed twice.
                    if (bonus?.Id == 0)
                    {
                        var _bonus = bonus;
                        var match = traits.Where((k) => k.DisplayNameHash == _bonus.DisplayNameHash).FirstOrDefault();
                        if (match != null)
                        {
                            bonus.Id = match.Id;
                            match.FallbackDisplayName = bonus.FallbackDisplayName;
                            match.FallbackDescription = bonus.FallbackDescription;
                            match.FallbackImage = bonus.FallbackImage;
                            if (match.DisplayNameHash == 0) match.DisplayNameHash = bonus.DisplayNameHash;
                            if (match.DescriptionHash == 0) match.DescriptionHash = bonus.DescriptionHash;
                            if (match.ImageKey == null) match.ImageKey = bonus.ImageKey;
                            match.IsAspirationBonus = bonus.IsAspirationBonus;
                            bonus = match;
                        }
                    }
                    // When there is still no bonus, the first aspiration-typed trait is used.
                    if (bonus == null)
                        bonus = traits.Where((k) => k.Type == TraitType.Aspiration).FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Patch hard-coded aspirations for exclusive sims
        /// </summary>
        private void PatchExclusiveTraits(ref SimTraitModel aspiration, ref SimTraitModel bonus, List<SimTraitModel> traits)
        {
            // Fills only fields that are still empty from the built-in table, so data from the
            // tray or from packages is never overwritten. Ids not in the table are left as they
            // are.
            var inputs = new List<SimTraitModel>();
            if (aspiration != null)
                inputs.Add(aspiration);
            if (bonus != null)
                inputs.Add(bonus);
            if (traits != null)
                inputs.AddRange(traits);

            foreach (var input in inputs)
            {
                ExclusiveTraitInfo info;
                if (_exclusiveTraitsCache.TryGetValue(input.Id, out info))
                {
                    if (!input.type.HasValue)
                        input.Type = info.Type;
                    if (input.DisplayNameHash == 0)
                        input.DisplayNameHash = info.DisplayNameHash;
                    if (input.DescriptionHash == 0)
                        input.DescriptionHash = info.DescriptionHash;
                    // The stored instance becomes a DDS image key with group 0.
                    if (input.ImageKey == null)
                        input.ImageKey = new ResourceKey(FileTypes.IMG_DDS, 0, info.ImageKey);
                    // Reading info.FallbackImage triggers the lazy per-id lookup, so table ids
                    // without an embedded image leave this null.
                    if (input.FallbackImage == null)
                        input.FallbackImage = info.FallbackImage;
                }
            }
        }

        /// <summary>
        /// Extract and prepare images
        /// </summary>
        private void CollectResources(SimTraitModel aspiration, SimTraitModel bonus, List<SimTraitModel> traits, LocaleCode? locale)
        {
            // Loads display text and icons for every model not yet marked as loaded. Strings come
            // from the locale tables by hash; images come from DDS resources found in game
            // packages and, when some id exceeds 0xFFFFF, in mod packages.
            var models = new List<SimTraitModel>(10);

            if (aspiration != null)
                models.Add(aspiration);
            // The bonus is added separately only when it is not already in the trait list, so it
            // is not processed twice through this path.
            if (bonus != null && traits.IndexOf(bonus) == -1)
                models.Add(bonus);

            models.AddRange(traits);

            foreach (var k in models)
            {
                if (!k.IsLoaded)
                {
                    if (k.displayName == null || k.description == null)
                    {
                        try
                        {
                            string[] texts;
                            // The overload without a locale is used when none was given. A
                            // non-empty result is read as the name at index 0 and the description
                            // at index 1.
                            if (locale == null)
                                texts = LocaleStringFinder3.GetStrings(k.DisplayNameHash, k.DescriptionHash);
                            else
                                texts = LocaleStringFinder3.GetStrings(locale.Value, k.DisplayNameHash, k.DescriptionHash);
                            if (texts.Length != 0)
                            {
                                k.displayName = texts[0];
                                k.description = texts[1];
                            }
                        }
                        catch
                        {
                            // Missing packages
                        }
                    }
                }
            }

            // A lazy query that is evaluated again on each use below, so every lookup sees the
            // models' current state.
            var icons = models.Where((k) => k.IsLoaded == false && k.image == null && k.ImageKey != null);

            // Keys are rebuilt in the package helper's key type, which the finder expects.
            var keys = icons.Select((k) => new Sims4.GameData.PackageHelper.ResourceKey(k.ImageKey.Type, k.ImageKey.Group, k.ImageKey.Instance)).ToArray();
            var iFinder = ResourceFinder3.Default;

            var src = ResourceFinder3.GetPackageFiles(GameDirectories.EP, SearchOption.TopDirectoryOnly, "Client*Build?.package")
                .Where((k) =>
                {
                    // Keeps only EP-directory packages whose file name ends in a character above
                    // '5'. For example, ClientFullBuild7 is kept but ClientFullBuild3 is not.
                    // Matching GP packages are all kept.
                    return Path.GetFileNameWithoutExtension(k).LastOrDefault() > '5';
                });
            src = src.Union(ResourceFinder3.GetPackageFiles(GameDirectories.GP, SearchOption.TopDirectoryOnly, "Client*Build?.package"));

            if (models.FirstOrDefault((k) => k.Id > 0xFFFFF) != null)
                src = src.Union(ResourceFinder3.GetPackageFiles(GameDirectories.Mods, SearchOption.AllDirectories, "*.package"));

            if (keys != null && keys.Length > 0)
            {
                // Matches are grouped by package path, so each package is opened once for
                // extraction.
                var groups = iFinder.Find(src, keys).GroupBy((k) => k.Source.Path);
                var cnv = new DDSConverter();
                foreach (var res in groups)
                {
                    try
                    {
                        var entries = res.Select((k) => k.Entry).ToArray();
                        var streams = Sims4.GameData.Package.ExtractResources(res.Key, entries);

                        for (var i = 0; i < entries.Length; i++)
                        {
                            if (streams[i] != null)
                            {
                                try
                                {
                                    // Each stream is converted from DDS. The image goes to the
                                    // first pending model whose key instance equals the entry's
                                    // full instance. A conversion failure skips only that one
                                    // icon.
                                    var image = cnv.Convert(streams[i], typeof(System.Drawing.Image), null, null) as System.Drawing.Image;
                                    var r = icons.FirstOrDefault((k) => k.ImageKey != null && k.ImageKey.Instance == entries[i].FullInstance);
                                    if (r != null)
                                        r.Image = image;
                                }
                                catch
                                {
                                    // Missing Bitmaps (DDS, thumbnails)
                                }
                            }
                        }
                    }
                    catch
                    {
                        // Access denied to packages
                    }
                }
            }
        }

        /// <summary>
        /// Returns the index of the first column in the first schema whose name matches
        /// case-insensitively, or -1 when none does.
        /// </summary>
        private int DataFindColumn(DataParser data, string name)
        {
            for (var i = 0; i < data.Schemas[0].Columns.Length; i++)
            {
                if (data.Schemas[0].Columns[i].Name.Equals(name, StringComparison.InvariantCultureIgnoreCase))
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Reads one trait or aspiration record and copies its name, display and description hashes
        /// and icon key into the model, choosing column names by record kind. Columns are tried in
        /// a fallback order, and absent or empty values leave the model field as it was. A null
        /// stream marks the model as missing instead. In both cases, the model is stored in the
        /// cache under its id.
        /// </summary>
        private void ReadTraitData(SimTraitModel trait, Stream traitData)
        {
            if (traitData != null)
            {
                // Aspiration records are recognized by the model's current type, so the type must
                // be set before reading.
                var isAspiration = trait.Type == TraitType.Aspiration;
                object value = null;
                var data = DataParser.Open(traitData);
                int nameIndex, displayNameIndex, descriptionIndex, thumbIndex;
                if (isAspiration)
                {
                    nameIndex = -1;
                    displayNameIndex = DataFindColumn(data, "display_text");
                    descriptionIndex = DataFindColumn(data, "description_text");
                }
                else
                {
                    var index = this.DataFindColumn(data, "trait_type");
                    // Requested as object so the raw cell comes back. The boxed value is unboxed
                    // as a long, with null treated as 0.
                    if (index != -1 && DataGetValue<object>(data, index, out value))
                    {
                        trait.type = (ulong)((long)(value ?? 0L));
                    }
                    nameIndex = DataFindColumn(data, "name");
                    displayNameIndex = DataFindColumn(data, "display_name");
                    descriptionIndex = DataFindColumn(data, "trait_description");
                    // Records without trait_description fall back to trait_origin_description.
                    if (descriptionIndex == -1)
                        descriptionIndex = DataFindColumn(data, "trait_origin_description");
                }

                // Icon columns are tried in order: icon, then icon_hires, then cas_selected_icon.
                thumbIndex = DataFindColumn(data, "icon");
                if (thumbIndex == -1)
                    thumbIndex = DataFindColumn(data, "icon_hires");
                if (thumbIndex == -1)
                    thumbIndex = DataFindColumn(data, "cas_selected_icon");

                // The name is requested as a string, which resolves the localization key to text.
                if (nameIndex != -1 && DataGetValue<string>(data, nameIndex, out var ustring))
                    trait.Name = ustring;
                if (displayNameIndex != -1 && DataGetValue<uint>(data, displayNameIndex, out var hash))
                    trait.DisplayNameHash = hash;
                if (descriptionIndex != -1 && DataGetValue<uint>(data, descriptionIndex, out hash))
                    trait.DescriptionHash = hash;
                if (thumbIndex != -1 && DataGetValue<ResourceKey>(data, thumbIndex, out ResourceKey key))
                    trait.ImageKey = key;
            }
            else
            {
                trait.IsMissing = true;
            }
            // Written even for a missing stream, so the cache entry always points at this model
            // object.
            _traitCache[trait.Id] = trait;
        }

        /// <summary>
        /// Reads one column of the first row of the first table and converts it to T. A nonzero
        /// localization key yields text, the raw hash or the key itself. A non-empty instance-first
        /// key yields one of several key types or a DDS-converted image. A table-set reference
        /// yields its Value. Any other value, or one not handled above, is returned as is only when
        /// T is object; otherwise the result is default and the method returns false.
        /// </summary>
        private bool DataGetValue<T>(DataParser data, int column, out T result)
        {
            // Only row 0 of table 0 is read, so multi-row data contributes only its first row.
            object value = ((object[])data.TableData[0].Row[0].Value)[column];
            if (value != null)
            {
                if (value is LocalizationKey)
                {
                    var key = (LocalizationKey)value;
                    // A key of 0 falls through, so it counts as no value unless T is object.
                    if (key.Key != 0)
                    {
                        if (typeof(T) == typeof(string))
                        {
                            result = (T)(object)LocaleStringFinder3.GetString(key.Key);
                            return true;
                        }
                        else if (typeof(T) == typeof(uint))
                        {
                            result = (T)(object)key.Key;
                            return true;
                        }
                        else if (typeof(T) == typeof(LocalizationKey))
                        {
                            result = (T)(object)key;
                            return true;
                        }
                    }
                }
                else if (value is ResourceKeyInstanceFirst)
                {
                    var key = (ResourceKeyInstanceFirst)value;
                    if (!key.IsEmpty)
                    {
                        if (typeof(T) == typeof(ResourceKeyInstanceFirst))
                        {
                            result = (T)(object)value;
                            return true;
                        }
                        else if (typeof(T) == typeof(ResourceKeyInverted))
                        {
                            result = (T)(object)(ResourceKeyInverted)key;
                            return true;
                        }
                        else if (typeof(T) == typeof(Sims4.GameData.Component.Keys.ResourceKey))
                        {
                            result = (T)(object)(Sims4.GameData.Component.Keys.ResourceKey)key;
                            return true;
                        }
                        else if (typeof(T) == typeof(ResourceKey))
                        {
                            result = (T)(object)new ResourceKey(key.Type, key.Group, key.Instance);
                            return true;
                        }
                        else if (typeof(T) == typeof(Image))
                        {
                            // Image requests look the resource up directly; a missing resource
                            // returns false.
                            var match = ResourceFinder3.Default.Find(key.Type, key.Group, key.Instance);
                            if (match == null)
                            {
                                result = default;
                                return false;
                            }
                            var ret = new DDSConverter().Convert(match.GetResource(), typeof(T), null, null);
                            result = (T)ret;
                        }
                        else
                        {
                            result = default;
                            return false;
                        }
                        return true;
                    }
                }
                else if (value is DataParser.TableSetReference)
                {
                    var key = (DataParser.TableSetReference)value;
                    // The reference's Value is cast straight to T, so the caller must request a
                    // type that can hold it.
                    result = (T)(object)key.Value;
                    return true;
                }
                if (typeof(T) == typeof(object))
                {
                    result = (T)(object)value;
                    return true;
                }
            }
            result = default;
            return false;
        }
    }
}
