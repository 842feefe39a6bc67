/*
 * Keeps a grid's row selection across a column sort by remembering the data objects bound to the
 * selected rows instead of their row positions. StoreSelectionCore takes a snapshot of those
 * objects, and RestoreSelectionCore walks the reordered rows, selects the rows whose bound object
 * matches an entry and deselects the rest. The restore uses up the snapshot and then clears it, so
 * each store pairs with exactly one restore.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Sims4TrayImporter.Dialogs.Controls
{
    /// <summary>
    /// 處理欄位排序時保存、恢復選取狀態的模組化可複用模組
    /// </summary>
    /// <typeparam name="TObject">作為行資料的物件類型</typeparam>
    internal class DataGridViewColumnSortHelper<TObject> : DataGridViewColumnSortHelper
    {
        private readonly DataGridView _dataGridView;
        private IComparer<TObject> _comparer;
        private List<TObject> _storedSelection = null;

        public DataGridViewColumnSortHelper(DataGridView dataGridView)
            : base(dataGridView)
        {
            this._dataGridView = dataGridView;
        }

        /// <summary>
        /// 儲存目前選取列所綁定的資料物件
        /// </summary>
        protected override void StoreSelectionCore()
        {
            // Casting to object before OfType drops rows whose bound item is null or not a
            // TObject, so only typed data objects are remembered.
            _storedSelection = _dataGridView.SelectedRows
                .OfType<DataGridViewRow>()
                .Select(r => (object)r.DataBoundItem)
                .OfType<TObject>()
                .ToList();
        }

        /// <summary>
        /// 依儲存的資料物件恢復選取列
        /// </summary>
        protected override void RestoreSelectionCore()
        {
            // With no snapshot taken, the current selection is left untouched.
            if (_storedSelection is null) return;
            int firstUnselectedRow = -1;
            foreach (DataGridViewRow row in _dataGridView.Rows)
            {
                bool foundRow = false;
                for (int j = 0; j < _storedSelection.Count; j++)
                {
                    // A row matches by Equals when no comparer is set, otherwise when the comparer
                    // returns zero.
                    foundRow = _comparer is null
                          ? row.DataBoundItem.Equals(_storedSelection[j])
                          : _comparer.Compare((TObject)row.DataBoundItem, _storedSelection[j]) == 0;
                    if (foundRow)
                    {
                        // Removing the matched object means each stored entry selects at most one
                        // row, even if several rows hold equal objects.
                        _storedSelection.RemoveAt(j--);
                        break;
                    }
                }
                if (foundRow)
                {
                    row.Selected = true;
                    // Once every stored object has been found, the scan stops early. For example,
                    // with stored {A, C} and rows A, B, C, D, the loop ends at C (index 2) and
                    // firstUnselectedRow becomes 3.
                    if (_storedSelection.Count == 0)
                    {
                        firstUnselectedRow = row.Index + 1;
                        break;
                    }
                }
                else if (row.Selected)
                {
                    row.Selected = false;
                }
            }
            // If some stored objects were never found, the loop already visited and deselected
            // every remaining row, so only an early stop leaves a tail to clear.
            if (firstUnselectedRow != -1)
            {
                var rows = _dataGridView.Rows;
                if (firstUnselectedRow < rows.Count)
                {
                    for (int i = firstUnselectedRow; i < rows.Count; i++)
                    {
                        rows[i].Selected = false;
                    }
                }
            }
            // Clearing the snapshot makes any later restore without a new store do nothing.
            _storedSelection = null;
        }
    }
}
