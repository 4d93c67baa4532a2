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
    /// Sign in with an existing account: e-mail or user name and password (shown in plain text while
    /// "show password" is checked). Sign in is offered once both fields hold text; success closes
    /// the sign-in UI (or opens the terms update first), failure keeps the page with the view
    /// model's message.
    /// </summary>
    internal partial class SignInNormal : UserControl, INavigation
    {
        private readonly ContainerPage _parent;
        private readonly SignInViewModel _viewModel;

        internal SignInNormal(ContainerPage parent)
        {
            InitializeComponent();
            _parent = parent;
            var master = parent.DataContext as MasterViewModel;
            if (master != null)
            {
                DataContext = _viewModel = master.SignInViewModel;
            }
        }

        public bool HandleGoBack()
        {
            // Back is held while a sign-in is running; otherwise the container goes back, and back
            // on the only screen leaves the sign-in UI as cancelled.
            if (_viewModel != null && !_viewModel.IsOperationInProgress && _parent.NumberOfUisOnStack == 1)
            {
                NoaEngine.Instance.CancelSignIn();
            }
            return _viewModel != null && _viewModel.IsOperationInProgress;
        }

        public void HandleUiReloaded()
        {
            ShowPasswordAsText(_viewModel != null && _viewModel.IsShowPasswordEnabled);
            UpdateSignInButton();
        }

        private void OnPageLoaded(object sender, RoutedEventArgs e)
        {
            // A user name detected on the phone is offered when the field is still empty.
            if (_viewModel != null && string.IsNullOrEmpty(_viewModel.Username) && NoaEngine.Instance.PreAccountData != null)
            {
                _viewModel.Username = NoaEngine.Instance.PreAccountData.UserName;
            }
            _parent.ApplicationBar.IsVisible = false;
            HandleUiReloaded();
        }

        private void OnPageUnloaded(object sender, RoutedEventArgs e)
        {
            if (_viewModel != null)
            {
                _viewModel.SignInCompleted -= OnSignInCompleted;
                _viewModel.ResetUiElements(false);
            }
        }

        private void OnFieldChanged(object sender, RoutedEventArgs e)
        {
            if (ReferenceEquals(sender, PasswordMaskedBox) && _viewModel != null && !_viewModel.IsShowPasswordEnabled)
            {
                _viewModel.Password = PasswordMaskedBox.Password;
            }
            else if (ReferenceEquals(sender, PasswordTextBox) && _viewModel != null && _viewModel.IsShowPasswordEnabled)
            {
                _viewModel.Password = PasswordTextBox.Text;
            }
            else if (ReferenceEquals(sender, UserNameTextBox) && _viewModel != null)
            {
                _viewModel.Username = UserNameTextBox.Text;
            }
            UpdateSignInButton();
        }

        private void OnShowPasswordChanged(object sender, RoutedEventArgs e)
        {
            bool show = ShowPasswordCheckBox.IsChecked == true;
            if (_viewModel != null)
            {
                _viewModel.IsShowPasswordEnabled = show;
            }
            ShowPasswordAsText(show);
        }

        private void OnSignInButtonClick(object sender, RoutedEventArgs e)
        {
            if (_viewModel == null || string.IsNullOrEmpty(_viewModel.Username) || string.IsNullOrEmpty(_viewModel.Password))
            {
                return;
            }
            NacLogger.Log("use_sgnbtnsgn", null);
            SignInButton.IsEnabled = false;
            _viewModel.ProgressBarMessage = Nokia.Noa.Sdk.Localization.StringLibrary.A187;
            _viewModel.SignInCompleted += OnSignInCompleted;
            _viewModel.SignIn();
        }

        private void OnSignInCompleted(ErrorData error)
        {
            _viewModel.SignInCompleted -= OnSignInCompleted;
            if (error != null)
            {
                if (error.IsIOError())
                {
                    _parent.Close(true);
                    return;
                }
                UpdateSignInButton();
                return;
            }

            if (_viewModel.NeedsTosAcceptance)
            {
                _parent.UpdateView(NoaUiInternal.TermsUpdate);
            }
            else
            {
                _parent.Close(true);
            }
        }

        private void OnForgotPasswordClick(object sender, RoutedEventArgs e)
        {
            _viewModel.IsResetPasswordOpened = true;
            _parent.UpdateView(NoaUiInternal.RecoverPassword);
        }

        private void OnCreateAccountClick(object sender, RoutedEventArgs e)
        {
            _viewModel.ConsentVariantRetreivalCompleted += OnConsentVariantRetrieved;
            _viewModel.RetreiveConsentVariantType();
        }

        private void OnConsentVariantRetrieved(ErrorData error)
        {
            _viewModel.ConsentVariantRetreivalCompleted -= OnConsentVariantRetrieved;
            if (error != null && error.IsIOError())
            {
                _parent.Close(true);
                return;
            }
            _parent.UpdateView(NoaUiInternal.CreateAccount);
        }

        private void ShowPasswordAsText(bool show)
        {
            string password = _viewModel == null ? string.Empty : _viewModel.Password ?? string.Empty;
            PasswordTextBox.Text = password;
            PasswordMaskedBox.Password = password;
            PasswordTextBox.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
            PasswordMaskedBox.Visibility = show ? Visibility.Collapsed : Visibility.Visible;
            ShowPasswordCheckBox.IsChecked = show;
        }

        private void UpdateSignInButton()
        {
            SignInButton.IsEnabled = _viewModel != null && !_viewModel.IsOperationInProgress
                                     && !string.IsNullOrEmpty(_viewModel.Username) && !string.IsNullOrEmpty(_viewModel.Password);
        }
    }
}
