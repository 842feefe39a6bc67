/*
 * Describes a folder in the same tree as FileSource and holds its child folder and file lists. It
 * has the same fallback origin and timestamp and the same weakly cached root and path properties.
 * Length and Crc are always zero. Intersect places an absolute path relative to this folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace Sims4TrayImporter.CCTracking
{
	[DebuggerDisplay("{Name}, Origin = {Origin}, FullName = {FullName}")]
	internal class FolderSource : IFileSource
	{
		FileOrigin _origin;
		WeakReference<FolderSource> _root;
		WeakReference<string> _fullname;
		WeakReference<string> _relname;
		DateTime timeStamp;
		FileStates fileStates = FileStates.None;
		int? _cacheHashCode;

		public FolderSource(string name, FolderSource parent)
		{
			Index = -1;
			Name = name;
			// Reads parent.Origin, so this constructor needs a non-null parent.
			_origin = parent.Origin;
			Parent = parent;
		}

		public FolderSource(string name, FileOrigin origin)
		{
			Index = -1;
			Name = name;
			_origin = origin;
		}

		public FolderSource(string name, FileOrigin origin, FolderSource parent)
		{
			Index = -1;
			Name = name;
			_origin = origin;
			Parent = parent;
		}

		public int Index { get; internal set; }
		public FileSourceType FileType => FileSourceType.Folder;
		public string Name { get; }

		public FileOrigin Origin
		{
			get
			{
				if (_origin == FileOrigin.None && Parent != null)
					return Parent.Origin;
				return _origin;
			}
		}

		public FolderSource Root
		{
			get
			{
				// A folder with no parent gets a null root, which RelativeName then treats as "use
				// Name".
				if (_root == null || !_root.TryGetTarget(out var item))
				{
					var parent = this.Parent;
					if (parent != null)
						while (parent.Parent != null)
							parent = parent.Parent;
					_root = new WeakReference<FolderSource>(parent);
					item = parent;
				}
				return item;
			}
		}

		public FolderSource Parent { get; }

		public string FullName
		{
			get
			{
				if (_fullname == null || !_fullname.TryGetTarget(out var item))
				{
					item = Parent != null ? Parent.FullName + Path.DirectorySeparatorChar + Name : Name;
					_fullname = new WeakReference<string>(item);
				}
				return item;
			}
		}

		public string RelativeName
		{
			get
			{
				if (_relname == null || !_relname.TryGetTarget(out var item))
				{
					var root = this.Root;
					item = (root == null || root == this)
						? this.Name
						: this.FullName.Substring(root.FullName.Length).TrimStart(new char[] { '\\', '/' });
					_relname = new WeakReference<string>(item);
				}
				return item;
			}

		}

		public DateTime Timestamp => TimestampUtc.ToLocalTime();
		public DateTime TimestampUtc
		{
			get { return timeStamp.Ticks == 0 && Parent != null ? Parent.TimestampUtc : timeStamp; }
			set { timeStamp = value; }
		}

		public long Length => 0;
		public bool IsNull =>
			this.Name == null &&
			this._origin == FileOrigin.None &&
			this.FileType == FileSourceType.File &&
			this.Parent == null &&
			this.timeStamp.Ticks == 0 &&
			this.fileStates == FileStates.None;

		public FileStates FileStates { get { return fileStates; } set { fileStates = value; } }
		public uint Crc => 0;

		IFileSource IFileSource.Root => this.Root;
		IFileSource IFileSource.Parent => this.Parent;

		/// <summary>
		/// Both lists start empty and cannot be replaced, only filled.
		/// </summary>
		public List<FolderSource> Folders { get; } = new List<FolderSource>();
		public List<FileSource> Files { get; } = new List<FileSource>();

		public override int GetHashCode()
		{
			if (!_cacheHashCode.HasValue)
				_cacheHashCode = FullName?.GetHashCode() ?? 0;
			return _cacheHashCode.Value;
		}

		/// <summary>
		/// Returns this when path equals FullName, a child holding the remaining tail when path
		/// lies below it (case-insensitive), otherwise a new parentless folder with origin None.
		/// </summary>
		public FolderSource Intersect(string path)
		{
			var fullname = this.FullName;
			// The prefix test ignores case on every platform, whatever EnvironmentHelper would
			// choose.
			if (path.StartsWith(fullname, StringComparison.InvariantCultureIgnoreCase))
			{
				if (path.Length == fullname.Length)
				{
					return this;
				}
				else if (path[fullname.Length] == '\\' || path[fullname.Length] == '/' || fullname.EndsWith("\\") || fullname.EndsWith("/"))
				{
					// The tail becomes a single child whose Name may hold several segments, e.g.
					// "C:\Mods\CC\Hair" under "C:\Mods" gives Name "CC\Hair". That child inherits
					// this folder's origin.
					return new FolderSource(path.Substring(fullname.Length).TrimStart(new char[] { '\\', '/' }), this);
				}
			}
			return new FolderSource(path, FileOrigin.None);
		}
	}
}
