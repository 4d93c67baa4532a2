/*
 * Hosts the gig finder's main page. OnNavigatedTo records the navigation mode, and whether the
 * navigation came from outside the app, before the base call. DoNavigateToViewModel uses these to
 * skip ViewModel.NavigatedTo on an in-app back navigation. After the forward-in animation the
 * content panel is bound to the view model, and after any animation a single-button search bar is
 * built once.
 */
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Shell;
using Nokia.Media.MusicClient.Translations;
using Nokia.Media.MusicClient.UIControls.Transitions;
using Nokia.Utilities;
using Nokia.Utilities.Phone.Shell;
using Nokia.Utilities.UI;

namespace Nokia.Media.MusicClient.Pages.GigFinder
{
    public partial class GigFinderMain : GigFinderMainCore
    {
        private InvokableApplicationBarButton _searchButton;

        private bool isFastResume;
        private NavigationMode navigationMode;

        public GigFinderMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Explicitly build application bar here rather than in XML.
        /// To avoid the bar changing size while animations are in
        /// progress, we will set it after the page transitions are complete
        /// </summary>
        /// <param name="animationType">The animation scenario that just completed.</param>
        protected override void AnimationsComplete(AnimationType animationType)
        {
            base.AnimationsComplete(animationType);
            if (animationType == AnimationType.NavigateForwardIn)
            {
                ContentPanel.DataContext = ViewModel;
            }

            BuildApplicationBar();
        }

        protected override void DoNavigateToViewModel()
        {
            // For example, Back with IsNavigationInitiator true makes isFastResume false and skips
            // the call, while Back after a resume (initiator false) still calls NavigatedTo.
            if (isFastResume || navigationMode != NavigationMode.Back)
            {
                ViewModel.NavigatedTo();
            }
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            this.navigationMode = e.NavigationMode;
            // IsNavigationInitiator is false when the navigation came from outside the app, such
            // as a resume.
            this.isFastResume = !e.IsNavigationInitiator;
            base.OnNavigatedTo(e);
        }

        private void BuildApplicationBar()
        {
            // The null check makes later calls keep the existing bar and search button.
            if (ApplicationBar == null)
            {
                ApplicationBar = new ApplicationBar { Opacity = 0.999 };

                _searchButton = new InvokableApplicationBarButton(AppBarImageUri.SearchButtonUri)
                {
                    Text = Resource.StoreSearchButton.SafeAppBarString()
                };

                _searchButton.Click += SearchBtn_Click;

                ApplicationBar.Buttons.Add(_searchButton);
            }
        }

        private void SearchBtn_Click(object sender, System.EventArgs e)
        {
            ViewModel.SearchNavigateCommand.Execute(null);
        }
    }
}
