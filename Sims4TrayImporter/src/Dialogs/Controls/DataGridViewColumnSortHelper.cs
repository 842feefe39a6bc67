/*
 * Takes over header-click sorting for a DataGridView. Every column is switched to programmatic
 * sorting. A left click on a header picks a direction, raises ColumnSorting, sorts through
 * DataGridView.Sort, reselects the earlier selected rows by their bound items and raises
 * ColumnSorted. Columns added later get the same mode, and removed columns get automatic sorting
 * back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Sims4TrayImporter.Dialogs.Controls
{
	/// <summary>
	/// Base class for extending the column sorting functionallity of a System.Windows.Forms.DataGridView.
	/// </summary>
	internal class DataGridViewColumnSortHelper
	{
		private readonly System.Windows.Forms.DataGridView _dataGridView;
		private readonly DataGridViewDataConnectionWrapper _dataConnection;
		/// <summary>
		/// Last column sorted through this helper. While it is null, a click sorts ascending.
		/// </summary>
		private DataGridViewColumn _prevSortedColumn;
		/// <summary>
		/// When set, it decides which bound item matches a stored one; when null, Equals is used.
		/// </summary>
		private IComparer _comparer;
		/// <summary>
		/// Bound items of the rows selected before a sort; null outside a store/restore pair.
		/// </summary>
		private List<object> _storedSelection;

		public DataGridViewColumnSortHelper(DataGridView dataGridView)
		{
			this._dataGridView = dataGridView;
			this._dataConnection = new DataGridViewDataConnectionWrapper(_dataGridView);
			// Programmatic mode stops the grid from sorting on its own header clicks, so only the
			// handler below sorts.
			foreach (DataGridViewColumn col in dataGridView.Columns) {
				col.SortMode = DataGridViewColumnSortMode.Programmatic;
			}
			dataGridView.ColumnHeaderMouseClick += DataGridView_ColumnHeaderMouseClick;
			dataGridView.ColumnAdded += this.DataGridView_ColumnAdded;
			dataGridView.ColumnRemoved += this.DataGridView_ColumnRemoved;
		}

		private void DataGridView_ColumnAdded(object sender, DataGridViewColumnEventArgs e)
		{
			e.Column.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
		}

		private void DataGridView_ColumnRemoved(object sender, DataGridViewColumnEventArgs e)
		{
			// Only programmatic columns are reset; a column with another mode keeps it.
			if (e.Column.SortMode == System.Windows.Forms.DataGridViewColumnSortMode.Programmatic) {
				e.Column.SortMode = DataGridViewColumnSortMode.Automatic;
			}
		}

		#region Public members
		public event EventHandler<ColumnSortEventArgs> ColumnSorted;

		public event EventHandler<ColumnSortEventArgs> ColumnSorting;

		public class ColumnSortEventArgs
		{
			public ColumnSortEventArgs(int columnIndex, SortOrder sortOrder)
			{
				this.ColumnIndex = columnIndex;
				this.SortOrder = sortOrder;
			}

			public int ColumnIndex {
				get;
			}

			public SortOrder SortOrder {
				get;
			}
		}

		public DataGridView DataGridView => _dataGridView;
		#endregion

		#region Protected members
		protected DataGridViewDataConnectionWrapper DataConnectionCore => _dataConnection;

		protected DataGridViewColumn PreviousSortedColumn {
			get {
				return this._prevSortedColumn;
			}
			set {
				this._prevSortedColumn = value;
			}
		}
		#endregion


		private void DataGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			OnColumnClick(e);
		}

		#region Callback events
		protected virtual void OnColumnClick(DataGridViewCellMouseEventArgs e)
		{
			// Clicks other than the left button are ignored, and so are columns that CanSort
			// rejects.
			if (e.Button != System.Windows.Forms.MouseButtons.Left) {
				return;
			}
			DataGridViewColumn column = this._dataGridView.Columns[e.ColumnIndex];
			if (this.CanSort(column) == false) {
				return;
			}
			ListSortDirection sortDirection;
			// Example: the grid is sorted Descending by column A and the user clicks B. A is set,
			// differs from B and the grid is sorted, so the else branch runs: Descending (2) minus
			// 1 gives ListSortDirection.Descending (1), which keeps the direction. Clicking A
			// instead stays in this branch and flips Ascending to Descending, or gives Ascending
			// otherwise.
			if (this._prevSortedColumn == null || this._dataGridView.SortOrder == SortOrder.None || this._prevSortedColumn == column) {
				sortDirection = ListSortDirection.Ascending;
				if (this._dataGridView.SortedColumn == column && this._dataGridView.SortOrder == SortOrder.Ascending) {
					sortDirection = ListSortDirection.Descending;
				}
			} else {
				sortDirection = (ListSortDirection) Math.Max((int) this._dataGridView.SortOrder - 1, 0);
			}
			// A bound grid sorts only through an IBindingList that supports sorting, and only on a
			// bound column. Otherwise the click is dropped and no event is raised.
			if (this._dataGridView.DataSource != null) {
				if (!(
						this._dataConnection.List is IBindingList bindingList && bindingList.SupportsSorting && column.IsDataBound))
				{
					return;
				}
			}
			// Adding 1 turns ListSortDirection (0, 1) into SortOrder (Ascending 1, Descending 2).
			var colSortEventArgs =
				new ColumnSortEventArgs(e.ColumnIndex, (SortOrder) ((int) sortDirection + 1));
			this.OnColumnSorting(colSortEventArgs);

			// The selection is recorded by bound item before Sort reorders the rows, and restored
			// after.
			this.StoreSelection();
			this._dataGridView.Sort(column, sortDirection);
			this._prevSortedColumn = column;
			this.RestoreSelection();
			this.OnColumnSorted(colSortEventArgs);
		}

		protected virtual void OnColumnSorting(ColumnSortEventArgs e)
		{
			ColumnSorting?.Invoke(this, e);
		}

		protected virtual void OnColumnSorted(ColumnSortEventArgs e)
		{
			ColumnSorted?.Invoke(this, e);
		}
		#endregion

		protected bool CanSort(DataGridViewColumn dataGridViewColumn)
		{
			// In virtual mode only data-bound columns qualify.
			return dataGridViewColumn.SortMode == DataGridViewColumnSortMode.Programmatic && (
				(!this._dataGridView.VirtualMode) || dataGridViewColumn.IsDataBound);
		}


		#region Store and restore current data selection
		protected virtual void StoreSelectionCore()
		{
			// Unbound rows give null items, and the restore step skips rows with no bound item.
			this._storedSelection = this._dataGridView.SelectedRows.OfType<DataGridViewRow>().Select(r => r.DataBoundItem)
				.ToList();
		}

		protected virtual void RestoreSelectionCore()
		{
			if (this._storedSelection == null) {
				return;
			}
			// Walks the rows in display order. Each stored item selects at most one matching row
			// and is then removed; unmatched bound rows are deselected. Example: stored [X, Y],
			// with X at row 2 and Y at row 5. After row 5 the list is empty, insertIndex becomes 6
			// and the walk stops. Rows from 6 on are then deselected below, and rows with no bound
			// item keep their state.
			var insertIndex = -1;
			foreach (DataGridViewRow r in this._dataGridView.Rows) {
				if (r.DataBoundItem == null) {
					continue;
				}
				bool found = false;
				for (var i = 0; i < this._storedSelection.Count; i++)
				{
					found = this._comparer != null
						? this._comparer.Compare(r.DataBoundItem, this._storedSelection[i]) == 0
						: r.DataBoundItem.Equals(this._storedSelection[i]);
					if (found) {
						this._storedSelection.RemoveAt(i--);
						break;
					}
				}
				if (found) {
					r.Selected = true;
					if (this._storedSelection.Count == 0) {
						insertIndex = r.Index + 1;
						break;
					}
					continue;
				}
				if (r.Selected) {
					r.Selected = false;
				}
			}
			// Remove remains
			if (insertIndex != -1) {
				var rows = this._dataGridView.Rows;
				if (insertIndex < rows.Count) {
					for (var i = insertIndex; i < rows.Count; i++) {
						if (rows[i].Selected) {
							rows[i].Selected = false;
						}
					}
				}
			}
			// Cleared, so a second restore without a new store does nothing.
			this._storedSelection = null;
		}

		public void StoreSelection()
		{
			this.StoreSelectionCore();
		}

		public void RestoreSelection()
		{
			this.RestoreSelectionCore();
		}
		#endregion
	}
}
