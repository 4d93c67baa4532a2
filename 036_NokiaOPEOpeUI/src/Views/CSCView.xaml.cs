namespace Nokia.OPE.OpeUI.Views
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Navigation;
    using Microsoft.Phone.Controls;
    using Microsoft.Phone.Shell;
    using Nokia.OPE.OpeUI.Localization;
    using Nokia.OPE.OpeUI.ViewModels;

    using Nokia.OPE.OpeUI.General;

    public partial class CSCView : PhoneApplicationPage
    {
        /// <summary>
        ///     Initializes a new instance of the CSCView class.
        /// </summary>
        public CSCView()
        {
            InitializeComponent();
            this.Loaded += this.CscViewLoaded;
        }

        #region Properties

        /// <summary>
        ///     Gets the references to the view model.
        /// </summary>
        private CSCViewModel ViewModel
        {
            get
            {
                object data;
                // The view model is read from the application state each time; when no entry is
                // stored the page has no view model.
                if (!PhoneApplicationService.Current.State.TryGetValue("CSCViewModel", out data))
                {
                    return null;
                }

                return (CSCViewModel)data;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Event handler for the NavigatedTo Event.
        /// </summary>
        /// <param name="e">The event args.</param>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            LayoutRoot.DataContext = this.ViewModel;
            // The view model gets this page's navigation service so it can navigate on its own.
            this.ViewModel.NavigationService = this.NavigationService;

            this.UpdateAppBar();
            this.CSCTextBox.Focus();

            base.OnNavigatedTo(e);
        }

        /// <summary>
        /// Called when the App button has been clicked.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event args.</param>
        private void AppButtonClick(object sender, System.EventArgs e)
        {
            this.ViewModel.ContinuePurchase();
        }

        /// <summary>
        /// Called when the csc textbox gets focus.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event args.</param>
        private void CSC_GotFocus(object sender, RoutedEventArgs e)
        {
            ((TextBox)sender).Select(((TextBox)sender).Text.Length, 0);
        }

        /// <summary>
        /// Called when the csc textbox looses focus.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event args.</param>
        private void CSC_LostFocus(object sender, RoutedEventArgs e)
        {
            this.ViewModel.CscLostFocus();
        }

        /// <summary>
        /// Called when the text inside the csc textbox changes.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event args.</param>
        private void CSC_TextChanged(object sender, TextChangedEventArgs e)
        {
            var textBox = sender as TextBox;
            string csc = textBox.Text;
            // Setting textBox.Text below raises this handler again; the match with the stored code
            // ends that second call.
            if (csc.Equals(this.ViewModel.SelectedInstrument.CSC))
            {
                return;
            }

            // Non-digit characters are removed, for example "12a3" becomes "123".
            if (!string.IsNullOrEmpty(csc) && !Utils.CheckIfDigitsOnly(csc))
            {
                csc = Utils.GetDigitsOnly(csc);
            }

            this.ViewModel.ValidateCsc(csc, false);

            textBox.Text = csc;
            // The caret goes to the end, as replacing Text would otherwise move it to the start.
            textBox.Select(csc.Length, 0);

            this.ViewModel.SelectedInstrument.CSC = csc;

            this.UpdateAppBar();

            this.ViewModel.CSCHintVisibility = string.IsNullOrEmpty(csc)
                                                   ? Visibility.Visible
                                                   : Visibility.Collapsed;
        }

        /// <summary>
        /// Called when the page has loaded.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event args.</param>
        private void CscViewLoaded(object sender, RoutedEventArgs e)
        {
            this.CSCTextBox.Focus();
        }

        /// <summary>
        ///     Updates the state of the application bar.
        /// </summary>
        private void UpdateAppBar()
        {
            // The button is created only once; later calls only change its enabled state.
            if (this.ApplicationBar.Buttons.Count == 0)
            {
                var okButton = new ApplicationBarIconButton
                {
                    Text = OpeLocalizationStrings.Button_Continue,
                    IconUri = IconUri.Check
                };
                okButton.Click += this.AppButtonClick;

                this.ApplicationBar.Buttons.Add(okButton);
            }

            var btn = (ApplicationBarIconButton)this.ApplicationBar.Buttons[0];

            bool enabled = false;
            if (this.ViewModel.SelectedInstrument != null)
            {
                // Enabled only for a non-empty code with no error shown and a length within the
                // card's Min and Max, for example 3 to 4 gives 3 or 4 digits.
                enabled = !string.IsNullOrEmpty(this.ViewModel.SelectedInstrument.CSC) &&
                          this.ViewModel.CSCErrorVisibility == Visibility.Collapsed &&
                          (this.ViewModel.SelectedInstrument.CSC.Length <=
                           this.ViewModel.SelectedInstrument.Validation.Csc.Max &&
                           this.ViewModel.SelectedInstrument.CSC.Length >=
                           this.ViewModel.SelectedInstrument.Validation.Csc.Min);
            }

            btn.IsEnabled = enabled;
        }

        #endregion
    }

    /// <summary>
    /// Contains all the URIs of the ApplicationBarIconButton icons.
    /// </summary>
    public static class IconUri
    {
        /// <summary>
        /// The cancel button URI.
        /// </summary>
        private static readonly Uri CancelUri = new Uri("/Resources/ApplicationBar.Cancel.png", UriKind.Relative);

        /// <summary>
        /// The check button URI.
        /// </summary>
        private static readonly Uri CheckUri = new Uri("/Resources/ApplicationBar.Check.png", UriKind.Relative);

        /// <summary>
        /// The refresh button URI.
        /// </summary>
        private static readonly Uri RefreshUri = new Uri("/Resources/ApplicationBar.Refresh.png", UriKind.Relative);

        /// <summary>
        /// The save button URI.
        /// </summary>
        private static readonly Uri SaveUri = new Uri("/Resources/ApplicationBar.Save.png", UriKind.Relative);

        /// <summary>
        /// Gets the cancel button URI.
        /// </summary>
        public static Uri Cancel
        {
            get { return CancelUri; }
        }

        /// <summary>
        /// Gets the check button URI.
        /// </summary>
        public static Uri Check
        {
            get { return CheckUri; }
        }

        /// <summary>
        /// Gets the refresh button URI.
        /// </summary>
        public static Uri Refresh
        {
            get { return RefreshUri; }
        }

        /// <summary>
        /// Gets the save button URI.
        /// </summary>
        public static Uri Save
        {
            get { return SaveUri; }
        }
    }
}
