/*
 * Holds one trait or aspiration of a personality, where equality and hashing use Id alone. Display
 * name, description and image each return an explicitly set value, or else a Fallback property
 * that the Parse overloads fill from network exchange data. Type, IsCustomContent and IsMissing
 * use nullable backing fields, so unset values are computed on read, and the copy constructors
 * keep them unset.
 */
using System;
using System.Drawing;

using DRASANEX.Sims4.Network.Exchange;
using DRASANEX.Sims4.Network.ResourceKeys;
using Sims4TrayImporter.TraitData;

namespace Sims4TrayImporter.SimData {
	public class TraitModel {
		public TraitModel(SimPersonality personality, ulong id) {
			Personality = personality;
			Id = id;
		}

		public TraitModel(ulong id) { Id = id; }

		/// <summary>
		/// Chains to the copy constructor, then sets Personality, which the copy leaves null.
		/// </summary>
		public TraitModel(SimPersonality personality, TraitModel baseTrait) : this(baseTrait) {
			Personality = personality;
		}

		/// <summary>
		/// Copies backing fields rather than properties, so fallbacks are not frozen into explicit
		/// values and the unset flags keep their computed defaults; ImageKey is not copied.
		/// </summary>
		public TraitModel(TraitModel baseTrait) {
			Id = baseTrait.Id;
			Name = baseTrait.Name;

			displayName = baseTrait.displayName;
			description = baseTrait.description;
			image = baseTrait.image;

			DisplayNameHash = baseTrait.DisplayNameHash;
			DescriptionHash = baseTrait.DescriptionHash;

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

		public SimPersonality Personality { get; set; }

		public ulong Id { get; set; }
		public string Name { get; set; }

		internal string displayName;
		public virtual string DisplayName {
			// Falls back only on null; an empty string set here hides the fallback.
			get { return displayName ?? FallbackDisplayName; }
			set { displayName = value; }
		}

		internal string description;
		public virtual string Description {
			get { return description ?? FallbackDescription; }
			set { description = value; }
		}

		internal Image image;
		public virtual Image Image {
			get { return image ?? FallbackImage; }
			set { image = value; }
		}

		public uint DisplayNameHash { get; set; }

		public uint DescriptionHash { get; set; }

		public ResourceKey ImageKey { get; set; }

		internal ulong? type;
		public TraitType Type {
			// An unset type reads as TraitType.Invalid; the setter stores the enum's numeric
			// value.
			get { return type.HasValue ? (TraitType) type : TraitType.Invalid; }
			set { type = (ulong) value; }
		}

		public bool IsPrimaryAspiration { get; set; }

		public bool IsAspirationBonus { get; set; }

		private bool? isCC;
		public bool IsCustomContent {
			// Unless set explicitly, ids above 0xFFFFF count as custom content: 1048576 is,
			// 1048575 is not.
			get { return isCC.HasValue ? isCC.Value : Id > 0xFFFFF; }
			set { isCC = value; }
		}

		private bool? isMissing;
		public virtual bool IsMissing {
			get {
				// Unless set, checks only the backing fields, ignoring fallbacks: a null image or
				// display name, or for aspiration or type 0 a null description, marks the trait
				// missing.
				return isMissing.HasValue ? isMissing.Value : image == null ||
				                                              displayName == null ||
				                                              ((Type == TraitType.Aspiration || Type == 0) &&
				                                               description == null);
			}
			set { isMissing = value; }
		}

		public bool IsLoaded { get; set; }

		public string FallbackDisplayName { get; set; }

		public string FallbackDescription { get; set; }

		public Image FallbackImage { get; set; }

		/// <summary>
		/// Fills hashes, fallback texts and the icon key, but leaves type unset, so Type reads
		/// Invalid unless set elsewhere.
		/// </summary>
		internal void Parse(WebAspirationInfo aspirationInfo) {
			DisplayNameHash = aspirationInfo.DisplayHash;
			DescriptionHash = aspirationInfo.DescriptionHash;
			FallbackDisplayName = aspirationInfo.DisplayString;
			FallbackDescription = aspirationInfo.DescriptionString;
			ImageKey = aspirationInfo.Icon;
		}

		/// <summary>
		/// Unlike the aspiration overload, this one also sets type from the tracker.
		/// </summary>
		internal void Parse(WebTraitTracker tracker) {
			DisplayNameHash = tracker.NameHash;
			DescriptionHash = tracker.DescriptionHash;
			FallbackDisplayName = tracker.NameString;
			FallbackDescription = tracker.DescriptionString;
			ImageKey = tracker.IconKey;
			type = (ulong) tracker.TraitType;
		}

		public override string ToString() { return (DisplayName ?? "<null>") + ", type: " + Type; }

		public override bool Equals(object obj) {
			var traitModel = obj as TraitModel;
			// Models are equal when their ids match, whatever their other fields; any other object
			// uses object's reference equality.
			return traitModel != null ? traitModel.Id == Id : base.Equals(obj);
		}

		public override int GetHashCode() { return Id.GetHashCode(); }
	}
}
