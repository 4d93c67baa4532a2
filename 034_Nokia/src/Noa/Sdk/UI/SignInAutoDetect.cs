/*
 * Shows a sign-in screen for a returning user whose account data the engine already holds: it
 * greets the stored user name and asks only for a password. The constructor sets the engine's
 * welcome-back state. The Loaded handler either fills in the greeting or, when no stored account
 * exists, switches the parent container to the normal sign-in view. Pressing sign-in subscribes
 * SignInResponsehandle to the engine's SignInCompleted event, shows a progress overlay, sets
 * operationInProgress and starts the engine sign-in. That handler clears the flag, unsubscribes,
 * and on the UI thread either reports the error or closes the parent. A masked box and a plain
 * text box hold the same password, swapped by the show-password check box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Localization;
using Nokia.Noa.Sdk.Utilities;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Phone.Shell;
using Nokia.Dormevo.Sdk.UI;


namespace Nokia.Noa.Sdk.UI
{
    internal partial class SignInAutoDetect : UserControl, INavigation
    {

        #region variables
        /// <summary>
        /// Container hosting this control; it is used to switch views, close the flow and take
        /// focus.
        /// </summary>
        private ContainerPage mParent;
        #endregion variables

        #region Public Method
        public SignInAutoDetect(ContainerPage parent)
        {
            InitializeComponent();
            this.PasswordTextBox.Visibility = Visibility.Collapsed;
            mParent = parent;
            // LaterButton_Click_1 is the shown code that sets this state back to false.
            NoaEngine.Instance.SetWelcomeBackState(true);
            this.LaterButton.Visibility = Visibility.Collapsed;
            this.CancelButton.Visibility = Visibility.Visible;
        }


        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// True from the moment SignInButton_Click starts an engine sign-in until
        /// SignInResponsehandle runs; HandleGoBack reads it.
        /// </summary>
        bool operationInProgress = false;

        /// <summary>
        /// Returning true while a sign-in is pending tells the caller the back press was handled,
        /// so the user stays on the screen mid-request; false lets normal back navigation proceed.
        /// </summary>
        public bool HandleGoBack()
        {
            if (operationInProgress)
            {
                return true;
            }

            return false;
        }

        public void HandleUiReloaded()
        {

        }


        /// <summary>
        /// Completion callback for the engine sign-in: a non-null data means failure and null means
        /// success. UI changes are queued with Dispatcher.BeginInvoke so they run on the control's
        /// UI thread.
        /// </summary>
        private void SignInResponsehandle(ErrorData data, Interface.Account responsedata)
        {
            operationInProgress = false;
            if (null != data)
            {
                ErrorStatus status = data.ClientErrorCode();
                Dispatcher.BeginInvoke(() =>
                {
                    MiddleProgressBar.Visibility = Visibility.Collapsed;
                    PleaseWait.Visibility = Visibility.Collapsed;
                    MiddleProgressBar.IsIndeterminate = false;
                    MiddleProgressBar.Visibility = Visibility.Collapsed;

                    overlayCanvas.Visibility = Visibility.Collapsed;
                    // Both password fields are cleared and the sign-in button disabled, so the
                    // user must type a password again before retrying.
                    PasswordMaskedBox.Password = string.Empty;
                    PasswordTextBox.Text = string.Empty;
                    this.SignInButton.IsEnabled = false;
                    // Restores whichever password box matches the current check box state.
                    if (ShowPasswordCheckBox.IsChecked == true && ShowPasswordCheckBox.IsChecked == true)
                    {
                        PasswordMaskedBox.Visibility = Visibility.Collapsed;
                        PasswordTextBox.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        PasswordTextBox.Visibility = Visibility.Collapsed;
                        PasswordMaskedBox.Visibility = Visibility.Visible;
                    }


                    // Each listed status has its own message; any other status shows no message
                    // box but the form is still reset.
                    if (status == ErrorStatus.E_NOT_AUTHORIZED)
                    {
                        MessageBox.Show(StringLibrary.wp7_error_signin_password_incorrect_text, StringLibrary.wp7_error_signin_password_incorrect_header, MessageBoxButton.OK);
                    }
                    else if (status == ErrorStatus.E_S_NETWORK_UNAVAILABLE)
                    {
                        MessageBox.Show(StringLibrary.wp7_error_general_connectionerror02);
                    }
                    else if (status == ErrorStatus.E_TIMEOUT)
                    {
                        MessageBox.Show(StringLibrary.wp7_error_general_networkerror);
                    }
                    else if (status == ErrorStatus.E_INVALID_MESSAGE_FORMAT)
                    {
                        MessageBox.Show(StringLibrary.wp7_error_signin_credentials_text, StringLibrary.wp7_error_signin_password_incorrect_header, MessageBoxButton.OK);
                    }
                    else if (status == ErrorStatus.E_UNKNOWN_ERROR)
                    {
                        MessageBox.Show(StringLibrary.wp7_error_general_connectionerror01);
                    }
                    else if (status == ErrorStatus.E_DEVICE_TIME_OUTOFSYNC)
                    {
                        MessageBox.Show(StringLibrary.wp7_error_general_incorrectdate);
                    }

                    // Removes the handler added in SignInButton_Click, so this instance gets no
                    // further results until the next click subscribes again.
                    NoaEngine.Instance.SignInCompleted -= new NoaAuthenticationHandler(SignInResponsehandle);
                });
            }
            else
            {
                // On success the handler is removed before the UI work is queued.
                NoaEngine.Instance.SignInCompleted -= new NoaAuthenticationHandler(SignInResponsehandle);
                Dispatcher.BeginInvoke(() =>
                {
                    string welcome = string.Format(StringLibrary.wp7_sso_txtlabel_signedinas, NoaEngine.Instance.PreAccountData.UserName);
                    overlayCanvas.Visibility = Visibility.Visible;
                    MiddleProgressBar.Visibility = Visibility.Collapsed;
                    PleaseWait.Visibility = Visibility.Collapsed;
                    // Closing the parent ends the flow; the overlay shown above stays until then.
                    mParent.Close();
                });
            }
        }

        /// <summary>
        /// The sign-in button starts disabled and is enabled only by the LostFocus handlers
        /// attached here, once a password is present.
        /// </summary>
        private void FTUSignInAutoDetect_Loaded(Object sender, RoutedEventArgs e)
        {
            string username = null;
            if (NoaEngine.Instance.PreAccountData != null)
            {
                username = NoaEngine.Instance.PreAccountData.UserName;
                AutoDetectBlock.Text = string.Format(StringLibrary.wp7_sso_header_welcome, username);

                MiddleProgressBar.IsIndeterminate = false;
                PleaseWait.Visibility = Visibility.Collapsed;
                this.SignInButton.IsEnabled = false;
                imnotLink.Content = string.Format(StringLibrary.wp7_sso_txtlabel_notuser, NoaEngine.Instance.PreAccountData.UserName);

                PasswordMaskedBox.LostFocus += PasswordMaskedBox_LostFocus;
                PasswordTextBox.LostFocus += PasswordTextBox_LostFocus;
                return;
            }

            // Without stored account data there is no user to greet, so the normal sign-in view is
            // shown instead.
            mParent.UpdateView(NoaUiInternal.SignInNormal);
        }

        /// <summary>
        /// Resets the password fields and the check box. It then recolours the two links from the
        /// PhoneLightThemeVisibility resource: black when that resource is Visible, white
        /// otherwise.
        /// </summary>
        private void FTUSignInAutoDetect_UnLoaded(Object sender, RoutedEventArgs e)
        {
            PasswordTextBox.Text = string.Empty;
            PasswordMaskedBox.Password = string.Empty;
            ShowPasswordCheckBox.IsChecked = false;
            Visibility visib = (Visibility)this.Resources["PhoneLightThemeVisibility"];

            if (visib == Visibility.Visible)
            {
                this.ForgotPasswordLink.Foreground = new SolidColorBrush(Colors.Black);
                this.imnotLink.Foreground = new SolidColorBrush(Colors.Black);
            }
            else
            {
                this.ForgotPasswordLink.Foreground = new SolidColorBrush(Colors.White);
                this.imnotLink.Foreground = new SolidColorBrush(Colors.White);
            }

        }

        /// <summary>
        /// The button is enabled only for a non-empty password, checked when the masked box loses
        /// focus.
        /// </summary>
        void PasswordMaskedBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (this.PasswordMaskedBox.Password == string.Empty)
            {
                this.SignInButton.IsEnabled = false;
            }
            else
            {
                this.SignInButton.IsEnabled = true;
            }
        }

        void PasswordTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (this.PasswordTextBox.Text == string.Empty)
            {
                this.SignInButton.IsEnabled = false;
            }
            else
            {
                this.SignInButton.IsEnabled = true;
            }
        }

        #endregion Private Methods

        private void ForgotPassword_Click(object sender, RoutedEventArgs e)
        {
            mParent.UpdateView(NoaUiInternal.PasswordRecoveryPage);

        }

        private void Password_PasswordChanged(object sender, RoutedEventArgs e)
        {
        }

        private void Close()
        {
            mParent.Close();
        }

        private void IAmNotLink_Click(Object sender, RoutedEventArgs e)
        {

            mParent.UpdateView(NoaUiInternal.SignInNormal);
            // The stored account is discarded after the switch, so the normal sign-in view works
            // without it.
            NoaEngine.Instance.ClearPreAccountData();

        }
        private void ShowPasswordCheckBox_Checked(Object sender, RoutedEventArgs e)
        {
            if (ShowPasswordCheckBox.IsChecked == true && ShowPasswordCheckBox.IsChecked != null)
            {
                // Copies the masked password into the plain box before showing it, so the typed
                // text carries over.
                string value = "" + PasswordMaskedBox.Password;
                PasswordMaskedBox.Visibility = Visibility.Collapsed;
                PasswordTextBox.Visibility = Visibility.Visible;
                PasswordTextBox.Text = value;
                PasswordMaskedBox.Password = PasswordTextBox.Text;
            }
        }

        private void ShowPasswordCheckBox_UnChecked(Object sender, RoutedEventArgs e)
        {
            if (ShowPasswordCheckBox.IsChecked == false && ShowPasswordCheckBox.IsChecked != null)
            {
                // Copies the visible text back into the masked box before hiding it, so edits made
                // while shown are kept.
                PasswordMaskedBox.Password = PasswordTextBox.Text;
                PasswordTextBox.Visibility = Visibility.Collapsed;
                PasswordMaskedBox.Visibility = Visibility.Visible;
            }
        }

        private void LaterButton_Click(object sender, RoutedEventArgs e)
        {

        }

        private void SignInButton_Click(object sender, RoutedEventArgs e)
        {
            // The handler is attached before the request starts, so it is in place when the engine
            // reports completion.
            NoaEngine.Instance.SignInCompleted += new NoaAuthenticationHandler(SignInResponsehandle);
            if (ShowPasswordCheckBox.IsChecked == true && ShowPasswordCheckBox.IsChecked != null)
            {
                // SignIn below reads only the masked box, so text typed while the password was
                // shown is copied there first.
                PasswordMaskedBox.Password = PasswordTextBox.Text;
            }

            // The request starts only when the greeting is set and a password is present. The user
            // name always comes from the stored account data, not from any field.
            if (AutoDetectBlock.Text.Length > 0 && PasswordMaskedBox.Password.Length > 0)
            {
                MiddleProgressBar.Visibility = Visibility.Visible;
                PleaseWait.Visibility = Visibility.Visible;
                MiddleProgressBar.IsIndeterminate = true;
                overlayCanvas.Visibility = Visibility.Visible;
                operationInProgress = true;
                NoaEngine.Instance.SignIn(NoaEngine.Instance.PreAccountData.UserName, this.PasswordMaskedBox.Password);

            }

        }

        /// <summary>
        /// Enter in either password box moves focus to the parent, which makes the box lose focus
        /// and so re-evaluates whether the sign-in button is enabled.
        /// </summary>
        private void TextKeyUp(Object sender, KeyEventArgs e)
        {
            if (sender as PasswordBox == PasswordMaskedBox && e.Key == Key.Enter)
            {
                mParent.Focus();
            }

            if (sender as TextBox == PasswordTextBox && e.Key == Key.Enter)
            {
                mParent.Focus();
            }
        }

        private void LaterButton_Click_1(object sender, RoutedEventArgs e)
        {
            NoaEngine.Instance.SetWelcomeBackState(false);
        }

        /// <summary>
        /// Clears the entered password and disables sign-in, then asks the engine to cancel before
        /// closing the parent.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            PasswordTextBox.Text = String.Empty;
            PasswordMaskedBox.Password = string.Empty;
            this.SignInButton.IsEnabled = false;
            NoaEngine.Instance.CancelSignIn();
            mParent.Close();

        }


    }
}
