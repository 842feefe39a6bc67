/*
 * Holds font-scaling helpers and a cached description of game packs. FontHelper scales a font size
 * by a factor and by default snaps the result to a whole number of pixels at 96 DPI.
 * GamePackDescription.FromGamePackInfo turns a GamePackInfo into a description with a resolved
 * title, a store link and its icon_32 image. It caches descriptions by pack id string and decoded
 * icons by resource key, in static dictionaries that last for the whole process.
 */
using System;
using System.Drawing;
using System.Linq;
using DRASANEX.Sims4.Network.ResourceKeys;
using Sims4.Common.Enums;
using Sims4.GameData.PackageHelper;
using ResourceKey = DRASANEX.Sims4.Network.ResourceKeys.ResourceKey;

namespace Sims4TrayImporter.Helpers
{
    static class FontHelper
    {
        /// <summary>
        /// With round set, size × percent is converted to pixels (points ÷ 0.75), rounded, and
        /// converted back to points. For example, 9 pt at 1.25 gives 15 px, which is 11.25 pt; 8.25
        /// pt at 1.1 gives 12.1 px, which rounds to 12 px, or 9 pt. basefont itself is returned
        /// when percent is 1 or the rounded size is unchanged, so the result isn't always a new
        /// Font.
        /// </summary>
        public static Font ScaleFont(Font basefont, Single percent = 1f, bool round = true)
        {
            if (percent != 1.0f)
            {
                if (round)
                {
                    float resfontsize = (float)(Math.Round((basefont.Size * percent) / 0.75f) / 96.0 * 72.0);

                    if (resfontsize != basefont.Size)
                    {
                        return new Font(basefont.FontFamily, resfontsize, basefont.Style);
                    }
                }
                else return new Font(basefont.FontFamily, basefont.Size * percent, basefont.Style);
            }

            return basefont;
        }

        /// <summary>
        /// Applies the same computation as ScaleFont to a bare size and returns the input when
        /// percent is 1 or rounding leaves it unchanged.
        /// </summary>
        public static float GetScaledSize(float fontSize, Single percent = 1f, bool round = true)
        {
            if (percent != 1.0f)
            {
                if (round)
                {
                    float resfontsize = (float)(Math.Round((fontSize * percent) / 0.75f) / 96.0 * 72.0);

                    if (resfontsize != fontSize)
                    {
                        return resfontsize;
                    }
                }
                else return fontSize * percent;
            }
            return fontSize;
        }
    }

    /// <summary>
    /// The icons of a game pack (GamePackDescription.ImageList).
    /// </summary>
    internal class ImageCollection
    {
        public System.Collections.Generic.List<System.Drawing.Image> Images { get; } = new System.Collections.Generic.List<System.Drawing.Image>();
    }

    internal class GamePackDescription
    {
        /// <summary>
        /// A lazily built map from upper-case enum names to GamePackID, used to turn pack id
        /// strings into enum values.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, GamePackID> enumGamePackIDs;
        /// <summary>
        /// Filled by FromGamePackInfo and never emptied in this class.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, GamePackDescription> sCachedDescriptions;
        private static System.Collections.Generic.Dictionary<ResourceKey, System.Drawing.Image> sCachedImages;

