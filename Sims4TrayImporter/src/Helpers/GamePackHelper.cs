/*
 * Supplies a fixed, hard-coded catalogue of content-pack descriptions that the importer can read
 * without opening any game files. GetPackReleaseOrder builds a table from pack id strings to
 * integer ranks, and GetPackInfos builds one GamePackInfo record per pack, filling each record's
 * pack_release_order by looking up its packId in that table. Nothing is cached or shared between
 * calls: each call builds a new dictionary and new record objects, so callers may change what they
 * receive without affecting later calls. The one ordering rule is that a pack id must be a key in
 * the release-order table before GetPackInfos indexes it; only the NOTDEFINED record sets its rank
 * directly.
 */
using Sims4.Common.Enums;
using Sims4.GameData.PackageHelper;
using Sims4.GameData.Resources;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Sims4TrayImporter.Helpers
{
    /// <summary>
    /// Holds no fields, so both methods are stateless and rebuild their data on every call; callers
    /// that query the catalogue often may want to keep the returned array rather than call again.
    /// </summary>
    public static class GamePackHelper
    {
        /// <summary>
        /// The debugger shows each record as its packId, pack_type and webstore_id in watch and
        /// locals windows, instead of just the type name; this affects only debugging, not runtime
        /// behaviour.
        /// </summary>
        [DebuggerDisplay("packId = {packId}, pack_type = {pack_type}, webstore_id = {webstore_id}")]
        public class GamePackInfo
        {
            /// <summary>
            /// Serves as the lookup key into the GetPackReleaseOrder dictionary, and that lookup
            /// uses the default string comparer, which is ordinal and case-sensitive, so "base"
            /// would not find the "BASE" entry.
            /// </summary>
            public string packId;
            /// <summary>
            /// Kept as uint because several literals assigned to it exceed int.MaxValue; for
            /// example 3787569562 is greater than 2147483647, so narrowing this field to int would
            /// stop those initializers compiling.
            /// </summary>
            public uint credits_title;
            /// <summary>
            /// Has the same uint range as credits_title. Some records give both fields the same
            /// value (BASE_DELUX, GP01, GP03, SP08) while others differ, so code must not assume
            /// the two fields match.
            /// </summary>
            public uint filter_name;
            /// <summary>
            /// Each icon key is built from FileTypes.IMG_DDS, a second argument of 0, and a 64-bit
            /// literal. Literals such as 12150438210251595428 are larger than long.MaxValue, so C#
            /// types them as ulong, and the constructor's third parameter must accept that.
            /// </summary>
            public DRASANEX.Sims4.Network.ResourceKeys.ResourceKey icon_128;
            /// <summary>
            /// The four BASE-family records and NOTDEFINED all pass the same three literals for
            /// icon_128, icon_32 and icon_64, so changing the base icons means editing all five
            /// records to keep them in step.
            /// </summary>
            public DRASANEX.Sims4.Network.ResourceKeys.ResourceKey icon_32;
            /// <summary>
            /// Like the other two icon fields, this key is stored as a public field with no
            /// validation, so any ResourceKey a caller assigns here is kept as it is.
            /// </summary>
            public DRASANEX.Sims4.Network.ResourceKeys.ResourceKey icon_64;
            /// <summary>
            /// The category comes from this enum and not from the packId prefix: BASE_DELUX is
            /// DigitalContent and BASE_REWARDS_TS3 and BASE_PRIMA are Reward, although all start
            /// with "BASE". Filter on pack_type when a category is needed.
            /// </summary>
            public GamePackType pack_type;
            /// <summary>
            /// Not unique across records: NOTDEFINED repeats the BASE record's value, so a lookup
            /// by this field would match more than one pack and cannot stand in for packId.
            /// </summary>
            public string webstore_id;
            /// <summary>
            /// Signed because the BASE variants use negative ranks. Sorting ascending places
            /// BASE_PRIMA (-300) before BASE_REWARDS_TS3 (-200), then BASE_DELUX (-100), BASE (0)
            /// and FP01 (1), with NOTDEFINED (4096) after every other entry.
            /// </summary>
            public Int32 pack_release_order;
        }

        /// <summary>
        /// Returns a new dictionary on each call, so a caller that adds or changes entries affects
        /// only its own copy. GetPackInfos depends on this method for every rank except
        /// NOTDEFINED's.
        /// </summary>
        public static Dictionary<string, Int32> GetPackReleaseOrder()
        {
            // The collection initializer calls Add once per pair, so a repeated key throws
            // ArgumentException on every call, and GetPackInfos fails with it. Ranks are plain
            // integers, and nothing checks that two ids get different ranks; two equal ranks would
            // leave those packs' relative order to whichever sort a caller uses. To add a pack,
            // add its key here with a rank that places it correctly among its neighbours, then add
            // the matching record in GetPackInfos.
            return new Dictionary<string, int>
            {
                { "BASE", 0 },
                { "BASE_DELUX", -100 },
                { "BASE_REWARDS_TS3", -200 },
                { "BASE_PRIMA", -300 },
                { "FP01", 1 },
                { "GP01", 2 },
                { "EP01", 3 },
                { "SP01", 4 },
                { "SP02", 5 },
                { "GP02", 6 },
                { "SP03", 7 },
                { "SP04", 8 },
                { "EP02", 9 },
                { "SP05", 10 },
                { "SP06", 11 },
                { "GP03", 12 },
                { "SP07", 13 },
                { "SP08", 14 },
                { "EP03", 15 },
                { "SP09", 16 },
                { "GP04", 17 },
                { "SP10", 18 },
                { "GP05", 19 },
                { "SP11", 20 },
                { "EP04", 21 },
                { "SP13", 22 },
                { "SP14", 23 },
            };
        }

        /// <summary>
        /// The array's order is not release order. EP01 (rank 3) and EP02 (rank 9) come before FP01
        /// (rank 1), and SP01 comes after GP02, so callers that need chronological order must sort
        /// by pack_release_order rather than rely on array position. NOTDEFINED is the last
        /// element, and its pack_type is Unknown.
        /// </summary>
        public static GamePackInfo[] GetPackInfos()
        {
            // Built once per call and shared by every element's lookup below, so all the records
            // in one returned array take their ranks from the same table.
            var packReleaseOrder = GetPackReleaseOrder();

            // Elements are built in the order written. If any packReleaseOrder[...] index misses
            // its key, the indexer throws KeyNotFoundException and no array is returned, so a
            // misspelled packId breaks the whole catalogue, not just one record. The NOTDEFINED
            // record sets pack_release_order to the literal 4096 without any lookup; because 4096
            // is larger than every rank in the table (the highest is 23), it comes last in any
            // ascending sort. It also sets credits_title and filter_name to 0 and reuses the BASE
            // icons and webstore_id.
            return new[]
            {
                new GamePackInfo
                {
                    // The BASE record has rank 0 from the table; the other BASE-family records
                    // sort before it with negative ranks. Its three icon keys and webstore_id are
                    // reused by the NOTDEFINED record at the end of the array.
                    packId = "BASE",

                    credits_title = 1622197272,
                    filter_name = 2092459455,
                    icon_128 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 12150438210251595428),
                    icon_32 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 16762104481509965138),
                    icon_64 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 16762109979068106219),
                    pack_type = GamePackType.Base,
                    webstore_id = "mac-pc-download-base-game-standard-edition",
                    pack_release_order = packReleaseOrder["BASE"]
                },
                new GamePackInfo
                {
                    packId = "BASE_DELUX",
                    credits_title = 48567050,
                    filter_name = 48567050,
                    icon_128 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 12150438210251595428),
                    icon_32 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 16762104481509965138),
                    icon_64 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 16762109979068106219),
                    pack_type = GamePackType.DigitalContent,
                    webstore_id = "mac-pc-download-base-game-digital-deluxe-edition",
                    pack_release_order = packReleaseOrder["BASE_DELUX"]
                },
                new GamePackInfo
                {
                    packId = "BASE_REWARDS_TS3",
                    credits_title = 3787569562,
                    filter_name = 3787569562,
                    icon_128 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 12150438210251595428),
                    icon_32 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 16762104481509965138),
                    icon_64 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 16762109979068106219),
                    pack_type = GamePackType.Reward,
                    webstore_id = "rewards",
                    pack_release_order = packReleaseOrder["BASE_REWARDS_TS3"]
                },
                new GamePackInfo
                {
                    packId = "BASE_PRIMA",
                    credits_title = 2059682131,
                    filter_name = 2059682131,
                    icon_128 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 12150438210251595428),
                    icon_32 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 16762104481509965138),
                    icon_64 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 16762109979068106219),
                    pack_type = GamePackType.Reward,
                    webstore_id = "",
                    pack_release_order = packReleaseOrder["BASE_PRIMA"]
                },
                new GamePackInfo
                {
                    packId = "EP01",
                    credits_title = 1919793671,
                    filter_name = 264739597,
                    icon_128 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 646442433068786057),
                    icon_32 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 12665488880424546785),
                    icon_64 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 12665492178959431384),
                    pack_type = GamePackType.ExpansionPack,
                    webstore_id = "mac-pc-download-addon-the-sims-4-get-to-work",
                    pack_release_order = packReleaseOrder["EP01"]
                },
                new GamePackInfo
                {
                    packId = "EP02",
                    credits_title = 308769386,
                    filter_name = 2101926787,
                    icon_128 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 15747000885228800010),
                    icon_32 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 10840859229497462184),
                    icon_64 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 10840855930962577589),
                    pack_type = GamePackType.ExpansionPack,
                    webstore_id = "mac-pc-download-addon-the-sims-4-get-together",
                    pack_release_order = packReleaseOrder["EP02"]
                },
                new GamePackInfo
                {
                    packId = "FP01",
                    credits_title = 1670379301,
                    filter_name = 2909993033,
                    icon_128 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 12741308563389725928),
                    icon_32 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 9286489005505102958),
                    icon_64 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 9286485706970218359),
                    pack_type = GamePackType.FreePack,
                    webstore_id = "mac-pc-download-addon-holiday-celebration-pack",
                    pack_release_order = packReleaseOrder["FP01"]
                },
                new GamePackInfo
                {
                    packId = "GP01",
                    credits_title = 1303312102,
                    filter_name = 1303312102,
                    icon_128 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 2659449375237986499),
                    icon_32 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 3846646131428645667),
                    icon_64 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 3846649429963530270),
                    pack_type = GamePackType.GamePack,
                    webstore_id = "mac-pc-download-addon-the-sims-4-outdoor-retreat",
                    pack_release_order = packReleaseOrder["GP01"]
                },
                new GamePackInfo
                {
                    packId = "GP02",
                    credits_title = 3585894308,
                    filter_name = 1384470194,
                    icon_128 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 18042336176904627872),
                    icon_32 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 4618082181285396454),
                    icon_64 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 4618078882750511759),
                    pack_type = GamePackType.GamePack,
                    webstore_id = "mac-pc-download-addon-the-sims-4-spa-day",
                    pack_release_order = packReleaseOrder["GP02"]
                },
                new GamePackInfo
                {
                    packId = "SP01",
                    credits_title = 529808621,
                    filter_name = 1696301479,
                    icon_128 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 7726791916604856047),
                    icon_32 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 8828568231288152023),
                    icon_64 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 8828562733730010962),
                    pack_type = GamePackType.StuffPack,
                    webstore_id = "mac-pc-download-addon-the-sims-4-luxury-party-stuff",
                    pack_release_order = packReleaseOrder["SP01"]
                },
                new GamePackInfo
                {
                    packId = "SP02",
                    credits_title = 529808622,
                    filter_name = 1696301476,
                    icon_128 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 7966817526131604620),
                    icon_32 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 9294040981399923418),
                    icon_64 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 9294046478958064467),
                    pack_type = GamePackType.StuffPack,
                    webstore_id = "mac-pc-download-addon-the-sims-4-perfect-patio-stuff",
                    pack_release_order = packReleaseOrder["SP02"]
                },
                new GamePackInfo
                {
                    packId = "SP03",
                    credits_title = 4229231751,
                    filter_name = 2280072110,
                    icon_128 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 4876215733249388345),
                    icon_32 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 10065450642977597137),
                    icon_64 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 10065453941512481736),
                    pack_type = GamePackType.StuffPack,
                    webstore_id = "mac-pc-download-addon-the-sims-4-cool-kitchen-stuff",
                    pack_release_order = packReleaseOrder["SP03"]
                },
                new GamePackInfo
                {
                    packId = "SP04",
                    credits_title = 2980896896,
                    filter_name = 942603361,
                    icon_128 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 11099836408203033702),
                    icon_32 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 10653233066587339340),
                    icon_64 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 10653238564145480393),
                    pack_type = GamePackType.StuffPack,
                    webstore_id = "mac-pc-download-addon-the-sims-4-spooky-stuff",
                    pack_release_order = packReleaseOrder["SP04"]
                },
                new GamePackInfo
                {
                    packId = "SP05",
                    credits_title = 4234270839,
                    filter_name = 3104332030,
                    icon_128 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 14366056672213371563),
                    icon_32 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 11179900235866711755),
                    icon_64 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 11179903534401596454),
                    pack_type = GamePackType.StuffPack,
                    webstore_id = "mac-pc-download-addon-the-sims-4-movie-hangout-stuff",
                    pack_release_order = packReleaseOrder["SP05"]
                },
                new GamePackInfo
                {
                    packId = "SP06",
                    credits_title = 983687259,
                    filter_name = 3249162418,
                    icon_128 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 11302199400170461192),
                    icon_32 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 11951336285723462542),
                    icon_64 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 11951332987188577943),
                    pack_type = GamePackType.StuffPack,
                    webstore_id = "mac-pc-download-addon-the-sims-4-romantic-garden-stuff",
                    pack_release_order = packReleaseOrder["SP06"]
                },
                new GamePackInfo
                {
                    packId = "GP03",
                    credits_title = 3366382832,
                    filter_name = 3366382832,
                    icon_128 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 5914909872202771741),
                    icon_32 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 5205970158011446973),
                    icon_64 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 5205964660453305892),
                    pack_type = GamePackType.GamePack,
                    webstore_id = "mac-pc-download-addon-the-sims-4-dine-out",
                    pack_release_order = packReleaseOrder["GP03"]
                },
                new GamePackInfo
                {
                    packId = "SP07",
                    credits_title = 4137147926,
                    filter_name = 444868847,
                    icon_128 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 11423473355827372869),
                    icon_32 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 12416677094439848677),
                    icon_64 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 12416671596881707628),
                    pack_type = GamePackType.StuffPack,
                    webstore_id = "mac-pc-download-addon-the-sims-4-kids-room-stuff",
                    pack_release_order = packReleaseOrder["SP07"]
                },
                new GamePackInfo
                {
                    packId = "SP08",
                    credits_title = 3971453074,
                    filter_name = 3971453074,
                    icon_128 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 8451517663698685186),
                    icon_32 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 13188227493505933408),
                    icon_64 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 13188224194971048717),
                    pack_type = GamePackType.StuffPack,
                    webstore_id = "mac-pc-download-addon-the-sims-4-backyard-stuff",
                    pack_release_order = packReleaseOrder["SP08"]
                },
                new GamePackInfo
                {
                    packId = "EP03",
                    credits_title = 2076522490,
                    filter_name = 4219635,
                    icon_128 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 15837726009813552575),
                    icon_32 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 11306164853841745511),
                    icon_64 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 11306159356283604450),
                    pack_type = GamePackType.ExpansionPack,
                    webstore_id = "mac-pc-download-addon-the-sims-4-city-living",
                    pack_release_order = packReleaseOrder["EP03"]
                },
                new GamePackInfo
                {
                    packId = "SP09",
                    credits_title = 3054815761,
                    filter_name = 1758383160,
                    icon_128 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                        FileTypes.IMG_DDS, 0, 14679065794187543479),
                    icon_32 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                        FileTypes.IMG_DDS, 0, 13776009917115675615),
                    icon_64 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                        FileTypes.IMG_DDS, 0, 13776004419557534554),
                    pack_type = GamePackType.StuffPack,
                    webstore_id = "mac-pc-download-addon-the-sims-4-vintage-glamour-stuff",
                    pack_release_order = packReleaseOrder["SP09"]
                },
                new GamePackInfo
                {
                    packId = "GP04",
                    credits_title = 3863091489,
                    filter_name = 3452884136,
                    icon_128 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 17526964062963028466),
                    icon_32 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 723869280900309392),
                    icon_64 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 723865982365424829),
                    pack_type = GamePackType.GamePack,
                    webstore_id = "mac-pc-download-addon-the-sims-4-vampires",
                    pack_release_order = packReleaseOrder["GP04"]
                },
                new GamePackInfo
                {
                    packId = "SP10",
                    credits_title = 2427414624,
                    filter_name = 2705925569,
                    icon_128 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 450268123271171273),
                    icon_32 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 2647453647349741985),
                    icon_64 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 2647456945884626584),
                    pack_type = GamePackType.StuffPack,
                    webstore_id = "mac-pc-download-addon-the-sims-4-bowling-night-stuff",
                    pack_release_order = packReleaseOrder["SP10"]
                },
                new GamePackInfo
                {
                    packId = "GP05",
                    credits_title = 1406202101,
                    filter_name = 2555328892,
                    icon_128 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 14467034246455330919),
                    icon_32 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 1495314126850085839),
                    icon_64 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 1495308629291944778),
                    pack_type = GamePackType.GamePack,
                    webstore_id = "mac-pc-download-addon-the-sims-4-parenthood",
                    pack_release_order = packReleaseOrder["GP05"]
                },
                new GamePackInfo
                {
                    packId = "NOTDEFINED",
                    credits_title = 0,
                    filter_name = 0,
                    icon_128 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 12150438210251595428),
                    icon_32 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 16762104481509965138),
                    icon_64 =
                        new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(
                            FileTypes.IMG_DDS, 0, 16762109979068106219),
                    pack_type = GamePackType.Unknown,
                    webstore_id = "mac-pc-download-base-game-standard-edition",
                    pack_release_order = 4096
                }
            };
        }



    }
}
