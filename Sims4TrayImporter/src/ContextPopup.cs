/*
 * A ContextCommand that also stores callbacks for opening and closing, both as actions and as
 * EventHandler delegates, alongside the inherited click callbacks.
 */
using System;

namespace Sims4TrayImporter
{
	internal sealed class ContextPopup : ContextCommand
	{
		public ContextPopup() : base()
		{
		}

		public ContextPopup(string name, string text, Action<ContextPopup> popupAction, Action<ContextPopup> collapseAction,
			params ContextCommand[] items) : base()
		{
			this.Name = name;
			this.Text = text;
			this.PopupAction = popupAction;
			this.CollapseAction = collapseAction;
			// Goes through the lazy Items getter, so a collection exists even when no items are
			// passed, and each added item gets this popup as Parent.
			this.Items.AddRange(items);
		}

		/// <summary>获取或设置菜单打开时执行的操作</summary>
		public Action<ContextPopup> PopupAction { get; set; }

		/// <summary>获取或设置菜单打开时执行的委托</summary>
		public EventHandler PopupHandler { get; set; }

		/// <summary>获取或设置菜单关闭时执行的操作</summary>
		public Action<ContextPopup> CollapseAction { get; set; }

		/// <summary>获取或设置菜单关闭时执行的委托</summary>
		public EventHandler CollapseHandler { get; set; }
	}
}
