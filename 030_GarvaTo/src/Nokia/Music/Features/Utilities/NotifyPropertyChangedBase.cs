using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Nokia.Music.Features.Utilities
{
    /// <summary>
    /// Base class for models that raise <see cref="INotifyPropertyChanged.PropertyChanged"/> and
    /// need a dispatcher to move work between the UI and background threads.
    /// </summary>
    /// <remarks>
    /// Two dispatcher contracts are in use: the platform one (<see cref="Platform.IDispatcher"/>,
    /// the phone and tablet apps) and the feature layer's own (<see cref="Features.IDispatcher"/>).
    /// Both are accepted; the latter is exposed through the platform contract.
    /// </remarks>
    public abstract class NotifyPropertyChangedBase : INotifyPropertyChanged
    {
        protected NotifyPropertyChangedBase(Platform.IDispatcher dispatch)
        {
            this.Dispatch = dispatch;
        }

        protected NotifyPropertyChangedBase(Features.IDispatcher dispatch)
            : this(dispatch == null ? null : new FeatureDispatcher(dispatch))
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets the dispatcher for UI and background work.
        /// </summary>
        protected Platform.IDispatcher Dispatch { get; private set; }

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
        /// <summary>
        /// The name of the property a lambda reads (() => Name gives "Name"), for raising its
        /// change without a string literal.
        /// </summary>
        protected static string ExtractPropertyName<T>(System.Linq.Expressions.Expression<Func<T>> propertyExpression)
        {
            var member = propertyExpression != null ? propertyExpression.Body as System.Linq.Expressions.MemberExpression : null;
            if (member == null)
            {
                throw new ArgumentException("The expression must read a property.", "propertyExpression");
            }

            return member.Member.Name;
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Exposes a feature-layer dispatcher through the platform contract. The feature
        /// dispatcher has no tick source, so <see cref="Tick"/> is never raised through it.
        /// </summary>
        private sealed class FeatureDispatcher : Platform.IDispatcher
        {
            private readonly Features.IDispatcher _dispatcher;

            public FeatureDispatcher(Features.IDispatcher dispatcher)
            {
                this._dispatcher = dispatcher;
            }

            public event Platform.DispatchTick Tick;

            public Task ToUi(Action action)
            {
                return this._dispatcher.ToUiAsync(action);
            }

            public Task ToUiLazy(Action action)
            {
                return this._dispatcher.ToUiLazyAsync(action);
            }

            public void ToBackground(Func<Task> action)
            {
                this._dispatcher.ToBackground(action);
            }
        }
    }
}
