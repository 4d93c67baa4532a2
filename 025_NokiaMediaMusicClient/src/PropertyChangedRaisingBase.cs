using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Nokia.Utilities.Phone.Application;

namespace Nokia.Media.MusicClient
{
    /// <summary>
    /// Base of the app's models and view models that tell bindings about changed properties.
    /// </summary>
    public abstract class PropertyChangedRaisingBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets the UI dispatcher; when set, change notifications are raised on the UI
        /// thread (at once when already on it), where the bindings listen.
        /// </summary>
        public IApplicationDispatcherService ApplicationDispatcher { get; set; }

        /// <summary>
        /// Raises PropertyChanged for the named property; an empty name means every property changed.
        /// </summary>
        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            var handler = PropertyChanged;
            if (handler == null)
            {
                return;
            }

            var args = new PropertyChangedEventArgs(propertyName);
            if (ApplicationDispatcher != null)
            {
                ApplicationDispatcher.UiDispatch(() => handler(this, args));
            }
            else
            {
                handler(this, args);
            }
        }

        /// <summary>
        /// Raises PropertyChanged for each of the named properties, in order.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName, params string[] otherPropertyNames)
        {
            RaisePropertyChanged(propertyName);
            foreach (var name in otherPropertyNames)
            {
                RaisePropertyChanged(name);
            }
        }

        /// <summary>
        /// Raises PropertyChanged for each named property, then runs the completion callback (on the UI thread when
        /// the notices go there), e.g. to end an update that the bindings' reaction belongs to.
        /// </summary>
        protected void RaisePropertyChanged(Action completed, params string[] propertyNames)
        {
            RaisePropertyChanged(propertyNames);
            if (completed == null)
            {
                return;
            }

            if (ApplicationDispatcher != null)
            {
                ApplicationDispatcher.UiDispatch(completed);
            }
            else
            {
                completed();
            }
        }

        /// <summary>
        /// Raises PropertyChanged for each property of the list, in order.
        /// </summary>
        protected void RaisePropertyChanged(string[] propertyNames)
        {
            foreach (var name in propertyNames)
            {
                RaisePropertyChanged(name);
            }
        }

        /// <summary>
        /// Raises PropertyChanged for the property the expression names, e.g. <c>() => IsBusy</c>.
        /// </summary>
        protected void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            RaisePropertyChanged(PropertyName(property));
        }

        /// <summary>
        /// Stores the value and raises PropertyChanged when it differs from the current one.
        /// </summary>
        /// <returns>True when the value changed.</returns>
        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            field = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// Stores the value and raises PropertyChanged for the property the expression names when it changed.
        /// </summary>
        protected bool SetProperty<T>(ref T field, T value, Expression<Func<T>> property)
        {
            return SetProperty(ref field, value, PropertyName(property));
        }

        protected static string PropertyName<T>(Expression<Func<T>> property)
        {
            var body = property.Body as MemberExpression;
            if (body == null)
            {
                var unary = property.Body as UnaryExpression;
                body = unary != null ? unary.Operand as MemberExpression : null;
            }

            if (body == null)
            {
                throw new ArgumentException("The expression must name a property.", "property");
            }

            return body.Member.Name;
        }
    }
}
