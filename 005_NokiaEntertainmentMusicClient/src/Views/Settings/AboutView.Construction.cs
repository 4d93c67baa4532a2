using Nokia.Entertainment.Music.Client.DependencyInjection;

namespace Nokia.Entertainment.Music.Client.Views.Settings
{
    /// <summary>
    /// The constructor of the about flyout: its view model, and the legal notice filled in once
    /// the flyout is shown.
    /// </summary>
    internal sealed partial class AboutView
    {
        public AboutView()
        {
            InitializeComponent();
            _viewModel = Kernel_AboutViewModel.Get();
            DataContext = _viewModel;
            Loaded += OnLoaded;
        }
    }
}
