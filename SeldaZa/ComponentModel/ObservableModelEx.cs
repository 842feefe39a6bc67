using System.Collections.Generic;
using System.ComponentModel;

namespace SeldaZa.ComponentModel
{
    /// <summary>
    /// Base of edit models that report property changes. Between BeginPropertyUpdate and
    /// EndPropertyUpdate the changes are collected and reported once each at the end.
    /// </summary>
    public abstract class ObservableModelEx : INotifyPropertyChanged
    {
        private int updateLevel;
        private readonly List<string> pendingChanges = new List<string>();

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Stores value in field and reports the change; false (and nothing reported) when the
        /// value is the same.
        /// </summary>
        protected bool SetProperty<T>(ref T field, T value, string propertyName)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }
            field = value;
            this.UpdateProperty(propertyName);
            return true;
        }

        /// <summary>Reports a property whose value was already changed.</summary>
        protected void UpdateProperty(string propertyName)
        {
            if (this.updateLevel > 0)
            {
                if (!this.pendingChanges.Contains(propertyName))
                {
                    this.pendingChanges.Add(propertyName);
                }
                return;
            }
            this.OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>Reports a property changed from oldValue to newValue, if they differ.</summary>
        protected void UpdateProperty<T>(T oldValue, T newValue, string propertyName)
        {
            if (!EqualityComparer<T>.Default.Equals(oldValue, newValue))
            {
                this.UpdateProperty(propertyName);
            }
        }

        /// <summary>Starts collecting changes. Calls may nest.</summary>
        protected void BeginPropertyUpdate()
        {
            this.updateLevel++;
        }

        /// <summary>
        /// Ends one BeginPropertyUpdate. At the outermost end the collected changes are reported
        /// when raiseChanges is true, or dropped.
        /// </summary>
        protected void EndPropertyUpdate(bool raiseChanges)
        {
            if (this.updateLevel == 0 || --this.updateLevel > 0)
            {
                return;
            }
            string[] changes = this.pendingChanges.ToArray();
            this.pendingChanges.Clear();
            if (raiseChanges)
            {
                foreach (string propertyName in changes)
                {
                    this.OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            this.PropertyChanged?.Invoke(this, e);
        }
    }
}
