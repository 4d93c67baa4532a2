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
    /// Sign in with a partner (identity provider) account: the partner's user name and password.
    /// The partner's answer decides where the flow goes: a partner account already linked signs in
    /// (SignInCompleted), one with a matching account is linked (LinkAccountPage), one without gets a
    /// new shadow account (ShadowAccountConsentPage).
    /// </summary>
    internal partial class IdpSignInNormal : UserControl, INavigation
    {
        private readonly ContainerPage _parent;
        private readonly IdpSignInViewModel _viewModel;

        internal IdpSignInNormal(ContainerPage parent)
        {
            InitializeComponent();
            _parent = parent;
            var master = parent.DataContext as MasterViewModel;
            if (master != null)
            {
                DataContext = _viewModel = master.IdpSignInInfo;
            }
        }

        public bool HandleGoBack()
        {
            if (_viewModel != null && _viewModel.IsLearnMoreClicked)
            {
                _viewModel.IsLearnMoreClicked = false;
                return true;
            }
            return _viewModel != null && _viewModel.IsOperationInProgress;
        }

        public void HandleUiReloaded()
        {
            UpdateSignInButton();
        }

        private void OnPageLoaded(object sender, RoutedEventArgs e)
        {
            if (_viewModel != null && _viewModel.SelectedIdentityProvider != null)
            {
                HeaderText.Text = _viewModel.SelectedIdentityProvider.Name;
            }
            _parent.ApplicationBar.IsVisible = false;
            UpdateSignInButton();
        }

        private void OnPageUnloaded(object sender, RoutedEventArgs e)
        {
            if (_viewModel != null)
            {
                _viewModel.SignInCompleted -= OnSignInCompleted;
                _viewModel.PartnerAuthenticationCompleted -= OnPartnerAuthenticationCompleted;
                _viewModel.ResetUiElements(false);
            }
        }

        private void OnFieldChanged(object sender, RoutedEventArgs e)
        {
            if (_viewModel == null)
            {
                return;
            }
            if (ReferenceEquals(sender, UserNameTextBox))
            {
                _viewModel.UserName = UserNameTextBox.Text;
            }
            else if (ReferenceEquals(sender, PasswordMaskedBox))
            {
                _viewModel.Password = PasswordMaskedBox.Password;
            }
            UpdateSignInButton();
        }

        private void OnSignInButtonClick(object sender, RoutedEventArgs e)
        {
            if (_viewModel == null || string.IsNullOrEmpty(_viewModel.UserName) || string.IsNullOrEmpty(_viewModel.Password))
            {
                return;
            }
            NacLogger.Log("use_sgnbtnidp", null);
            SignInButton.IsEnabled = false;
            _viewModel.SignInCompleted += OnSignInCompleted;
            _viewModel.PartnerAuthenticationCompleted += OnPartnerAuthenticationCompleted;
            _viewModel.SignInWithPartner();
        }

        private void OnSignInCompleted(ErrorData error)
        {
            Unsubscribe();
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

        private void OnPartnerAuthenticationCompleted(ErrorData error, PartnerAuthenticationState state)
        {
            Unsubscribe();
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
            switch (state)
            {
                case PartnerAuthenticationState.LinkAccount:
                    _parent.UpdateView(NoaUiInternal.LinkAccountPage);
                    break;
                case PartnerAuthenticationState.ShadowAccount:
                    _parent.UpdateView(NoaUiInternal.ShadowAccountConsentPage);
                    break;
                default:
                    UpdateSignInButton();
                    break;
            }
        }

        private void Unsubscribe()
        {
            _viewModel.SignInCompleted -= OnSignInCompleted;
            _viewModel.PartnerAuthenticationCompleted -= OnPartnerAuthenticationCompleted;
        }

        private void UpdateSignInButton()
        {
            SignInButton.IsEnabled = _viewModel != null && !_viewModel.IsOperationInProgress
                                     && !string.IsNullOrEmpty(_viewModel.UserName) && !string.IsNullOrEmpty(_viewModel.Password);
        }
    }
}
