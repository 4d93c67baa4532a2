using System;
using Nokia.Media.MusicClient.Models.DownloadWorkflow;
using Nokia.Utilities.Phone.Application;


namespace Nokia.Media.MusicClient.ViewModels
{
    /// <summary>
    /// This class defines a base view model entry for use when entities can be 
    /// downloaded.
    /// </summary>
    public abstract class ViewModelEntryWithDownloadBase : PropertyChangedRaisingBase, IDisposable
    {
        /// <summary>
        /// Holds the current download; the Download setter keeps event subscriptions on this
        /// instance only, detaching from the old one before replacing it.
        /// </summary>
        private Models.DownloadWorkflow.IDownload _download;
        private Models.DownloadWorkflow.DownloadCompletionType _downloadCompletionType;
        private Models.DownloadWorkflow.DownloadState _downloadState;
        private float _progress;
        private string _progressMessage;
        private bool _displayProgress;
        /// <summary>
        /// Starts at MinValue so the first mid-range progress report is always shown rather than
        /// throttled.
        /// </summary>
        private DateTime _lastProgressEmit = DateTime.MinValue;

        /// <summary>
        /// The dispatcher is required; a null one fails here instead of later when the UI is
        /// updated.
        /// </summary>
        protected ViewModelEntryWithDownloadBase(IApplicationDispatcherService dispatcher)
        {
            if (dispatcher == null)
            {
                throw new ArgumentNullException("dispatcher");
            }

            ApplicationDispatcher = dispatcher;
        }

        public bool DownloadPending { get; set; }

        /// <summary>
        /// Gets or sets the download reference.
        /// </summary>
        public Models.DownloadWorkflow.IDownload Download
        {
            get
            {
                return _download;
            }

            set
            {
                // Setting the same instance again is ignored, so handlers are never attached
                // twice.
                if (ReferenceEquals(_download, value))
                {
                    return;
                }

                // Unsubscribe from the old download so it cannot keep raising events into this
                // entry after being replaced.
                if (_download != null)
                {
                    _download.ProgressChanged -= OnDownloadProgressChanged;
                    _download.TransferDownloadElementCompleted -= OnElementDownloadCompleted;
                    _download.StateChanged -= OnDownloadStateChanged;

                    // The shown state belonged to the previous download.
                    DownloadState = Models.DownloadWorkflow.DownloadState.NotStarted;
                }

                _download = value;

                if (value != null)
                {
                    _download.ProgressChanged += OnDownloadProgressChanged;
                    _download.TransferDownloadElementCompleted += OnElementDownloadCompleted;
                    _download.StateChanged += OnDownloadStateChanged;

                    // Assign the download parameters into a structured view model.
                    DownloadCompletionType = Models.DownloadWorkflow.DownloadExtensions.ToCompletionType(Download);
                    // A download has now been attached, so the entry is no longer waiting for one.
                    DownloadPending = false;
                }
                else
                {
                    // Don't display progress information
                    EmptyProgressInformation();
                }

                RaisePropertyChanged("Download");

                // Runs after the handlers are attached so the entry reflects the state and
                // progress the download already has, not only later changes.
                InitialiseValues();
            }
        }

        /// <summary>
        /// This virtual function supports implementations which need to track
        /// which entity finishes.
        /// </summary>
        protected virtual void OnElementDownloadCompleted(object sender, Models.DownloadWorkflow.IDownloadElement e)
        {
        }

       /// <summary>
       /// Derived from the attached download when Download is set; raises a change only when the
       /// value differs.
       /// </summary>
       public Models.DownloadWorkflow.DownloadCompletionType DownloadCompletionType
        {
            get
            {
                return _downloadCompletionType;
            }

            private set
            {
                if (_downloadCompletionType != value)
                {
                    _downloadCompletionType = value;
                    RaisePropertyChanged("DownloadCompletionType");
                }
            }
        }

        /// <summary>
        /// Gets the download state of the item.
        /// </summary>
        public Models.DownloadWorkflow.DownloadState DownloadState
        {
            get
            {
                return _downloadState;
            }

            protected set
            {
                if (_downloadState != value)
                {
                    _downloadState = value;
                    RaisePropertyChanged("DownloadState");
                }
            }
        }

