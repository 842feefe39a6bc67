/*
 * Describes one file in a folder tree: its name, origin, timestamp, length, state flags and
 * checksum. Origin and UTC timestamp fall back to the parent folder's values when they are unset.
 * Root, full path and relative path are rebuilt on demand and cached through weak references, so
 * they are recomputed if the cache is collected.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Sims4TrayImporter.CCTracking
{
	[DebuggerDisplay("{Name}, Origin = {Origin}, FullName = {FullName}")]
	internal class FileSource : IFileSource
	{
		FileOrigin _origin = FileOrigin.None;
		WeakReference<FolderSource> _root;
		WeakReference<string> _fullname;
		WeakReference<string> _relname;
		DateTime timeStamp;
		long fileLength;
		FileStates fileStates = FileStates.None;
		uint crc;
		int? _cacheHashCode;

		public FileSource()
		{
			// Index starts at -1 until internal code assigns it.
			Index = -1;
		}

		public FileSource(string name, FolderSource parent)
		{
			Index = -1;
			Name = name;
			// Copies the parent's origin at construction, so parent must not be null here.
			_origin = parent.Origin;
			Parent = parent;
		}

		public FileSource(string name, FileOrigin origin, FolderSource parent)
		{
			Index = -1;
			Name = name;
			_origin = origin;
			Parent = parent;
		}

		public int Index { get; internal set; }
		public FileSourceType FileType => FileSourceType.File;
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
				// Climbs to the topmost ancestor folder. A file with no parent stores and returns
				// null.
				if (this._root == null || !this._root.TryGetTarget(out FolderSource item))
				{
					var parent = this.Parent;
					if (parent != null)
						while (parent.Parent != null)
							parent = parent.Parent;
					this._root = new WeakReference<FolderSource>(parent);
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
				if (this._fullname == null || !this._fullname.TryGetTarget(out string item))
				{
					// For example, parent "C:\Mods" and name "a.package" give "C:\Mods\a.package"
					// on Windows.
					item = this.Parent != null ? this.Parent.FullName + Path.DirectorySeparatorChar + this.Name : this.Name;
					this._fullname = new WeakReference<string>(item);
				}
				return item;
			}
		}

		public string RelativeName
		{
			get
			{
				if (this._relname == null || !this._relname.TryGetTarget(out string item))
				{
					var root = this.Root;
					// Cuts the root's full path off the front and strips leading separators, e.g.
					// root "C:\Mods" and full name "C:\Mods\Sub\a.package" give "Sub\a.package".
					item = root == null
						? this.Name
						: this.FullName.Substring(root.FullName.Length).TrimStart(new char[] { '\\', '/' });
					this._relname = new WeakReference<string>(item);
				}
				return item;
			}

		}

		public DateTime Timestamp => TimestampUtc.ToLocalTime();
		public DateTime TimestampUtc
		{
			// Zero ticks mean no timestamp was set, so the parent's UTC time is used.
			get { return timeStamp.Ticks == 0 && Parent != null ? Parent.TimestampUtc : timeStamp; }
			set { timeStamp = value; }
		}

		public long Length { get { return fileLength; } set { fileLength = value; } }

		/// <summary>
		/// True only while every listed field still holds its default value, as with an instance
		/// from the parameterless constructor. Index and Contents are not checked.
		/// </summary>
		public bool IsNull =>
			this.Name == null &&
			this._origin == FileOrigin.None &&
			this.FileType == FileSourceType.File &&
			this.fileLength == 0 &&
			this.Parent == null &&
			this.timeStamp.Ticks == 0 &&
			this.fileStates == FileStates.None &&
			this.crc == 0;

		public FileStates FileStates { get { return fileStates; } set { fileStates = value; } }
		public uint Crc { get { return crc; } set { crc = value; } }

		IFileSource IFileSource.Root => this.Root;
		IFileSource IFileSource.Parent => this.Parent;

		public object Contents { get; set; }

		public override int GetHashCode()
		{
			if (!_cacheHashCode.HasValue)
				_cacheHashCode = FullName?.ToUpperInvariant().GetHashCode() ?? 0;
			return _cacheHashCode.Value;
		}
	}
}
