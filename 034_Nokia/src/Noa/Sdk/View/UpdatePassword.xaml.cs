#define ENABLE_NAC_LOGGING
using System.Windows;
using System.Windows.Controls;
using Nokia.Dormevo.Sdk.ViewModel;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.Utilities.NAC;
using Nokia.Noa.Sdk.ViewModel;

namespace Nokia.Noa.Sdk.View
{
    /// <summary>
    /// The signed-in account's password was changed elsewhere: the user enters the current password
    /// to keep using the account here (or removes the account from the phone). Labels come from the
    /// view model (account or identity provider wording).
    /// </summary>
    internal partial class UpdatePassword : UserControl, INavigation
    {
        private readonly ContainerPage _parent;
        private readonly UpdatePasswordViewModel _viewModel;

        internal UpdatePassword(ContainerPage parent)
        {
            InitializeComponent();
            _parent = parent;
            var master = parent.DataContext as MasterViewModel;
            if (master != null)
            {
                DataContext = _viewModel = master.UpdatePassword;
            }
        }

        public bool HandleGoBack()
        {
            return _viewModel != null && _viewModel.IsOperationInProgress;
        }

        public void HandleUiReloaded()
        {
            UpdateDoneButton();
        }

        private void OnPageLoaded(object sender, RoutedEventArgs e)
        {
            if (_viewModel != null)
            {
                if (string.IsNullOrEmpty(_viewModel.IdpName))
                {
                    _viewModel.LocalizeUpdatePasswordUIForNokiaAccount();
                }
                else
                {
                    _viewModel.LocalizeUpdatePasswordUIForIDP();
                }
            }
            _parent.ApplicationBar.IsVisible = false;
            UpdateDoneButton();
        }

        private void OnPageUnloaded(object sender, RoutedEventArgs e)
        {
            if (_viewModel != null)
            {
                _viewModel.OperationCompletedEvent -= OnOperationCompleted;
                _viewModel.SignOutCompleted -= OnSignOutCompleted;
                _viewModel.ResetUiElements(false);
            }
        }

        private void OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            if (_viewModel != null)
            {
                _viewModel.Password = PasswordMaskedBox.Password;
            }
            UpdateDoneButton();
        }

        private void OnDoneButtonClick(object sender, RoutedEventArgs e)
        {
            if (_viewModel == null || string.IsNullOrEmpty(_viewModel.Password))
            {
                return;
            }
            NacLogger.Log("use_updpwd", null);
            DoneButton.IsEnabled = false;
            _viewModel.OperationCompletedEvent += OnOperationCompleted;
            _viewModel.UpdatePassowrd();
        }

        private void OnOperationCompleted(ErrorData error)
        {
            _viewModel.OperationCompletedEvent -= OnOperationCompleted;
            if (error != null && !error.IsIOError())
            {
                UpdateDoneButton();
                return;
            }
            if (error == null && _viewModel.NeedsTosAcceptance)
            {
                _parent.UpdateView(NoaUiInternal.TermsUpdate);
                return;
            }
            _parent.Close(true);
        }

        private void OnForgotPasswordClick(object sender, RoutedEventArgs e)
        {
            _viewModel.IsResetPasswordOpened = true;
            _parent.UpdateView(NoaUiInternal.RecoverPassword);
        }

        private void OnRemoveAccountClick(object sender, RoutedEventArgs e)
        {
            _viewModel.SignOutCompleted += OnSignOutCompleted;
            _viewModel.DeleteAccount();
        }

        private void OnSignOutCompleted(ErrorData error)
        {
            _viewModel.SignOutCompleted -= OnSignOutCompleted;
            _parent.Close(true);
        }

        private void UpdateDoneButton()
        {
            DoneButton.IsEnabled = _viewModel != null && !_viewModel.IsOperationInProgress && !string.IsNullOrEmpty(_viewModel.Password);
            ForgotPasswordLink.Visibility = _viewModel != null && _viewModel.IsForgotPasswordEnabled ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
