using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Nokia.Media.AudioAgent.Core.Data.Types
{
    /// <summary>
    /// Base of the radio database's row classes: a column setter stores a new value only when it
    /// differs, telling the data context (PropertyChanging) before and bindings (PropertyChanged)
    /// after the change.
    /// </summary>
    public abstract class DataTableBase : INotifyPropertyChanging, INotifyPropertyChanged
    {
        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Sets the field when the value differs and raises the change events with the column's name
        /// (the calling property's name when none is given).
        /// </summary>
        /// <returns>True when the value changed.</returns>
        protected bool SetIfChanged<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            OnPropertyChanging(propertyName);
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// Sets the field and raises the change events for the named column, whether or not the value differs (for
        /// setters that decide themselves what counts as a change).
        /// </summary>
        protected void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            OnPropertyChanging(propertyName);
            field = value;
            OnPropertyChanged(propertyName);
        }

        protected void OnPropertyChanging(string propertyName)
        {
            var handler = PropertyChanging;
            if (handler != null)
            {
                handler(this, new PropertyChangingEventArgs(propertyName));
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
