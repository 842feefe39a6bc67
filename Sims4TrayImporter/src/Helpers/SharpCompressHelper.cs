/*
 * Extension methods over SharpCompress archive entries. They split an entry's key into a name and
 * a parent path, open the entry's stream, and look up an entry by its full key, also accepting
 * names written with backslashes.
 */
using SharpCompress.Archives;
using SharpCompress.Common;
using System;
using System.IO;

namespace Sims4TrayImporter.Helpers {
	public static class SharpCompressHelper {
		public static string GetName(this IArchiveEntry entry) {
			// Directory keys can end in a separator, so it is trimmed first: key "a/b/" gives name
			// "b" here and path "a" in GetPath.
			if(entry.IsDirectory) {
				return Path.GetFileName(entry.Key.TrimEnd('\\', '/'));
			} else {
				return Path.GetFileName(entry.Key);
			}
		}
		public static string GetPath(this IArchiveEntry entry) {
			if(entry.IsDirectory) {
				return Path.GetDirectoryName(entry.Key.TrimEnd('\\', '/'));
			} else {
				return Path.GetDirectoryName(entry.Key);
			}
		}
		public static string GetFullName(this IArchiveEntry entry) {
			return entry.Key;
		}
		public static Stream Open(this IArchiveEntry entry) {
			return entry.OpenEntryStream();
		}

		public static IArchiveEntry GetEntry(this IArchive archive, string fullname, bool ignoreCase = true) {
			string fullnameInv;
			// A name that contains backslashes is also tried with forward slashes. The first entry
			// in Entries order that matches either form wins, and null means nothing matched.
			if(fullname.IndexOf('\\') != -1) {
				fullnameInv = fullname.Replace('\\', '/');
			} else {
				fullnameInv = null;
			}
			foreach(var item in archive.Entries) {
				if(item.Key.Equals(fullname, ignoreCase ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture)) {
					return item;
				} else if(fullnameInv != null) {
					if(item.Key.Equals(fullnameInv, ignoreCase ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture)) {
						return item;
					}
				}
			}
			return null;
		}
	}
}
