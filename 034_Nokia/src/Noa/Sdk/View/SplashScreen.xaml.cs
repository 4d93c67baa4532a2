using System.Threading.Tasks;
using Nokia.Dormevo.Sdk.View;
using Nokia.Dormevo.Sdk.ViewModel;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.ViewModel;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Navigation;

namespace Nokia.Noa.Sdk.View
{
    /// <summary>
    /// The first page of the Windows sign-in UI: downloads the provisioning data (the identity
    /// providers to offer), then opens the screen the sign-in asked for (ViewContainer.UiMode). A
    /// failed download shows the error grid with Retry and Close; a disk error ends the sign-in.
    /// </summary>
    public sealed partial class SplashScreen : DormevoPage
    {
        private ViewContainer _parent;
        private SplashScreenViewModel _viewModel;

        public SplashScreen()
        {
            InitializeComponent();
            DataContext = _viewModel = ViewModelLocator.GetViewModelInstance(NoaUiInternal.SplashScreen) as SplashScreenViewModel;
        }

        internal override void GoBack(int numberOfUis = 1)
        {
            _parent.GoBack(numberOfUis);
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            _parent = ViewContainer.GetInstance();
            base.OnNavigatedTo(e);
            if (e == null || e.NavigationMode != NavigationMode.Back)
            {
                DownloadAndContinue();
            }
        }

        private void DownloadAndContinue()
        {
            var dispatcher = Dispatcher;
            _viewModel.DownloadProvisioningContent().ContinueWith(task =>
            {
                // A faulted download already ended the sign-in with its error.
                if (task.Status != TaskStatus.RanToCompletion)
                {
                    return;
                }
                var ignored = dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
                {
                    if (task.Result == NoaErrorPrivate.Ok)
                    {
                        _parent.LaunchUi(_parent.UiMode);
                    }
                });
            });
        }

        private void OnRetryButtonClick(object sender, RoutedEventArgs e)
        {
            _viewModel.IsErrorGridVisible = false;
            DownloadAndContinue();
        }

        private void OnCloseButtonClick(object sender, RoutedEventArgs e)
        {
            _viewModel.FireSignInResponse(MasterViewModel.GetInstance().ProvisioningDataDownloadStatus == NoaErrorPrivate.Ok
                ? NoaErrorPrivate.SignInCancelled
                : MasterViewModel.GetInstance().ProvisioningDataDownloadStatus);
            _parent.Close();
        }
    }
}
