using Nokia.Entertainment.Music.Client.DependencyInjection;
using Nokia.Entertainment.Music.Client.Strings;
using Nokia.Entertainment.Music.Client.ViewModels.FTU;
using Nokia.Music.Features.Navigation;

namespace Nokia.Entertainment.Music.Client.Views.Startup
{
    /// <summary>
    /// The first-time-use page: welcome, the terms and the user's choices; agreeing continues to
    /// the main page.
    /// </summary>
    internal sealed partial class FtuView : FtuViewTypeDef
    {
        private FtuViewModel _viewModel;

        public FtuView()
        {
            InitializeComponent();
            Heading.Text = Translation.FTUPageWelcomePageHeading;
            WelcomeBody.Text = Translation.FTUPageWelcomePageBody;
            LegalBody.Text = Translation.FTUPageLegalPageBody;
            PersonaliseCheckBox.Content = Translation.FTUPageLegalPagePersonaliseCheckbox;
            LocationCheckBox.Content = Translation.FTUPageLegalPageUseLocationCheckbox;
            AgreeButton.Content = Translation.FTUNextButton;
        }

        protected override FtuViewModel ViewModel
        {
            get { return _viewModel ?? (_viewModel = Kernel_FtuViewModel.Get()); }
        }

        protected override void LoadDataForView(INavigationParameters parameters)
        {
            DataContext = ViewModel;
        }
    }
}
