/*
 * Models one tracked resource as a node in a tree, linked to a parent, siblings, children and
 * override items. Root, location and origin are derived by walking these links. ExtractResource
 * reads the referenced entry out of its package.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

using Sims4.GameData;
using Sims4.GameData.IO;
using Sims4.GameInfo;
using Sims4.UserData;
using SeldaZa.IO;

using File = System.IO.File;
using BinaryReader = System.IO.BinaryReader;

namespace Sims4TrayImporter.CCTracking
{
	[DebuggerDisplay("{Reference}")]
	internal class CCTrackerItem
	{
		public CCTrackerItem()
		{
		}

		public CCTrackerItem(ResourceReference reference)
		{
			Reference = reference;
		}

		public CCTrackerItem(ResourceReference reference, CCTrackerItem parent)
		{
			Reference = reference;
			Parent = parent;
		}

		public ResourceReference Reference { get; set; }
		public CCTrackerItem Parent { get; set; }
		public List<CCTrackerItem> Siblings { get; set; }
		public List<CCTrackerItem> Children { get; set; }
		public List<CCTrackerItem> Overrides { get; set; }
		public CCTrackerItem Override { get; set; }
		public object Data { get; set; }
		public ulong Group { get; set; }
		public object Type { get; }
		public object SubType { get; set; }
		public CCTrackerItemChildLocation ChildLocation { get; set; }

		/// <summary>
		/// Follows Parent links upward and returns the topmost item, or this item when it has no
		/// parent.
		/// </summary>
		public CCTrackerItem Root
		{
			get
			{
				var root = this;
				while (root.Parent != null)
					root = root.Parent;
				return root;
			}
		}

		public bool HasOverride => this.Overrides != null && this.Overrides.Count > 0;
		public bool IsOverride => this.Override != null;

		/// <summary>
		/// Null when the reference has no file source.
		/// </summary>
		public string Location => Reference.FileSource?.FullName;
		public FileOrigin Origin
		{
			// Uses the reference's own file source first, then asks the parent recursively, and
			// ends at None when neither exists.
			get
			{
				if (Reference.FileSource != null)
					return Reference.FileSource.Origin;
				if (Parent != null)
					return Parent.Origin;
				return FileOrigin.None;
			}
		}

		public Stream ExtractResource()
		{
			// Opens the package by its full path, so Reference.FileSource must be set.
			return PackageStreamReader.ExtractResource(Reference.FileSource.FullName, Reference.Entry);
		}

		public Stream ExtractResource(Stream packageStream)
		{
			// Reads the entry from a package stream the caller already has open, instead of
			// opening the file by path.
			return PackageStreamReader.ExtractResource(packageStream, Reference.Entry);
		}
	}
}
