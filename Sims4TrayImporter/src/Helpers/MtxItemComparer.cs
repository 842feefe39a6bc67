/*
 * Orders MtxItem values for sorting: nulls come first, then items are ordered by PackId and then
 * by CatalogGroupId. When both group ids exceed 32 bits and the name keys are not both zero, the
 * name keys decide instead. Equal name keys fall back to the first ObjectKeys instance, or count
 * as equal if either list is empty.
 */
using System;
using System.Collections.Generic;

namespace Sims4TrayImporter.Helpers
{
	class MtxItemComparer : IComparer<MtxItem>
	{
		public int Compare(MtxItem x, MtxItem y)
		{
			if (x == null)
				if (y == null) return 0;
				else return -1;
			else if (y == null)
				return 1;

			if (x.PackId == y.PackId)
			{
				if (x.CatalogGroupId == y.CatalogGroupId)
					return 0;
				else if (x.CatalogGroupId > 0xFFFFFFFF && y.CatalogGroupId > 0xFFFFFFFF)
				{
					if (x.NameKey.Key == 0 && y.NameKey.Key == 0)
					{
						// fall back to the group id
					}
					else if (x.NameKey.Key == y.NameKey.Key)
					{
						if (x.ObjectKeys != null && x.ObjectKeys.Count > 0 && y.ObjectKeys != null && y.ObjectKeys.Count > 0)
						{
							return x.ObjectKeys[0].Instance.CompareTo(y.ObjectKeys[0].Instance);
						}
						else
							return 0;
					}
					else
						return x.NameKey.Key < y.NameKey.Key ? -1 : 1;
				}

				return x.CatalogGroupId < y.CatalogGroupId ? -1 : 1;
			}
			return x.PackId > y.PackId ? 1 : -1;
		}
	}
}
