/*
 * Builds the grouped list view of tracked custom content. Items are sorted into seven fixed groups
 * by file location and origin. Each group becomes a tree of ItemContentNode, where file nodes hold
 * resource nodes and siblings and children nest below them. The tree is then flattened depth-first
 * into ListViewItems indented by depth. Size formats and the documents path are cached lazily and
 * reset on each CreateView. Exceptions during building are swallowed, so the view may show only
 * the groups built before a failure.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Xml.Linq;

using Sims4.GameData;
using Sims4.GameData.PackageHelper;
using Sims4.GameInfo;
using Sims4.UserData;

using SeldaZa.IO;

using Sims4TrayImporter.Controls;

namespace Sims4TrayImporter.CCTracking
{
	internal class ItemContentList
	{
		#region Constants

		/// <summary>
		/// GroupItems creates the groups in this order. CreateView collapses the last two groups it
		/// receives.
		/// </summary>
		private const string ModsMatched = "Mods - Matched";
		private const string ModsOverrides = "Mods - Overrides";
		private const string ModsMissing = "Mods - Missing";
		private const string CustomPaths = "Custom Paths";
		private const string Internals = "Internals";
		private const string PacksMissing = "Packs - Missing";
		private const string Originals = "Originals";

		#endregion

		#region Fields

		private TrayItem selectedItem;
		private List<CCTrackerItem> items;

		/// <summary>
		/// Filled on first use from StringsLocale.SizeFormats (split on '|') and
		/// GameInstallation.GetDocumentsDir().
		/// </summary>
		private string[] sizeFormats;
		private string documentPath;

		#endregion

		#region View Methods

		public void CreateView(ListView view, List<CCTrackerItem> items)
		{
			// Clearing the caches makes each call pick up current locale formats and the current
			// documents folder.
			sizeFormats = null;
			documentPath = null;
			// The capacity of 7 matches the number of fixed groups.
			var listViewGroups = new List<ListViewGroup>(7);
			var listViewItems = new List<ListViewItem>();
			this.CreateViewTree(items, listViewGroups, listViewItems);

			view.BeginUpdate();
			view.Groups.Clear();
			view.Items.Clear();
			view.Groups.AddRange(listViewGroups.ToArray());
			view.Items.AddRange(listViewItems.ToArray());
			// If fewer than two groups were built, the indexing below throws and the catch leaves
			// the view uncollapsed.
			try
			{
				view.ListViewGroup_SetGroupCollapsible();

				var group = listViewGroups[listViewGroups.Count - 1];
				if (group != null)
					group.ListView_SetGroupState(ListViewExtensions.ListViewGroupState.Collapsed);

				group = listViewGroups[listViewGroups.Count - 2];
				if (group != null)
					group.ListView_SetGroupState(ListViewExtensions.ListViewGroupState.Collapsed);
			}
			catch
			{
			}
			view.EndUpdate();
		}

		private void CreateViewTree(List<CCTrackerItem> items, List<ListViewGroup> lvGroups, List<ListViewItem> lvItems)
		{
			try
			{
				// An exception in any group stops the remaining groups; groups already added stay
				// in the lists.
				foreach (var group in this.CreateTree(items))
				{
					this.CreateViewGroup(group, lvGroups, lvItems);
				}
			}
			catch (Exception)
			{
			}
		}

		private void CreateViewGroup(ItemContentGroup group, List<ListViewGroup> lvGroups, List<ListViewItem> lvItems)
		{
			var view = new ListViewGroup(group.Name, group.Text) { Tag = group };
			lvGroups.Add(view);
			group.View = view;
			this.CreateViewItems(group: view, parentNode: null, items: group.Nodes, lvItems: lvItems);
		}

		private void CreateViewItems(ListViewGroup group, ItemContentNode parentNode, List<ItemContentNode> items, List<ListViewItem> lvItems)
		{
			if (items == null || items.Count == 0)
				return;

			// Top-level rows get 0; a child of a level-0 node gets (0+1)*14 = 14, and a grandchild
			// gets 28.
			var indent = parentNode != null ? (parentNode.Level + 1) * 14 : 0;

			foreach (var fileNode in items)
			{
				var item = new ListViewItem(fileNode.Headers.ToArray(), group) { Name = fileNode.Name, IndentCount = indent, Tag = fileNode };
				item.UseItemStyleForSubItems = false;

				// Missing groups show the name in red, and top-level rows that are not file rows
				// also get a tinted background.
				if (group.Name == PacksMissing || group.Name == ModsMissing)
				{
					item.SubItems[0].ForeColor = Color.Red;
					if (fileNode.Parent == null && !fileNode.IsFile)
						item.BackColor = Color.MistyRose;
				}
				else if (group.Name == Originals && fileNode.Parent == null)
				{
					item.SubItems[0].ForeColor = Color.Green;
				}
				else if (parentNode != null)
				{
					item.ForeColor = Color.DimGray;
					item.BackColor = Color.WhiteSmoke;
				}

				// Every header array built in this class has five entries, so sub-items 1 to 4
				// exist.
				item.SubItems[1].ForeColor = Color.DimGray;
				item.SubItems[2].ForeColor = Color.DimGray;
				item.SubItems[3].ForeColor = Color.DimGray;
				item.SubItems[4].ForeColor = Color.DimGray;

				lvItems.Add(item);

				// The recursion is depth-first, so each node's descendants follow it directly in
				// the list.
				this.CreateViewItems(group, fileNode, fileNode.Nodes, lvItems);
			}
		}

		#endregion

		#region Tree Methods

		private ItemContentGroup[] CreateTree(List<CCTrackerItem> items)
		{
			var groups = new List<ItemContentGroup>(7);
			foreach (var group in this.GroupItems(items))
			{
				groups.Add(this.CreateTreeGroup(group.Key, group.Value));
			}
			return groups.ToArray();
		}

		private ItemContentGroup CreateTreeGroup(string name, Dictionary<string, List<CCTrackerItem>> items)
		{
			// Counts distinct locations in the group, not resources. For example, three files give
			// a text such as "<locale text>  (3)".
			var count = items.Count;
			string text;
			switch (name)
			{
				case ItemContentList.ModsMatched: text = StringsLocale.CC_Matched; break;
				case ItemContentList.ModsOverrides: text = StringsLocale.CC_Overrides; break;
				case ItemContentList.ModsMissing: text = StringsLocale.CC_Missing; break;
				case ItemContentList.CustomPaths: text = StringsLocale.CC_Customs; break;
				case ItemContentList.Internals: text = StringsLocale.CC_Internals; break;
				case ItemContentList.PacksMissing: text = StringsLocale.CC_Packs; break;
				case ItemContentList.Originals: text = StringsLocale.CC_Originals; break;
				default: text = name; break;
			}
			text = $"{text}  ({count})";

			var group = new ItemContentGroup(name, text)
			{
				Items = new List<ItemContentNode>(),
				Nodes = new List<ItemContentNode>(),
			};
			foreach (var set in items)
			{
				// Each location's items start at the top level with no parent node.
				this.CreateTreeNode(set.Value, group, null);
			}

			return group;
		}

		private void CreateTreeNode(List<CCTrackerItem> items, ItemContentGroup ccGroup, ItemContentNode ccParent)
		{
			// FileSource overrides GetHashCode but not Equals here, so keys match by instance.
			var map = new Dictionary<FileSource, List<CCTrackerItem>>();

			// Dictionary keys cannot be null, so items without a file source share this empty
			// placeholder. Its IsNull is true, which stops a file node from being made for it.
			var nullFolder = new FileSource();
			foreach (var item in items)
			{
				var fileSource = item.Reference.FileSource;
				if (fileSource == null)
					fileSource = nullFolder;
				if (!map.TryGetValue(fileSource, out var cctis))
					map[fileSource] = cctis = new List<CCTrackerItem>();
				cctis.Add(item);
			}

			if (sizeFormats == null)
			{
				sizeFormats = StringsLocale.SizeFormats.Split('|');
			}

			foreach (var pair in map)
			{
				var count = pair.Value.Count;
				if (count <= 0)
					continue;

				ItemContentNode fileNode;

				var fileSource = pair.Key;
				var location = fileSource?.FullName;
				// A file node is made only for a real, named file that supplies more than one
				// resource here, or for any such file in the Packs - Missing and Originals groups.
				// Otherwise a single resource shows as one row named after its file.
				var createFileNode = !fileSource.IsNull &&
					!string.IsNullOrWhiteSpace(fileSource.Name) &&
					(count > 1 || ccGroup.Name == PacksMissing || ccGroup.Name == Originals)
					;
				// Nested items from the same file as their parent do not get a second file node.
				if (createFileNode && ccParent != null && ccParent.FileSource == fileSource)
					createFileNode = false;

				if (createFileNode)
				{
					fileNode = this.CreateFileNode(fileSource, location, ccGroup, ccParent, sizeFormats);
				}
				else
				{
					// Without a file node, resources hang directly off the parent, or off the
					// group when the parent is null.
					fileNode = ccParent;
				}

				foreach (var cti in pair.Value)
				{
					var resourceRef = cti.Reference;
					bool fileNameAdded;
					bool isContent;
					var instanceName = $"0x{resourceRef.Key.Instance:X16}";

					string nodeName;
					string[] headers;
					// Nested resources from the parent's own file show only the instance id, with
					// no location or size.
					if (fileSource == null || (ccParent != null && ccParent.FileSource == fileSource))
					{
						fileNameAdded = false;
						isContent = true;

						nodeName = instanceName;
						headers = new string[]
						{
							instanceName, //Name
							"--", //Location
							$"{this.GetResourceTypeName(resourceRef.Key.Type)} (0x{resourceRef.Key.Type:X8})", //Type
							instanceName, //Tag
							"--", //Size
						};
					}
					else
					{
						fileNameAdded = false;
						isContent = true;

						nodeName = $"{location}|{instanceName}";

						// Without a file node, the row stands for the file itself and shows its
						// location. Size is shown only when the file name was used.
						if (fileNode == null || !fileNode.IsFile)
						{
							// A nameless source falls back to the instance id.
							if (string.IsNullOrWhiteSpace(fileSource.Name))
							{
								headers = new string[]
								{
									instanceName, //Name
								};
							}
							else
							{
								fileNameAdded = true;

								headers = new string[]
								{
									fileSource.Name, //Name
								};
							}

							headers = new string[]
							{
								headers[0], //Name
								GetShortDocumentLocation(location), //Location
							};
						}
						else
						{
							// Under a file node, the row shows the instance id and leaves the
							// location to the file row.
							headers = new string[]
							{
								instanceName, //Name
								null, //Location
							};
						}

						// Expands the one- or two-column header to the five columns the view
						// expects.
						headers = new string[]
						{
							headers[0], //Name
							headers[1], //Location
							$"{this.GetResourceTypeName(resourceRef.Key.Type)} (0x{resourceRef.Key.Type:X8})", //Type
							instanceName, //Tag
							fileNameAdded ? this.FormatFileSize(fileSource) : "--", //Size
						};
					}

					var node = new ItemContentNode()
					{
						Name = nodeName,
						IsFile = fileNameAdded,
						IsContent = isContent,
						Parent = fileNode,
						Text = headers[0],
						Headers = new List<string>(headers),
						FileSource = fileSource,
					};

					if (fileNode != null)
					{
						if (fileNode.Nodes == null)
							fileNode.Nodes = new List<ItemContentNode>();
						fileNode.Nodes.Add(node);

						if (fileNode.Items == null)
							fileNode.Items = new List<ItemContentNode>();
						fileNode.Items.Add(node);
					}

					// Group.Nodes takes only rows with no file node above them. Group.Items
					// collects every node made at the top recursion level, including those under
					// file nodes.
					if (ccGroup != null)
					{
						if (fileNode == null)
							ccGroup.Nodes.Add(node);
						if (ccParent == null)
							ccGroup.Items.Add(node);
					}

					// Siblings are added before children, and both nest under this node as their
					// parent.
					if (cti.Siblings != null && cti.Siblings.Count > 0)
						this.CreateTreeNode(cti.Siblings, ccGroup, node);

					if (cti.Children != null && cti.Children.Count > 0)
						this.CreateTreeNode(cti.Children, ccGroup, node);
				}
			}
		}

		private ItemContentNode CreateFileNode(FileSource fileSource, string location, ItemContentGroup ccGroup, ItemContentNode ccParent, params string[] sizeFormats)
		{
			// For example, "Hair.package" gives name "Hair" and type "PACKAGE".
			var headers = new string[]
			{
				Path.GetFileNameWithoutExtension(fileSource.Name), //Name
				GetShortDocumentLocation(location), //Location
				Path.GetExtension(fileSource.Name).TrimStart('.').ToUpperInvariant(), //Type
				string.Empty, //Tag
				this.FormatFileSize(fileSource), //Size
			};

			var node = new ItemContentNode()
			{
				IsFile = true,
				Name = location,
				Text = headers[0],
				Headers = new List<string>(headers),
				Parent = ccParent,
				FileSource = fileSource,
			};

			if (ccParent != null)
			{
				if (ccParent.Nodes == null)
					ccParent.Nodes = new List<ItemContentNode>();
				ccParent.Nodes.Add(node);
			}

			// Only top-level file nodes are added to the group directly; nested ones reach the
			// view through their parent's Nodes.
			if (ccGroup != null && ccParent == null)
				ccGroup.Nodes.Add(node);

			return node;
		}

		private string FormatFileSize(FileSource fileSource)
		{
			try
			{
				// The placeholder source and any converter exception both produce "--".
				if (fileSource != null && !fileSource.IsNull)
					return FileSizeConverter.ToString(fileSource.Length, FileSizeConverter.ByteUnit.Byte, FileSizeConverterOptions.RoundNearestUnit, sizeFormats);
			}
			catch
			{
			}
			return "--";
		}

		private Dictionary<string, Dictionary<string, List<CCTrackerItem>>> GroupItems(IEnumerable<CCTrackerItem> items)
		{
			var groups = new Dictionary<string, Dictionary<string, List<CCTrackerItem>>>
			{
				{ ModsMatched, new Dictionary<string, List<CCTrackerItem>>() },
				{ ModsOverrides, new Dictionary<string, List<CCTrackerItem>>() },
				{ ModsMissing, new Dictionary<string, List<CCTrackerItem>>() },
				{ CustomPaths, new Dictionary<string, List<CCTrackerItem>>() },
				{ Internals, new Dictionary<string, List<CCTrackerItem>>() },
				{ PacksMissing, new Dictionary<string, List<CCTrackerItem>>() },
				{ Originals, new Dictionary<string, List<CCTrackerItem>>() },
			};
			foreach (var cti in items)
			{
				try
				{
					var location = cti.Reference.FileSource?.FullName;
					var origin = cti.Reference.FileSource?.Origin ?? FileOrigin.None;

					Dictionary<string, List<CCTrackerItem>> lists;
					// The checks run in order: no location outside Deltas counts as missing before
					// origin is looked at.
					if (string.IsNullOrWhiteSpace(location) && (origin != FileOrigin.Deltas))
					{
						lists = groups[ModsMissing];
					}
					else if (origin == FileOrigin.Custom || origin == FileOrigin.None)
					{
						lists = groups[CustomPaths];
					}
					else if (cti.Parent != null && origin < FileOrigin.HighPriority)
					{
						lists = groups[ModsOverrides];
					}
					else
					{
						switch (origin)
						{
							case FileOrigin.HighPriority:
							case FileOrigin.LowPriority:
								lists = groups[Originals];
								break;
							case FileOrigin.Deltas:
								// Delta files count as originals only when their pack is found in
								// the game install.
								if (CheckIfPackIsInstalled(location))
								{
									lists = groups[Originals];
								}
								else
								{
									lists = groups[PacksMissing];
								}
								break;
							default:
								lists = groups[ModsMatched];
								break;
						}
					}

					// Items are grouped by path string within each group; a null location uses the
					// empty key.
					var key = location ?? string.Empty;
					if (!lists.TryGetValue(key, out var list))
						lists[key] = list = new List<CCTrackerItem>(1);

					list.Add(cti);
				}
				catch (Exception)
				{
				}
			}

			return groups;
		}

		private bool CheckIfPackIsInstalled(string location)
		{
			try
			{
				string packname;
				if (!string.IsNullOrWhiteSpace(location))
				{
					// Takes the name of the file's folder, e.g. "X\Y\file.package" gives "Y".
					packname = Path.GetFileName(Path.GetDirectoryName(location.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)));
				}
				else
				{
					packname = null;
				}

				if (packname != null)
				{
					// The pack counts as installed when a game SDK directory ending in that name
					// holds ClientFullBuild0.package.
					var gamePath = ResourceFinder3.GetGameDirectories(GameDirectories.GameSdk)?.FirstOrDefault(v => v.EndsWith(packname, StringComparison.InvariantCultureIgnoreCase));
					if (gamePath != null && File.Exists(Path.Combine(gamePath, "ClientFullBuild0.package")))
					{
						return true;
					}
				}
			}
			catch (Exception)
			{
			}
			return false;
		}

		private string GetResourceTypeName(uint resourceType)
		{
			switch (resourceType)
			{
				case 0x015A1849u: return "MESH";
				case 0xAC16FBECu: return "RMAP";
				case 0x3453CF95u: return "TXTR";
				case 0xBA856C78u: return "TXTM";
				case 0x01D0E75Du: return "MATD";
				// Types missing from this list are looked up in FileTypes, and its "INVALID"
				// result is shown as "???".
				case uint.MaxValue: return "???";
			}

			var name = FileTypes.GetName(resourceType);
			if (name == "INVALID")
				return "???";
			return name;
		}

		private string GetShortDocumentLocation(string location)
		{
			if (string.IsNullOrWhiteSpace(location))
				return location;

			var dir = Path.GetDirectoryName(location);
			if (this.documentPath == null)
				this.documentPath = GameInstallation.GetDocumentsDir();
			// Paths under the documents folder are shortened to start at the documents folder's
			// own name.
			if (!string.IsNullOrWhiteSpace(this.documentPath) && dir.StartsWith(this.documentPath, StringComparison.InvariantCultureIgnoreCase))
			{
				var documentParts = Path.GetDirectoryName(this.documentPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)).Split(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
				var parts = dir.Split(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
				// With documents "D:\Docs\Game" and dir "D:\Docs\Game\Mods\CC", documentParts is
				// ["D:","Docs"], so indexPath is ["Game","Mods","CC"].
				var indexPath = new string[parts.Length - documentParts.Length];
				Array.Copy(parts, documentParts.Length, indexPath, 0, indexPath.Length);
				dir = Path.Combine(indexPath);
			}

			// The result has the form "folder (parent path)". The example above gives "CC
			// (Game\Mods)".
			return $"{Path.GetFileName(dir)} ({Path.GetDirectoryName(dir)})";
		}

		#endregion
	}
}
