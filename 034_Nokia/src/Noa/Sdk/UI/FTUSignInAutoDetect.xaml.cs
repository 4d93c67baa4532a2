/*
 * Signs in an account that the engine has already detected: the user sees a greeting built from
 * NoaEngine.Instance.PreAccountData and enters only a password. Loaded either fills the labels and
 * wires the lost-focus checks or, with no detected account, switches the parent ContainerPage to
 * the normal sign-in view. SignInButton_Click subscribes SignInResponsehandle to SignInCompleted
 * before calling SignIn, and the handler removes itself and posts its UI changes through the
 * Dispatcher. A show-password checkbox swaps between a PasswordBox and a plain TextBox, copying
 * the text across so both hold the same value. m_bOperationInProgress is true while a request is
 * pending, and HandleGoBack uses it to swallow the back key.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Localization;
using System.Windows.Resources;
using Microsoft.Phone.Controls;
using Nokia.Dormevo.Sdk.UI;

namespace Nokia.Noa.Sdk.UI
{
    internal partial class FTUSignInAutoDetect : UserControl, INavigation
    {
		/// <summary>
		/// Host page that this view uses to switch views, close the whole UI and take focus.
		/// </summary>
		ContainerPage m_parent;
		/// <summary>
		/// Set just before SignIn is called and cleared when SignInResponsehandle runs.
		/// </summary>
		private bool m_bOperationInProgress;
        /// <summary>
        /// Handles initial view
        /// </summary>
        /// <param name="_parent"></param>
        public FTUSignInAutoDetect(ContainerPage _parent)
        {
            InitializeComponent();
            // The plain-text twin of the password stays hidden until show-password is checked.
            textBox1.Visibility = Visibility.Collapsed;
            m_parent = _parent;
            // LaterButton_Click_1 sets this back to false.
            NoaEngine.Instance.SetWelcomeBackState(true);
            // Exactly one of Later and Cancel is shown: Later when IsRunningInCherryApp is true,
            // Cancel otherwise.
            if (!NoaEngine.Instance.IsRunningInCherryApp())
            {
                LaterButton.Visibility = Visibility.Collapsed;
                CancelButton.Visibility = Visibility.Visible;
            }
            else
            {
                LaterButton.Visibility = Visibility.Visible;
                CancelButton.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Response from sign in
        /// </summary>
        /// <param name="data"></param>
        /// <param name="responsedata"></param>
        private void SignInResponsehandle(ErrorData data, Account responsedata)
        {
            // Cleared before anything is dispatched, so back navigation works again even while the
            // UI update is still queued.
            m_bOperationInProgress = false;
            if (data != null)//error
            {
                // The status is read on the calling thread. Only five statuses produce a message;
                // any other status just resets the form.
                ErrorStatus status = data.ClientErrorCode();
                Dispatcher.BeginInvoke(delegate()
                {
                    MiddleProgressBar.Visibility = Visibility.Collapsed;
                    PleaseWait.Visibility = Visibility.Collapsed;
                    MiddleProgressBar.IsIndeterminate = false;
                    MiddleProgressBar.Visibility = Visibility.Collapsed;
                    overlayCanvas.Visibility = Visibility.Collapsed;

                    // Both fields are emptied and SignInButton is disabled, so the user must
                    // retype the password and leave the field before SignInButton is enabled
                    // again.
                    password.Password = string.Empty;
                    textBox1.Text = string.Empty;
                    SignInButton.IsEnabled = false;
                    // Convert.ToBoolean turns a null IsChecked into false, so an indeterminate
                    // checkbox shows the masked box.
                    Boolean bChecked = Convert.ToBoolean(checkBox.IsChecked);
                    if (bChecked)
                    {
                        password.Visibility = Visibility.Collapsed;
                        this.textBox1.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        this.textBox1.Visibility = Visibility.Collapsed;
                        password.Visibility = Visibility.Visible;
                    }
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
                        MessageBox.Show(StringLibrary.wp7_error_signin_credentials_text,StringLibrary.wp7_error_signin_password_incorrect_header, MessageBoxButton.OK);
                    }
                    else if (status == ErrorStatus.E_UNKNOWN_ERROR)
                    {
                        MessageBox.Show(StringLibrary.wp7_error_general_connectionerror01);
                    }
                    // On failure the handler is removed inside the dispatched delegate; on success
                    // it is removed before dispatching.
                    NoaEngine.Instance.SignInCompleted -= SignInResponsehandle;
                });
            }
            else 
            {
                NoaEngine.Instance.SignInCompleted -= SignInResponsehandle;
                Dispatcher.BeginInvoke(delegate()
                {                    
                    // The greeting uses the detected user name, not anything typed.
                    string welcome = string.Format(StringLibrary.wp7_sso_txtlabel_signedinas,NoaEngine.Instance.PreAccountData.UserName);
                    // Inside the cherry app only a resource flag is added; the overlay and
                    // progress bar shown by SignInButton_Click stay up, and the parent is not
                    // closed here.
                    if (NoaEngine.Instance.IsRunningInCherryApp())
                    {
                        Application.Current.Resources.Add("IsAutoDetected", "true");
                    }
                    else
                    {
                        // The overlay stays visible behind the message box so the form cannot be
                        // used before m_parent.Close runs.
                        overlayCanvas.Visibility = Visibility.Visible;
                        MiddleProgressBar.Visibility = Visibility.Collapsed;
                        PleaseWait.Visibility = Visibility.Collapsed;
                        MessageBox.Show(welcome);
                        m_parent.Close();
                    }                    
                });
            }
        }
        
        private void FTUSignInAutoDetect_Loaded(object sender, RoutedEventArgs e)
        {
            string username = null;
            // With no detected account this view has nothing to show, so the parent switches
            // straight to the normal sign-in view.
            if(NoaEngine.Instance.PreAccountData !=null)
            {
                username = NoaEngine.Instance.PreAccountData.UserName;

                string welcome = StringLibrary.wp7_sso_header_welcome;
                AutoDetectBlock.Text = string.Format(welcome, username);

            // SignInButton starts disabled. Only the LostFocus handlers wired below enable it, so
            // typing alone does not enable it until focus leaves the field.
            MiddleProgressBar.IsIndeterminate = false;
            PleaseWait.Visibility = Visibility.Collapsed;
            SignInButton.IsEnabled = false;

            string notUser = StringLibrary.wp7_sso_txtlabel_notuser;
            // Same user name as in the header, placed into the "not this user" link text.
            imnotLink.Content = string.Format(notUser, NoaEngine.Instance.PreAccountData.UserName);
            password.LostFocus += new RoutedEventHandler(password_LostFocus);
            textBox1.LostFocus += new RoutedEventHandler(textBox_LostFocus);
            }
            else
            {
                m_parent.UpdateView(NoaUiInternal.FTUSignInNormal);
            }

        }
        /// <summary>
        /// Resets the form so it starts empty the next time it is shown, and colours both links for
        /// the current phone theme.
        /// </summary>
        private void FTUSignInAutoDetect_UnLoaded(object sender, RoutedEventArgs e)
        {
            textBox1.Text = string.Empty;
            password.Password = string.Empty;
            checkBox.IsChecked = new Boolean?(false);
            // Reads a Visibility resource: black links when it is Visible, meaning a light theme,
            // and white otherwise.
            Visibility bVisible = (Visibility)this.Resources["PhoneLightThemeVisibility"];
            if (bVisible == Visibility.Visible)
            {
                ForgotPasswordLink.Foreground = new SolidColorBrush(Colors.Black);
                imnotLink.Foreground = new SolidColorBrush(Colors.Black);
            }
            else
            {
                ForgotPasswordLink.Foreground = new SolidColorBrush(Colors.White);
                imnotLink.Foreground = new SolidColorBrush(Colors.White);
            }            
        }
        /// <summary>
        /// Enabled only when the password is non-empty: "a" enables SignInButton, "" disables it.
        /// </summary>
        void password_LostFocus(object sender, RoutedEventArgs e)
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

        /// <summary>
        /// Checks if the text block has zero length , if so disable sing in button. If some chars are nonzero , enable the button
        /// </summary>
        void textBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Same rule for the plain-text field used while show-password is checked.
            if (textBox1.Text == string.Empty)
            {
                SignInButton.IsEnabled = false;
            }
            else
            {
                SignInButton.IsEnabled = true;
            }
        }
      
        /// <summary>
        /// Opens up the forgot password page , upon clicking the relevant link
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void forgotPassword_Click(object sender, RoutedEventArgs e)
        {
            m_parent.UpdateView(NoaUiInternal.PasswordRecoveryPage);
        }
        /// <summary>
        /// When the password changes, the orange background color goes away. There is no need to handle it myself
        /// </summary>
        private void password_PasswordChanged(object sender, RoutedEventArgs e)
        {
        }        
        /// <summary>
        /// Closes Noa  UI
        /// </summary>
        private void Close()
        {
            m_parent.Close();
        }
        /// <summary>
        ///Hooks up the action to be taken when not a user is pressed. It opens up the normal signin screen and clears the detected account
        /// </summary>
        private void imnotLink_Click(object sender, RoutedEventArgs e)
        {
            // The view is switched first and the detected account is cleared afterwards.
            m_parent.UpdateView(NoaUiInternal.FTUSignInNormal);
            NoaEngine.Instance.ClearPreAccountData();
        }
        /// <summary>
        /// Updates the password when show password is selected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBox1_Checked(object sender,RoutedEventArgs e)
        {
            // Copies the masked password into the visible box; writing it back keeps both controls
            // equal, so either one can feed SignIn.
            if (checkBox.IsChecked == true)
            {
                string strPassword = password.Password.ToString(); 
                this.password.Visibility = Visibility.Collapsed;
                this.textBox1.Visibility = Visibility.Visible;
                this.textBox1.Text = strPassword;
                this.password.Password = this.textBox1.Text;
            }
        }
        /// <summary>
        /// Updates the password when show password is unselected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBox1_UnChecked(object sender,RoutedEventArgs e)
        {
            if (checkBox.IsChecked == false)
            {
                // textBox1 may have been edited while visible, so its text becomes the password
                // before the masked box is shown again.
                this.password.Password = this.textBox1.Text;
                this.textBox1.Visibility = Visibility.Collapsed;
                this.password.Visibility = Visibility.Visible;
            }
        }
        private void laterButton_Click(object sender, RoutedEventArgs e)
        { 
        }
        /// <summary>
        /// Signs in with the detected account and the entered password.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SignInButton_Click(object sender, RoutedEventArgs e)
        {
            // Subscribes before the credential check; SignInResponsehandle removes one
            // subscription when a response arrives.
            NoaEngine.Instance.SignInCompleted += new NoaAuthenticationHandler(SignInResponsehandle);
            if (checkBox.IsChecked == true)
            {
                // While the password is shown in plain text, textBox1 holds the value the user
                // edited, so it is copied over and password.Password is the only value sent.
                password.Password = textBox1.Text;
            }
            // AutoDetectBlock.Text is only filled in Loaded when an account was detected, so this
            // needs both a detected user and a non-empty password.
            if (AutoDetectBlock.Text.Length > 0 && password.Password.Length > 0)//check allow login
            {
                this.MiddleProgressBar.Visibility = Visibility.Visible;
                this.PleaseWait.Visibility = Visibility.Visible;
                // The overlay, progress bar and wait label stay up until SignInResponsehandle
                // hides them, or the view closes.
                this.MiddleProgressBar.IsIndeterminate = true;
                this.overlayCanvas.Visibility = Visibility.Visible;
                m_bOperationInProgress = true;
                // The user name comes from the detected account, not from a field. The result
                // arrives later through SignInCompleted.
                NoaEngine.Instance.SignIn(NoaEngine.Instance.PreAccountData.UserName, password.Password); // the sign in success/failure comes in another async callback. 
            }
            else
            {
                MessageBox.Show("Please enter credentials", "Nokia Account - Error", MessageBoxButton.OK);
            }

        }
        /// <summary>
        /// hanlde "enter" key
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Enter in either field moves focus to the parent page, which takes focus from the
            // field and so runs its LostFocus handler to update SignInButton.
            if ((sender as PasswordBox) == password && e.Key == System.Windows.Input.Key.Enter)
            {
                this.m_parent.Focus();
            }
            if ((sender as TextBox) == textBox1 && e.Key == System.Windows.Input.Key.Enter)
            {
                this.m_parent.Focus();
            }
        }
       

        /// <summary>
        /// Resets the welcome-back state set in the constructor and asks the engine for phone
        /// activation; this view stays open.
        /// </summary>
        private void LaterButton_Click_1(object sender, RoutedEventArgs e)
        {
            NoaEngine.Instance.SetWelcomeBackState(false);
            NoaEngine.Instance.TriggerPhoneActivationRequest(true);           
        }

        /// <summary>
        /// Clears the fields and cancels any pending sign-in with the engine before closing the
        /// whole UI.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            textBox1.Text = string.Empty;
            password.Password = string.Empty;
            SignInButton.IsEnabled = false;
            NoaEngine.Instance.CancelSignIn();
            m_parent.Close();
        }
        /// <summary>
        /// Returns true while a sign-in is pending, meaning the back press is treated as handled;
        /// false lets normal back navigation go ahead.
        /// </summary>
        public Boolean HandleGoBack()
        {
            if (m_bOperationInProgress)
            {
                /**
                 * back button should be disabled
                 * during an active sign in operation
                 * */
                return true;
            }
            return false;
        }
    }//end of class
}//end of namespace
