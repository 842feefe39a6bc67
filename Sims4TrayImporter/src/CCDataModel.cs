/*
 * Defines the message types for a stored list of custom-content items. A store carries a version
 * and an item list, the list carries a count and its items, and each item carries file names,
 * descriptive text, author details, checksums, a thumbnail and a category. Only some properties
 * have ProtoMember tags, all marked required: Version and Items, Count, the author Name, and the
 * item Id and Type.
 */
using System.Collections.Generic;

using ProtoBuffer.Serialization;

using Sims4.Common;

namespace Sims4TrayImporter {
	/// <summary>
	/// CCModsStore
	/// </summary>
	internal class CCModsStore : ProtoMessageBase<CCModsStore> {
		[ProtoMember(1, Kind = LabelKinds.Required)]
		public int Version { get; set; }
		[ProtoMember(2, Kind = LabelKinds.Required)]
		public CCModsItemList Items { get; set; }
		public CCModsStore() {
		}
	}
	/// <summary>
	/// CCModsItemList
	/// </summary>
	internal class CCModsItemList : ProtoMessageBase<CCModsItemList> {
		[ProtoMember(1, Kind = LabelKinds.Required)]
		public int Count { get; set; }
		public List<CCModsItem> Items { get; set; }
		public CCModsItemList() {
		}
	}
	/// <summary>
	/// CCModsAuthorInfo
	/// </summary>
	internal class CCModsAuthorInfo : ProtoMessageBase<CCModsAuthorInfo> {
		[ProtoMember(1, Kind = LabelKinds.Required)]
		public string Name { get; set; }
		public List<string> Urls { get; set; }
		public string Policy { get; set; }
		public int Activity { get; set; }
		public byte[] ImageData { get; set; }
		public CCModsAuthorInfo() {
		}
	}
	/// <summary>
	/// CCModsItem
	/// </summary>
	internal class CCModsItem : ProtoMessageBase<CCModsItem> {
		[ProtoMember(1, Kind = LabelKinds.Required)]
		public ulong Id { get; set; }
		[ProtoMember(2, Kind = LabelKinds.Required)]
		public uint Type { get; set; }
		public List<string> FileNames { get; set; }
		public string FileName { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
		public string Author { get; set; }
		public CCModsAuthorInfo AuthorInfo { get; set; }
		public string ObjectCategory { get; set; }
		public string ObjectType { get; set; }
		public List<string> HomePages { get; set; }
		public ulong[] CRCs { get; set; }
		public ulong CRC { get; set; }
		public int TimeStamp { get; set; }
		public byte[] ThumbnailData { get; set; }
		public CCModsCategory Category { get; set; }
		public uint SortingSet { get; set; }
		/// <summary>
		/// Combines Id, Type, FileName, Author and Name by XOR, treating null strings as empty so
		/// that missing text does not throw; other properties do not affect the hash.
		/// </summary>
		public override int GetHashCode() {
			return Id.GetHashCode() ^ Type.GetHashCode() ^ (this.FileName ?? string.Empty).GetHashCode() ^ (this.Author ?? string.Empty).GetHashCode() ^ (this.Name ?? string.Empty).GetHashCode();
		}
		public CCModsItem() {
		}
	}
}
