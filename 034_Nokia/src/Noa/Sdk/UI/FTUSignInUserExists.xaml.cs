/*
 * Runs the sign-in form for an existing account. The email is prefilled from Defines.EMAIL, and a
 * show-password check box keeps a masked PasswordBox and a plain TextBox in sync. The sign-in
 * button is enabled only from the lost-focus path, when the visible password field holds text. A
 * click subscribes to NoaEngine's SignInCompleted event, calls NoaEngine.Instance.SignIn and shows
 * a progress overlay. The response handler then resets or closes the view through the Dispatcher
 * and unsubscribes. m_bOperationInProgress is shared by the click, the response and HandleGoBack,
 * and all view changes go through the ContainerPage given to the constructor.
 */
using Microsoft.Phone.Controls;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Localization;
using Nokia.Noa.Sdk.Utilities;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Nokia.Noa.Sdk.Interface;
using Nokia.Dormevo.Sdk.UI;
using Nokia.Dormevo.Sdk.Utilities;


namespace Nokia.Noa.Sdk.UI
{
    /// <summary>
    /// Sign-in page for a user whose account already exists
    /// </summary>
    internal partial class FTUSignInUserExists : UserControl, INavigation
    {
        /// <summary>
        /// Container that hosts this control, set once in the constructor and used for UpdateView,
        /// GoBack, Close and Focus.
        /// </summary>
        private ContainerPage m_parent = null;
        /// <summary>
        /// Set to true just before SignIn is called and back to false when the response arrives;
        /// HandleGoBack reports it.
        /// </summary>
        private bool m_bOperationInProgress = false;

        /// <summary>
        /// Constructor
        /// </summary>
        internal FTUSignInUserExists(ContainerPage _parent)
        {
            this.InitializeComponent();
            m_parent = _parent;
            // Stays disabled until SupressScrolling finds a non-empty password.
            this.SignInButton.IsEnabled = false;
            
            this.password.IsEnabled = true;
            this.Passwordtext.IsEnabled = true;            
        }

        /// <summary>
        /// Page loading handler
        /// </summary>
        private void FTUSignInUserExists_Loaded(object sender, RoutedEventArgs e)
        {
            this.SignInButton.IsEnabled = false;
            this.MiddleProgressBar.IsIndeterminate = false;
            this.PleaseWait.Visibility = System.Windows.Visibility.Collapsed;
            
            // Both password fields share one lost-focus handler, so whichever field is visible
            // re-evaluates the button.
            this.password.LostFocus += this.password_LostFocus;
            this.Passwordtext.LostFocus += this.password_LostFocus;
            this.email.Text = Defines.EMAIL;

            // Only one of the two password fields should be shown, so the plain field is hidden
            // while the masked box is visible.
            if (password.Visibility == Visibility.Visible)
            {
                Passwordtext.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Page UnLoaded handler
        /// </summary>
        private void FTUSignInUserExists_UnLoaded(object sender, RoutedEventArgs e)
        {
            // The text field is cleared before the check box is reset, so the Unchecked handler
            // copies an empty string back into the PasswordBox and no password survives unloading.
            Passwordtext.Text = string.Empty;
            password.Password = string.Empty;
            passwordCheckBox.IsChecked = false;

            // When the PhoneLightThemeVisibility resource is Visible the link is drawn black;
            // otherwise it is drawn white.
            Visibility darkTheme = (Visibility)this.Resources["PhoneLightThemeVisibility"];
            if (darkTheme == Visibility.Visible)
            {
                ForgotPasswordLink.Foreground = new SolidColorBrush(Colors.Black);
            }
            else
            {
                ForgotPasswordLink.Foreground = new SolidColorBrush(Colors.White);
            }
        }

        #region Predictive text picker
        private void password_LostFocus(object sender, RoutedEventArgs e)
        {
            // The work is deferred to a worker thread that posts back to the Dispatcher, because
            // controls may only be touched on the UI thread.
            System.Threading.Thread thread = new System.Threading.Thread(this.SupressScrolling);
            thread.Start();
        }

        private void SupressScrolling()
        {
            // Short pause before posting the check to the UI thread.
            System.Threading.Thread.Sleep(3);
            this.Dispatcher.BeginInvoke(() =>
            {
                // While the password is shown, the TextBox holds the current value, so it is read
                // instead of the PasswordBox.
                string current = passwordCheckBox.IsChecked == true ? Passwordtext.Text : password.Password;
                // For example, a password of "abc" enables the button and an empty one disables
                // it.
                if (current == "")
                {
                    SignInButton.IsEnabled = false;
                }
                else
                {
                    SignInButton.IsEnabled = true;
                }
                // Returns to the top, turns scrolling off and restores the viewer to the control's
                // own height, undoing the shrink made in Password_GotFocus.
                scrollViewer.ScrollToVerticalOffset(0);
                scrollViewer.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Disabled;
                scrollViewer.Height = this.Height;
            });
        }
        #endregion

        #region Password check box
        private void passowrdCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            string passTxt;
            if (passwordCheckBox.IsChecked == true)
            {
                // The masked value is copied into the TextBox before the visibility swap, so the
                // typed password carries over when it is shown.
                passTxt = password.Password.ToString();
                password.Visibility = Visibility.Collapsed;
                Passwordtext.Visibility = Visibility.Visible;
                Passwordtext.Text = passTxt;
            }
        }

        private void passowrdCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            if (passwordCheckBox.IsChecked == false)
            {
                // Reverse copy: edits made while the password was shown carry back into the
                // PasswordBox.
                password.Password = Passwordtext.Text;
                Passwordtext.Visibility = Visibility.Collapsed;
                password.Visibility = Visibility.Visible;
            }
        }
        #endregion

