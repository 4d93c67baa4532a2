namespace Nokia.OPE.OpeUI.Views
{
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Navigation;
    using Microsoft.Phone.Controls;
    using Microsoft.Phone.Shell;
    using Nokia.OPE.OpeUI.General;
    using Nokia.OPE.OpeUI.Localization;
    using Nokia.OPE.OpeUI.Models;
    using Nokia.OPE.OpeUI.ViewModels;

    public partial class CheckoutView : PhoneApplicationPage
    {
        /// <summary>
        ///     Reference to the ViewModel
        /// </summary>
        private readonly CheckoutViewModel viewModel = Kernel.CheckoutViewModel;

        /// <summary>
        ///     Initializes a new instance of the CheckoutView class.
        /// </summary>
        public CheckoutView()
        {
            InitializeComponent();
        }

        /// <summary>
        ///     Overridden method fired when the back button has been pressed.
        /// </summary>
        /// <param name="e">the event args.</param>
        protected override void OnBackKeyPress(CancelEventArgs e)
        {
            // Cancel keeps the page, GoBack leaves it, and GoBackAndNotify also reports to the
            // parent application before leaving.
            var result = this.viewModel.HandleBackButtonPress();
            switch (result)
            {
                case CheckoutBackHandlerResult.Cancel:
                    e.Cancel = true;
                    break;
                case CheckoutBackHandlerResult.GoBack:
                    base.OnBackKeyPress(e);
                    break;
                case CheckoutBackHandlerResult.GoBackAndNotify:
                    // The parent is notified before the base call so the report happens before the
                    // page is left.
                    this.viewModel.NotifyParentApplication();
                    base.OnBackKeyPress(e);
                    break;
            }
        }

        #region Events

        /// <summary>
        /// Overridden Event handler for the NavigatedFrom event.
        /// </summary>
        /// <param name="e">The event args.</param>
        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            // Unsubscribing matches the subscribe in OnNavigatedTo; without it the shared view
            // model would keep calling this page after it is gone.
            this.viewModel.PropertyChanged -= this.ViewModelOnPropertyChanged;

            base.OnNavigatedFrom(e);
        }

        /// <summary>
        /// Overridden Event handler for the NavigatedTo event.
        /// </summary>
        /// <param name="e">The event args.</param>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            LayoutRoot.DataContext = this.viewModel;
            // Subscribed on each arrival so the app bar follows CurrentState while the page is
            // shown.
            this.viewModel.PropertyChanged += this.ViewModelOnPropertyChanged;

            this.viewModel.NavigatedTo();
            this.RefreshAppBar();

            // The flag is cleared before purchasing so a later return to this page does not start
            // the purchase again.
            if (this.viewModel.ContinuePurchase)
            {
                this.viewModel.ContinuePurchase = false;
                this.viewModel.PurchaseProduct();
            }

            base.OnNavigatedTo(e);
        }

        /// <summary>
        /// Adds the Close button to the App bar.
        /// </summary>
        private void AddCloseButton()
        {
            var closeButton = new ApplicationBarIconButton
            {
                IconUri = IconUri.Cancel,
                Text = OpeLocalizationStrings.Button_Close
            };
            closeButton.Click += (sender, args) => this.viewModel.CloseCommand.Execute(null);
            ApplicationBar.Buttons.Add(closeButton);
        }

        /// <summary>
        /// Adds the Ok button to the App bar.
        /// </summary>
        private void AddOkButton()
        {
            var okButton = new ApplicationBarIconButton
            {
                IconUri = IconUri.Check,
                Text = OpeLocalizationStrings.Button_Ok
            };
            okButton.Click += (sender, args) => this.viewModel.OkCommand.Execute(null);
            ApplicationBar.Buttons.Add(okButton);
        }

        /// <summary>
        /// Adds the Try Again button to the App bar.
        /// </summary>
        private void AddTryAgainButton()
        {
            var tryAgainButton = new ApplicationBarIconButton
            {
                IconUri = IconUri.Refresh,
                Text = OpeLocalizationStrings.Button_TryAgain
            };
            tryAgainButton.Click += (sender, args) => this.viewModel.TryAgainCommand.Execute(null);
            ApplicationBar.Buttons.Add(tryAgainButton);
        }

        /// <summary>
        /// Clears the reference to the context menu when it has been closed.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event args.</param>
        private void ContextMenuClosed(object sender, RoutedEventArgs e)
        {
            // Cleared on close so the view model holds only a menu that is open.
            this.viewModel.CheckoutContextMenu = null;
        }

        /// <summary>
        /// Gets and stores the reference to the context menu when it is about to open.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event args.</param>
        private void ContextMenuOpened(object sender, RoutedEventArgs e)
        {
            this.viewModel.CheckoutContextMenu = sender as ContextMenu;
        }

        /// <summary>
        /// Handles which application bar to display based on the state of the UI.
        /// </summary>
        private void RefreshAppBar()
        {
            // Each error state rebuilds the buttons from empty; Normal, Loading and unknown states
            // hide the bar.
            switch (this.viewModel.CurrentState)
            {
                case General.State.Normal:
                case General.State.Loading:
                    ApplicationBar.IsVisible = false;
                    break;
                case General.State.FullscreenFatalError:
                    this.RemoveAppBarButtons();
                    this.AddOkButton();
                    ApplicationBar.IsVisible = true;
                    break;
                case General.State.FullscreenTransientError:
                    this.RemoveAppBarButtons();
                    this.AddTryAgainButton();
                    this.AddCloseButton();
                    ApplicationBar.IsVisible = true;
                    break;
                case General.State.FullscreenNonTransientError:
                    this.RemoveAppBarButtons();
                    this.AddCloseButton();
                    ApplicationBar.IsVisible = true;
                    break;
                default:
                    ApplicationBar.IsVisible = false;
                    break;
            }
        }

        /// <summary>
        /// Removes application bar buttons from the application bar.
        /// </summary>
        private void RemoveAppBarButtons()
        {
            ApplicationBar.Buttons.Clear();
        }

        /// <summary>
        /// Event handler for the PropertyChanged event on the view model.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event args.</param>
        private void ViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only CurrentState changes affect the app bar, so other property changes are ignored.
            if (e.PropertyName == "CurrentState")
            {
                this.RefreshAppBar();
            }
        }

        #endregion
    }
}
