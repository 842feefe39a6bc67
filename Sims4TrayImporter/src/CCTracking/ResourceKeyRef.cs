/*
 * Represents one resource key found at a location, with links to the reference that led to it, to
 * its dependencies and to duplicate references. Equality compares the key and the stored location,
 * ignoring case in the location. Two comparers let collections choose between that value equality
 * and reference identity. Origin is resolved on each read through a chain: an explicit origin,
 * then the file source, then the parent, and finally a rule on the instance number.
 */
using System;
using System.Collections.Generic;
using DRASANEX.Sims4.Network.ResourceKeys;

namespace Sims4TrayImporter.CCTracking
{

    class ResourceKeyRef : IEquatable<ResourceKeyRef>
    {
        /// <summary>
        /// An instance at or below this value resolves to Deltas when Origin has nothing else to go
        /// on.
        /// </summary>
        const ulong NOORIGIN_DLCMAXVALUE = 1048575UL;
        ResourceKey _key;
        string _location;
        /// <summary>
        /// The master holds the list, and other refs reach it through _duplicateMaster.
        /// </summary>
        List<ResourceKeyRef> _duplicates = null;
        ResourceKeyRef _duplicateMaster = null;
        FileOrigin? _origin = null;
        ResourceKeyRef _parent;
        List<ResourceKeyRef> _dependencyReferences = null;

        public class EqualityComparer : IEqualityComparer<ResourceKeyRef>
        {
            static public EqualityComparer Default { get; } = new EqualityComparer();
            public bool Equals(ResourceKeyRef x, ResourceKeyRef y)
            {
                if (x == null) return y == null;
                if (y == null) return false;
                return x.Equals(y);
            }
            public int GetHashCode(ResourceKeyRef obj)
            {
                if (obj == null) return 0;
                return obj.GetHashCode();
            }
        }

        public class EqualityRefComparer : IEqualityComparer<ResourceKeyRef>
        {
            static public EqualityRefComparer Default { get; } = new EqualityRefComparer();
            public bool Equals(ResourceKeyRef x, ResourceKeyRef y)
            {
                if (x == null) return y == null;
                if (y == null) return false;
                // Compares identity, but hashes by value, so equal-valued refs share a bucket and
                // are told apart only by this check.
                return ReferenceEquals(x, y);
            }
            public int GetHashCode(ResourceKeyRef obj)
            {
                if (obj == null) return 0;
                return obj.GetHashCode();
            }
        }
        public ResourceKeyRef(ResourceKey key, string path, ResourceKeyRef parent)
        {
            _parent = parent;
            _key = key;
            _location = path;
        }
        public ResourceKeyRef(ResourceKey key, string path)
        {
            _key = key;
            _location = path;
        }
        public ResourceKeyRef(uint type, uint group, ulong id, string path, ResourceKeyRef parent)
            : this(new ResourceKey(type, group, id), path, parent)
        {
        }
        public ResourceKeyRef(uint type, uint group, ulong id, string path)
            : this(new ResourceKey(type, group, id), path, null)
        {
        }
        public ResourceKeyRef()
        {
        }
        public ResourceKeyRef(uint type, uint group, ulong id, string path, ResourceKeyRef parent, FileOrigin? origin)
            : this(type, group, id, path, parent)
        {
            _origin = origin;
        }
        /// <summary>
        /// The path argument is not passed on, so Location falls back to the file source's full
        /// name; the constructor below does the same.
        /// </summary>
        public ResourceKeyRef(uint type, uint group, ulong id, string path, ResourceKeyRef parent, FileSource fileSource)
            : this(type, group, id, null, parent)
        {
            FileSource = fileSource;
        }
        public ResourceKeyRef(ResourceKey key, string path, ResourceKeyRef parent, FileSource fileSource)
            : this(key, null, parent)
        {
            FileSource = fileSource;
        }

        public ResourceKey Key
        {
            get => _key;
            set
            {
                _key = value;
            }
        }

        public string Location
        {
            // An explicitly stored location wins over the file source's path.
            get => _location ?? FileSource?.FullName;
            set => _location = value;
        }

        public FileSource FileSource { get; set; }

        public bool IsDuplicate { get; set; } = false;

        public bool HasDuplicates => _duplicates != null && _duplicates.Count > 0;

        public List<ResourceKeyRef> Duplicates
        {
            // A duplicate without its own list reads its master's list.
            get => _duplicates ?? _duplicateMaster?._duplicates;
            set => _duplicates = value;
        }

        public ResourceKeyRef DuplicateMaster
        {
            get => _duplicateMaster;
            set => _duplicateMaster = value;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ResourceKeyRef);
        }
        public bool Equals(ResourceKeyRef other)
        {
            if (other != null)
            {
                // Keys must be equal or both null, then the locations are compared ignoring case,
                // and two null locations are equal. This reads _location and not Location, so the
                // FileSource plays no part.
                if ((_key != null && _key.Equals(other._key)) || (_key == null && other._key == null))
                    return string.Equals(_location, other._location, StringComparison.OrdinalIgnoreCase);
            }
            return false;
        }
        public override int GetHashCode()
        {
            int hashCode = -983686014;
            // Built from the same parts that Equals compares; a null location hashes like an empty
            // string.
            hashCode = hashCode * -1521134295 + (_key == null ? 0 : _key.GetHashCode());
            return hashCode * -1521134295 + StringComparer.OrdinalIgnoreCase.GetHashCode(_location ?? "");
        }
        public override string ToString()
        {
            return _key != null ? _key.ToString() : base.ToString();
        }

        public bool Equals(ResourceKeyRef x, ResourceKeyRef y)
        {
            if (x == null) return y == null;
            if (y == null) return false;
            return x.Equals(y);
        }
        public int GetHashCode(ResourceKeyRef obj)
        {
            if (obj == null) return 0;
            return obj.GetHashCode();
        }
        public FileOrigin Origin
        {
            // Checks the explicit origin, then FileSource.Origin, then the parent's Origin,
            // walking up the chain and skipping a parent that is this ref, and finally the
            // instance rule. Example: with none of these set, instance 500 gives Deltas and
            // instance 2000000 gives None.
            get => _origin ?? FileSource?.Origin ?? ((_parent != null && _parent != this) ? _parent.Origin : (_key.Instance <= NOORIGIN_DLCMAXVALUE ? FileOrigin.Deltas : FileOrigin.None));
        }

        public ResourceKeyRef Parent
        {
            get => _parent;
            set => _parent = value;
        }

        [System.Obsolete]
        public List<ResourceKeyRef> ResourceKeyRefs => _dependencyReferences ?? (_dependencyReferences = new List<ResourceKeyRef>());
        public List<ResourceKeyRef> DependencyReferences => _dependencyReferences ?? (_dependencyReferences = new List<ResourceKeyRef>());
        /// <summary>
        /// Doesn't allocate, unlike DependencyReferences, which creates an empty list on first
        /// read.
        /// </summary>
        public bool HasDependencies => _dependencyReferences?.Count > 0;

        public ResourceContainers Containers { get; set; }

    }

}
