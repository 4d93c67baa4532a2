// Stand-in for Windows.ApplicationModel.DataTransfer.DataTransferManager (Windows Runtime): the share
// contract. The host's share command calls ShareAsync, which asks the app for its data as the Share
// charm does and hands it to a target app named by the host.
using System.Threading.Tasks;
using Windows.Foundation;

namespace Windows.ApplicationModel.DataTransfer
{
    public sealed class DataTransferManager
    {
        private static readonly DataTransferManager Instance = new DataTransferManager();

        private DataTransferManager()
        {
        }

        public event TypedEventHandler<DataTransferManager, DataRequestedEventArgs> DataRequested;

        public event TypedEventHandler<DataTransferManager, TargetApplicationChosenEventArgs> TargetApplicationChosen;

        public static DataTransferManager GetForCurrentView()
        {
            return Instance;
        }

        /// <summary>
        /// Host hook (call on the UI thread): raises DataRequested, then TargetApplicationChosen for
        /// <paramref name="targetApplication"/>; completes with the request once the app has answered it.
        /// Null when the app does not share from the current view.
        /// </summary>
        public Task<DataRequest> ShareAsync(string targetApplication)
        {
            var handler = this.DataRequested;
            if (handler == null)
            {
                return Task.FromResult<DataRequest>(null);
            }

            var request = new DataRequest();
            try
            {
                handler(this, new DataRequestedEventArgs(request));
            }
            finally
            {
                request.Release();
            }

            return request.Answered.ContinueWith(t =>
            {
                var chosen = this.TargetApplicationChosen;
                if (chosen != null && request.FailureText == null)
                {
                    chosen(this, new TargetApplicationChosenEventArgs(targetApplication));
                }

                return request;
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }
    }
}
