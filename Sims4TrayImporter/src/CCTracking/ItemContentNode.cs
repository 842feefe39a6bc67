/*
 * Holds one row of the content tree: display text and column headers, the flags for file and
 * content rows, its parent and nested nodes, and the source file and ListViewItem it maps to.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Sims4TrayImporter.CCTracking
{
	internal class ItemContentNode
	{
		public string Name { get; set; }
		public string Text { get; set; }
		public bool IsFile { get; set; }
		public bool IsContent { get; set; }
		/// <summary>
		/// Computed recursively from the parent chain: a node without a parent is level 0, and each
		/// ancestor adds one.
		/// </summary>
		public int Level => Parent?.Level + 1 ?? 0;
		public List<string> Headers { get; set; }
		public string StoreText { get; set; }
		public List<string> StoreHeaders { get; set; }
		public ItemContentNode Parent { get; set; }
		public List<ItemContentNode> Items { get; set; }
		public List<ItemContentNode> Nodes { get; set; }

		public FileSource FileSource { get; set; }
		public CCTrackerItem TrackerItem { get; set; }

		public ListViewItem View { get; set; }
	}
}
