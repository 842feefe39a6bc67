using DRASANEX.Sims4.Persistence.FileSerialization;
using Sims4.Common.Enums;
using Sims4.GameData.Enums;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Sims4TrayImporter.CCTracking
{
    using SimData = DRASANEX.Sims4.Persistence.FileSerialization.SimData; // namespace Sims4TrayImporter.SimData hides the class
#pragma warning disable // Obsolete
    /// <summary>
    /// Both fields start as the same list instance. Filters must assign a new list to
    /// AvailableKeyRefs rather than edit it in place, or AllAvailableKeyRefs changes too and Reset
    /// has nothing to restore.
    /// </summary>
    internal class CCFilterKeyRefs
    {
        public List<ResourceKeyRef> AllAvailableKeyRefs;
        public List<ResourceKeyRef> AvailableKeyRefs;

        public CCFilterKeyRefs(List<ResourceKeyRef> items)
        {
            AvailableKeyRefs = AllAvailableKeyRefs = items;
        }

        public void Reset()
        {
            AvailableKeyRefs = AllAvailableKeyRefs;
        }
    }

    internal class CCFilterOptions
    {
        public uint? Category = null;
        public SimData Sim = null;
        public OccultType? OccultType;
        public OutfitCategory? Outfit;
        public int? OutfitIndex;

        /// <summary>
        /// Clears the category, sim and outfit selection; OccultType keeps its value.
        /// </summary>
        public void Reset()
        {
            Category = null;
            Sim = null;
            Outfit = null;
            OutfitIndex = null;
        }
    }

#if false // duplicate: the fuller interface in CCTrackerDefs.cs is built
    internal interface ICCFilterOptionItem
    {
        string Name { get; }
        string DisplayText { get; set; }
        object Value { get; }
        bool IsSelected { get; set; }
        bool IsDefault { get; }
    }
#endif

    /// <summary>
    /// Equality and hashing use only Name and Value. Changing DisplayText, IsSelected or IsDefault
    /// never makes two items unequal.
    /// </summary>
    [DebuggerDisplay("name: {Name}, text: {DisplayText}, value: {Value}")]
    internal class CCFilterOptionItem<T> : ICCFilterOptionItem, IEquatable<CCFilterOptionItem<T>>
    {
        public CCFilterOptionItem(string name, string text, T value, bool isDefault = false)
        {
            this.Name = name;
            this.DisplayText = text;
            this.Value = value;
            this.IsDefault = isDefault;
        }

        public string Name { get; }
        public string DisplayText { get; set; }
        public T Value { get; }
        object ICCFilterOptionItem.Value => Value;
        public bool IsDefault { get; }
        public bool IsSelected { get; set; }

        public override bool Equals(object obj)
        {
            return Equals(obj as CCFilterOptionItem<T>);
        }

        /// <summary>
        /// CCFilterOptionList.SetProperty goes through object.Equals, which reaches this overload.
        /// Selecting a different instance with the same Name and Value raises no change events.
        /// </summary>
        public bool Equals(CCFilterOptionItem<T> other)
        {
            return other != null &&
                   Name == other.Name &&
                   EqualityComparer<T>.Default.Equals(Value, other.Value);
        }

        /// <summary>
        /// Mixes the same two fields that Equals compares, so equal items always hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = -244751520;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Name);
            hashCode = hashCode * -1521134295 + EqualityComparer<T>.Default.GetHashCode(Value);
            return hashCode;
        }


    }
#pragma warning restore
}
