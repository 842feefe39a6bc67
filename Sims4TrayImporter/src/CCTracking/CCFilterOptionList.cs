using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Sims4TrayImporter.CCTracking
{
#pragma warning disable // Obsolete

#if false // duplicate: the fuller interface in CCTrackerDefs.cs is built
    internal interface ICCFilterOptionList
    {
        string Name { get; set; }
        ICCFilterOptionItem[] Items { get; set; }
        ICCFilterOptionItem SelectedItem { get; set; }
        bool IsEnabled { get; set; }
        object Tag { get; set; }
    }
#endif

    /// <summary>
    /// Keeps SelectedItem and SelectedIndex in step. Setting either one updates the other and
    /// raises PropertyChanged for each name that actually changed.
    /// </summary>
    internal class CCFilterOptionList<T> : ICCFilterOptionList, INotifyPropertyChanged, IDisposable
    {
        private int _selectedIndex = -1;
        private CCFilterOptionItem<T>[] _items;
        private CCFilterOptionItem<T> _selectedItem;
        private bool _isEnabled = true;


        /// <summary>
        /// The callbacks replace any existing handlers rather than adding to them. No events fire
        /// here, even though the first item is preselected (index 0, or -1 for a null or empty
        /// array).
        /// </summary>
        public CCFilterOptionList(string name, CCFilterOptionItem<T>[] items, EventHandler selectedItemChangedCallback = null, PropertyChangedEventHandler propertyChangedCallback = null)
        {
            Name = name;
            _items = items;
            _selectedItem = items?.FirstOrDefault();
            _selectedIndex = items == null || items.Length == 0 ? -1 : 0;

            if (selectedItemChangedCallback != null)
                SelectedItemChanged = selectedItemChangedCallback;
            if (propertyChangedCallback != null)
                PropertyChanged = propertyChangedCallback;
        }

        public string Name { get; set; }

        public CCFilterOptionItem<T>[] Items
        {
            get => _items;
            set => SetProperty(ref _items, value);
        }

        ICCFilterOptionItem[] ICCFilterOptionList.Items
        {
            get => Items;
            // Writes the field directly: no PropertyChanged, and the selection is left as is. The
            // array must really be a CCFilterOptionItem<T>[] or the cast throws.
            set => _items = (CCFilterOptionItem<T>[])value;
        }

        public CCFilterOptionItem<T> SelectedItem
        {
            get => _selectedItem;
            set
            {
                // Setting an item that is not in Items leaves it selected with SelectedIndex -1.
                if (SetProperty(ref _selectedItem, value))
                {
                    // Here SelectedIndexChanged fires before SelectedItemChanged; the
                    // SelectedIndex setter raises them in the opposite order.
                    if (SetProperty(ref _selectedIndex, _items == null ? -1 : Array.IndexOf(_items, value), nameof(SelectedIndex)))
                        OnSelectedIndexChanged();
                    OnSelectedItemChanged();
                }
            }
        }

        ICCFilterOptionItem ICCFilterOptionList.SelectedItem
        {
            get => SelectedItem;
            set => SelectedItem = (CCFilterOptionItem<T>)value;
        }

        /// <summary>
        /// The value must be -1 or a valid index into Items. With Items null any index selects
        /// null.
        /// </summary>
        public int SelectedIndex
        {
            get => _selectedIndex;
            set
            {
                if (SetProperty(ref _selectedIndex, value))
                {
                    if (SetProperty(ref _selectedItem, value == -1 ? null : _items?[value], nameof(SelectedItem)))
                        OnSelectedItemChanged();
                    OnSelectedIndexChanged();
                }
            }
        }

        public bool IsEnabled
        {
            get => _isEnabled;
            set => SetProperty(ref _isEnabled, value);
        }

        public object Tag { get; set; }

        public event EventHandler SelectedIndexChanged;

        public event EventHandler SelectedItemChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnSelectedIndexChanged()
        {
            SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
        }

        protected void OnSelectedItemChanged()
        {
            SelectedItemChanged?.Invoke(this, EventArgs.Empty);
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Returns true only when the value changed, so callers raise their dependent events only
        /// on a real change.
        /// </summary>
        private bool SetProperty<TFieldValue>(ref TFieldValue field, TFieldValue newValue, [CallerMemberName] string propertyName = null)
        {
            if (!Equals(field, newValue))
            {
                field = newValue;
                OnPropertyChanged(propertyName);
                return true;
            }
            return false;
        }


        #region IDisposable Support
        private bool disposedValue = false;

        /// <summary>
        /// Items and selection are cleared before the handlers are dropped. Current listeners
        /// therefore still receive the final PropertyChanged and SelectedItemChanged.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                Items = null;
                SelectedItem = null;
                SelectedItemChanged = null;
                PropertyChanged = null;

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
#pragma warning restore
}
