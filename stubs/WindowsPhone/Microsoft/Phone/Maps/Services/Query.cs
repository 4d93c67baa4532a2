// Stand-in for Windows Phone's Microsoft.Phone.Maps.Services.Query<T>: the phone's map service is not here, so a query completes
// (on the UI queue) with the answer of the stand-in's data (Answer), or the empty result a service with no data gives.
using System;

namespace Microsoft.Phone.Maps.Services
{
    public abstract class Query<T> : IDisposable
    {
        private bool _cancelled;

        public bool IsBusy { get; private set; }

        public event EventHandler<QueryCompletedEventArgs<T>> QueryCompleted;

        public void QueryAsync()
        {
            if (IsBusy) throw new InvalidOperationException("The query is already running.");
            IsBusy = true;
            _cancelled = false;
            System.Windows.Deployment.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                IsBusy = false;
                QueryCompleted?.Invoke(this, _cancelled
                    ? new QueryCompletedEventArgs<T>(default(T), null, true)
                    : new QueryCompletedEventArgs<T>(Answer(), null, false));
            }));
        }

        public void CancelAsync()
        {
            _cancelled = true;
        }

        public void Dispose()
        {
        }

        internal abstract T EmptyResult();

        /// <summary>The result the stand-in's data gives for this query; by default none.</summary>
        internal virtual T Answer() => EmptyResult();
    }
}
