using Nokia.Entertainment.Music.Client.DependencyInjection;
using Nokia.Entertainment.Music.Client.ViewModels.StaticNotifications;
using WinRTXamlToolkit.Tools;
using Windows.UI.Xaml;

namespace Nokia.Entertainment.Music.Client.UserControls
{
    /// <summary>
    /// User control showing static notifications, such as connectivity and store download status.
    /// </summary>
    sealed partial class StaticNotifications : MusicUserControl
    {
        #region Fields

        /// <summary>
        /// This is the unique instance of the ViewModel for this UserControl.
        /// </summary>
        private readonly StaticNotificationsViewModel _viewModel;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor of the User Control.
        /// </summary>
        public StaticNotifications()
        {
            InitializeComponent();
            // The view model is resolved once and kept for the control's lifetime.
            _viewModel = Kernel_StaticNotificationsViewModel.Get();
            
            DataContext = _viewModel;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Attaches event handlers.
        /// </summary>
        protected override void AttachEventHandlers()
        {
            Window.Current.SizeChanged += WindowSizeChanged;
        }

        /// <summary>
        /// Removes event handlers.
        /// </summary>
        protected override void RemoveEventHandlers()
        {
            Window.Current.SizeChanged -= WindowSizeChanged;
        }

        /// <summary>
        /// Loads the notification data.
        /// </summary>
        protected override void LoadedControl()
        {
            // Data loads only once the control reports it is loaded, not in the constructor.
            _viewModel.LoadData();
        }

        /// <summary>
        /// Event handling method for size change event
        /// </summary>
        /// <param name="sender">Not used</param>
        /// <param name="e">Used to verify the window size</param>
        private void WindowSizeChanged(object sender, Windows.UI.Core.WindowSizeChangedEventArgs e)
        {
            // Switch between either showing status bar or not
            string viewState = Windows.UI.ViewManagement.ApplicationView.Value.ToString();
            // The state name is the name of the current ApplicationView value, so the visual
            // states must be named after those values.
            VisualStateManager.GoToState(this, viewState, false);

            // The limit is inclusive: a width of 520 hides the indicator and 521 shows it. This
            // only runs on resize, so until the first resize the markup's visibility applies.
            if (e.Size.Width <= 520)
            {
                this.StatusIndicator.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.StatusIndicator.Visibility = Visibility.Visible;
            }
        }

        #endregion
    }
}
