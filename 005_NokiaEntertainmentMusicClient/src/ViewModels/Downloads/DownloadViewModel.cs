using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using Nokia.Entertainment.Music.Client.Commands;
using Nokia.Entertainment.Music.Client.Models.Analytics;
using Nokia.Entertainment.Music.Client.Models.Download;
using Nokia.Entertainment.Music.Client.Models.Store;
using Nokia.Entertainment.Music.Client.Models.Tasks;
using Nokia.Music.Features.Platform;

namespace Nokia.Entertainment.Music.Client.ViewModels.Downloads
{
    /// <summary>
    /// The downloads page: the store downloads with their progress, retrying the failed ones and
    /// opening the help page.
    /// </summary>
    internal sealed class DownloadViewModel : ViewModelBase
    {
        private IStoreDownloadModel _storeDownloadModel;

        public DownloadViewModel(IDispatcher dispatcher)
            : base(dispatcher)
        {
            RetryAllCommand = new DelegateCommand(OnRetryAll, () => HasFailures);
            GetSupportCommand = new DelegateCommand(OnGetSupport);
        }

        [Inject]
        public IMusicAnalytics MusicAnalytics { private get; set; }

        [Inject]
        public ILauncher Launcher { private get; set; }

        /// <summary>
        /// Setting it follows the model's status.
        /// </summary>
        [Inject]
        public IStoreDownloadModel StoreDownloadModel
        {
            get
            {
                return _storeDownloadModel;
            }

            set
            {
                var old = _storeDownloadModel as INotifyPropertyChanged;
                if (old != null)
                {
                    old.PropertyChanged -= OnStoreDownloadModelPropertyChanged;
                }

                _storeDownloadModel = value;
                var current = _storeDownloadModel as INotifyPropertyChanged;
                if (current != null)
                {
                    current.PropertyChanged += OnStoreDownloadModelPropertyChanged;
                }
            }
        }

        public ObservableCollection<IDownload> Downloads
        {
            get { return StoreDownloadModel.Downloads; }
        }

        public bool HasFailures
        {
            get { return StoreDownloadModel.HasOneOrMoreTemporaryFailures || StoreDownloadModel.HasOneOrMorePermanentFailures; }
        }

        public DelegateCommand RetryAllCommand { get; private set; }

        public ICommand GetSupportCommand { get; private set; }

        public override void LogSnapView(string callingType)
        {
            base.LogSnapView(callingType);
            MusicAnalytics.LogAction(AnalyticsEventType.SnapViewActivated, callingType, false);
        }

        /// <summary>
        /// Leaving the page with everything done sets the downloads back to idle.
        /// </summary>
        public void ResetStatus()
        {
            StoreDownloadModel.ResetStatusToIdle();
        }

        private void OnRetryAll()
        {
            StoreDownloadModel.RetryAll();
        }

        private async void OnGetSupport()
        {
            await Launcher.LaunchSupportAsync();
        }

        private void OnStoreDownloadModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Dispatch.ToUi(() =>
            {
                OnPropertyChanged("HasFailures");
                RetryAllCommand.RaiseCanExecuteChanged();
            });
        }
    }
}