        public GamePackID PackId { get; set; }
        public Sims4.Common.Enums.GamePackType PackType { get; set; }
        public int ReleaseOrder { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Url { get; set; }

        private ImageCollection images;
        /// <summary>
        /// The getter never returns null: a missing collection, including one set to null, is
        /// created on first read. Ids works the same way.
        /// </summary>
        public ImageCollection ImageList { get { return images ?? (images = new ImageCollection()); } set { images = value; } }

        private System.Collections.Generic.List<ulong> ids;
        public System.Collections.Generic.List<ulong> Ids { get { return ids ?? (ids = new System.Collections.Generic.List<ulong>()); } set { ids = value; } }

        /// <summary>
        /// Copies references, so the clone shares ImageList and Ids with the original, and changes
        /// to either's images or ids show in both.
        /// </summary>
        public GamePackDescription Clone()
        {
            return new GamePackDescription()
            {
                PackId = this.PackId,
                PackType = this.PackType,
                Name = this.Name,
                Title = this.Title,
                Description = this.Description,
                Url = this.Url,
                ImageList = this.ImageList,
                Ids = this.Ids,
                ReleaseOrder = this.ReleaseOrder,
            };
        }

        /// <summary>
        /// Hashing and equality use PackId alone, so descriptions with different titles but the
        /// same pack are equal. Comparing with anything that isn't a GamePackDescription falls back
        /// to reference equality.
        /// </summary>
        public override int GetHashCode()
        {
            return this.PackId.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            var gpd = obj as GamePackDescription;
            return gpd != null ? gpd.PackId == this.PackId : base.Equals(obj);
        }

        public override string ToString()
        {
            if ((this.Ids?.Count ?? 0) > 0)
                return string.Format("Id: {0}, Type: {1}, Title: {2}, Url: {3}, Ids.Count: {4}", this.PackId, this.PackType, this.Title, this.Url, this.Ids.Count);

            return string.Format("Id: {0}, Type: {1}, Title: {2}, Url: {3}", this.PackId, this.PackType, this.Title, this.Url);
        }

        /// <summary>
        /// Returns the cached description for the pack id, building it on the first request. Later
        /// calls get the same instance, so changing it affects every caller.
        /// </summary>
        public static GamePackDescription FromGamePackInfo(GamePackHelper.GamePackInfo gamepackinfo)
        {
            if (gamepackinfo == null) throw new ArgumentNullException("gamepackinfo");

            if (sCachedDescriptions == null) sCachedDescriptions = new System.Collections.Generic.Dictionary<string, GamePackDescription>();
            if (sCachedImages == null) sCachedImages = new System.Collections.Generic.Dictionary<ResourceKey, System.Drawing.Image>();

            GamePackDescription gpd;

            if (!sCachedDescriptions.TryGetValue(gamepackinfo.packId, out gpd))
            {
                if (enumGamePackIDs == null) enumGamePackIDs = ((GamePackID[])Enum.GetValues(typeof(GamePackID))).ToDictionary(k => k.ToString().ToUpperInvariant(), v => v);

                GamePackID id;
                // An unknown id string leaves id at GamePackID's default value, and that value
                // then becomes PackId and Name.
                var known = enumGamePackIDs.TryGetValue(gamepackinfo.packId, out id);

                string title = null;

                // BASE takes its title from filter_name, or from the enum name when that is 0.
                // Other packs use credits_title, or the raw id string when that is 0.
                if (gamepackinfo.packId == "BASE")
                    title = gamepackinfo.filter_name == 0x00 ? id.ToString() : ResourceFinder.Default.FindLocaleString(gamepackinfo.filter_name);
                else
                    title = gamepackinfo.credits_title == 0x00 ? gamepackinfo.packId : ResourceFinder.Default.FindLocaleString(gamepackinfo.credits_title);

                LocaleStringFinder3.GetString(gamepackinfo.filter_name);

                if (known)
                {
                    // For known packs whose title is empty or just the enum name, credits_title is
                    // looked up again with the extra true argument.
                    if (string.IsNullOrWhiteSpace(title) || title == id.ToString())
                    {
                        if (gamepackinfo.credits_title != 0x00) title = ResourceFinder.Default.FindLocaleString(gamepackinfo.credits_title, true);
                    }
                }

                ImageCollection coll = new ImageCollection();

                // Only icon_32 is loaded. On a cache miss it searches the
                // ClientDeltaBuild?.package files directly in the Data folder and decodes the DDS
                // resource. A key that isn't found isn't cached, so it is searched again next time
                // and no image is added.
                foreach (var rk in new ResourceKey[] { gamepackinfo.icon_32 })
                {
                    if (!sCachedImages.TryGetValue(rk, out System.Drawing.Image image))
                    {
                        ResourceReference rr = ResourceFinder3.Default.Find(ResourceFinder3.GetPackageFiles(GameDirectories.Data, System.IO.SearchOption.TopDirectoryOnly, "ClientDeltaBuild?.package"), rk.Type, rk.Group, rk.Instance);

                        if (rr != null && !rr.Entry.IsEmpty)
                        {
                            using (var stream = rr.GetResource())
                            {
                                var ddsfile = Sims4.GameData.Resources.DDSFile.LoadFrom(stream);
                                sCachedImages[rk] = image = ddsfile.GetImage();
                            }
                        }
                    }

                    if (image != null) coll.Images.Add(image);
                }

                gpd = new GamePackDescription()
                {
                    PackId = id,
                    PackType = gamepackinfo.pack_type,
                    Name = id.ToString().ToUpperInvariant(),
                    Title = title,
                    Url = "https://thesims.com/store/" + gamepackinfo.webstore_id,
                    ImageList = coll,
                    ReleaseOrder = gamepackinfo.pack_release_order
                };

                // Cached under the original pack id string, not the upper-cased enum name.
                sCachedDescriptions[gamepackinfo.packId] = gpd;
            }

            return gpd;
        }
    }
}
