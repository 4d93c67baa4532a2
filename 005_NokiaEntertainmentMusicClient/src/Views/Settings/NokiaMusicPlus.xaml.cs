using Nokia.Entertainment.Music.Client.DependencyInjection;
using Nokia.Entertainment.Music.Client.Strings;
using Nokia.Entertainment.Music.Client.ViewModels.Settings;

namespace Nokia.Entertainment.Music.Client.Views.Settings
{
    /// <summary>
    /// The premium subscription flyout of the settings pane: what the user has, and starting a
    /// trial, buying, cancelling, or signing in first.
    /// </summary>
    internal sealed partial class NokiaMusicPlus
    {
        private readonly NokiaMusicPlusViewModel _viewModel;

        public NokiaMusicPlus()
        {
            InitializeComponent();
            _viewModel = Kernel_NokiaMusicPlusViewModel.Get();
            _viewModel.Initialise();
            DataContext = _viewModel;
            StartFreeTrialButton.Content = Translation.NokiaMusicPlusHeading;
            PurchaseSubscriptionButton.Content = Translation.NokiaMusicPlusLearnMoreLink;
            CancelSubscriptionButton.Content = Translation.NokiaMusicPlusCancelSubscriptionLink;
            SignInButton.Content = Translation.NokiaMusicPlusAlreadySubscribedLabelLink;
        }
    }
}
