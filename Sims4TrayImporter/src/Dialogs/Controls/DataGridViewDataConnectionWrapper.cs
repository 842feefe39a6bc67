/*
 * Reaches the list behind a DataGridView's data binding by reading non-public members through
 * reflection. The members are looked up once in the static constructor and cached as delegates
 * that every instance shares.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;

namespace Sims4TrayImporter.Dialogs.Controls
{
    /// <summary>
    /// 提供從資料網格元件取得到資料上下文的一個包裝器
    /// </summary>
    internal class DataGridViewDataConnectionWrapper
    {
        private static readonly Func<DataGridView, object> _getDataConnection;
        private static readonly Func<object, IList> _getDataList;
        private readonly DataGridView _dataGridView;

        static DataGridViewDataConnectionWrapper()
        {
            // The grid's non-public data connection field is read through reflection; Mono's grid
            // has no such field and keeps its binding in the non-public DataManager property.
            var dgvDataField = typeof(DataGridView).GetField("dataConnection", BindingFlags.Instance | BindingFlags.NonPublic);
            var dgvDataProperty = dgvDataField == null ? typeof(DataGridView).GetProperty("DataManager", BindingFlags.Instance | BindingFlags.NonPublic) : null;
            // Whichever member was found, its type must expose a public List property, and that
            // getter is what returns the bound list.
            var dataListField = (dgvDataField?.FieldType ?? dgvDataProperty.PropertyType).GetProperty("List", BindingFlags.Instance | BindingFlags.Public).GetGetMethod();
            _getDataConnection = dgv => dgvDataField != null ? dgvDataField.GetValue(dgv) : dgvDataProperty.GetValue(dgv);
            _getDataList = data => (IList)dataListField.Invoke(data, null);
        }

        public DataGridViewDataConnectionWrapper(DataGridView dataGridView)
        {
            this._dataGridView = dataGridView;
        }

        /// <summary>
        /// Returns the raw binding object itself, read from the grid on each access.
        /// </summary>
        public object BackendDataConnection => _getDataConnection(_dataGridView);

        /// <summary>
        /// The connection is fetched again on every call, so the list follows the grid's current
        /// binding.
        /// </summary>
        public IList List => _getDataList(_getDataConnection(_dataGridView));
    }
}
