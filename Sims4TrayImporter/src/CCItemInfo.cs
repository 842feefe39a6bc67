/*
 * Holds what is known about one custom content item: identity, package location, names, creator,
 * homepages, tagging data and related items. An assigned resource key reference becomes the source
 * of the instance key and package path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DRASANEX.Sims4.Network.ResourceKeys;

namespace Sims4TrayImporter
{
    class CCItemInfo
    {
        CCTracking.ResourceKeyRef _key = null;
        ResourceKey _instance = null;
        string _package = null;

        /// <summary>
        /// While Key is non-null, Instance and Package read from it and their setters do nothing,
        /// so values stored earlier stay hidden until Key is null again.
        /// </summary>
        public CCTracking.ResourceKeyRef Key { get { return _key; } set { _key = value; } }
        public ResourceKey Instance
        {
            get { return (_key == null) ? _instance : _key.Key; }
            set { if (_key == null) { _instance = value; } }
        }
        public string Name { get; set; }
        public string ObjectName { get; set; }
        public string ObjectCategory { get; set; }
        public string ObjectType { get; set; }
        public string Package { get { return (_key == null) ? _package : _key.Location; } set { if (_key == null) { _package = value; } } }
        public string CollectionName { get; set; }
        public CCCreatorInfo Collection { get; set; }
        /// <summary>
        /// Setting creates a creator when none exists; both branches go through the Name setter,
        /// which rejects null or whitespace with an ArgumentException.
        /// </summary>
        [Obsolete]
        public string CreatorName { get { return Creator?.Name; } set { if (Creator == null) { Creator = new CCCreatorInfo(value); } else { Creator.Name = value; } } }
        public CCCreatorInfo Creator { get; set; }
        /// <summary>
        /// Prefers a non-null first Homepages entry; otherwise takes the creator URL with the
        /// lowest Roles value that is not broken, falling back to the lowest overall, returned with
        /// its marker prefix from CCUrl.ToString.
        /// </summary>
        public string FirstHomepage { get { if (Homepages != null && Homepages.Count > 0 && Homepages[0] != null) { return Homepages[0].ToString(); } else if (Creator != null && (Creator.Urls?.Count ?? 0) > 0) { var u = Creator.Urls.Where(k => k.State != CCUrlState.Broken).OrderBy(k => k.Roles).FirstOrDefault() ?? Creator.Urls.OrderBy(k => k.Roles).FirstOrDefault(); return u?.ToString(); } return null; } }
        public IList<Uri> Homepages { get; set; }
        public ulong TAGGroup { get; set; }
        public uint TAGCategory { get; set; }
        public object TAGData { get; set; }
        public IList<CCItemInfo> Connected { get; set; }
        public bool IsOverride { get; set; }
        public Stream ImageSource { get; set; }
        public CCItemInfoFlags Flags { get; set; }
        public object Tag { get; set; }
    }
}