        #region Sign in
        /// <summary>
        /// Sign in button click handler
        /// </summary>
        private void SignInButton_Click(object sender, RoutedEventArgs e)
        {
            // The handler is attached on every click and detached at the end of
            // SignInResponseHandler, or at once when no sign-in call is made, so each click
            // removes the subscription made for it.
            NoaEngine.Instance.SignInCompleted += this.SignInResponseHandler;
            this.SignInButton.IsEnabled = false;

            if (passwordCheckBox.IsChecked == true)
            {
                // The TextBox holds the latest value while shown, and the length check below reads
                // only password.Password, so the value is copied first.
                password.Password = Passwordtext.Text;
            }
            // Both fields must be non-empty. Otherwise the subscription is dropped, an error is
            // shown, and the button stays disabled until a password field loses focus again.
            if (email.Text.Length > 0 && password.Password.Length > 0)
            {
                MiddleProgressBar.Visibility = System.Windows.Visibility.Visible;
                PleaseWait.Visibility = System.Windows.Visibility.Visible;
                this.MiddleProgressBar.IsIndeterminate = true;
                // The overlay covers the form while the request is pending.
                overlayCanvas.Visibility = System.Windows.Visibility.Visible;
                m_bOperationInProgress = true;
                NoaEngine.Instance.SignIn(email.Text, password.Password);
            }
            else
            {
                NoaEngine.Instance.SignInCompleted -= this.SignInResponseHandler;
                MessageBox.Show("Please enter credentials", "Nokia Account - Error", System.Windows.MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Sign in response handler
        /// </summary>
        void SignInResponseHandler(ErrorData data, Interface.Account responsedata)
        {
            // Cleared before any posted UI work runs, so HandleGoBack stops reporting a pending
            // operation as soon as the response arrives.
            m_bOperationInProgress = false;

            if (data != null)
            {
                // The error code is read here, outside the posted lambda, which only uses the
                // result.
                ErrorStatus errorcode = data.ClientErrorCode();
                this.Dispatcher.BeginInvoke(() =>
                {
                    // On any error both password copies are wiped and the progress UI removed so
                    // the user can retry. The button stays disabled until a password field loses
                    // focus again.
                    Passwordtext.Text = string.Empty;
                    password.Password = string.Empty;
                         
                    MiddleProgressBar.Visibility = System.Windows.Visibility.Collapsed;
                    PleaseWait.Visibility = System.Windows.Visibility.Collapsed;
                    this.MiddleProgressBar.IsIndeterminate = false;
                    overlayCanvas.Visibility = System.Windows.Visibility.Collapsed;                    
                    Passwordtext.IsEnabled = true;

                    // Not authorized, invalid message format and invalid email all show the
                    // credentials message. Timeout, network unavailable and unknown error each
                    // show their own text, and any other code shows nothing.
                    if (errorcode == ErrorStatus.E_NOT_AUTHORIZED)
                    {
                        MessageBox.Show(StringLibrary.wp7_error_signin_credentials_text, StringLibrary.wp7_error_signin_credentials_header, MessageBoxButton.OK);
                    }
                    else if (errorcode == ErrorStatus.E_TIMEOUT)
                    {
                        MessageBox.Show(StringLibrary.wp7_error_general_networkerror);
                    }
                    else if (errorcode == ErrorStatus.E_S_NETWORK_UNAVAILABLE)
                    {
                        MessageBox.Show(StringLibrary.wp7_error_general_connectionerror02);
                    }
                    else if (errorcode == ErrorStatus.E_INVALID_MESSAGE_FORMAT)
                    {
                        MessageBox.Show(StringLibrary.wp7_error_signin_credentials_text, StringLibrary.wp7_error_signin_credentials_header, MessageBoxButton.OK);
                    }
                    else if (errorcode == ErrorStatus.E_INVALID_EMAIL_ADDRESS)
                    {
                        MessageBox.Show(StringLibrary.wp7_error_signin_credentials_text, StringLibrary.wp7_error_signin_credentials_header, MessageBoxButton.OK);
                    }
                    else if (errorcode == ErrorStatus.E_USERNAME_RESERVED)
                    {
                        // The entered email is stored in Defines.EMAIL, which the Loaded handler
                        // uses to prefill the field, and the parent is asked to show this same
                        // view.
                        Defines.EMAIL = email.Text;
                        m_parent.UpdateView(NoaUiInternal.FTUSignInUserExists);
                    }
                    else if (errorcode == ErrorStatus.E_UNKNOWN_ERROR)
                    {
                        MessageBox.Show(StringLibrary.wp7_error_general_connectionerror01);
                    }
                });
            }
            else
            {
                this.Dispatcher.BeginInvoke(() =>
            {
                // Built before the branch but used only when IsRunningInCherryApp is false.
                string message = String.Format(StringLibrary.wp7_sso_txtlabel_signedinas, email.Text);
                if (NoaEngine.Instance.IsRunningInCherryApp() == true)
                {
                    // When IsRunningInCherryApp returns true, the lambda exits without hiding the
                    // progress UI or closing the parent.
                    return;
                }
                else
                {
                    // On success the progress indicators are hidden, the signed-in message is
                    // shown, and the parent is closed. The overlay stays visible throughout.
                    overlayCanvas.Visibility = System.Windows.Visibility.Visible;
                    PleaseWait.Visibility = System.Windows.Visibility.Collapsed;
                    MiddleProgressBar.Visibility = System.Windows.Visibility.Collapsed;
                    MessageBox.Show(message);
                    m_parent.Close();
                    overlayCanvas.Visibility = System.Windows.Visibility.Visible;
                }
            });
            }
            // Runs for both outcomes right after the UI work is posted, not after it has executed.
            NoaEngine.Instance.SignInCompleted -= this.SignInResponseHandler;
        }

        /// <summary>
        /// Previous button click handler
        /// </summary>
        private void PreviousButton_Click(object sender, RoutedEventArgs e)
        {
            // Wipes both password copies and disables the button before the parent goes back. The
            // overlay's visibility is left unchanged.
            Passwordtext.Text = string.Empty;
            password.Password = string.Empty;
            this.SignInButton.IsEnabled = false;

            MiddleProgressBar.IsIndeterminate = false;
            PleaseWait.Visibility = System.Windows.Visibility.Collapsed;

            m_parent.GoBack();
        }
        #endregion

        #region other UI implementation
        /// <summary>
        /// Cancel button click handler
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Same reset as PreviousButton_Click, followed by the same GoBack on the parent.
            Passwordtext.Text = string.Empty;
            password.Password = string.Empty;
            this.SignInButton.IsEnabled = false;

            MiddleProgressBar.IsIndeterminate = false;
            PleaseWait.Visibility = System.Windows.Visibility.Collapsed;

            m_parent.GoBack();
        }

        /// <summary>
        /// Key Up event handler
        /// </summary>
        private void TextKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Enter in either password field moves focus to the parent, so the field loses focus
            // and the button check runs.
            if (((sender as PasswordBox) == this.password) && e.Key == System.Windows.Input.Key.Enter)
            {
                this.m_parent.Focus();
            }

            if (((sender as TextBox) == this.Passwordtext) && e.Key == System.Windows.Input.Key.Enter)
            {
                this.m_parent.Focus();
            }
        }
        #endregion

        #region Password recovery
        private void forgotPassword_Click(object sender, RoutedEventArgs e)
        {
            // The recovery page is opened through the parent rather than navigated to directly.
            m_parent.UpdateView(NoaUiInternal.PasswordRecoveryPage);
        }
        #endregion

        #region INavigation
        public bool HandleGoBack()
        {
            // Returns true while a sign-in request is pending and false otherwise.
            if (m_bOperationInProgress == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private void Password_GotFocus(object sender, RoutedEventArgs e)
        {
            // The viewer is shrunk so its height ends at the bottom of ForgotPasswordLink,
            // measured in the viewer's coordinates. For example, a link ending at 400 gives a
            // height of 400. SupressScrolling later restores the height.
            scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;

            GeneralTransform transform = ForgotPasswordLink.TransformToVisual(scrollViewer as UIElement);
            Rect bounds = transform.TransformBounds(new Rect(new Point(ForgotPasswordLink.Margin.Left, ForgotPasswordLink.Margin.Top), ForgotPasswordLink.RenderSize));
            scrollViewer.Height = bounds.Bottom;
        }
        #endregion

    }
}
