/*
 * Base class for change notification: subclasses call SetProperty or NotifyPropertyChanged, which
 * raise PropertyChanged through a private backing event whose add accessor also counts
 * subscriptions.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Nokia.DeviceHub.Common;

namespace Nokia.DeviceHub.Models.Implementation
{
    public class DHObject : INotifyPropertyChanged
    {
        private event PropertyChangedEventHandler propertyChanged;

        public int NumberOfSub { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // Counts every add, duplicates included; remove does not decrement, so NumberOfSub
                // is a running total of subscriptions made.
                ++NumberOfSub;
                propertyChanged += value;
            }

            remove
            {
                propertyChanged -= value;
            }
        }

        public static string GetPropertyName<T>(Expression<Func<T>> propertyExpression)
        {
            // Only a plain member-access body works: () => Name gives "Name", while any other body
            // shape throws InvalidCastException.
            return ((MemberExpression)propertyExpression.Body).Member.Name;
        }

        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] String propertyName = "")
        {
            // A value equal to the stored one is ignored unless the property is
            // NotificationIndicatorLevel, which is stored and announced on every call.
            if (Equals(storage, value) && propertyName != "NotificationIndicatorLevel")
            {
                return false;
            }

            storage = value;
            NotifyPropertyChanged(propertyName);
            return true;
        }

        protected void NotifyPropertyChanged(String property)
        {
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        protected void NotifyPropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            NotifyPropertyChanged(GetPropertyName(propertyExpression));
        }
    }
}
