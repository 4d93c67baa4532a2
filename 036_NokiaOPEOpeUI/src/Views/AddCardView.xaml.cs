namespace Nokia.OPE.OpeUI.Views
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Navigation;
    using Microsoft.Phone.Controls;

    using Nokia.OPE.OpeUI.Models;
    using Nokia.OPE.OpeUI.ViewModels;

    public partial class AddCardView : PhoneApplicationPage
    {
        /// <summary>
        ///     Reference to the ViewModel
        /// </summary>
        private readonly AddCardViewModel viewModel = Kernel.AddCardViewModel;

        /// <summary>
        ///     Initializes a new instance of the AddCardView class.
        /// </summary>
        public AddCardView()
        {
            InitializeComponent();
        }

        /// <summary>
        ///     Called when the back button has been pressed.
        /// </summary>
        /// <param name="e">The event args.</param>
        protected override void OnBackKeyPress(CancelEventArgs e)
        {
            // A true result lets the page navigate back; false keeps the page and asks the user
            // whether to cancel.
            var result = this.viewModel.HandleBackButtonPress();

            if (result)
            {
                base.OnBackKeyPress(e);
            }
            else
            {
                // Cancelling the event stops the default back navigation so the cancel dialog can
                // decide instead.
                e.Cancel = true;
                this.viewModel.DisplayCancelDialog();
            }
        }

        #region Events

        /// <summary>
        ///     Called when the page has been navigated to.
        /// </summary>
        /// <param name="e">The event args.</param>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // The data context is set on each arrival because the view model comes from Kernel and
            // may be reused by later page instances.
            LayoutRoot.DataContext = this.viewModel;
            this.viewModel.NavigatedTo();

            // Forces a layout pass so bindings refreshed by NavigatedTo are measured before the
            // page is shown.
            this.UpdateLayout();

            base.OnNavigatedTo(e);
        }

        /// <summary>
        /// Called when the brazil cpf has lost focus.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event args.</param>
        private void BRCPF_LostFocus(object sender, RoutedEventArgs e)
        {
            // The CPF edit mode is left only when no tax ID was entered, so an entered value stays
            // editable.
            if (string.IsNullOrEmpty(this.viewModel.Card.BuyerAddress.TaxId))
            {
                this.viewModel.BrazilEditCpf = false;
            }
        }

        /// <summary>
        /// Called when the brazil edit address button has been clicked.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event args.</param>
        private void BrazilEditAddressButtonClick(object sender, RoutedEventArgs e)
        {
            // Focus is deferred through the dispatcher so it runs after the click has finished and
            // the box can take focus.
            this.Dispatcher.BeginInvoke(() => this.BrazilZipCodeTextBox.Focus());
        }

        /// <summary>
        /// Called when the brazil edit cpf button has been clicked.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event args.</param>
        private void BrazilEditCpfButtonClick(object sender, RoutedEventArgs e)
        {
            this.Dispatcher.BeginInvoke(() => this.BrazilCpfTextBox.Focus());
        }

        /// <summary>
        /// Called when the csc help button is clicked.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The eventargs</param>
        private void CscHelpButtonClick(object sender, RoutedEventArgs e)
        {
            // Focus moves to the code box only when the help is not required, so a shown help text
            // is not hidden by the keyboard.
            if (this.viewModel.CscHelpRequired == false)
            {
                this.CscTextBox.Focus();
            }
        }

        /// <summary>
        /// Called when the nickname help button is clicked.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The eventargs</param>
        private void NicknameHelpButtonClick(object sender, RoutedEventArgs e)
        {
            if (this.viewModel.NicknameHelpRequired == false)
            {
                this.NicknameTextBox.Focus();
            }
        }

        /// <summary>
        /// Called when the save button has been clicked.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event args.</param>
        private void OnSaveButtonClick(object sender, EventArgs e)
        {
            // Focusing the page takes focus off the current text box, so its LostFocus handler and
            // binding update run before saving.
            this.Focus();
        }

        /// <summary>
        /// Called when the tick has been clicked.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event args.</param>
        private void OnTickButtonClick(object sender, EventArgs e)
        {
            General.Utils.FocusNextTabIndexControl(LayoutRoot);
        }

        /// <summary>
        /// Called when the us new address button has been clicked.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event args.</param>
        private void USNewAddressButtonClick(object sender, RoutedEventArgs e)
        {
            // Deferred so the checked state and focus apply after the click has been handled.
            this.Dispatcher.BeginInvoke(
                () =>
                {
                    this.USAddressInvBtn.IsChecked = true;
                    this.USZipCodeTxtBox.Focus();
                });
        }

        #endregion
    }
}
