/*
 * Scrolls a grid down one row when the user left-clicks a cell in the partly visible row below the
 * fully displayed rows. After such a click it listens for mouse-up and mouse-move. On release, a
 * timer waits one double-click interval before checking whether to scroll. If the pointer leaves
 * the grid first, the row is scrolled in at once without that check. Both one-shot handlers detach
 * themselves after they fire.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Sims4TrayImporter.Dialogs.Controls
{
    /// <summary>
    /// 實作特別的行為，每當符合特定條件時自動滾動游標到可見定位的行
    /// </summary>
    internal class DataGridViewScrollRowIntoViewHelper
    {
        private readonly DataGridView _dataGridView;
        private Timer scrollRowIntoViewTimer = null;

        public DataGridViewScrollRowIntoViewHelper(DataGridView dataGridView)
        {
            this._dataGridView = dataGridView;
            dataGridView.CellMouseDown += DataGridView_CellMouseDown;
            dataGridView.MouseMove += DataGridView_MouseMove;
        }

        private void DataGridView_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // DisplayedRowCount(false) counts only fully shown rows, so first + count is the index
            // of the clipped row at the bottom. For example, with first 10 and 5 full rows, only
            // row 15 qualifies.
            if (e.Button != MouseButtons.Left || e.RowIndex < 0 || e.ColumnIndex < 0 || (e.RowIndex != _dataGridView.FirstDisplayedScrollingRowIndex + _dataGridView.DisplayedRowCount(false)))
                return;
            // Removing before adding keeps each handler attached once, however many qualifying
            // clicks occur.
            _dataGridView.MouseUp -= DataGridView_MouseUp;
            _dataGridView.MouseUp += DataGridView_MouseUp;
            _dataGridView.MouseMove -= DataGridView_MouseMove;
            _dataGridView.MouseMove += DataGridView_MouseMove;
        }

        private void DataGridView_MouseUp(object sender, MouseEventArgs e)
        {
            _dataGridView.MouseUp -= DataGridView_MouseUp;
            _dataGridView.MouseMove -= DataGridView_MouseMove;
            // Until the mouse button is released, the DGV maintains capture and
            // grabs all mouse messages. The row enter event is raised after the DGV
            // releases mouse capture. Use a timer to allow the row enter event to fire
            // before scrolling the row selected by the user into view.
            if (scrollRowIntoViewTimer is null)
            {
                // The timer is created lazily and reused. Each release restarts it, so only the
                // last release within the interval leads to a scroll.
                scrollRowIntoViewTimer = new Timer
                {
                    Interval = SystemInformation.DoubleClickTime
                };
                scrollRowIntoViewTimer.Tick += (s, a) =>
                {
                    scrollRowIntoViewTimer.Stop();
                    ScrollRowIntoView(false);
                };
            }
            else
            {
                scrollRowIntoViewTimer.Stop();
            }
            scrollRowIntoViewTimer.Start();
        }

        private void DataGridView_MouseMove(object sender, MouseEventArgs e)
        {
            bool scrolledOut = false;
            if (!scrolledOut)
            {
                Rectangle gridRectangle = _dataGridView.ClientRectangle;
                // With MultiSelect, only leaving through the left or right edge while still inside
                // the vertical band counts. Otherwise, any point outside the client area counts.
                scrolledOut = _dataGridView.MultiSelect ? ((e.X < gridRectangle.Left || e.X > gridRectangle.Right) && e.Y >= gridRectangle.Top && e.Y <= gridRectangle.Bottom) : !gridRectangle.Contains(e.Location);
            }
            if (!scrolledOut)
                return;
            _dataGridView.MouseUp -= DataGridView_MouseUp;
            _dataGridView.MouseMove -= DataGridView_MouseMove;
            scrollRowIntoViewTimer?.Stop();
            // Passing true skips the checks in ScrollRowIntoView, so the scroll happens even while
            // the button is still held.
            ScrollRowIntoView(true);
        }

        private void ScrollRowIntoView(bool noCheck = false)
        {
            // When the timer calls this, it scrolls only if the left button is up, exactly one row
            // is selected and the current cell is still on the clipped bottom row.
            if ( !noCheck && ((Control.MouseButtons & MouseButtons.Left) != 0 ||
                _dataGridView.SelectedRows.Count != 1 ||
                _dataGridView.CurrentCell?.RowIndex != _dataGridView.FirstDisplayedScrollingRowIndex + _dataGridView.DisplayedRowCount(false)) )
                return;
            if (_dataGridView.CurrentCell is null)
                return;
            Rectangle cellBound = _dataGridView.CurrentCell.ContentBounds;
            Rectangle rowDisplayBound = _dataGridView.GetRowDisplayRectangle(_dataGridView.CurrentCell.RowIndex, false);
            Rectangle gridRectangle = _dataGridView.ClientRectangle;
            // The cell's content bottom is offset by the row's top. For example, a row top of 300
            // and a content bottom of 22 give 320 − 2 = 318, which reaches a grid bottom of 310,
            // so a scroll follows.
            if (rowDisplayBound.Top + cellBound.Bottom - 2 >= gridRectangle.Bottom)
            {
                // There is too little space below the row to display the entire row,
                // so scroll the next row into view.
                _dataGridView.FirstDisplayedScrollingRowIndex++;
            }
        }
    }
}
