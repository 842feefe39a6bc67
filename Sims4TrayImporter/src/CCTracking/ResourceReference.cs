/*
 * Pairs a resource key (type, group, instance) with an optional package index entry and the file
 * that holds it. Constructors that take no entry set Entry to IndexEntry.Empty and FileSource to
 * null. Those that take an entry but no key build the key from the entry's mType, mGroup and
 * FullInstance. Equality and hashing use only the key and the file, so changing Entry does not
 * move an instance within a hash set.
 */
using System;

namespace Sims4TrayImporter.CCTracking
{
    internal class ResourceReference
    {
        public ResourceReference(UInt32 t, UInt32 g, UInt64 i)
        {
            this.Key = new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(t, g, i);
            this.Entry = Sims4.GameData.Package.IndexEntry.Empty;
            this.FileSource = null;
        }

        public ResourceReference(DRASANEX.Sims4.Network.ResourceKeys.ResourceKey key)
        {
            this.Key = key;
            this.Entry = Sims4.GameData.Package.IndexEntry.Empty;
            this.FileSource = null;
        }

        public ResourceReference(Sims4.GameData.Package.IndexEntry entry, FileSource file)
        {
            this.Key = new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(entry.mType, entry.mGroup, entry.FullInstance);
            this.Entry = entry;
            this.FileSource = file;
        }

        public ResourceReference(UInt32 t, UInt32 g, UInt64 i, Sims4.GameData.Package.IndexEntry entry, FileSource file)
        {
            this.Key = new DRASANEX.Sims4.Network.ResourceKeys.ResourceKey(t, g, i);
            this.Entry = entry;
            this.FileSource = file;
        }

        public ResourceReference(DRASANEX.Sims4.Network.ResourceKeys.ResourceKey key, Sims4.GameData.Package.IndexEntry entry, FileSource file)
        {
            this.Key = key;
            this.Entry = entry;
            this.FileSource = file;
        }

        public DRASANEX.Sims4.Network.ResourceKeys.ResourceKey Key { get; }
        public Sims4.GameData.Package.IndexEntry Entry { get; set; }
        public FileSource FileSource { get; set; }

        public override int GetHashCode()
        {
            // XORs the key hash with the file hash, and a null file adds 0. The entry is left out
            // so the hash agrees with Equals.
            return this.Key.GetHashCode() ^ (this.FileSource == null ? 0 : this.FileSource.GetHashCode());
        }

        public override bool Equals(object obj)
        {
            if (obj is ResourceReference reference)
            {
                // The object casts make the file check reference identity, so two distinct
                // FileSource instances never match here.
                if (reference != null && this.Key == reference.Key && (object)this.FileSource == (object)reference.FileSource)
                {
                    return true;
                }
            }
            else
            {
                // Any other object, null included, falls back to object.Equals, which is reference
                // identity and so returns false for them.
                return base.Equals(obj);
            }
            return false;
        }

        public override string ToString()
        {
            return this.Key.ToString();
        }
    }
}
