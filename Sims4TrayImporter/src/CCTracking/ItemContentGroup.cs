/*
 * Holds one named section of the content list: its display text, its top-level nodes, a flat list
 * of items and the ListViewGroup built for it.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Sims4TrayImporter.CCTracking
{
	internal class ItemContentGroup
	{
		public ItemContentGroup(string name, string text)
		{
			Name = name;
			Text = text;
		}
		public string Name { get; set; }
		public string Text { get; set; }
		public List<ItemContentNode> Items { get; set; }
		public List<ItemContentNode> Nodes { get; set; }

		public ListViewGroup View { get; set; }
	}
}
