using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Nokia.Dormevo.Sdk.Core;
using Nokia.Dormevo.Sdk.Interface;
using Nokia.Dormevo.Sdk.Data;
using Microsoft.Phone.Tasks;
using System.Windows.Threading;
using System.Threading;
using Nokia.Noa.Sdk.Localization;
using Nokia.Dormevo.Sdk.Utilities;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Dormevo.Sdk.UI
{
    /// <summary>
    /// This class contains design/UI logic for the design available for SignInNormal.xaml.
    /// </summary>
    internal partial class SignInNormal : UserControl, INavigation
    {
        /// <summary>
        /// Constructor to initilize default params related to design implementation
        /// </summary>        
        
        bool operationInProgress = false;
        ContainerPage mParent;

        internal SignInNormal(ContainerPage parent)
        {
            InitializeComponent();

            // The masked box is the one shown at start. The plain-text box appears only while
            // show-password is checked.
            PasswordTextBox.Visibility = Visibility.Collapsed;

            mParent = parent; //Source page

            NoaEngine.Instance.SetWelcomeBackState(true);
            
            this.Email.LostFocus += new RoutedEventHandler(EmailOrPassword_LostFocus);
            this.Email.GotFocus += new RoutedEventHandler(EmailOrPassword_GotFocus);
            this.PasswordMaskedBox.GotFocus += new RoutedEventHandler(EmailOrPassword_GotFocus);
            this.PasswordTextBox.GotFocus += new RoutedEventHandler(EmailOrPassword_GotFocus);

            this.PasswordMaskedBox.LostFocus += new RoutedEventHandler(EmailOrPassword_LostFocus);
            this.PasswordTextBox.LostFocus += new RoutedEventHandler(EmailOrPassword_LostFocus);

            // By default we disable sign in unless the user has entered username and password
            this.SignInButton.IsEnabled = false;

            // Only Cancel is offered on this page, and LaterButton_Click does nothing.
            this.LaterButton.Visibility = Visibility.Collapsed;
            this.CancelButton.Visibility = Visibility.Visible;

            Visibility theme = (Visibility)this.Resources["PhoneDarkThemeVisibility"];
             
        }

        public static void Quit()
        {
            var game = new Microsoft.Xna.Framework.Game();
            game.Exit();
        }

        /// <summary>
        /// Returning true while a sign-in or consent request is running swallows the back key, so
        /// the page stays open until the response arrives.
        /// </summary>
        public bool HandleGoBack()
        {
            if (this.operationInProgress)
                return true;
            else
                return false;
        }

        public void HandleUiReloaded()
        {
            // Re-applies the password sync, the sign-in button state and the layout reset after
            // the UI is reloaded.
            SupressScrolling();
        }

        /// <summary>
        /// On successful data refresh - for marketing, we load page
        /// Or if marketing fails or there is no marketing data we just
        /// update the default variant and move forward
        /// </summary>
        /// <param name="data"></param>
        /// <param name="responsedata"></param>
        public void ConsentInfoResponseEvent(ErrorData data, SingleMarketingConsentData responsedata)
        {
            // The busy flag is cleared before any UI work is queued, so back navigation is allowed
            // again as soon as the response arrives.
            this.operationInProgress = false;

            this.Dispatcher.BeginInvoke(() =>
            {
                mParent.ShellProgressBar.IsIndeterminate = false;
            });

            // A non-null error object means the retrieval failed. For any status other than E_OK,
            // the flow still moves on to account creation, using consent variant 1.
            if (data != null)
            {
                ErrorStatus statusCode = data.ClientErrorCode();
                if (statusCode != ErrorStatus.E_OK)
                    Dispatcher.BeginInvoke(() =>
                    {
                        NoaEngine.Instance.m_consent_type = 1;
                        this.mParent.UpdateView(NoaUiInternal.CreateAccount);
                    });
            }
            else
            {
                Dispatcher.BeginInvoke(() =>
                {
                    // Only this branch reads responsedata, because it is used only when there is
                    // no error object.
                    NoaEngine.Instance.m_consent_type = (int)responsedata.ConsentQueryVariant;
                    this.mParent.UpdateView(NoaUiInternal.CreateAccount);
                });
            }
            //Unregister
            NoaEngine.Instance.ConsentVariantRetreivalCompleted -= new SingleMarketingConsentResponseHandler(ConsentInfoResponseEvent);
        }

        /// <summary>
        /// When UI loads, load the pre account data to text field
        /// Disable sign in button by default
        /// </summary>
        
        private void FTUSignInNormal_Loaded(object sender, RoutedEventArgs e)
        {
            // Prefills the stored user name only when the field is empty, so text the user has
            // already typed is kept.
            if (NoaEngine.Instance.PreAccountData != null && string.IsNullOrEmpty(this.Email.Text))
            {
                this.Email.Text = NoaEngine.Instance.PreAccountData.UserName;                
            }

            this.overlayCanvas.Visibility = System.Windows.Visibility.Collapsed;
            this.mParent.ShellProgressBar.IsIndeterminate = false;
            this.RegistrationProgressBar.IsIndeterminate = false;
            this.PleaseWait.Visibility = System.Windows.Visibility.Collapsed;
            // Sign-in starts disabled on every load. It is enabled only by the check in
            // SupressScrolling.
            this.SignInButton.IsEnabled = false;
        }
        /// <summary>
        /// Clear previous entries on the page. Clear email, password and show password state.
        /// Reset foreground of links to default
        /// </summary>
        private void FTUSignInNormal_UnLoaded(object sender, RoutedEventArgs e)
        {
            // Unloading clears the e-mail, both password boxes and the show-password state, so
            // nothing typed stays on the page the next time it loads.
            this.Email.Text = String.Empty;
            this.PasswordTextBox.Text = String.Empty;
            this.PasswordMaskedBox.Password = String.Empty;
            this.ShowPasswordCheckBox.IsChecked = false;
            
            // Link colours are reset to black on the light theme and to white otherwise.
            Visibility theme = (Visibility)this.Resources["PhoneLightThemeVisibility"];
            if (theme == Visibility.Visible)
            {
                this.ForgotPasswordLink.Foreground = new SolidColorBrush(Colors.Black);
                this.CreateAccountLink.Foreground = new SolidColorBrush(Colors.Black);
            }
            else
            {
                this.ForgotPasswordLink.Foreground = new SolidColorBrush(Colors.White);
                this.CreateAccountLink.Foreground = new SolidColorBrush(Colors.White);
            }
        }
        /// <summary>
        /// If focus is lost on both text fields the page layout will be reset to show it completely
        /// </summary>
        
        private void EmailOrPassword_LostFocus(object sender, RoutedEventArgs e)
        {
            // The layout check runs on a worker thread, which only sleeps and then queues the work
            // back to the UI thread. By the time the queued work runs, this lost-focus event has
            // finished, so GetFocusedElement reports where focus went next.
            Thread t = new Thread(new ThreadStart(SupressScrolling));
            t.Start();
        }
        /// <summary>
        /// Reset page layout
        /// </summary>
        private void SupressScrolling()
        {
            Thread.Sleep(3); 
            {
                // Controls may only be touched on the UI thread, so every control access here goes
                // through the dispatcher.
                this.Dispatcher.BeginInvoke(() =>
                {

                    // Copies the password from whichever box is currently visible into the hidden
                    // one, so both always hold the same text. The check box decides which box is
                    // the source.
                    if (this.ShowPasswordCheckBox.IsChecked == true && this.ShowPasswordCheckBox.IsChecked != null)
                    {
                        this.PasswordMaskedBox.Password = this.PasswordTextBox.Text;
                    }
                    else
                    {
                        this.PasswordTextBox.Text = this.PasswordMaskedBox.Password;
                    }

                    // Sign in is enabled only when the e-mail and both password boxes are
                    // non-empty. Clearing any one of them disables it again.
                    if (this.PasswordMaskedBox.Password == string.Empty || this.PasswordTextBox.Text == string.Empty || this.Email.Text == string.Empty)
                    {
                        this.SignInButton.IsEnabled = false;
                    }
                    else
                    {
                        this.SignInButton.IsEnabled = true;
                    }

                    TextBox textbox;
                    PasswordBox password;
                    textbox = FocusManager.GetFocusedElement() as TextBox;
                    password = FocusManager.GetFocusedElement() as PasswordBox;

                    // Neither an e-mail nor a password field has focus, so the layout goes back to
                    // its full, non-scrolling state at the top. This is the counterpart of
                    // EmailOrPassword_GotFocus.
                    if (textbox == null && password == null)
                    {
                        this.scrollViewer.ScrollToVerticalOffset(0);
                        this.scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
                        this.scrollViewer.Height = this.Height; 
                    }
                });
            }
            
        }
        /// <summary>
        /// Response handler for sign in operation
        /// </summary>
        /// <param name="data">Nokia.Noa.Sdk.Data.ErrorData (would be null in successful operation)</param>
        /// <param name="responsedata">Nokia.Dormevo.Sdk.Interface.Account
        /// Account data and preference will be same in almost all conditions.
        /// When user is done with editing of the profile settings, both will be different
        /// </param>
        private void SignInResponsehandle(ErrorData data, Account responsedata)
        {
            // Cleared first so HandleGoBack stops blocking, whatever the result turns out to be.
            this.operationInProgress = false;

            this.Dispatcher.BeginInvoke(() =>
            {
                this.PleaseWait.Visibility = System.Windows.Visibility.Collapsed;
                this.RegistrationProgressBar.Visibility = System.Windows.Visibility.Collapsed;
                
            }); 

            // A non-null error object means sign-in failed. A null one means it succeeded.
            if (null != data)
            {                
                //Sign In Failure
                Dispatcher.BeginInvoke(() =>
                {
                    ErrorStatus statusCode = data.ClientErrorCode();
                    // After a failure both password boxes are cleared and sign-in stays disabled
                    // until the user enters a password again.
                    PasswordTextBox.Text = string.Empty;
                    PasswordMaskedBox.Password = string.Empty;
                    this.overlayCanvas.Visibility = System.Windows.Visibility.Collapsed;
                    this.SignInButton.IsEnabled = false;
                    // Keeps the plain-text box as the visible one if show-password is still
                    // checked.
                    if (this.ShowPasswordCheckBox.IsChecked == true && this.ShowPasswordCheckBox.IsChecked != null)
                    {
                        this.PasswordMaskedBox.Visibility = Visibility.Collapsed;
                        this.PasswordTextBox.Visibility = Visibility.Visible;
                    }

                    // Each status code has its own message. A status that matches none of these
                    // branches shows no message.
                    if (statusCode == ErrorStatus.E_UNKNOWN_ERROR) 
                    { 
                        
                        MessageBox.Show(StringLibrary.wp7_error_general_connectionerror01); 
                    }
                    else if (statusCode == ErrorStatus.E_NOT_AUTHORIZED)
                    {
                        //show dialog saying wrong email or pwd
                        MessageBox.Show(StringLibrary.wp7_error_signin_credentials_text, StringLibrary.wp7_error_signin_credentials_header, MessageBoxButton.OK);
                    }
                    else if (statusCode == ErrorStatus.E_INVALID_MESSAGE_FORMAT)
                    {
                        MessageBox.Show(StringLibrary.wp7_error_signin_credentials_text, StringLibrary.wp7_error_signin_credentials_header, MessageBoxButton.OK);                        
                    }
                    else if (statusCode == ErrorStatus.E_S_NETWORK_UNAVAILABLE)
                    {
                        MessageBox.Show(StringLibrary.wp7_error_general_connectionerror02);
                    }
                    else if (statusCode == ErrorStatus.E_TIMEOUT)
                    {
                        MessageBox.Show(StringLibrary.wp7_error_general_networkerror);
                    }
                    else if(statusCode == ErrorStatus.E_DEVICE_TIME_OUTOFSYNC)
                    {
                        MessageBox.Show(StringLibrary.wp7_error_general_incorrectdate);
                    }

                });
            }
            else
            {
                //Sign In Success
                Dispatcher.BeginInvoke(() =>
                {
                    // The signed-in label is built from the e-mail text before the page closes and
                    // Unloaded clears the field.
                    Constants.EMAIL = string.Format(StringLibrary.wp7_sso_txtlabel_signedinas, this.Email.Text);
                    this.overlayCanvas.Visibility = System.Windows.Visibility.Collapsed;
                    this.RegistrationProgressBar.Visibility = System.Windows.Visibility.Collapsed;
                    this.PleaseWait.Visibility = System.Windows.Visibility.Collapsed;
                    this.mParent.Close();
                    this.overlayCanvas.Visibility = System.Windows.Visibility.Visible;
                });
            }

            //Unregister
            NoaEngine.Instance.SignInCompleted -= new NoaAuthenticationHandler(SignInResponsehandle);             
        }
        /// <summary>
        /// On Forgot Password click show the forgot password page
        /// </summary>
        private void ForgotPassword_Click(object sender, RoutedEventArgs e)
        {
            mParent.UpdateView(NoaUiInternal.PasswordRecoveryPage); //Navigate to Target - Password Recovery Page  
        }
        /// <summary>
        /// Client can continue with login or they can also hit link to create new account
        /// Create new account flow follows below steps - 
        /// 1. Retrieve the marketing consent variant
        /// 2. Move to sign up page
        /// </summary>
        private void HyperlinkButton_Click(object sender, RoutedEventArgs e)
        {            
            // The handler is attached before the request is started, so the completion cannot be
            // missed. ConsentInfoResponseEvent detaches it once it has run.
            NoaEngine.Instance.ConsentVariantRetreivalCompleted += new SingleMarketingConsentResponseHandler(ConsentInfoResponseEvent);

            Dispatcher.BeginInvoke(() =>
            {
                this.mParent.ShellProgressBar.IsIndeterminate = true;
                this.overlayCanvas.Visibility = System.Windows.Visibility.Visible;
                
                int currentConsentType = NoaEngine.Instance.m_consent_type;

                // Set before the request starts, so HandleGoBack blocks the back key for as long
                // as the request is running.
                operationInProgress = true;
                NoaEngine.Instance.RetreiveConsentVariantType();
            });
        }
        /// <summary>
        /// Create account link selection
        /// </summary>
        private void HyperlinkButton_Click_1(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// KeyUp event for Email && Password fields
        /// </summary>
        private void TextKeyUp(object sender, KeyEventArgs e)
        {
            // Pressing Enter in the e-mail field asks both password boxes for focus. Only the
            // visible box can take focus, so focus lands on whichever one is shown.
            if ((sender as TextBox) == this.Email)
            {
                if (e.Key == Key.Enter)
                    this.PasswordMaskedBox.Focus();

                if (e.Key == Key.Enter)
                    this.PasswordTextBox.Focus();
            }

            if ((sender as PasswordBox) == this.PasswordMaskedBox)
            {
                // Pressing Enter in a password box moves focus to the parent page. The resulting
                // lost-focus event then refreshes the sign-in button and the layout.
                if (e.Key == Key.Enter)
                    this.mParent.Focus();
            }

            if ((sender as TextBox) == this.PasswordTextBox)
            {
                if (e.Key == Key.Enter)
                    this.mParent.Focus();
            }
            
        }
        /// <summary>
        /// Authorize username and password
        /// </summary>
        private void SignInButton_Click(object sender, RoutedEventArgs e)
        {            
            // Attached before SignIn is called, for the same reason as the consent handler.
            // SignInResponsehandle detaches it on both success and failure.
            NoaEngine.Instance.SignInCompleted += new NoaAuthenticationHandler(SignInResponsehandle);

            // When the password is shown in plain text, the text box holds what the user typed, so
            // it is copied into the masked box, which is what gets submitted.
            if(this.ShowPasswordCheckBox.IsChecked == true && this.ShowPasswordCheckBox.IsChecked != null)
             {
                 this.PasswordMaskedBox.Password = PasswordTextBox.Text;
             }

            // The request is sent only when both the e-mail and the password are non-empty.
            if (this.Email.Text.Length > 0 && this.PasswordMaskedBox.Password.Length > 0)
            {
                this.RegistrationProgressBar.Visibility = System.Windows.Visibility.Visible;
                this.PleaseWait.Visibility = System.Windows.Visibility.Visible;
                this.RegistrationProgressBar.IsIndeterminate = true;
                this.overlayCanvas.Visibility = System.Windows.Visibility.Visible;
                this.operationInProgress = true;
                NoaEngine.Instance.SignIn(this.Email.Text, this.PasswordMaskedBox.Password);
            }
        }
        /// <summary>
        /// Later button is set to disabled user will login to the app after completing license
        /// </summary>
        private void LaterButton_Click(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// SSO sign in process can be canceled anytime by clicking on cancel button
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Cancelling clears the password and the progress state, cancels any sign-in on the
            // engine, and then closes the parent page.
            PasswordTextBox.Text = string.Empty;
            PasswordMaskedBox.Password = string.Empty;
            this.overlayCanvas.Visibility = System.Windows.Visibility.Collapsed;
            this.mParent.ShellProgressBar.IsIndeterminate = false;
            this.RegistrationProgressBar.IsIndeterminate = false;
            this.PleaseWait.Visibility = System.Windows.Visibility.Collapsed;  
            this.SignInButton.IsEnabled = false;
            NoaEngine.Instance.CancelSignIn();
            this.mParent.Close();
        }
        /// <summary>
        /// Show password button selection - show check box input box and hide password masked box
        /// </summary>
        private void ShowPasswordCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            string password;

            if (this.ShowPasswordCheckBox.IsChecked == true && this.ShowPasswordCheckBox.IsChecked != null)
            {
                // The password is read before the boxes swap visibility, so the plain-text box
                // shows exactly what was typed in the masked box.
                password = this.PasswordMaskedBox.Password.ToString();
                this.PasswordMaskedBox.Visibility = Visibility.Collapsed;
                this.PasswordTextBox.Visibility = Visibility.Visible;
                this.PasswordTextBox.Text = password;
            }
        }
        /// <summary>
        /// Show password button de-selection - show masked box and hide passwordTextBox
        /// </summary>
        private void ShowPasswordCheckBox_UnChecked(object sender, RoutedEventArgs e)
        {
            
            if (this.ShowPasswordCheckBox.IsChecked == false && this.ShowPasswordCheckBox.IsChecked != null)
            {
                // The text is copied back before the masked box is shown again, so edits made in
                // plain text are kept.
                this.PasswordMaskedBox.Password = this.PasswordTextBox.Text;
                this.PasswordTextBox.Visibility = Visibility.Collapsed;
                this.PasswordMaskedBox.Visibility = Visibility.Visible;
            }
        }/// <summary>
         /// If focus is on either of text fields then page layout will be changed to allow scrolling
         /// </summary>
        /// 
        private void EmailOrPassword_GotFocus(object sender, RoutedEventArgs e)
        {
            // Scrolling is allowed while a field has focus, so the on-screen keyboard does not
            // hide the fields.
            this.scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            TextBox textbox;
            PasswordBox password;

            textbox = FocusManager.GetFocusedElement() as TextBox;
            password = FocusManager.GetFocusedElement() as PasswordBox;

            // The height is set only while it is still automatic (NaN). Once it has a fixed value,
            // moving focus between fields does not resize it again.
            if (Double.IsNaN(scrollViewer.Height))
                if (textbox != null || password != null)
                {
                    // Sizes the scroll viewer so it ends at the bottom of the forgot-password
                    // link, measured in the scroll viewer's own coordinates. Everything down to
                    // that link can then be scrolled into view while a field has focus.
                    GeneralTransform trans = this.ForgotPasswordLink.TransformToVisual(this.scrollViewer);
                    Rect screenBounds = trans.TransformBounds(new Rect(new Point(this.ForgotPasswordLink.Margin.Left, this.ForgotPasswordLink.Margin.Top), this.ForgotPasswordLink.RenderSize));
                    this.scrollViewer.Height = screenBounds.Bottom;                    
                }
        }
    }
}