        /// <summary>
        /// Gets the progress information.
        /// </summary>
        public float Progress
        {
            get
            {
                return _progress;
            }

            private set
            {
                if (_progress != value)
                {
                    _progress = value;
                    RaisePropertyChanged("Progress");
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the progress should be displayed.
        /// </summary>
        public bool DisplayProgress
        {
            get
            {
                return _displayProgress;
            }

            private set
            {
                // SetProperty is expected to raise DisplayProgress only when the value changes.
                this.SetProperty(ref _displayProgress, value, "DisplayProgress");
            }
        }

        /// <summary>
        /// Gets the overlay message used for progress information.
        /// </summary>
        public string ProgressMessage
        {
            get
            {
                return _progressMessage;
            }

            protected set
            {
                if (_progressMessage != value)
                {
                    _progressMessage = value;
                    RaisePropertyChanged("ProgressMessage");

                    // Show progress whenever there is a message to show
                    DisplayProgress = (!String.IsNullOrEmpty(value));
                }
            }
        }

        /// <summary>
        /// Detaches all download event handlers and resets progress to NotStarted and zero.
        /// </summary>
        public void Dispose()
        {
            Download = null;
        }

        /// <summary>
        /// Updates the <see cref="ProgressMessage" /> with descriptive information
        /// about the current state of the download.
        /// </summary>
        protected virtual void AssignProgressMessage()
        {
            // Pass in the completion type as well
            ProgressMessage = DownloadState.ToUserString(DownloadCompletionType, Progress);
        }

        /// <summary>
        /// Hook for derived entries to refresh state text; called only for states other than
        /// NotStarted.
        /// </summary>
        protected virtual void AssignStateMessage(Models.DownloadWorkflow.IDownload download)
        {
        }

        /// <summary>
        /// Helper function to assign the progress and the progress message.
        /// </summary>
        /// <param name="progress">
        /// The progress value.
        /// </param>
        private void AssignProgress(float progress)
        {
            // Progress is set before the message so the message is built from the new value.
            Progress = progress;
            AssignProgressMessage();
        }

        /// <summary>
        /// Initialises the progress information.
        /// </summary>
        protected virtual void InitialiseValues()
        {
            if (Download != null)
            {
                // State is applied before progress so the progress message is built with the
                // current state.
                OnDownloadStateChanged(Download);
                if (Download.DownloadState != Models.DownloadWorkflow.DownloadState.DownloadFinished)
                {
                    OnDownloadProgressChanged(Download.Progress);
                }
            }
            else
            {
                // Set to 0 and assign user string
                EmptyProgressInformation();
            }
        }

        private void EmptyProgressInformation()
        {
            // Resets to NotStarted with zero progress, so a detached entry shows the not-started
            // message.
            DownloadState = Models.DownloadWorkflow.DownloadState.NotStarted;
            AssignProgress(0);
        }

        public void ClearProgressMessage()
        {
            ProgressMessage = string.Empty;
        }

        /// <summary>
        /// Called back whenever there is any change in the download progress.
        /// </summary>
        /// <param name="progress">
        /// The download progress.
        /// </param>
        private void OnDownloadProgressChanged(float progress)
        {
            // Start (0 or below) and completion (1 or above) are always applied at once so the
            // final values are never dropped by the throttle.
            if (progress <= 0f || progress >= 1f)
            {
                AssignProgress(progress);
                return;
            }

            DateTime now = DateTime.UtcNow;
            // Intermediate updates are limited to one per 500 ms; for example, reports at 0, 200,
            // 400 and 600 ms show only the first and the one at 600, and the 200 and 400 ms values
            // are dropped.
            if ((now - _lastProgressEmit).TotalMilliseconds > 500)
            {
                _lastProgressEmit = now;
                AssignProgress(progress);
            }
        }

        /// <summary>
        /// Assign the local download state with the reference from the backend.
        /// </summary>
        /// <param name="download">
        /// The download model.
        /// </param>
        private void OnDownloadStateChanged(Models.DownloadWorkflow.IDownload download)
        {
            // A NotStarted report leaves the local state unchanged, so a state already shown is
            // not reset by it.
            if (download.DownloadState != Models.DownloadWorkflow.DownloadState.NotStarted)
            {
                DownloadState = download.DownloadState;

                AssignStateMessage(download);
            }

            // A finished download always shows full progress, even if the last progress report was
            // throttled or below 1.
            if (download.DownloadState == Models.DownloadWorkflow.DownloadState.DownloadFinished)
            {
                AssignProgress(1);
            }
        }
    }
}
