/*
 * Runs the account-creation screen. It checks an email and a password, where the password is
 * mirrored between a masked box and a plain text box. It shows a marketing-consent area whose
 * layout follows a consent type stored on the NoaEngine singleton, and it submits a
 * RegistrationData through NoaEngine.CreateAccount. The reply handler is subscribed before each
 * request and unsubscribes itself after each reply. An E_SERVICETAG_ERROR reply fetches a captcha
 * image into a SecurityCheck control, and the text typed there resubmits the same request with
 * CaptchaText set. Static flags tie the steps together: isInvalidEmail and isInvalidPassword let
 * each validator decide whether to enable sign-in, and captchaAvailable picks which branch handles
 * a registration reply.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Nokia.Noa.Sdk.Data;
using Proxy = Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Utilities;
using System.Windows.Media.Imaging;
using Nokia.Noa.Sdk.Localization;
using System.Windows.Threading;
using System.Net.NetworkInformation;
using System.Windows.Media;
using System.Text.RegularExpressions;
using Nokia.Dormevo.Sdk.UI;

namespace Nokia.Noa.Sdk.UI
{
    /// <summary>
    /// This class represents the UI for FTU account creating experience
    /// </summary>
    internal partial class CreateAccount : UserControl, INavigation
    {
        /// <summary>
        /// Used by EmailValidator; a field counts as valid only when ValidateText returns the exact
        /// string "Success".
        /// </summary>
        private ValidationUtils validationUtils = new ValidationUtils();
        /// <summary>
        /// The one captcha control this screen owns. It is added to LayoutRoot when an image
        /// arrives and removed again on unload, and its Captcha and CaptchaRefresh events lead back
        /// into this class.
        /// </summary>
        private SecurityCheck objSecurityCheck = new SecurityCheck();
        /// <summary>
        /// Static, so it is shared by every instance. CaptchaHandler sets it before resubmitting
        /// with captcha text, which routes the next reply to the captcha branch of
        /// SignInResponseHandler. The unload handler clears it so the next plain submit goes
        /// through the first branch.
        /// </summary>
        private static Boolean captchaAvailable = false;
        /// <summary>
        /// The hosting page. It is used for view changes (UpdateView, Close, GoBack), for taking
        /// focus away from the inputs, and for its ShellProgressBar during captcha refresh.
        /// </summary>
        private ContainerPage mParent;
        /// <summary>
        /// True while a CreateAccount or RetrieveCaptcha request is pending. HandleGoBack swallows
        /// the back key while it is set, so the screen cannot be left before the reply arrives.
        /// </summary>
        private bool operationInProgress = false;
        /// <summary>
        /// Set once a captcha image is shown. HandleGoBack then closes the captcha instead of
        /// leaving the screen.
        /// </summary>
        private bool captchaOpened = false;
        /// <summary>
        /// Static flags shared between the two validators. PasswordValidator refuses to enable
        /// sign-in while the email is flagged, and EmailValidator enables sign-in only if the
        /// password is not flagged, so each can run alone after its own field loses focus.
        /// </summary>
        private static Boolean isInvalidEmail;
        private static Boolean isInvalidPassword;
        /// <summary>
        /// Set while the tips-and-offers panel replaces the main content, so back closes the panel
        /// first.
        /// </summary>
        private bool tipsOpened = false;

        /// <summary>
        /// Constructor
        /// </summary>
        public CreateAccount(ContainerPage parent)
        {
            // Focus handlers run validation after a field is left. The SecurityCheck events
            // connect the captcha control's submit and refresh actions to this screen's request
            // logic.
            InitializeComponent();            
            mParent = parent;
            email.LostFocus  += new RoutedEventHandler(Email_LostFocus);
            email.GotFocus += new RoutedEventHandler(PasswordOrEmail_GotFocus);
            PasswordMaskedBox.LostFocus += new RoutedEventHandler(PasswordLostFocus);
            PasswordTextBox.LostFocus += new RoutedEventHandler(PasswordLostFocus);
            objSecurityCheck.Captcha += new SecurityCheck.CaptchaInputHandler(CaptchaHandler);
            objSecurityCheck.CaptchaRefresh += new SecurityCheck.CaptchaRefreshClicked(CaptchaRefresh);
        }

        public static void Quit()
        {
            Microsoft.Xna.Framework.Game game = new Microsoft.Xna.Framework.Game();
            game.Exit();

        }

        /// <summary>
        /// Returns true when the back press has been consumed. The order matters: a pending request
        /// blocks everything, then an open captcha is closed through the unload handler, then an
        /// open tips panel is closed through BackButton_Click. Only when none applies are the
        /// fields cleared and false returned, so the host can navigate away.
        /// </summary>
        public bool HandleGoBack()
        {
            //handling go back scenario/hardware back button experience
            if (operationInProgress)
            {
                return true;
            }

            if (captchaOpened == true)
            {
                FTUCreateAccount_UnLoaded(null,null);
                return true;
            }
            if (tipsOpened == true)
            {
                BackButton_Click(null,null);
                return true;
            }
            email.Text = string.Empty;
            PasswordMaskedBox.Password = string.Empty;
            PasswordTextBox.Text = string.Empty;
            return false;
        }

        public void HandleUiReloaded()
        {
            SupressScrolling();
        }

        /// <summary>
        /// ConsentInfoResponse Event handler for xproperties request
        /// </summary>
        /// <param name="data"></param>
        /// <param name="responsedata"></param>
        public void ConsentInfoResponseEvent(ErrorData data, SingleMarketingConsentData responsedata)
        {
            if (data != null)
            {
                ErrorStatus status = data.ClientErrorCode();
                if (status != ErrorStatus.E_OK)
                {
                    NoaEngine.Instance.m_consent_type = (int)ConsentType.PRETICKED;
                    Dispatcher.BeginInvoke(() =>
                    {				    SMCGridImplicit.Visibility = Visibility.Collapsed;
                                    SMCGridExplicit.Visibility = Visibility.Visible;
                                    SmcCheckBox.IsChecked = true;
                    });
                    return;
                }
            }
            else
            {
                SMCGridStatus((ConsentType)responsedata.ConsentQueryVariant);
            }
        }

        /// <summary>
        /// Records the consent type on the engine, which is later read by submit, and picks the
        /// consent layout on the UI thread. PRETICKED and UNTICKED both show the explicit grid with
        /// the check box set to match. Any other value, for example IMPLICIT or
        /// UNTICKEDWITHCOPYTEXT, shows the implicit grid instead.
        /// </summary>
        internal void SMCGridStatus(ConsentType consentType)
        {
            Dispatcher.BeginInvoke(() =>
            {
			NoaEngine.Instance.m_consent_type = (int)consentType;
            SMCGridImplicit.Visibility = Visibility.Collapsed;
            SMCGridExplicit.Visibility = Visibility.Visible;
            if (ConsentType.PRETICKED == consentType)
            {
                SmcCheckBox.IsChecked = true;
            }
            else if (ConsentType.UNTICKED == consentType)
            {
                SmcCheckBox.IsChecked = false;
            }
            else
            {
                SMCGridExplicit.Visibility = Visibility.Collapsed;
                SMCGridImplicit.Visibility = Visibility.Visible;
            }
            });
        }

        /// <summary>
        /// Method to check for wrongly formatted password
        /// </summary>
        internal void PasswordValidator()
        {
                // Called from a worker thread started on focus loss, so all control access is
                // posted back to the UI thread. Only the masked box is read, which is why
                // PasswordLostFocus syncs the two boxes first.
                Dispatcher.BeginInvoke(() =>
                {
                    if (PasswordMaskedBox.Password != string.Empty)
                    {
                        // Checks run in order and the first failure wins: forbidden characters
                        // (slash, space, bar, asterisk, backtick, angle brackets), then a length
                        // below ValidationUtils.MinimumPasswordLength (no message), then the
                        // literal "password" or "Password", then a password equal to the email.
                        // For example, "a b" fails the first check and shows the invalid-character
                        // message even if it is also too short.
                        if (PasswordMaskedBox.Password.Contains("/") || PasswordMaskedBox.Password.Contains(" ") || PasswordMaskedBox.Password.Contains("|") || PasswordMaskedBox.Password.Contains("*") || PasswordMaskedBox.Password.Contains("`") || PasswordMaskedBox.Password.Contains("<") || PasswordMaskedBox.Password.Contains(">"))
                        {
                            MessageBox.Show(StringLibrary.wp7_error_pwd_invalidchar_text, StringLibrary.wp7_error_pwd_invalidchar_header, MessageBoxButton.OK);
                            SignInButton.IsEnabled = false;
                            isInvalidPassword = true;
                        }
                        else if (PasswordMaskedBox.Password.Length < ValidationUtils.MinimumPasswordLength)
                        {
                            SignInButton.IsEnabled = false;
                            isInvalidPassword = true;
                        }
                        else if (PasswordMaskedBox.Password == "password" || PasswordMaskedBox.Password == "Password")
                        {
                            MessageBox.Show(StringLibrary.wp7_error_signin_credentials_text, StringLibrary.wp7_error_signin_credentials_header, MessageBoxButton.OK);
                            SignInButton.IsEnabled = false;
                            isInvalidPassword = true;
                        }
                        else if (PasswordMaskedBox.Password == email.Text)
                        {
                            MessageBox.Show(StringLibrary.wp7_sso_error_pwdemailsame);
                            SignInButton.IsEnabled = false;
                            isInvalidPassword = true;
                        }
                        else if (isInvalidEmail)
                        {
                            SignInButton.IsEnabled = false;
                            isInvalidPassword = true;
                        }
                        else
                        {
                            isInvalidPassword = false;
                            SignInButton.IsEnabled = true;
                        }
                    }
                    else if (email.Text == string.Empty)
                    {
                        SignInButton.IsEnabled = false;
                    }
                    SupressScrolling();
                    return;
                });
        }

        /// <summary>
        /// Method to check for wrongly formatted email
        /// </summary>
        internal void EmailValidator()
        {
                // Like PasswordValidator, this runs from a worker thread and does all its work in
                // a posted UI-thread callback.
                Dispatcher.BeginInvoke(() =>
                {
                    if (PasswordMaskedBox.Password != string.Empty || email.Text != string.Empty)
                    {
                        // If the masked box is empty, the plain-text box's contents are copied
                        // into it first, so the later checks and submit see the same password in
                        // both boxes.
                        if (PasswordMaskedBox.Password == string.Empty)
                        {
                            PasswordMaskedBox.Password = PasswordTextBox.Text;
                        }
                        // A space is rejected before the general check. An email that fails
                        // ValidateText only shows a message when it is non-empty. An empty email
                        // with a password present changes no flag, and the trailing
                        // SupressScrolling disables sign-in.
                        if (email.Text.Contains(" "))
                        {
                            MessageBox.Show(StringLibrary.wp7_error_createacc_emailinvalid_text, StringLibrary.wp7_error_createacc_emailinvalid_header, MessageBoxButton.OK);
                            SignInButton.IsEnabled = false;
                            isInvalidEmail = true;
                        }
                        else
                        {
                            string resp = validationUtils.ValidateText(email.Text, TextType.Email);
                            if (string.Compare(resp, "Success") != 0)
                            {
                                if (email.Text != string.Empty)
                                {
                                    MessageBox.Show(StringLibrary.wp7_error_createacc_emailinvalid_text, StringLibrary.wp7_error_createacc_emailinvalid_header, MessageBoxButton.OK);
                                    SignInButton.IsEnabled = false;
                                    isInvalidEmail = true;
                                }
                            }
                            else
                            {
                                // A valid email clears its flag but only enables sign-in if the
                                // last password check passed, so a bad password still keeps the
                                // button disabled.
                                isInvalidEmail = false;
                                if (isInvalidPassword == false)
                                {
                                    SignInButton.IsEnabled = true;
                                }
                                
                            }
                        }
                    }
                    else if (email.Text == string.Empty)
                    {
                        SignInButton.IsEnabled = false;
                    }
                    SupressScrolling();
                    return;
                });
        }

        /// <summary>
        /// Sets up the consent area, the sign in button and the consent texts when the control is loaded
        /// </summary>
        private void FTUCreateAccount_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs on each load. The switch sets up the consent area from the stored type.
            // PASSTHROUGH, set by the Later button, leaves the grids as they are. The ticked and
            // unticked variants, and any unlisted value (treated as UNTICKEDWITHCOPYTEXT), also
            // register RichTextBox as tiltable so the tappable consent text reacts to touch. The
            // unload handler removes that type again.
            Dispatcher.BeginInvoke(() =>
            {
                 switch ((ConsentType)NoaEngine.Instance.m_consent_type)
                 {
                     case ConsentType.PASSTHROUGH:
                         break;
                     case ConsentType.IMPLICIT:
                         SMCGridStatus(ConsentType.IMPLICIT);
                         break;
                     case ConsentType.PRETICKED:
                         SMCGridStatus(ConsentType.PRETICKED);
                         Nokia.Noa.Sdk.Utilities.TiltEffect.TiltableItems.Add(typeof(RichTextBox));
                         break;
                     case ConsentType.UNTICKED:
                         SMCGridStatus(ConsentType.UNTICKED);
                         Nokia.Noa.Sdk.Utilities.TiltEffect.TiltableItems.Add(typeof(RichTextBox));
                         break;
                     default:
                         SMCGridStatus(ConsentType.UNTICKEDWITHCOPYTEXT);
                         Nokia.Noa.Sdk.Utilities.TiltEffect.TiltableItems.Add(typeof(RichTextBox));
                         break;

                 }
                // Sign-in starts enabled only if an email exists and either password box holds
                // text, for example when the control is reloaded with fields already filled.
                if (email.Text != string.Empty && (PasswordMaskedBox.Password != string.Empty || PasswordTextBox.Text != string.Empty))
                {
                    SignInButton.IsEnabled = true;
                }
                else
                {
                    SignInButton.IsEnabled = false;
                }

                RegistrationProgressBar.IsIndeterminate = false;
                PleaseWait.Visibility = Visibility.Collapsed;
                overlayCanvas.Visibility = Visibility.Collapsed;
                tipsOpened = false;
                captchaOpened = false;

                // The localized strings hold a literal "{0}" placeholder, and the regex escapes
                // the brace so the split happens at it. For example, "Send me {0} by email" gives
                // "Send me " and " by email". The text before the placeholder and the part after
                // it frame the tips link. The check box string must contain the placeholder,
                // otherwise index 1 does not exist.
                string checkboxText = StringLibrary.wp7_sso_checkbox_smc_02;
                string[] checkboxParts = Regex.Split(checkboxText, "\\{0}");
                
                string labelText = StringLibrary.wp7_sso_txtlabel_smc_02;
                string[] labelParts = Regex.Split(labelText, "\\{0}");

                NokiaWillSendMe.Text = labelParts[0];
                PleaseSendMe.Text = checkboxParts[0];
                TipsLink1.Text = StringLibrary.wp7_sso_header_tipsnoffers;
                TipsLink2.Text = StringLibrary.wp7_sso_header_tipsnoffers;
                ViaEmail1.Text = checkboxParts[1];
                ViaEmail2.Text = checkboxParts[1];

            });
        }

        /// <summary>
        /// Also called directly by HandleGoBack to close an open captcha. It removes the tilt
        /// registration and hides the tips panel and the captcha, restores the main content, and
        /// detaches the SecurityCheck control from LayoutRoot.
        /// </summary>
        private void FTUCreateAccount_UnLoaded(object sender, RoutedEventArgs e)
        {
            Dispatcher.BeginInvoke(() =>
            {
            Nokia.Noa.Sdk.Utilities.TiltEffect.TiltableItems.Remove(typeof(RichTextBox));
            TipsGrid.Visibility = Visibility.Collapsed;
            objSecurityCheck.Visibility = Visibility.Collapsed;
            FullContent.Visibility = Visibility.Visible;

            if (LayoutRoot.Children.Contains(objSecurityCheck))
            {
                LayoutRoot.Children.Remove(objSecurityCheck);
            }
            // Recomputes sign-in the same way the load handler does, because the captcha flow may
            // have disabled it.
            if (email.Text != string.Empty && (PasswordMaskedBox.Password != string.Empty || PasswordTextBox.Text != string.Empty))
            {
                SignInButton.IsEnabled = true;
            }
            else
            {
                SignInButton.IsEnabled = false;
            }
            // Unchecking show-password fires the Unchecked handler, which copies the plain text
            // back into the masked box and shows it again. captchaAvailable is reset so the next
            // submit is handled as a first attempt.
            ShowPasswordCheckBox.IsChecked = false;
            captchaOpened = false;
            captchaAvailable = false;

                // PhoneLightThemeVisibility is Visible under the light theme, so the tips links
                // are drawn black on light backgrounds and white on dark ones. BackButton_Click
                // applies the same rule.
                Visibility visib = (Visibility)Resources["PhoneLightThemeVisibility"];
                if (visib == Visibility.Visible)
                {
                    TipsLink1.Foreground = new SolidColorBrush(Colors.Black);
                    TipsLink2.Foreground = new SolidColorBrush(Colors.Black);
                }
                else
                {
                    TipsLink1.Foreground = new SolidColorBrush(Colors.White);
                    TipsLink2.Foreground = new SolidColorBrush(Colors.White);
                }
            });
        }

        /// <summary>
        /// Method to move the focus on when the Enter key is released
        /// </summary>
        private void TextKeyUp(object sender, KeyEventArgs e)
        {
            // Enter moves through the form. From the email box, focus is requested on both
            // password boxes, and only one of them is visible at a time depending on
            // show-password. From either password box, focus goes to the parent page, which leaves
            // the input fields and fires their LostFocus validation.
            if ((sender as TextBox) == email)
            {
                if (e.Key == Key.Enter)
                {
                    PasswordMaskedBox.Focus();
                }
                if (e.Key == Key.Enter)
                {
                    PasswordTextBox.Focus();
                }
            }
            if ((sender as PasswordBox) == PasswordMaskedBox)
            {
                if (e.Key == Key.Enter)
                {
                    mParent.Focus();
                }
            }
            if ((sender as TextBox) == PasswordTextBox)
            {
                if (e.Key == Key.Enter)
                {
                    mParent.Focus();
                }
            }
        }
       
        /// <summary>
        /// Method to check for wrongly formatted email after the email textbox loses focus
        /// </summary>
        private void Email_LostFocus(object sender, RoutedEventArgs e)
        {
            // Validation is started on a new thread, but EmailValidator only posts its work to the
            // Dispatcher, so the checks actually run later on the UI thread.
            System.Threading.Thread t = new System.Threading.Thread(EmailValidator);
            t.Start();
        }
       /// <summary>
        /// Method to check for wrongly formatted password after the password textbox loses focus
        /// </summary>
        private void PasswordLostFocus(object sender, RoutedEventArgs e)
        {
            // Copies from whichever box is on screen into the hidden one: the plain box when
            // show-password is checked, otherwise the masked box. This keeps both boxes equal,
            // because SupressScrolling disables sign-in if either one is empty.
            if (ShowPasswordCheckBox.IsChecked == true && ShowPasswordCheckBox.IsChecked == true)
            {
                PasswordMaskedBox.Password = PasswordTextBox.Text;
            }
            else
            {
                PasswordTextBox.Text = PasswordMaskedBox.Password;
            }

            System.Threading.Thread t = new System.Threading.Thread(PasswordValidator);
            t.Start();
        }

        /// <summary>
        /// Two jobs. It disables sign-in when the email or either password box is empty. When no
        /// text or password box has focus, it scrolls back to the top, turns off scrolling and
        /// restores the viewer's height to the control's own Height. If that Height is unset (NaN),
        /// the next GotFocus will measure again.
        /// </summary>
        private void SupressScrolling()
        {
            if (email.Text == string.Empty || PasswordMaskedBox.Password == string.Empty || PasswordTextBox.Text == string.Empty)
            {
                SignInButton.IsEnabled = false;
            }
            TextBox focusedTextBox = System.Windows.Input.FocusManager.GetFocusedElement() as TextBox;
            PasswordBox focusedPasswordBox = System.Windows.Input.FocusManager.GetFocusedElement() as PasswordBox;
            if (focusedTextBox == null && focusedPasswordBox == null)
            {
                    scrollViewer.ScrollToVerticalOffset(0);
                    scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
                    scrollViewer.Height = Height;
            }
        }

        /// <summary>
        /// Shows the password in clear text by copying the masked value into the plain box and
        /// swapping which one is visible.
        /// </summary>
        private void ShowPasswordCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            string configtext; 
            if((bool)ShowPasswordCheckBox.IsChecked)
            {
                configtext = PasswordMaskedBox.Password.ToString();
                PasswordMaskedBox.Visibility = Visibility.Collapsed;
                PasswordTextBox.Visibility = Visibility.Visible;
                PasswordTextBox.Text = configtext;
            }

        }

        /// <summary>
        /// Reverses the Checked handler by copying the plain text back into the masked box before
        /// showing it, so edits made while visible are kept.
        /// </summary>
        private void ShowPasswordCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            if (ShowPasswordCheckBox.IsChecked == false)
            {
                PasswordMaskedBox.Password = PasswordTextBox.Text;
                PasswordTextBox.Visibility = Visibility.Collapsed;
                PasswordMaskedBox.Visibility = Visibility.Visible;
            }

        }

        /// <summary>
        /// Event handler for sign in button click
        /// </summary>
        private void SignInButton_Click(object sender, RoutedEventArgs e)
        {
            // Subscribed before anything else so the reply of CreateAccount cannot be missed. The
            // early-return branch below unsubscribes again, since no request is sent there.
            NoaEngine.Instance.RegistrationCompleted += SignInResponseHandler;
            // When the plain box is showing, its text is copied into the masked box, because the
            // request below reads only the masked box.
            if ((bool)ShowPasswordCheckBox.IsChecked)
            {
                PasswordMaskedBox.Password = PasswordTextBox.Text;
            }

            // Case-insensitive and matched anywhere in the trimmed email. A match skips
            // registration: the email is stored in Constants.EMAIL and the host switches to the
            // existing-user sign-in view.
            string pattern = "[a-z]+@ovi.com";
            Match match = Regex.Match(email.Text.Trim(), pattern, RegexOptions.IgnoreCase);
            RegistrationData registerationObject = new RegistrationData();
            MarketingData marketingData = new MarketingData();
            if (match.Success)
            {
                Constants.EMAIL = email.Text;
                NoaEngine.Instance.RegistrationCompleted -= SignInResponseHandler;
                mParent.UpdateView(NoaUiInternal.SignInUserExists);
                return;
            }

            RegistrationProgressBar.Visibility = Visibility.Visible;
            PleaseWait.Visibility = Visibility.Visible;
            RegistrationProgressBar.IsIndeterminate = true;
            overlayCanvas.Visibility = Visibility.Visible;

            registerationObject.Email = email.Text;
            registerationObject.Password = PasswordMaskedBox.Password;
            // Both marketing flags are true when the consent box is ticked or when the consent
            // type is IMPLICIT. For example, IMPLICIT with the box unticked gives true and true,
            // while UNTICKED with the box unticked gives false and false. CaptchaHandler applies
            // the same rule on resubmit.
            marketingData.Email = (bool)SmcCheckBox.IsChecked || NoaEngine.Instance.m_consent_type == (int)ConsentType.IMPLICIT ? true : false;
            marketingData.Mobile = (bool)SmcCheckBox.IsChecked || NoaEngine.Instance.m_consent_type == (int)ConsentType.IMPLICIT ? true : false;
            registerationObject.MarketingInfo = marketingData;
            registerationObject.ServiceId = "OneConsent";
            // Blocks the back key until SignInResponseHandler clears this flag.
            operationInProgress = true;
            NoaEngine.Instance.CreateAccount(registerationObject);
        }

        /// <summary>
        /// Sign In Response Handler
        /// </summary>
        /// <param name="data">Error Data</param>
        /// <param name="responsedata">Registration Data</param>
        private void SignInResponseHandler(ErrorData data, Proxy.Account responsedata)
        {
            // Handles every CreateAccount reply. The first branch covers a plain submit and the
            // second a submit carrying captcha text. In both, a null error means success: the
            // parent is closed. Both branches unsubscribe afterwards, because each request
            // subscribes the handler again.
            operationInProgress = false;
            if (captchaAvailable == false)
            {
                if (data != null)
                {
                    ErrorStatus status = data.ClientErrorCode();
                    Dispatcher.BeginInvoke(() =>
                    {
                    // E_SERVICETAG_ERROR means a captcha is required. Captcharesponse is
                    // subscribed before RetrieveCaptcha so the image callback is not lost, and the
                    // back key stays blocked meanwhile.
                    if (status == ErrorStatus.E_SERVICETAG_ERROR)
                    {
                        RegistrationProgressBar.Visibility = Visibility.Visible;

                        NoaEngine.Instance.CaptchaResponseImageCompleted += this.Captcharesponse;
                        operationInProgress = true;
                        NoaEngine.Instance.RetrieveCaptcha();
                    }else
                    if (status == ErrorStatus.E_CAPTCHA_ERROR)
                    {
                        objSecurityCheck.overlayCanvas.Visibility = Visibility.Visible;
                        objSecurityCheck.PleaseWait.Visibility = Visibility.Collapsed;
                        objSecurityCheck.SignInProgressBar.Visibility = Visibility.Collapsed;
                        MessageBox.Show(StringLibrary.wp7_error_captcha_incorrect);
                        objSecurityCheck.Captchatext.Text = string.Empty;
                        objSecurityCheck.captchaImg.ImageSource = null;
                        objSecurityCheck.ContinueButton.IsEnabled = false;
                        objSecurityCheck.Captchatext.Text = string.Empty;
                    }
                    else
                    {
                        // For every other status the progress overlay is removed and a matching
                        // message is shown. Most errors also clear both password boxes through
                        // Passworderror. E_INVALID_EMAIL_ADDRESS also clears the email, and
                        // E_USERNAME_RESERVED redirects to the existing-user sign-in view with the
                        // email kept.
                        RegistrationProgressBar.Visibility = Visibility.Collapsed;
                        PleaseWait.Visibility = Visibility.Collapsed;
                        RegistrationProgressBar.IsIndeterminate = false;
                        overlayCanvas.Visibility = Visibility.Collapsed;
                        if (status == ErrorStatus.E_TIMEOUT)
                        {
                            Passworderror();
                            MessageBox.Show(StringLibrary.wp7_error_general_networkerror);
                        }
                        else if (status == ErrorStatus.E_INVALID_EMAIL_ADDRESS)
                        {
                            Passworderror();
                            email.Text = string.Empty;
                            MessageBox.Show(StringLibrary.wp7_error_signin_credentials_text,StringLibrary.wp7_error_signin_credentials_header, MessageBoxButton.OK);
                        }
                        else if (status == ErrorStatus.E_USERNAME_RESERVED)
                        {
                            Passworderror();
                            Constants.EMAIL = email.Text;
                            mParent.UpdateView(NoaUiInternal.SignInUserExists);
                        }
                        else if (status == ErrorStatus.E_S_NETWORK_UNAVAILABLE)
                        {
                            Passworderror();
                            MessageBox.Show(StringLibrary.wp7_error_general_connectionerror02);
                        }
                        else if (status == ErrorStatus.E_ATTRIBUTE_SYNTAX_ERROR)
                        {
                            Passworderror();
                            MessageBox.Show(StringLibrary.wp7_error_createacc_emailinvalid_text,StringLibrary.wp7_error_createacc_emailinvalid_header, MessageBoxButton.OK);
                        }
                        else if (status == ErrorStatus.E_UNKNOWN_ERROR)
                        {
                            Passworderror();
                            MessageBox.Show(StringLibrary.wp7_error_general_connectionerror01);
                        }
                        else if (status == ErrorStatus.E_DEVICE_TIME_OUTOFSYNC)
                        {
                            Passworderror();
                            MessageBox.Show(StringLibrary.wp7_error_general_incorrectdate);
                        }
                        else if (status == ErrorStatus.E_INVALID_MESSAGE_FORMAT)
                        {
                            Passworderror();
                            MessageBox.Show(StringLibrary.wp7_error_signin_credentials_text, StringLibrary.wp7_error_signin_credentials_header, MessageBoxButton.OK);
                        }

                        else if (data.DetailedErrorCode != null)
                        {
                            Passworderror();
                            if (data.ErrorCode == "networkUnAvailable")
                            {
                                RegistrationProgressBar.Visibility = Visibility.Collapsed;
                                overlayCanvas.Visibility = Visibility.Collapsed;
                                MessageBox.Show(StringLibrary.wp7_error_general_connectionerror02);
                            }

                        }

                    }
                    });
                }
                else
                {
                    Dispatcher.BeginInvoke(() =>
                    {                    Constants.EMAIL = String.Format(StringLibrary.wp7_contacts_txfr_welcome, email.Text);
                    RegistrationProgressBar.Visibility = Visibility.Collapsed;
                    PleaseWait.Visibility = Visibility.Collapsed;
                    mParent.Close();
                });
                }
                NoaEngine.Instance.RegistrationCompleted -= this.SignInResponseHandler;
            }
            else
            {
                // Captcha retry path, entered after CaptchaHandler set captchaAvailable. A
                // repeated E_SERVICETAG_ERROR fetches a new captcha. Other errors reset the main
                // progress, clear the captcha text and disable sign-in.
                if (data != null)
                {
                    ErrorStatus status = data.ClientErrorCode();
                    if (status == ErrorStatus.E_SERVICETAG_ERROR)
                    {
                        Dispatcher.BeginInvoke(() =>
                        {
                            RegistrationProgressBar.Visibility = Visibility.Visible;
                            NoaEngine.Instance.CaptchaResponseImageCompleted += this.Captcharesponse;
                            operationInProgress = true;
                            NoaEngine.Instance.RetrieveCaptcha();
                        });
                    }
                    else
                    {
                        Dispatcher.BeginInvoke(() =>
                        {
                            RegistrationProgressBar.Visibility = Visibility.Collapsed;
                            PleaseWait.Visibility = Visibility.Collapsed;
                            RegistrationProgressBar.IsIndeterminate = false;
                            SignInButton.IsEnabled = false;
                            objSecurityCheck.Captchatext.Text = string.Empty;
                            overlayCanvas.Visibility = Visibility.Collapsed;
                        });
                    }
                    // The SecurityCheck overlay is hidden first, then the status decides the
                    // message. On E_CAPTCHA_ERROR the captcha image and text are cleared and the
                    // text box and Continue button are disabled until a new image arrives.
                    // Statuses not listed, with no detailed code, fall through to the generic
                    // connection message.
                    Dispatcher.BeginInvoke(() =>
                    {
                        objSecurityCheck.overlayCanvas.Visibility = Visibility.Collapsed;
                    
                    if (status == ErrorStatus.E_CAPTCHA_ERROR)
                    {
                        objSecurityCheck.overlayCanvas.Visibility = Visibility.Collapsed;
                        objSecurityCheck.PleaseWait.Visibility = Visibility.Collapsed;
                        objSecurityCheck.SignInProgressBar.Visibility = Visibility.Collapsed;
                        MessageBox.Show(StringLibrary.wp7_error_captcha_incorrect);
                        objSecurityCheck.Captchatext.Text = string.Empty;
                        objSecurityCheck.Captchatext.IsEnabled = false;
                        objSecurityCheck.captchaImg.ImageSource = null;
                        objSecurityCheck.ContinueButton.IsEnabled = false;
                        objSecurityCheck.Captchatext.Text = string.Empty;
                    }
                    else if (status == ErrorStatus.E_TIMEOUT)
                    {
                        MessageBox.Show(StringLibrary.wp7_error_general_networkerror);
                    }
                    else if (status == ErrorStatus.E_INVALID_EMAIL_ADDRESS)
                    {
                        MessageBox.Show(StringLibrary.wp7_error_signin_credentials_text, StringLibrary.wp7_error_signin_credentials_header, MessageBoxButton.OK);
                    }
                    else if (status == ErrorStatus.E_USERNAME_RESERVED)
                    {
                        Constants.EMAIL = email.Text;
                        mParent.UpdateView(NoaUiInternal.SignInUserExists);
                    }
                    else if (status == ErrorStatus.E_S_NETWORK_UNAVAILABLE)
                    {
                        MessageBox.Show(StringLibrary.wp7_error_general_connectionerror02);
                    }
                    else if (status == ErrorStatus.E_UNKNOWN_ERROR)
                    {
                        MessageBox.Show(StringLibrary.wp7_error_general_connectionerror01);
                    }
                    else if (status == ErrorStatus.E_ATTRIBUTE_SYNTAX_ERROR)
                    {
                        MessageBox.Show(StringLibrary.wp7_error_createacc_emailinvalid_text, StringLibrary.wp7_error_createacc_emailinvalid_header, MessageBoxButton.OK);
                    }

                    else if (status == ErrorStatus.E_DEVICE_TIME_OUTOFSYNC)
                    {
                        MessageBox.Show(StringLibrary.wp7_error_general_incorrectdate);
                    }
                    else if (status == ErrorStatus.E_INVALID_MESSAGE_FORMAT)
                    {
                        MessageBox.Show(StringLibrary.wp7_error_signin_credentials_text, StringLibrary.wp7_error_signin_credentials_header, MessageBoxButton.OK);
                    }
                    else if (data.DetailedErrorCode != null)
                    {
                        if (data.ErrorCode == "networkUnAvailable")
                        {
                            RegistrationProgressBar.Visibility = Visibility.Collapsed;
                            overlayCanvas.Visibility = Visibility.Collapsed;
                            MessageBox.Show(StringLibrary.wp7_error_general_connectionerror02);
                        }
                    }
                    else
                    {
                        MessageBox.Show(StringLibrary.wp7_error_general_connectionerror01);
                    }
                    });
                }
                else
                {
                    Dispatcher.BeginInvoke(() =>
                    {
                        objSecurityCheck.PleaseWait.Visibility = Visibility.Collapsed;
                        objSecurityCheck.SignInProgressBar.Visibility = Visibility.Collapsed;
                        mParent.Close();
                    
                    });
                    
                }
                NoaEngine.Instance.RegistrationCompleted -= this.SignInResponseHandler;
            }
            return;
        }

        /// <summary>
        /// Forces the password to be typed again after a failed request: both mirrored boxes are
        /// emptied and sign-in is disabled until validation passes again.
        /// </summary>
        private void Passworderror()
        {
            PasswordTextBox.Text = string.Empty;
            PasswordMaskedBox.Password = string.Empty;
            SignInButton.IsEnabled = false;
        }

        /// <summary>
        /// Skips account creation. Setting PASSTHROUGH makes the next load leave the consent grids
        /// as they are. All inputs are cleared before the host goes back.
        /// </summary>
        private void LaterButton_Click(object sender, RoutedEventArgs e)
        {
                NoaEngine.Instance.m_consent_type = (int)ConsentType.PASSTHROUGH;               
                ShowPasswordCheckBox.IsChecked = false;
                SignInButton.IsEnabled = false;
                email.Text = string.Empty;
                PasswordMaskedBox.Password = string.Empty;
                PasswordTextBox.Text = string.Empty;
                RegistrationProgressBar.IsIndeterminate = false;
                PleaseWait.Visibility = Visibility.Collapsed;
                mParent.GoBack();
        }

        /// <summary>
        /// Swaps the main content for the tips panel. tipsOpened lets the back key close it.
        /// </summary>
        private void TipsButton_Click(object sender, RoutedEventArgs e)
        {
            tipsOpened = true;
            FullContent.Visibility = Visibility.Collapsed;
            TipsGrid.Visibility = Visibility.Visible;
            TipsAndOffersGridMyNokia.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Restores the theme-dependent link colours and the main content, and clears tipsOpened so
        /// back leaves the screen again.
        /// </summary>
        private void BackButton_Click(object sender, RoutedEventArgs e)
        {
            Visibility visib = (Visibility)Resources["PhoneLightThemeVisibility"];
            if (visib == Visibility.Visible)
            {
                TipsLink1.Foreground = new SolidColorBrush(Colors.Black);
                TipsLink2.Foreground = new SolidColorBrush(Colors.Black);
            }
            else
            {
                TipsLink1.Foreground = new SolidColorBrush(Colors.White);
                TipsLink2.Foreground = new SolidColorBrush(Colors.White);
            }
            FullContent.Visibility = Visibility.Visible;
            TipsGrid.Visibility = Visibility.Collapsed;
            tipsOpened = false;
        }

        /// <summary>
        /// Method to load the Captcha Image
        /// </summary>
        private void Captcharesponse(ErrorData error, byte[] data)
        {
            // Callback of the RetrieveCaptcha call started on E_SERVICETAG_ERROR. On error it
            // removes all progress overlays and maps the engine's error code strings to messages.
            // Codes not listed show nothing. The subscription is removed in either case.
            operationInProgress = false;
            if (error != null)
            {
                Dispatcher.BeginInvoke(() =>
                {
                    objSecurityCheck.ContinueButton.IsEnabled = false;
                    objSecurityCheck.overlayCanvas.Visibility = Visibility.Collapsed;
                    RegistrationProgressBar.Visibility = Visibility.Collapsed;
                    PleaseWait.Visibility = Visibility.Collapsed;
                    RegistrationProgressBar.IsIndeterminate = false;
                    overlayCanvas.Visibility = Visibility.Collapsed;

                    if (error.ErrorCode == "networkTimeout")
                    {
                        MessageBox.Show(StringLibrary.wp7_error_general_networkerror);
                    }
                    else if (error.ErrorCode == "networkUnAvailable")
                    {
                        MessageBox.Show(StringLibrary.wp7_error_general_connectionerror02);
                    }
                    else if (error.ErrorCode == "errorUnknown")
                    {
                        MessageBox.Show(StringLibrary.wp7_error_general_connectionerror01);
                    }
                    else if (error.ErrorCode == "Device Time out of sync")
                    {
                        MessageBox.Show(StringLibrary.wp7_error_general_incorrectdate);
                    }
                    NoaEngine.Instance.CaptchaResponseImageCompleted -= this.Captcharesponse;
                });
            }
            else
            {
                Dispatcher.BeginInvoke(() =>
                {
                    // The image bytes are decoded into a BitmapImage for the SecurityCheck
                    // control. The control is removed before it is added, so it is present exactly
                    // once and is the last child of LayoutRoot. captchaOpened then routes the back
                    // key to the unload handler.
                    FullContent.Visibility = Visibility.Collapsed;
                    BitmapImage img = new BitmapImage();
                    MemoryStream stream = new MemoryStream(data);
                    img.SetSource(stream);
                    objSecurityCheck.captchaImg.ImageSource = img;
                    overlayCanvas.Visibility = Visibility.Collapsed;
                    if (LayoutRoot.Children.Contains(objSecurityCheck))
                    {
                        LayoutRoot.Children.Remove(objSecurityCheck);
                    }
                    LayoutRoot.Children.Add(objSecurityCheck);
                    objSecurityCheck.Visibility = Visibility.Visible;
                    captchaOpened = true;
                    NoaEngine.Instance.CaptchaResponseImageCompleted -= this.Captcharesponse;

                });      
            }
        }

        /// <summary>
        /// Raised by SecurityCheck with the text the user typed. Setting captchaAvailable first
        /// sends the reply to the captcha branch of SignInResponseHandler. The handler is
        /// subscribed again before the same email, password and consent data are resubmitted with
        /// CaptchaText added.
        /// </summary>
        private void CaptchaHandler(String responsedata)
        {
            captchaAvailable = true;
            objSecurityCheck.overlayCanvas.Visibility = Visibility.Visible;
            objSecurityCheck.PleaseWait.Visibility = Visibility.Visible;
            objSecurityCheck.SignInProgressBar.Visibility = Visibility.Visible;
            objSecurityCheck.SignInProgressBar.IsIndeterminate = true;
            NoaEngine.Instance.RegistrationCompleted += SignInResponseHandler;
            RegistrationData registerationObject = new RegistrationData();
            MarketingData marketingData = new MarketingData();
            registerationObject.Email = email.Text;
            registerationObject.Password = PasswordMaskedBox.Password;
            marketingData.Email = (bool)SmcCheckBox.IsChecked || NoaEngine.Instance.m_consent_type == (int)ConsentType.IMPLICIT ? true : false;
            marketingData.Mobile = (bool)SmcCheckBox.IsChecked || NoaEngine.Instance.m_consent_type == (int)ConsentType.IMPLICIT ? true : false;
            registerationObject.MarketingInfo = marketingData;
            registerationObject.ServiceId = "OneConsent";
            registerationObject.CaptchaText = responsedata;
            operationInProgress = true;
            NoaEngine.Instance.CreateAccount(registerationObject);
        }



        /// <summary>
        /// Method to Refresh Captcha
        /// </summary>
        private void CaptchaRefresh()
        {
            // Raised by SecurityCheck's refresh action. It shows the captcha overlay and the
            // host's shell progress, then subscribes CaptchaRefreshClicked, not Captcharesponse,
            // so the new image replaces the current one without re-adding the control.
            objSecurityCheck.overlayCanvas.Visibility = Visibility.Visible;
            mParent.ShellProgressBar.IsIndeterminate = true;
            objSecurityCheck.PleaseWait.Visibility = Visibility.Collapsed;
            NoaEngine.Instance.CaptchaResponseImageCompleted += this.CaptchaRefreshClicked;
            operationInProgress = true;
            NoaEngine.Instance.RetrieveCaptcha();

        }
        /// <summary>
        /// Method to Refresh Captcha when clicked
        /// </summary>
        private void CaptchaRefreshClicked(ErrorData error, byte[] data)
        {
            // Whatever the outcome, the shell progress stops and the old answer is cleared with
            // Continue disabled, because any typed text belongs to the previous image. On error
            // the subscription is removed at once and a message is shown for the known codes.
            operationInProgress = false;
            Dispatcher.BeginInvoke(() =>
            {
                mParent.ShellProgressBar.IsIndeterminate = false;
                objSecurityCheck.ContinueButton.IsEnabled = false;
                objSecurityCheck.Captchatext.Text = string.Empty;
            });
            if (error != null)
            {
                Dispatcher.BeginInvoke(() =>
                {
                    objSecurityCheck.overlayCanvas.Visibility = Visibility.Collapsed;
                    if (error.ErrorCode == "networkTimeout")
                    {
                        MessageBox.Show(StringLibrary.wp7_error_general_networkerror);

                    }
                    else if (error.ErrorCode == "networkUnAvailable")
                    {
                        MessageBox.Show(StringLibrary.wp7_error_general_connectionerror02);
                    }

                    else if (error.ErrorCode == "errorUnknown")
                    {
                        MessageBox.Show(StringLibrary.wp7_error_general_connectionerror01);
                    }
                    else if (error.ErrorCode == "Device Time out of sync")
                    {
                        MessageBox.Show(StringLibrary.wp7_error_general_incorrectdate);
                    }
                });
                NoaEngine.Instance.CaptchaResponseImageCompleted -= this.CaptchaRefreshClicked;
            }
            else
            {
                Dispatcher.BeginInvoke(() =>
                {
                    // The new image replaces the old one in place and the overlay is hidden.
                    // Unsubscribing here keeps later captcha replies from reaching this refresh
                    // handler.
                    BitmapImage img = new BitmapImage();
                    MemoryStream stream = new MemoryStream(data);
                    img.SetSource(stream);
                    objSecurityCheck.captchaImg.ImageSource = img;
                    objSecurityCheck.overlayCanvas.Visibility = Visibility.Collapsed;
                    NoaEngine.Instance.CaptchaResponseImageCompleted -= this.CaptchaRefreshClicked;
                });
            }


        }

        private void CaptchaImg_ImageFailed(object sender, ExceptionRoutedEventArgs e)
        {
        }

        /// <summary>
        /// Tapping the consent text toggles the consent check box, so the whole line acts as the
        /// box's label.
        /// </summary>
        private void RichText2_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if ((bool)SmcCheckBox.IsChecked) 
            { 
                SmcCheckBox.IsChecked = false; 
            }
            else 
            { 
                SmcCheckBox.IsChecked = true; 
            }
        }

        /// <summary>
        /// Re-enables scrolling while an input has focus. When the viewer has no fixed height
        /// (NaN), its height is set to the top of the show-password check box as seen from the
        /// viewer, offset by that box's margin, so the area above it can scroll. SupressScrolling
        /// undoes this once focus leaves the inputs.
        /// </summary>
        private void PasswordOrEmail_GotFocus(object sender, RoutedEventArgs e)
        {
            scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            TextBox focusedTextBox = System.Windows.Input.FocusManager.GetFocusedElement() as TextBox;
            PasswordBox focusedPasswordBox = System.Windows.Input.FocusManager.GetFocusedElement() as PasswordBox;
            if (Double.IsNaN(scrollViewer.Height))
            {
                if (focusedTextBox != null || focusedPasswordBox != null)
                {
                    var transform = ShowPasswordCheckBox.TransformToVisual(scrollViewer);
                    var rect = transform.TransformBounds(
                        new Rect(
                            new Point(ShowPasswordCheckBox.Margin.Left, ShowPasswordCheckBox.Margin.Top),
                            ShowPasswordCheckBox.RenderSize));
                    scrollViewer.Height = rect.Top;
                }
            }
        }

    }
}
