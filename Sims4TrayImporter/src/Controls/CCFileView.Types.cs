/*
 * Holds the helper types nested in CCFileView: an explicit visibility bridge for the tab strip
 * controller, the preview model for one item and its swatches, a toolstrip renderer for the
 * summary strip, a stored collapsed state for a group header, and a thumbnail gender choice.
 */
using Sims4TrayImporter.CCTracking;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using SeldaZa.Windows.Forms;

namespace Sims4TrayImporter.Controls
{
	internal partial class CCFileView : UserControl, ITrayItemView, IUpdateLocale, ITabStripControllerView
	{
		/// <summary>
		/// Explicit interface implementation that forwards to the control's own Visible, so the tab
		/// strip controller can show or hide this view.
		/// </summary>
		bool ITabStripControllerView.Visible
		{
			get { return this.Visible; }
			set { this.Visible = value; }
		}

		#region Preview
		private enum ItemPreviewType
		{
			None = 0,
			CAS = 1,
			Object = 2,
			Trait = 3,
			Preset = 4,
			Internal = 5,
		}
		private enum ItemPreviewImageType
		{
			Image = 0,
			Colors = 1,
		}
		private class ItemPreview
		{
			/// <summary>
			/// Type and Item have no setters, so only the two-argument constructor fills them; the
			/// parameterless one leaves them as None and null.
			/// </summary>
			public ItemPreviewType Type { get; }
			public CCItem Item { get; }
			public CCItemInfo StoreItem { get; set; }
			public string Name { get; set; }
			public string Title { get; set; }
			public string Desc { get; set; }
			public string PriceValue { get; set; }
			public Image Image { get; set; }
			public ItemPreviewImageType ImageType { get; set; }
			public bool IsImageEmpty { get; set; }
			public Color SwatchColor { get; set; }
			public Image SwatchImage { get; set; }
			public ItemPreviewImageType SwatchImageType { get; set; }
			public int DisplayIndex { get; set; }
			/// <summary>
			/// Each swatch is itself an ItemPreview, so one preview can nest variants of the same
			/// item.
			/// </summary>
			public List<ItemPreview> Swatches { get; set; }

			public ItemPreview() { }
			public ItemPreview(CCItem item, ItemPreviewType type)
			{
				Item = item;
				Type = type;
			}
		}
		#endregion

		#region Summary
		private class SummaryStripRenderer : ToolStripSystemRendererAero
		{
			protected override void OnRenderItemImage(ToolStripItemImageRenderEventArgs e)
			{
				if(e.Image != null)
				{
					e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
					e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
					if(e.Item.Selected)
					{
						var sz = e.Image.Size;
						// Selected items skip the base renderer and draw the whole source image,
						// scaled into ImageRectangle.
						e.Graphics.DrawImage(e.Image, e.ImageRectangle, 0, 0, sz.Width, sz.Height, GraphicsUnit.Pixel);
					}
					else if (e.Item.Pressed)
					{
						var tse = new ToolStripItemImageRenderEventArgs(e.Graphics, e.Item, e.Image, e.ImageRectangle);
						base.OnRenderItemImage(tse);
					}
					else
					{
						base.OnRenderItemImage(e);
					}
					// Resets the quality modes so later drawing on the same Graphics is not
					// affected.
					e.Graphics.SmoothingMode = SmoothingMode.Default;
					e.Graphics.PixelOffsetMode = PixelOffsetMode.Default;
				}
			}
			protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
			{
				// An exact type match, so only a plain ToolStrip loses its border; derived strips
				// such as StatusStrip still get the base border.
				if(e.ToolStrip.GetType() == typeof(ToolStrip))
				{
					return;
				}
				base.OnRenderToolStripBorder(e);
			}
		}
		#endregion

		#region Group header state
		private struct StoredGroupState
		{
			public string Name;
			public bool IsCollapsed;

			public StoredGroupState(string name, bool isCollapsed)
			{
				Name = name; IsCollapsed = isCollapsed;
			}
		}
		#endregion

		private enum ThumbnailGender
		{
			Default,
			Female,
			Male,
		}
	}
}
