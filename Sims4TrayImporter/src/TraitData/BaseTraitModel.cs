/*
 * Holds a trait's identity, its localized text and its image, with fallback values that stand in
 * when the loaded ones are null. Nullable backing fields tell "not set" apart from explicit
 * values. Type, IsCustomContent and IsMissing compute defaults until they are assigned. Equality
 * and hashing use Id alone, so copies and reloaded instances compare equal.
 */
using System;
using System.Drawing;

namespace Sims4TrayImporter.TraitData
{
    public abstract class BaseTraitModel : ITraitModel, IEquatable<BaseTraitModel>
    {
        internal string displayName;
        internal string description;
        internal Image image;
        internal ulong? type;
        protected bool? isCC;
        protected bool? isMissing;

        public BaseTraitModel(ulong id)
        {
            Id = id;
        }

        /// <summary>
        /// Copies every field and property, including the nullable backing fields, so explicit
        /// flags carry over; the Image references are shared, not cloned.
        /// </summary>
        public BaseTraitModel(BaseTraitModel baseTrait)
        {
            Id = baseTrait.Id;
            Name = baseTrait.Name;
            displayName = baseTrait.displayName;
            description = baseTrait.description;
            image = baseTrait.image;
            DisplayNameHash = baseTrait.DisplayNameHash;
            DescriptionHash = baseTrait.DescriptionHash;
            ImageKey = baseTrait.ImageKey;
            type = baseTrait.type;
            IsPrimaryAspiration = baseTrait.IsPrimaryAspiration;
            IsAspirationBonus = baseTrait.IsAspirationBonus;
            isCC = baseTrait.isCC;
            isMissing = baseTrait.isMissing;
            IsLoaded = baseTrait.IsLoaded;
            FallbackDisplayName = baseTrait.FallbackDisplayName;
            FallbackDescription = baseTrait.FallbackDescription;
            FallbackImage = baseTrait.FallbackImage;
        }

        public ulong Id { get; set; }
        public string Name { get; set; }
        public virtual string DisplayName
        {
            // Returns the loaded value when it is non-null and the fallback otherwise; the setter
            // writes only the loaded field, so the fallback stays intact.
            get => displayName ?? FallbackDisplayName;
            set => displayName = value;
        }
        public virtual string Description
        {
            get => description ?? FallbackDescription;
            set => description = value;
        }
        public virtual Image Image
        {
            get => image ?? FallbackImage;
            set => image = value;
        }
        public uint DisplayNameHash { get; set; }
        public uint DescriptionHash { get; set; }
        public DRASANEX.Sims4.Network.ResourceKeys.ResourceKey ImageKey { get; set; }

        public virtual bool IsLotTrait { get; }
        public virtual bool IsSimTrait { get; }
        public virtual TraitType Type
        {
            // With no stored type the result is Invalid; otherwise the raw ulong is cast to the
            // enum as is.
            get => type.HasValue ? (TraitType)type.Value : TraitType.Invalid;
            set => type = (ulong)value;
        }
        public bool IsPrimaryAspiration { get; set; }
        public bool IsAspirationBonus { get; set; }
        public virtual bool IsCustomContent
        {
            get => isCC.HasValue ? isCC.Value : false;
            set => isCC = value;
        }
        public virtual bool IsMissing
        {
            // Unless set explicitly, a trait is missing when its loaded image or display name is
            // null, even if fallbacks would fill them.
            get => isMissing.HasValue ? isMissing.Value : (image == null || displayName == null);
            set => isMissing = value;
        }
        public bool IsLoaded { get; set; }

        public string FallbackDisplayName { get; set; }
        public string FallbackDescription { get; set; }
        public Image FallbackImage { get; set; }

        public override string ToString()
        {
            // Reads DisplayName, so a fallback name is shown when none is loaded; "<null>" appears
            // only when both are null.
            return (DisplayName ?? "<null>") + ", type: " + Type.ToString();
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as BaseTraitModel);
        }

        public bool Equals(BaseTraitModel other)
        {
            // Only Id is compared: two traits with the same Id but different names or types are
            // equal.
            return other != null && Id == other.Id;
        }

        public override int GetHashCode()
        {
            // Derived from Id alone, which keeps it consistent with Equals.
            return 2108858624 + Id.GetHashCode();
        }
    }
}
