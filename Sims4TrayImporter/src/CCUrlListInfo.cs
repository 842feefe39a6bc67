/*
 * Base for named URL lists such as creators and sets: it keeps a name, an optional display name
 * that falls back to it, the URLs and flags, and orders instances by display name. Public
 * constructors validate the name through the Name property, while the protected one bypasses that
 * check for placeholders.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sims4TrayImporter
{
    abstract class CCUrlListInfo : IComparable<CCUrlListInfo>
    {
        string _displayName;
        string _name;
        /// <summary>
        /// This constructor writes the fields directly, so Name may be null here. It always sets
        /// NotLinked, and sets ReadOnly when readOnly is true.
        /// </summary>
        protected CCUrlListInfo(string name, string displayName, bool readOnly = true)
        {
            _name = name;
            _displayName = displayName;
            Flags = readOnly ? CCUrlListFlags.ReadOnly | CCUrlListFlags.NotLinked : CCUrlListFlags.NotLinked;
        }
        public CCUrlListInfo(string name, params CCUrl[] urls)
        {
            Name = name;
            Urls = new List<CCUrl>(urls);
        }
        public CCUrlListInfo(string name)
        {
            Name = name;
        }
        public CCUrlListInfo(string name, string displayName, params CCUrl[] urls)
        {
            Name = name;
            // A blank display name is not stored, so DisplayName keeps falling back to Name.
            if (!string.IsNullOrWhiteSpace(displayName))
            {
                DisplayName = displayName;
            }
            Urls = new List<CCUrl>(urls);
        }
        public CCUrlListInfo(string name, string displayName)
        {
            Name = name;
            if (!string.IsNullOrWhiteSpace(displayName))
            {
                DisplayName = displayName;
            }
        }
        public CCUrlListInfo()
        {
        }
        public string Name { get { return _name; } set { if (string.IsNullOrWhiteSpace(value)) throw new ArgumentException("'Name' cannot be empty.", "value"); _name = value; } }
        public string DisplayName { get { return _displayName ?? Name; } set { _displayName = value; } }
        public List<CCUrl> Urls { get; set; }
        public CCUrlListFlags Flags { get; set; }

        /// <summary>
        /// Sorts by the numeric Roles value and returns the first URL not marked broken; if all are
        /// broken, the lowest-Roles one is returned anyway. A null or empty list gives null.
        /// </summary>
        public CCUrl FirstUrl { get { return (Urls?.Count ?? 0) > 0 ? Urls.OrderBy(k => k.Roles).Where(k => k.State != CCUrlState.Broken).FirstOrDefault() ?? Urls.OrderBy(k => k.Roles).FirstOrDefault() : null; } }

        public override int GetHashCode()
        {
            // Hashes the stored display name, or the name when that is null; both null gives 0.
            return _displayName == null && _name == null ? 0 : (_displayName ?? _name).GetHashCode();
        }

        public int CompareTo(CCUrlListInfo other)
        {
            // A null comparand sorts before this instance; otherwise order follows
            // culture-sensitive comparison of DisplayName.
            if (other == null) return 1;
            if (other.DisplayName == DisplayName && other._name == _name) return 0;
            return string.Compare(DisplayName, other.DisplayName);
        }
    }
}
