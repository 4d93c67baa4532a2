using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace GarvaTo.Features.Utilities
{
    /// <summary>
    /// Base class for models that raise <see cref="INotifyPropertyChanged.PropertyChanged"/> and
    /// need the dispatcher to move work between the UI and background threads.
    /// </summary>
    public abstract class NotifyPropertyChangedBase : INotifyPropertyChanged
    {
        protected NotifyPropertyChangedBase()
            : this(null)
        {
        }

        protected NotifyPropertyChangedBase(IDispatcher dispatch)
        {
            this.Dispatch = dispatch;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets the dispatcher for UI and background work.
        /// </summary>
        protected IDispatcher Dispatch { get; private set; }

        /// <summary>
        /// Stores the value and raises <see cref="PropertyChanged"/> when it differs from the
        /// current one.
        /// </summary>
        /// <returns>true if the value changed.</returns>
        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (Equals(storage, value))
            {
                return false;
            }

            storage = value;
            this.OnPropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// Raises <see cref="PropertyChanged"/> on the calling thread.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
