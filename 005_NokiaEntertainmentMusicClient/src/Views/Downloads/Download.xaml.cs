using Nokia.Entertainment.Music.Client.DependencyInjection;
using Nokia.Entertainment.Music.Client.Strings;
using Nokia.Entertainment.Music.Client.ViewModels.Downloads;
using Nokia.Music.Features.Navigation;
using Windows.UI.Xaml.Navigation;

namespace Nokia.Entertainment.Music.Client.Views.Downloads
{
    /// <summary>
    /// The downloads page: the tracks bought from the store and their download state; failed
    /// downloads can be retried, and help is a tap away.
    /// </summary>
    internal sealed partial class Download : DownloadTypeDef
    {
        private DownloadViewModel _viewModel;

        public Download()
        {
            InitializeComponent();
            Title.Text = Translation.DownloadViewTitle;
            RetryAllButton.Content = Translation.DownloadViewAppBarRetryAll;
            GetSupportButton.Content = Translation.DownloadViewAppBarGetSupport;
        }

        protected override DownloadViewModel ViewModel
        {
            get { return _viewModel ?? (_viewModel = Kernel_DownloadViewModel.Get()); }
        }

        protected override void LoadDataForView(INavigationParameters parameters)
        {
            DataContext = ViewModel;
        }

        protected override void CleanDataFromView(NavigationMode navigationMode)
        {
            ViewModel.ResetStatus();
        }
    }
}
