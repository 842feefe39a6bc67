namespace Sims4.GameData.PackageHelper
{
    /// <summary>
    /// Enumeration of DBPF file type IDs common to recent Sims 4 builds.
    /// </summary>
    /// <remarks>
    /// Known file types decoded from the resource map
    /// and Hash64 strings included in the outdated Sims 4 Studio
    /// and from testing and player mod package inspection for new or updated types.
    /// </remarks>
    public enum CommonFileTypes : uint
    {
        /// <summary> Uninitialized value. </summary>
        NONE = 0,

        /// <summary> Uninitialized or unknown bad value. </summary>
        INVALID = 0xFFFFFFFF,

        /// <summary> 3D model. </summary>
        MODEL = 23466547,

        /// <summary> 3D skeleton. </summary>
        RIG = 2393838558,

        /// <summary> 3D object effects footprint.
        /// Also known as "Build/Buy Ground/Terrain Painting" when
        /// used as an object effects footprint. </summary>
        FOOTPRINT = 3548561239,

        /// <summary> Slot. </summary>
        SLOT = 3540272417,

        /// <summary> Object definition. </summary>
        OBJECTDEFINITION = 3235601127,

        /// <summary> Object catalog. </summary>
        OBJCATALOG = 832458525,

        /// <summary> Magazine collection. </summary>
        MAGAZINECOLLECTION = 1946487583,

        /// <summary> Graphics processing initialization parameters. </summary>
        GPINI = 2249506521,

        /// <summary> PNG image. </summary>
        PNG = 796721156,

        /// <summary> PNG image. Duplicate of PNG. </summary>
        PNG2 = 3616767248,

        /// <summary> TGA image. </summary>
        TGA = 796721158,

        /// <summary> State machine. </summary>
        STATEMACHINE = 47570707,

        /// <summary> Object model and mapping file.</summary>
        PROPX = 968010314,

        /// <summary> Event video cut-scene in VP6 format. </summary>
        VP6 = 929579223,

        /// <summary> Binary Clip region map. </summary>
        BC_CACHE = 479834948,

        /// <summary> Animation clip cache. </summary>
        AC_CACHE = 3794048034,

        /// <summary> XML media effects (expected to be XML). </summary>
        XML = 53690476,

        /// <summary> Track mask for a clip. May also be XML. </summary>
        TRACKMASK = 53633251,

        /// <summary> Animation clip tracks data. </summary>
        CLIP = 1797309683,

        /// <summary> Animation clip header. </summary>
        CLIP_HEADER = 3158986820,

        /// <summary> Object definition list. Usage is unclear. </summary>
        OBJDEF = 3625704905,

        /// <summary> Sim bio and trait and Aspiration information. </summary>
        SIMINFO = 39769844,

        /// <summary> Item catalog entry. </summary>
        CASPART = 55242443,

        /// <summary> 3D model diffuse texture. </summary>
        SKINTONE = 55867754,

        /// <summary> Combined tuning data or "tdesc" (and "tunings").</summary>
        COMBINED_TUNING = 1659456824,

        /// <summary> Data for a specific type used by Sims 4 internal tools.
        /// Not actually a DBPF standard type. </summary>
        DATA = 1415235194,

        /// <summary> Information about "permanent" adult content flags. </summary>
        ITUN = 62078431,

        /// <summary> Image as DirectDraw Surface. </summary>
        DDS = 11720834,

        /// <summary> Animation walk style. </summary>
        WALKSTYLE = 666901909,

        /// <summary> Household description. </summary>
        HOUSEHOLD_DESCRIPTION = 1923050575,

        /// <summary> World region description. </summary>
        REGION_DESCRIPTION = 3596464121,

        /// <summary> Playable Gallery/world description. </summary>
        WORLD_DESCRIPTION = 2793466443,

        /// <summary> Lot description. </summary>
        LOT_DESCRIPTION = 26488364,

        /// <summary> Build/Buy pool trim. </summary>
        FRIEZE = 2690089244,

        /// <summary> Build/Buy block. </summary>
        BLOCK = 127102176,

        /// <summary> Build/Buy ceiling railing. </summary>
        CEILING_RAILING = 1057772186,

        /// <summary> Build/Buy fence. </summary>
        FENCE = 68746794,

        /// <summary> Build/Buy floor trim. </summary>
        FLOOR_TRIM = 2227319321,

        /// <summary> Build/Buy floor pattern. </summary>
        FLOOR_PATTERN = 3036111561,

        /// <summary> Build/Buy pool trim. </summary>
        POOL_TRIM = 2782919923,

        /// <summary> Build/Buy roof model. </summary>
        ROOF = 2448276798,

        /// <summary> Build/Buy roof trim. </summary>
        ROOF_TRIM = 2956008719,

        /// <summary> Build/Buy roof pattern. </summary>
        ROOF_PATTERN = 4058889606,

        /// <summary> Build/Buy stairs model. </summary>
        STAIRS = 2585840924,

        /// <summary> Build/Buy ladder model. </summary>
        LADDER = 3423141965,

        /// <summary> Build/Buy railing or stairs or terrain railing. </summary>
        RAILING = 471658999,

        /// <summary> Paint and so on style information. </summary>
        STYLE = 2673671952,

        /// <summary> Build/Buy wall model. </summary>
        WALL = 2438063804,

        /// <summary> Build/Buy wall pattern. </summary>
        WALL_PATTERN = 3589339425,

        /// <summary> Unknown use. </summary>
        GENERIC_MTX = 2885921078,

        /// <summary> Unknown use. </summary>
        TRAY_METADATA = 713711138,

        /// <summary> Build/Buy half wall trim. </summary>
        HALFWALL_TRIM = 2851789917,

        /// <summary> Unknown use. </summary>
        MTX_BUNDLE = 2377243942,

        /// <summary> Build/Buy wall trim. </summary>
        DECOTRIM = 332336850,

        /// <summary> Build/Buy fence trim. </summary>
        FENCE_TRIM = 3886917533,

        /// <summary> Build/Buy column of pillar. </summary>
        COLUMN_PILLAR = 493744591,

        /// <summary> Build/Buy foundation model. </summary>
        FOUNDATION = 799971390,

        /// <summary> Build/Buy terraon texture pattern. </summary>
        TERRAIN_PATTERN = 4283826444,

        /// <summary> Build/Buy Ground/Terrain Painting. </summary>
        TERRAIN_PAINT = 3955994988,

        /// <summary> Build/Buy wall trim. </summary>
        WALL_TRIM = 4264756878,

        /// <summary> Build/Buy platform. </summary>
        PLATFORM = 2579526276,

        /// <summary> Item catalog entry trim. </summary>
        TRIM = 1992095756,

        /// <summary> Sim mood data. </summary>
        MOOD = 3128647864,

        /// <summary> Buff visual data. </summary>
        BUFF = 1612179606,

        /// <summary> Sim trait data. </summary>
        TRAIT = 3412057543,

        /// <summary> Sim aspiration data. </summary>
        ASPIRATION = 683034229,

        /// <summary> Sim aspiration track data. </summary>
        ASPIRATION_TRACK = 3223387309,

        /// <summary> Sim objective data. </summary>
        OBJECTIVE = 6899006,

        /// <summary> Body geometry mesh (or level of detail mesh). </summary>
        MESH = 22681673,

        /// <summary> 3D model material. </summary>
        MATD = 30467933,

        /// <summary> Unedited HILO/HBAO rendering utility technique 1 model or sample. </summary>
        CTHB = 1008398834,

        /// <summary> Unedited HILO/HBAO rendering utility technique 2 model or sample. </summary>
        OTHB = 1009419847,

        /// <summary> String table in a local or language pack package. </summary>
        STBL = 570775514,

        /// <summary> 3D geometry model sample or bind pose skeleton (ambiguous, rendering inspection is helpful). </summary>
        MLOD = 30478132,

        /// <summary> Image as LITE (.yeti file) file. Unknown use. </summary>
        LITE = 62178845,

        /// <summary> Unedited HILO/HBAO rendering utility technique 3 model or sample. </summary>
        RMAP = 2887187436,

        /// <summary> Image as texture file. Unknown use. </summary>
        TXTR = 877907861,

        /// <summary> Image as texture file maybe. Unknown use. </summary>
        TXTM = 3129306232,

        /// <summary> Build/Buy mode blueprint image file. </summary>
        BLUEPRINT_IMAGE = 3543935006,

        /// <summary> Build/buy modular piece file. </summary>
        MODULAR_PIECE = 2688883901,

        /// <summary> Packaged create-a-Sim, build/buy, or so on resource or file. </summary>
        SOURCEOBJECT = 20281636,

        /// <summary> Ceiling key file. </summary>
        KEYS = 23462796,

        /// <summary> Curated object classification entity. </summary>
        CPRE = 3936561885,

        /// <summary> Script. </summary>
        SCPT = 2635774068,

        /// <summary> Populated instance script module. </summary>
        SMOD = 3321263678
    }
}
