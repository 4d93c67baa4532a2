/*
 * Runs a sign-in page for an account whose email is already known: it shows the shared
 * Constants.EMAIL, takes a password through a masked box or a plain text box, and sends both to
 * NoaEngine.SignIn. The two password fields are kept in sync on focus loss, on checkbox toggles
 * and before sending, and Sign in is enabled only once the password is non-empty.
 * SignInButton_Click subscribes SignInResponseHandler, shows a progress overlay and sets
 * operationInProgress, which makes HandleGoBack report true until a response arrives. The response
 * handler applies all control changes through Dispatcher.BeginInvoke: errors clear the password
 * and show a message, and success closes the parent page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Threading;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk.Localization;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Dormevo.Sdk.UI;

namespace Nokia.Noa.Sdk.UI
{
    internal partial class SignInUserExists : UserControl, INavigation
    {
        private ContainerPage mParent;
        /// <summary>
        /// Set just before SignIn is sent and cleared first thing in SignInResponseHandler, outside
        /// the dispatcher call.
        /// </summary>
        private bool operationInProgress = false;

        internal SignInUserExists(ContainerPage parent)
        {
            InitializeComponent();
            mParent = parent;
            // Stays disabled until SupressScrolling finds a non-empty password.
            SignInButton.IsEnabled = false;
            PasswordMaskedBox.IsEnabled = true;
            PasswordTextBox.IsEnabled = true;
        }

        /// <summary>
        /// True exactly while a sign-in request is pending, false otherwise.
        /// </summary>
        public bool HandleGoBack()
        {
            if (operationInProgress)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public void HandleUiReloaded()
        {
            // Called directly here, so the 3 ms sleep blocks whichever thread calls
            // HandleUiReloaded.
            SupressScrolling();
        }

        private void FTUSignInUserExists_Loaded(object sender, RoutedEventArgs e)
        {
            SignInButton.IsEnabled = false;
            MiddleProgressBar.IsIndeterminate = false;
            PleaseWait.Visibility = Visibility.Collapsed;

            // Both password fields share one lost-focus handler, so leaving either one re-syncs
            // them.
            PasswordMaskedBox.LostFocus += new RoutedEventHandler(Password_LostFocus);
            PasswordTextBox.LostFocus += new RoutedEventHandler(Password_LostFocus);

            // Constants.EMAIL is shared state, and the E_USERNAME_RESERVED branch below writes it
            // back before reloading this view.
            email.Text = Constants.EMAIL;

            // Keeps only one password field showing, with the masked box winning when both are
            // visible.
            if (PasswordMaskedBox.Visibility == Visibility.Visible)
            {
                 PasswordTextBox.Visibility = Visibility.Collapsed;
            }
        }

        private void FTUSignInUserExists_UnLoaded(object sender, RoutedEventArgs e)
        {
            // Clearing the text and unchecking the box leaves the page empty and masked for its
            // next load.
            PasswordTextBox.Text = string.Empty;
            PasswordMaskedBox.Password = string.Empty;
            ShowPasswordCheckBox.IsChecked = false;
            // The link colour is reset from the PhoneLightThemeVisibility resource: black on a
            // light theme, white otherwise.
            if ((Visibility)(Resources["PhoneLightThemeVisibility"]) == Visibility.Visible)
            {
                ForgotPasswordLink.Foreground = new SolidColorBrush(Colors.Black);
            }
            else
            {
                ForgotPasswordLink.Foreground = new SolidColorBrush(Colors.White);
            }
        }

        private void Password_LostFocus(Object sender, RoutedEventArgs e)
        {
            // A separate thread runs the sleep, so the UI thread is not blocked; the real work is
            // queued back to it by the dispatcher.
            Thread ti = new Thread(SupressScrolling);
            ti.Start();
        }
     
        private void SupressScrolling()
        {
            Thread.Sleep(3);
            Dispatcher.BeginInvoke(() =>
            {
                // The visible field is the source: when checked the text box was edited, so it
                // overwrites the masked box, otherwise the reverse. Both then hold the same
                // string.
                if (this.ShowPasswordCheckBox.IsChecked == true)
                {
                    PasswordMaskedBox.Password = PasswordTextBox.Text;
                }
                else
                {
                    PasswordTextBox.Text = PasswordMaskedBox.Password;
                }
                // Because the fields were just synced, this effectively tests whether the password
                // is empty.
                if ((PasswordMaskedBox.Password == string.Empty) || (PasswordTextBox.Text == string.Empty))
                {
                    SignInButton.IsEnabled = false;
                }
                else
                {
                    SignInButton.IsEnabled = true;
                }

                // Returns to the top and restores the viewer height to the control's height,
                // undoing the shrink made in Password_GotFocus.
                scrollViewer.ScrollToVerticalOffset(0);
                scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                scrollViewer.Height = this.Height;
            });
        }

        private void ShowPasswordCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            string tempPassword;
            if (ShowPasswordCheckBox.IsChecked == true)
            {
                // Carries the typed password into the plain box as it is revealed.
                tempPassword = PasswordMaskedBox.Password.ToString();
                this.PasswordMaskedBox.Visibility = System.Windows.Visibility.Collapsed;
                this.PasswordTextBox.Visibility = System.Windows.Visibility.Visible;
                this.PasswordTextBox.Text = tempPassword;
            }
        }

        private void ShowPasswordCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            if (ShowPasswordCheckBox.IsChecked == false)
            {
                // The plain box's text goes back into the masked box before it is shown again, so
                // edits made while visible are kept.
                this.PasswordMaskedBox.Password = this.PasswordTextBox.Text;
                this.PasswordTextBox.Visibility = System.Windows.Visibility.Collapsed;
                this.PasswordMaskedBox.Visibility = System.Windows.Visibility.Visible;
            }
        }

        private void SignInButton_Click(object sender, RoutedEventArgs e)
        {
            // Subscribes on every click; SignInResponseHandler removes itself at its end, so each
            // response unhooks one subscription. A click that sends nothing unhooks it at once.
            NoaEngine.Instance.SignInCompleted += new NoaAuthenticationHandler(SignInResponseHandler);
            SignInButton.IsEnabled = false;
            // With the plain box showing, its text is the current password and must reach the
            // masked box before the length check and the send.
            if (ShowPasswordCheckBox.IsChecked == true)
            {
                this.PasswordMaskedBox.Password = this.PasswordTextBox.Text;
            }
            // An empty email or password sends nothing; Sign in stays disabled and the overlay is
            // not shown.
            if (email.Text.Length > 0 && PasswordMaskedBox.Password.Length > 0)
            {
                this.MiddleProgressBar.Visibility = Visibility.Visible; 
                this.PleaseWait.Visibility = Visibility.Visible;
                this.MiddleProgressBar.IsIndeterminate = true;
                this.overlayCanvas.Visibility = Visibility.Visible;
                operationInProgress = true;
                NoaEngine.Instance.SignIn(email.Text, PasswordMaskedBox.Password);
            }
            else
            {
                // A new delegate instance still removes the earlier one, since delegates compare
                // equal on target and method.
                NoaEngine.Instance.SignInCompleted -= new NoaAuthenticationHandler(SignInResponseHandler);
            }
        }

        private void SignInResponseHandler(ErrorData data, Account responsedata)
        {
            // Cleared before the dispatch, so back navigation is allowed again as soon as any
            // response arrives.
            operationInProgress = false;
            if (data != null)  //in case of Error
            {
                // The status is read here so the dispatched code tests a local value.
                ErrorStatus status = data.ClientErrorCode();
                Dispatcher.BeginInvoke(() =>
                {
                    this.PasswordTextBox.Text = string.Empty;
                    this.PasswordMaskedBox.Password = string.Empty;
                    this.MiddleProgressBar.Visibility = Visibility.Collapsed;
                    this.PleaseWait.Visibility = Visibility.Collapsed;
                    this.MiddleProgressBar.IsIndeterminate = false;
                    this.overlayCanvas.Visibility = Visibility.Collapsed;
                    this.PasswordTextBox.IsEnabled = true;
                    // NOT_AUTHORIZED, INVALID_MESSAGE_FORMAT and INVALID_EMAIL_ADDRESS all show
                    // the credentials message; statuses not listed show nothing, though the
                    // overlay is still hidden and the password cleared.
                    if (status == ErrorStatus.E_NOT_AUTHORIZED)
                    {
                        MessageBox.Show(StringLibrary.wp7_error_signin_credentials_text, StringLibrary.wp7_error_signin_credentials_header, MessageBoxButton.OK);
                    }
                    else if (status == ErrorStatus.E_TIMEOUT)
                    {
                        MessageBox.Show(StringLibrary.wp7_error_general_networkerror);
                    }
                    else if (status == ErrorStatus.E_S_NETWORK_UNAVAILABLE)
                    {
                        MessageBox.Show(StringLibrary.wp7_error_general_connectionerror02);
                    }
                    else if (status == ErrorStatus.E_INVALID_MESSAGE_FORMAT)
                    {
                        MessageBox.Show(StringLibrary.wp7_error_signin_credentials_text, StringLibrary.wp7_error_signin_credentials_header, MessageBoxButton.OK);
                    }
                    else if (status == ErrorStatus.E_INVALID_EMAIL_ADDRESS)
                    {
                        MessageBox.Show(StringLibrary.wp7_error_signin_credentials_text, StringLibrary.wp7_error_signin_credentials_header, MessageBoxButton.OK);
                    }
                    else if (status == ErrorStatus.E_USERNAME_RESERVED)
                    {
                        // Stores the entered email and asks the parent to show this same view
                        // again.
                        Constants.EMAIL = email.Text;
                        mParent.UpdateView(NoaUiInternal.SignInUserExists);
                    }
                    else if (status == ErrorStatus.E_UNKNOWN_ERROR)
                    {
                        MessageBox.Show(StringLibrary.wp7_error_general_connectionerror01);
                    }
                    else if (status == ErrorStatus.E_DEVICE_TIME_OUTOFSYNC)
                    {
                        MessageBox.Show(StringLibrary.wp7_error_general_incorrectdate);
                    }
                });
            }
            else
            {
                this.Dispatcher.BeginInvoke(() =>
                {
                    string userDetails = string.Format(StringLibrary.wp7_sso_txtlabel_signedinas, this.email.Text);
                    // The overlay is left visible around the parent's Close call instead of being
                    // hidden.
                    this.overlayCanvas.Visibility = Visibility.Visible;
                    this.PleaseWait.Visibility = Visibility.Collapsed;
                    this.MiddleProgressBar.Visibility = Visibility.Collapsed;
                    mParent.Close();
                    this.overlayCanvas.Visibility = Visibility.Visible;
                });
            }
            NoaEngine.Instance.SignInCompleted -= new NoaAuthenticationHandler(SignInResponseHandler);
        }

        private void PreviousButton_Click(object sender, RoutedEventArgs e)
        {
            // Previous and Cancel perform the same reset and both only go back.
            PasswordTextBox.Text = string.Empty;
            PasswordMaskedBox.Password = string.Empty;
            SignInButton.IsEnabled = false;
            MiddleProgressBar.IsIndeterminate = false;
            PleaseWait.Visibility = Visibility.Collapsed;
            mParent.GoBack();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            PasswordTextBox.Text = string.Empty;
            PasswordMaskedBox.Password = string.Empty;
            SignInButton.IsEnabled = false;
            MiddleProgressBar.IsIndeterminate = false;
            PleaseWait.Visibility = Visibility.Collapsed;
            mParent.GoBack();
        }

        private void TextKeyUp(object sender, KeyEventArgs e)
        {
            // Enter in either password field moves focus to the parent, which fires LostFocus and
            // so syncs the fields and updates Sign in.
            if (sender as PasswordBox == PasswordMaskedBox)
            {
                if (e.Key == Key.Enter)
                {
                    mParent.Focus();
                }
            }
            if (sender as TextBox == PasswordTextBox)
            {
                if (e.Key == Key.Enter)
                {
                    mParent.Focus();
                }
            }
        }

        private void ForgotPassword_Click(object sender, RoutedEventArgs e)
        {
            mParent.UpdateView(NoaUiInternal.PasswordRecoveryPage);
        }

        private void Password_GotFocus(object sender, RoutedEventArgs e)
        {
            scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            // Maps the link's position into scroller coordinates; the margin is added on top of
            // that offset.
            GeneralTransform gt = ForgotPasswordLink.TransformToVisual(scrollViewer);
            Rect bounds = gt.TransformBounds(new Rect(new Point(ForgotPasswordLink.Margin.Left, ForgotPasswordLink.Margin.Top), ForgotPasswordLink.RenderSize));
            // The viewer ends at the link's bottom; for example, a link 300 down with top margin
            // 12 and height 30 gives Height 342. SupressScrolling restores the height when focus
            // is lost.
            scrollViewer.Height = bounds.Bottom;
        }  
    }
}
