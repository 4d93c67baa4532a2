/*
 * Asks the signed-in user to enter their password again, sends it through
 * NoaEngine.ConfirmPassword, and shows the outcome inside the hosting ContainerPage. A click on
 * the sign-in button subscribes SignInResponsehandle, shows a busy overlay and sends the request.
 * The response handler then either goes back (null data), shows a message for one of several error
 * codes, or after repeated rejections swaps the form for the InvalidPassword panel. The form keeps
 * a masked PasswordBox and a plain TextBox in sync, and the checkbox picks which one is visible.
 * Three flags and a counter in Defines are shared with HandleGoBack, which uses them to decide
 * what the back key does.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;

using Nokia.Noa.Sdk;
using Nokia.Dormevo.Sdk.UI;
using Nokia.Dormevo.Sdk.Core;
using Nokia.Dormevo.Sdk.Data;
using Nokia.Dormevo.Sdk.Utilities;
using System.Windows.Resources;

using Nokia.Noa.Sdk.Localization;
using System.Net.NetworkInformation;
using System.Windows.Threading;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Dormevo.Sdk.UI
{
    internal partial class ConfirmPassword : UserControl, INavigation
    {
        /// <summary>
        /// Host page, used for back navigation, for moving focus away from the inputs and for
        /// switching to the recovery view.
        /// </summary>
        ContainerPage m_parent;
        /// <summary>
        /// True - Trying to sign in. False - Not signed in.
        /// </summary>
        bool m_bOperationInProgress=false;
        /// <summary>
        /// Set after a rejected password has been reported and cleared by OK_Button_Click, so
        /// HandleGoBack can consume one back press to clear it.
        /// </summary>
        bool m_passwordError = false;
        /// <summary>
        /// Set when the InvalidPassword panel replaces the form. HandleGoBack then leaves the page
        /// through OkButton2_Click.
        /// </summary>
        bool m_thricePasswordError = false;
        /// <summary>
        /// Constructor.
        /// </summary>
        public ConfirmPassword(ContainerPage _parent)
        {
            InitializeComponent();
            m_parent = _parent;
        }

        private void ConfirmPassword_Loaded(object sender, RoutedEventArgs e)
        {
            // Shared rejection counter that SignInResponsehandle compares against 2. Resetting it
            // on every load means each visit allows the full number of attempts.
            Defines.COUNT_CONFIRM_PASSWORD = 0;
            SignInProgressBar.Visibility = Visibility.Collapsed;
            PleaseWait.Visibility = Visibility.Collapsed;
            password.LostFocus += new RoutedEventHandler(password_LostFocus);
            Passwordtext.LostFocus += new RoutedEventHandler(textBox_LostFocus);
            // Falls back to the account e-mail address when the user name is null or empty.
            var userName = string.IsNullOrEmpty(NoaEngine.Instance.Session.Account.UserName) == false ? NoaEngine.Instance.Session.Account.UserName : NoaEngine.Instance.Session.Account.EmailAddress;
            var signedInAs = StringLibrary.wp7_sso_txtlabel_signedinas;
            SignedInAs.Text = string.Format(signedInAs, userName);
            // Called directly to set the starting enabled state of the sign-in button from the
            // current box content. The handler ignores its arguments, so nulls are fine.
            password_LostFocus(null, null);
            m_passwordError = false;
            m_thricePasswordError = false;
        }

        private void ConfirmPassword_UnLoaded(object sender, RoutedEventArgs e)
        {
                // Returns the form to its default state so the next load starts with empty inputs,
                // the masked box selected and no error panel.
                InvalidPassword.Visibility = Visibility.Collapsed;
                password.Password = string.Empty;
                Passwordtext.Text = string.Empty;
                passwordCheckBox.IsChecked = false;
                // Colours the forgot-password link black or white to match the
                // PhoneLightThemeVisibility resource, which is Visible under the light theme.
                Visibility visibility = (Visibility)Resources["PhoneLightThemeVisibility"];
            
                if (visibility == Visibility.Visible)
                {
                    
                    ForgotPasswordLink.Foreground = new SolidColorBrush(Colors.Black);
                }
                else
                {
                    ForgotPasswordLink.Foreground = new SolidColorBrush(Colors.White);
                }
           
        }

        private void passowrdCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            if (passwordCheckBox.IsChecked == true)
            {
                // Moves the typed text into the plain TextBox before it is shown, so unmasking
                // keeps the current entry.
                string enteredPassword = password.Password.ToString();
                password.Visibility = Visibility.Collapsed;
                Passwordtext.Visibility = Visibility.Visible;
                Passwordtext.Text = enteredPassword;
                password.Password = Passwordtext.Text;
            }
        }

        private void passowrdCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            if (passwordCheckBox.IsChecked == false)
            {
                // Copies the visible text back into the PasswordBox before masking again, because
                // SignInButton_Click and the LostFocus check read from whichever box is current.
                password.Password = Passwordtext.Text;
                Passwordtext.Visibility = Visibility.Collapsed;
                password.Visibility = Visibility.Visible;
            }
        }

        private void SignInButton_Click(object sender, RoutedEventArgs e)
        {
            // While unmasked, the TextBox holds the latest edits, so they are copied into the
            // PasswordBox, which is the value actually sent.
            if (passwordCheckBox.IsChecked == true)
            {
                password.Password = Passwordtext.Text;
            }

            // An empty password never reaches the engine; only the message box is shown.
            if (password.Password.Length > 0)
            {
                this.SignInProgressBar.IsIndeterminate = true;
                this.SignInProgressBar.Visibility = Visibility.Visible;
                overlayCanvas.Visibility = Visibility.Visible;
                PleaseWait.Visibility = Visibility.Visible;
                // Makes HandleGoBack swallow back presses until the response arrives.
                m_bOperationInProgress = true;
                // Attached only when a request is sent; SignInResponsehandle detaches it again.
                NoaEngine.Instance.ConfirmPasswordCompleted += new NoaGenericResponseHandler(SignInResponsehandle);
                NoaEngine.Instance.ConfirmPassword(this.password.Password);
               
            }
            else
            {
                MessageBox.Show("Please enter credentials", "Nokia Account - Error", MessageBoxButton.OK);
            }
        }

        private void SignInResponsehandle(ErrorData data)
        {
            // Cleared first so the back key works again whatever the outcome.
            m_bOperationInProgress = false;
            
            // Marshalled to the UI thread because the response may arrive on another thread. This
            // also applies to every other UI change below.
            Dispatcher.BeginInvoke(() => {this.SignInButton.IsEnabled = false;});

            // E_NOT_AUTHORIZED means the password was rejected. The counter is checked here when
            // the response arrives but only incremented later on the UI thread, after the dialog
            // closes.
            if (null != data && data.ClientErrorCode() == ErrorStatus.E_NOT_AUTHORIZED)
            {
                
                
                    // Counter 0 → message, counter becomes 1; 1 → message, becomes 2; at 2 the
                    // else branch runs, so the third rejection shows the InvalidPassword panel and
                    // resets the counter to 0.
                    if (Defines.COUNT_CONFIRM_PASSWORD < 2)
                    {
                        Dispatcher.BeginInvoke(() =>
                        {
                            SignInProgressBar.Visibility = Visibility.Collapsed;
                            SignInProgressBar.IsIndeterminate = false;
                            password.Password = string.Empty;
                            Passwordtext.Text = string.Empty;
                            overlayCanvas.Visibility = Visibility.Collapsed;
                            MessageBoxResult result = MessageBox.Show(StringLibrary.wp7_error_signin_password_incorrect_text, StringLibrary.wp7_error_signin_password_incorrect_header, MessageBoxButton.OK);
                            if (result == MessageBoxResult.OK)
                            {
                                overlayCanvas.Visibility = Visibility.Collapsed;
                                SignInButton.IsEnabled = false;
                                // Restores the plain TextBox if the user had unmasked the password
                                // before submitting.
                                if (passwordCheckBox.IsChecked == true)
                                {
                                    password.Visibility = Visibility.Collapsed;
                                    Passwordtext.Visibility = Visibility.Visible;     
                                }
                            }
                            PleaseWait.Visibility = Visibility.Collapsed;
                            Defines.COUNT_CONFIRM_PASSWORD = Defines.COUNT_CONFIRM_PASSWORD + 1;
                            m_passwordError = true;
                        });
                    }
                    else
                    {
                        Dispatcher.BeginInvoke(() =>
                        {
                            SignInProgressBar.Visibility = Visibility.Collapsed;
                            SignInProgressBar.IsIndeterminate = false;
                            password.Password = string.Empty;
                            PleaseWait.Visibility = Visibility.Collapsed;
                            overlayCanvas.Visibility = Visibility.Collapsed;
                            Passwordtext.Text = string.Empty;
                            Defines.COUNT_CONFIRM_PASSWORD = 0;
                            // Hides the whole form in favour of the InvalidPassword panel, whose
                            // button is OkButton2_Click.
                            FullContent.Visibility = Visibility.Collapsed;
                            InvalidPassword.Visibility = Visibility.Visible;
                            m_thricePasswordError = true;

                        });

                    }
                
            }
            else if (null != data && data.ClientErrorCode() == ErrorStatus.E_UNKNOWN_ERROR)
            {
                // Unknown error: the busy overlay is removed, a connection error message is shown
                // and both inputs are cleared. The rejection counter is not changed.
                Dispatcher.BeginInvoke(()=>{  
				
				overlayCanvas.Visibility=Visibility.Collapsed;
                PleaseWait.Visibility = Visibility.Collapsed;
                SignInProgressBar.Visibility = Visibility.Collapsed;
                MessageBox.Show(StringLibrary.wp7_error_general_connectionerror01);
                Passwordtext.Text = string.Empty;
                password.Password = string.Empty;});
            }
            else if (null != data && data.ClientErrorCode() == ErrorStatus.E_INVALID_MESSAGE_FORMAT)
            {
                // E_INVALID_MESSAGE_FORMAT is reported with the credentials message, and the
                // sign-in button is turned off until an input loses focus with text again.
                Dispatcher.BeginInvoke(() =>
                {

                    overlayCanvas.Visibility=Visibility.Collapsed;
                    PleaseWait.Visibility = Visibility.Collapsed;
                    SignInProgressBar.Visibility = Visibility.Collapsed;
					
					MessageBoxResult result = MessageBox.Show(StringLibrary.wp7_error_signin_credentials_text, StringLibrary.wp7_error_signin_credentials_header, MessageBoxButton.OK);
					if (result == MessageBoxResult.OK)
                        {
                            overlayCanvas.Visibility = Visibility.Collapsed;
                            SignInButton.IsEnabled = false;
                            if (passwordCheckBox.IsChecked == true)
                            {
                                password.Visibility = Visibility.Collapsed;
                                Passwordtext.Visibility = Visibility.Visible;
                            }
                        }
                    Passwordtext.Text = string.Empty;
                    password.Password = string.Empty;


                });
            }
            else if (null != data && data.ClientErrorCode() == ErrorStatus.E_S_NETWORK_UNAVAILABLE)
            {
                // E_S_NETWORK_UNAVAILABLE is reported with a second connection error text.
                Dispatcher.BeginInvoke(() =>
                {

                    overlayCanvas.Visibility = Visibility.Collapsed;
                    PleaseWait.Visibility = Visibility.Collapsed;
                    SignInProgressBar.Visibility = Visibility.Collapsed;
                    MessageBox.Show(StringLibrary.wp7_error_general_connectionerror02);
                    Passwordtext.Text = string.Empty;
                    password.Password = string.Empty;
                });
                

            }
            else if (null != data && data.ClientErrorCode() == ErrorStatus.E_TIMEOUT)
            {
                // E_TIMEOUT is reported with the general network error text.
                Dispatcher.BeginInvoke(() =>
                {

                    overlayCanvas.Visibility = Visibility.Collapsed;
                    PleaseWait.Visibility = Visibility.Collapsed;
                    SignInProgressBar.Visibility = Visibility.Collapsed;
                    MessageBox.Show(StringLibrary.wp7_error_general_networkerror);
                    Passwordtext.Text = string.Empty;
                    password.Password = string.Empty;

                });

            }
            else if (null == data)
            {
                Dispatcher.BeginInvoke(() =>
                {
                    m_parent.NavigationService.GoBack();
                });
            
            }
            // This unsubscribes with a new delegate built over the same method and target, which
            // removes the subscription made in SignInButton_Click. Each request subscribes again, so
            // this removal keeps the handler from running more than once per response.
            NoaEngine.Instance.ConfirmPasswordCompleted -= new NoaGenericResponseHandler(SignInResponsehandle);
        }



        private void TextKeyUp(object sender, KeyEventArgs e)
        {
            // Enter in either input moves focus to the host page. This raises LostFocus, and that
            // re-evaluates whether the sign-in button is enabled.
            if ((sender as PasswordBox) == password && (e.Key == Key.Enter))
            {
                this.m_parent.Focus();
            }

            if ((sender as TextBox) == Passwordtext && (e.Key == Key.Enter))
            {
                this.m_parent.Focus();
            }
        }

        /// <summary>
        /// The sign-in button is enabled only while the masked box holds text. textBox_LostFocus
        /// applies the same rule to the plain box.
        /// </summary>
        private void password_LostFocus(object sender, RoutedEventArgs e)
        {
            if (password.Password == string.Empty)
            {
                SignInButton.IsEnabled = false;
            }
            else
            {
                SignInButton.IsEnabled = true;
            }
        }

        private void textBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (Passwordtext.Text == string.Empty)
            {
                SignInButton.IsEnabled = false;
            }
            else
            {
                SignInButton.IsEnabled = true;
            }
        }

        private void LaterButton_Click(object sender, RoutedEventArgs e)
        {
            m_parent.NavigationService.GoBack();
        }

        /// <summary>
        /// Closes the overlay and clears the error flag. Nothing is navigated, so the user can
        /// retry.
        /// </summary>
        private void OK_Button_Click(object sender, RoutedEventArgs e)
        {
            
                overlayCanvas.Visibility = Visibility.Collapsed;
                m_passwordError = false;

            
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            overlayCanvas.Visibility = Visibility.Collapsed;
            m_parent.NavigationService.GoBack();
        }

        /// <summary>
        /// Leaves the page from the InvalidPassword panel and clears the flag that HandleGoBack
        /// checks.
        /// </summary>
        private void OkButton2_Click(object sender, RoutedEventArgs e)
        {
            m_parent.NavigationService.GoBack();
            m_thricePasswordError = false;
        }


        private void forgotPassword_Click(object sender, RoutedEventArgs e)
        {
            // Asks the host to switch its content to the password recovery view instead of
            // navigating back.
            m_parent.UpdateView(NoaUiInternal.PasswordRecoveryPage);
        }

        /// <summary>
        /// Checked in priority order: a pending request always swallows the back press. An open
        /// error state is cleared through the matching button handler and also consumes it. With
        /// none of these set, false is returned.
        /// </summary>
        public bool HandleGoBack()
        {
            if (m_bOperationInProgress)
            {
                return true;
            }
            if (m_passwordError)
            {
                OK_Button_Click(null, null);
                return true;
            }
            if (m_thricePasswordError)
            {
                OkButton2_Click(null, null);
                return true;
            }
            return false;
        }
        
    }
}
