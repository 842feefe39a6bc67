/*
 * Holds one FileTreeCache per content origin in five fixed slots, reachable through a named
 * property, the indexer or an origin switch. Every write, whether through a property or the
 * indexer, goes through SetOrigin, which stores the field and also mirrors the value into a
 * dictionary keyed by origin. Reads come straight from the fields.
 */
using System;
using System.Collections.Generic;

namespace Sims4TrayImporter.CCTracking
{
    class ContentCache
    {
        private FileTreeCache _commons = null;
        private FileTreeCache _deltas = null;
        private FileTreeCache _packs = null;
        private FileTreeCache _userMods = null;
        private FileTreeCache _customs = null;

        /// <summary>
        /// Mirror of the five slots, filled by SetOrigin and presized for five origins.
        /// </summary>
        Dictionary<FileOrigin, FileTreeCache> _origins = new Dictionary<FileOrigin, FileTreeCache>(5);

        public ContentCache()
            : base()
        {
        }

        /// <summary>
        /// Fixed at the number of slots, not the number of caches set; unset slots still count.
        /// </summary>
        public int Count => 5;

        public FileTreeCache Commons { get => _commons; set => SetOrigin(FileOrigin.Common, value); }
        public FileTreeCache Deltas { get => _deltas; set => SetOrigin(FileOrigin.Deltas, value); }
        public FileTreeCache Packs { get => _packs; set => SetOrigin(FileOrigin.Packs, value); }
        public FileTreeCache UserMods { get => _userMods; set => SetOrigin(FileOrigin.UserMods, value); }
        public FileTreeCache Customs { get => _customs; set => SetOrigin(FileOrigin.Custom, value); }

        public FileTreeCache this[FileOrigin key]
        {
            get => GetOrigin(key);
            set => SetOrigin(key, value);
        }

        public FileTreeCache GetOrigin(FileOrigin origin)
        {
            switch (origin)
            {
                case FileOrigin.Common: return _commons;
                case FileOrigin.Deltas: return _deltas;
                case FileOrigin.Packs: return _packs;
                case FileOrigin.UserMods: return _userMods;
                case FileOrigin.Custom: return _customs;
                // Any other origin value yields null here rather than throwing, unlike SetOrigin.
                default: return null;
            }
        }

        /// <summary>
        /// Reads through the properties and returns true only when the slot holds a cache, so a
        /// known but unset origin also gives false.
        /// </summary>
        public bool TryGetOrigin(FileOrigin origin, out FileTreeCache fileCache)
        {
            switch (origin)
            {
                case FileOrigin.Common: fileCache = Commons; break;
                case FileOrigin.Deltas: fileCache = Deltas; break;
                case FileOrigin.Packs: fileCache = Packs; break;
                case FileOrigin.UserMods: fileCache = UserMods; break;
                case FileOrigin.Custom: fileCache = Customs; break;
                default: fileCache = null; break;
            }
            return fileCache != null;
        }

        public void SetOrigin(FileOrigin origin, FileTreeCache fileCache)
        {
            switch (origin)
            {
                case FileOrigin.Common: _commons = fileCache; break;
                case FileOrigin.Deltas: _deltas = fileCache; break;
                case FileOrigin.Packs: _packs = fileCache; break;
                case FileOrigin.UserMods: _userMods = fileCache; break;
                case FileOrigin.Custom: _customs = fileCache; break;
                // Unknown origins throw, so the indexer setter throws for them too.
                default: throw new Exception();
            }
            // Recreates the mirror if it is null, then stores the value even when that value is
            // null.
            if (_origins == null) _origins = new Dictionary<FileOrigin, FileTreeCache>();
            _origins[origin] = fileCache;
        }

        /// <summary>
        /// Yields all five slots in this order, Deltas first and Commons third, including null for
        /// unset slots, so callers must skip nulls.
        /// </summary>
        public IEnumerable<FileTreeCache> GetAllOrigins()
        {
            yield return _deltas;
            yield return _packs;
            yield return _commons;
            yield return _userMods;
            yield return _customs;
        }

        [Obsolete]
        internal void EnableMonitors(bool enable = true)
        {
        }

        public bool ShouldUpdateCache { get; set; }

    }
}
