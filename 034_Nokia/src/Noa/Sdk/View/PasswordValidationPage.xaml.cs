#define ENABLE_NAC_LOGGING
using System.Windows;
using System.Windows.Controls;
using Nokia.Dormevo.Sdk.ViewModel;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.Utilities.NAC;
using Nokia.Noa.Sdk.ViewModel;

namespace Nokia.Noa.Sdk.View
{
    /// <summary>
    /// Confirm the signed-in user's password (re-authentication, purchase confirmation or the
    /// welcome-back screen, as the view model's PageMode says). Too many wrong attempts show the
    /// attempts-expired message; "use another account" signs the account out.
    /// </summary>
    internal partial class PasswordValidationPage : UserControl, INavigation
    {
        private readonly ContainerPage _parent;
        private readonly PasswordValidationViewModel _viewModel;

        internal PasswordValidationPage(ContainerPage parent)
        {
            InitializeComponent();
            _parent = parent;
            var master = parent.DataContext as MasterViewModel;
            if (master != null)
            {
                DataContext = _viewModel = master.PasswordValidationInfo;
            }
        }

        public bool HandleGoBack()
        {
            if (_viewModel != null && _viewModel.AttemptsExpiredDialogVisibility)
            {
                _viewModel.AttemptsExpiredDialogVisibility = false;
                return true;
            }
            if (_viewModel != null && !_viewModel.IsOperationInProgress && _parent.NumberOfUisOnStack == 1)
            {
                NoaEngine.Instance.CancelSignIn();
            }
            return _viewModel != null && _viewModel.IsOperationInProgress;
        }

        public void HandleUiReloaded()
        {
            if (_viewModel != null)
            {
                _viewModel.RecreateUi();
            }
            UpdateDoneButton();
        }

        private void OnPageLoaded(object sender, RoutedEventArgs e)
        {
            if (_viewModel != null)
            {
                _viewModel.UpdateSessionData();
            }
            _parent.ApplicationBar.IsVisible = false;
            UpdateDoneButton();
        }

        private void OnPageUnloaded(object sender, RoutedEventArgs e)
        {
            if (_viewModel != null)
            {
                _viewModel.OperationCompletedEvent -= OnOperationCompleted;
                _viewModel.AttemptsExpiredEvent -= OnAttemptsExpired;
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
            NacLogger.Log("use_valpwd", null);
            DoneButton.IsEnabled = false;
            _viewModel.OperationCompletedEvent += OnOperationCompleted;
            _viewModel.AttemptsExpiredEvent += OnAttemptsExpired;
            _viewModel.ValidatePassword();
        }

        private void OnOperationCompleted(ErrorData error)
        {
            _viewModel.OperationCompletedEvent -= OnOperationCompleted;
            _viewModel.AttemptsExpiredEvent -= OnAttemptsExpired;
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

        private void OnAttemptsExpired(ErrorData error)
        {
            _viewModel.OperationCompletedEvent -= OnOperationCompleted;
            _viewModel.AttemptsExpiredEvent -= OnAttemptsExpired;
            UpdateDoneButton();
        }

        private void OnForgotPasswordClick(object sender, RoutedEventArgs e)
        {
            _viewModel.IsResetPasswordOpened = true;
            _parent.UpdateView(NoaUiInternal.RecoverPassword);
        }

        private void OnUseAnotherAccountClick(object sender, RoutedEventArgs e)
        {
            _viewModel.SignOutCompleted += OnSignOutCompleted;
            _viewModel.DeleteAccount();
        }

        private void OnSignOutCompleted(ErrorData error)
        {
            _viewModel.SignOutCompleted -= OnSignOutCompleted;
            _parent.UpdateView(NoaUiInternal.LandingScreen);
        }

        private void UpdateDoneButton()
        {
            DoneButton.IsEnabled = _viewModel != null && !_viewModel.IsOperationInProgress && !_viewModel.IsAttemptsExpired
                                   && !string.IsNullOrEmpty(_viewModel.Password);
        }
    }
}
