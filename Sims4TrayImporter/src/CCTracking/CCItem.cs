/*
 * Represents one entry of the tracked-content tree. An item belongs to a CCGroup, may hang under a
 * parent item, and carries its references, flags, list-view row and child lists. File details live
 * in the nested CCItemFileInfo, which an item inherits from its nearest ancestor that has one.
 */
using DRASANEX.Sims4.Network.ResourceKeys;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace Sims4TrayImporter.CCTracking
{
    [DebuggerDisplay("Name = {Name}, Items.Count = {Items?.Count ?? 0}")]
    internal class CCItem
    {
        public CCItem(CCGroup group)
        {
            Group = group;
        }

        public CCItem(CCGroup group, CCItem parent)
        {
            Group = group;
            Parent = parent;
        }

        /// <summary>
        /// Reaches the list through the group, so it is null whenever Group is null.
        /// </summary>
        public CCList OwnerList { get => Group?.OwnerList; }

        public CCGroup Group { get; set; }

        public CCItem Parent { get; set; }

        internal int OriginalIndex { get; set; }


        public string Name { get; set; }

        public string DisplayName { get; set; }

        public ResourceKeyRef ReferenceOLD { get; set; }

        public CCTrackerItem Reference { get; set; }
        public CCModsItem CCItemInfo { get; set; }


        public bool IsSelected { get; set; }
        public bool IsVisible { get; set; }
        public bool IsFile { get; set; }
        public bool IsContent { get; set; }
        public bool IsAdditional { get; set; }

        /// <summary>
        /// The getter walks up the Parent chain until some item has its own file info. Assigning
        /// null here restores inheritance from the parent.
        /// </summary>
        public CCItemFileInfo FileInfo { get => _fileInfo ?? Parent?.FileInfo; set => _fileInfo = value; }
        public bool Exists { get; set; }


        public List<CCItem> Items { get; set; }
        public List<CCItem> SubItems { get; set; }



        public ListViewItem View { get; set; }

        public CCItemFlags Flags { get; set; }

        public override int GetHashCode() => (this.Name ?? "").GetHashCode();

        /// <summary>
        /// Unlike the group's version, this does no null checks: this item, each child and each
        /// grandchild must have a non-null Items list, or enumeration throws.
        /// </summary>
        public IEnumerable<CCItem> EnumerateAllItems()
        {
            foreach (var item in this.Items)
            {
                yield return item;

                foreach (var subitem in item.Items)
                {
                    yield return subitem;

                    foreach (var grandchild in subitem.Items)
                    {
                        yield return grandchild;
                    }
                }
            }
        }



        private CCItemFileInfo _fileInfo;

        public class CCItemFileInfo : IEquatable<CCItemFileInfo>
        {
            public CCItemFileInfo(string name)
            {
                // A null name throws at once. An empty or blank name is accepted, but it makes
                // Exists return false.
                Name = name ?? throw new ArgumentNullException(nameof(name));
            }

            public string Name { get; }
            public DateTime LastWriteTime { get; set; }
            public long Length { get; set; }


            public bool Exists() => !string.IsNullOrWhiteSpace(Name) && File.Exists(Name);
            public bool GetCRC() => throw new NotSupportedException();


            public override bool Equals(object obj)
            {
                return Equals(obj as CCItemFileInfo);
            }

            /// <summary>
            /// Two file infos are equal when their Name paths match ignoring case; LastWriteTime
            /// and Length play no part. GetHashCode uses the same case-insensitive comparer, so
            /// equal paths hash alike.
            /// </summary>
            public bool Equals(CCItemFileInfo other)
            {
                return other != null && StringComparer.OrdinalIgnoreCase.Equals(Name, other.Name);
            }

            public override int GetHashCode()
            {
                return 539060726 + StringComparer.OrdinalIgnoreCase.GetHashCode(Name);
            }
        }
    }
}
