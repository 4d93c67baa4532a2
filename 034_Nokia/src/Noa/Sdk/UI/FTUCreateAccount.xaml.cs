/*
 * Runs a first-run account-creation screen. It collects an email and a password, checks them when
 * the fields lose focus, and enables the sign-in button only while those checks pass. Clicking the
 * button either sends addresses that match a pattern to the existing-user sign-in view, or builds
 * a RegistrationData and calls NoaEngine.Instance.CreateAccount; the engine's
 * RegistrationCompleted event then reaches SignInResponseHandler. A service-tag error there
 * fetches a captcha image and shows the SecurityCheck panel, whose Captcha event resubmits with
 * the typed answer and sets the static Captcha_Flag, so the handler's second half reports errors
 * over that panel. The marketing-consent variant kept in NoaEngine.Instance.m_consent_type picks
 * which of two consent grids is shown. HandleGoBack reads the progress, captcha and tips flags to
 * decide whether the back key closes an overlay or leaves the page.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.Communication;
using System.Text.RegularExpressions;
using Nokia.Noa.Sdk.Data;
using System.Threading;
using Nokia.Noa.Sdk.Localization;
using Nokia.Dormevo.Sdk.UI;
using Nokia.Dormevo.Sdk.Utilities;

namespace Nokia.Noa.Sdk.UI
{
    internal partial class FTUCreateAccount : UserControl, INavigation
    {

        /// <summary>
        /// Used only by EmailValidator; ValidateText signals a valid address by returning the exact
        /// string "Success", and any other return counts as a failure.
        /// </summary>
        ValidationUtils validationUtils = new ValidationUtils();
        /// <summary>
        /// Hosting page, used for navigation (UpdateView, GoBack, Close), as the focus target after
        /// Enter in a password field, and for its shell progress bar during a captcha refresh.
        /// </summary>
        private ContainerPage m_parent;
        /// <summary>
        /// Static, so every instance shares it. CaptchaHandler sets it once a captcha answer is
        /// submitted, and the unload reset clears it. It selects which half of
        /// SignInResponseHandler handles a registration response.
        /// </summary>
        private static Boolean Captcha_Flag = false;
        /// <summary>
        /// Captcha panel created once per control. It is added to LayoutRoot only when a captcha
        /// image arrives, and removed again on unload; its Captcha and CaptchaRefresh events are
        /// wired in the constructor.
        /// </summary>
        private SecurityCheck objSecurityCheck = new SecurityCheck();
        /// <summary>
        /// True from an engine request (CreateAccount or RetrieveCaptcha) until its callback runs;
        /// while it is true, HandleGoBack absorbs the back key so the page cannot be left
        /// mid-request.
        /// </summary>
        private bool m_bOperationInProgress;
        /// <summary>
        /// True while the captcha panel is on screen; HandleGoBack then runs the unload reset to
        /// close the panel instead of leaving the page.
        /// </summary>
        private bool m_captchaOpened;
        /// <summary>
        /// True while the tips-and-offers grid replaces the main content; HandleGoBack then closes
        /// that grid through backButton_Click.
        /// </summary>
        private bool m_tipsOpened;

        /// <summary>
        /// Both password fields share one LostFocus handler because only one of them is visible at
        /// a time: the masked box normally, the plain text box while the show-password check box is
        /// ticked.
        /// </summary>
        public FTUCreateAccount(ContainerPage _parent)
        {
            InitializeComponent();
            this.m_parent = _parent;
            this.email.LostFocus += new RoutedEventHandler(email_LostFocus);
            this.password.LostFocus += new RoutedEventHandler(password_LostFocus);
            this.Passwordtext.LostFocus += new RoutedEventHandler(password_LostFocus);
            objSecurityCheck.Captcha += new SecurityCheck.CaptchaInputHandler(this.CaptchaHandler);
            objSecurityCheck.CaptchaRefresh += new SecurityCheck.CaptchaRefreshClicked(this.CaptchaRefresh);
        }

        /// <summary>
        /// Queued through the dispatcher, so it runs after the current layout pass. It applies the
        /// stored consent variant, resets progress and overlays, and fills the consent labels from
        /// localized strings.
        /// </summary>
        private void FTUCreateAccount_Loaded(object sender, RoutedEventArgs e)
        {
            Dispatcher.BeginInvoke(() =>
            {
                // NoSelection leaves both consent grids as they are; any value outside the four
                // named variants is treated as UNTICKEDWITHCOPYTEXT. Every case except NoSelection
                // and IMPLICIT adds RichTextBox to the tiltable types, and the unload reset
                // removes it.
                switch (NoaEngine.Instance.m_consent_type)
                {
                    case (int)ConsentType.NoSelection:
                        break;
                    case (int)ConsentType.IMPLICIT:
                        SMCGridStatus(ConsentType.IMPLICIT);
                        break;
                    case (int)ConsentType.PRETICKED:
                        SMCGridStatus(ConsentType.PRETICKED);
                        TiltEffect.TiltableItems.Add(typeof(RichTextBox));
                        break;
                    case (int)ConsentType.UNTICKED:
                        SMCGridStatus(ConsentType.UNTICKED);
                        TiltEffect.TiltableItems.Add(typeof(RichTextBox));
                        break;
                    default:
                        SMCGridStatus(ConsentType.UNTICKEDWITHCOPYTEXT);
                        TiltEffect.TiltableItems.Add(typeof(RichTextBox));
                        break;
                }

                // The button starts enabled only when the email is non-empty and either password
                // field holds text, since the value may sit in the text box while the password is
                // shown.
                if (email.Text != string.Empty && (password.Password != string.Empty || Passwordtext.Text != string.Empty))
                    SignInButton.IsEnabled = true;
                else
                    SignInButton.IsEnabled = false;
                RegistrationProgressBar.IsIndeterminate = false;
                PleaseWait.Visibility = System.Windows.Visibility.Collapsed;
                this.overlayCanvas.Visibility = Visibility.Collapsed;
                m_tipsOpened = false;
                m_captchaOpened = false;

                // Both localized strings are split on the literal "{0}" placeholder, so "A {0} B"
                // gives "A " and " B". The first part fills the leading label, and the second part
                // of the checkbox string fills both ViaEmail labels. A checkbox string without the
                // placeholder yields one part, and reading result_smc[1] then throws
                // IndexOutOfRangeException.
                string smcText = StringLibrary.wp7_sso_checkbox_smc_02;
                string[] result_smc = Regex.Split(smcText, "\\{0}");

                string explicitText = StringLibrary.wp7_sso_txtlabel_smc_02;
                string[] result_consent = Regex.Split(explicitText, "\\{0}");
                NokiaWillSendMe.Text = result_consent[0];
                PleaseSendMe.Text = result_smc[0];
                TipsLink1.Text = StringLibrary.wp7_sso_header_tipsnoffers;
                TipsLink2.Text = StringLibrary.wp7_sso_header_tipsnoffers;
                ViaEmail1.Text = result_smc[1];
                ViaEmail2.Text = result_smc[1];
            }
            );
        }

        /// <summary>
        /// Also called by HandleGoBack with null arguments to close the captcha panel. It restores
        /// the main content, detaches the panel from LayoutRoot, clears both captcha flags and
        /// unticks show-password.
        /// </summary>
        private void FTUCreateAccount_UnLoaded(object sender, RoutedEventArgs e)
        {
            Dispatcher.BeginInvoke(() =>
            {
                TiltEffect.TiltableItems.Remove(typeof(RichTextBox));
                this.TipsGrid.Visibility = Visibility.Collapsed;
                this.objSecurityCheck.Visibility = Visibility.Collapsed;
                this.FullContent.Visibility = Visibility.Visible;
                if (this.LayoutRoot.Children.Contains(objSecurityCheck))
                    this.LayoutRoot.Children.Remove(objSecurityCheck);
                if (email.Text != string.Empty && (password.Password != string.Empty || Passwordtext.Text != string.Empty))
                    SignInButton.IsEnabled = true;
                else
                    SignInButton.IsEnabled = false;
                passwordCheckBox.IsChecked = false;
                m_captchaOpened = false;
                FTUCreateAccount.Captcha_Flag = false;

                // According to UX guidelines, change the colour of the hyperlinks to match the system theme.

                Visibility theme = (Visibility)Resources["PhoneLightThemeVisibility"];
                // The PhoneLightThemeVisibility resource is Visible only under the light theme, so
                // the branch picks the link colour that contrasts with the background.
                if (theme == Visibility.Visible)
                {
                    // The theme is light, so set the colour to black.
                    TipsLink1.Foreground = new SolidColorBrush(Colors.Black);
                    TipsLink2.Foreground = new SolidColorBrush(Colors.Black);
                }
                else
                {
                    // The theme is dark, so set the colour to white.
                    TipsLink1.Foreground = new SolidColorBrush(Colors.White);
                    TipsLink2.Foreground = new SolidColorBrush(Colors.White);
                }
            }
            );
        }

        /// <summary>
        /// Applies the engine's consent-query result. Any non-E_OK error falls back to the
        /// pre-ticked explicit grid and also stores PRETICKED in the engine. A null error applies
        /// the returned variant through SMCGridStatus. A non-null error carrying E_OK changes
        /// nothing.
        /// </summary>
        public void ConsentInfoResponseEvent(Nokia.Noa.Sdk.Data.ErrorData data, Nokia.Noa.Sdk.Data.SingleMarketingConsentData responsedata)
        {

            if (data != null)
            {

                // ClientErrorCode maps the error data to an ErrorStatus value; only E_OK counts as
                // no error here.
                ErrorStatus clientErrorCode = data.ClientErrorCode();

                if (ErrorStatus.E_OK != clientErrorCode)
                {

                    (Nokia.Noa.Sdk.Core.NoaEngine.Instance).m_consent_type = (int)ConsentType.PRETICKED;

                    // The grid switch is posted to the dispatcher because this response event may
                    // be raised off the UI thread.
                    Dispatcher.BeginInvoke(() =>
                    {

                        this.SMCGridImplicit.Visibility = Visibility.Collapsed;
                        this.SMCGridExplicit.Visibility = Visibility.Visible;
                        SmcCheckBox.IsChecked = true;
                    });
                    return;
                }
            }
            else
            {
                // Only this path reads responsedata, so it relies on the engine passing a non-null
                // payload whenever the error is null.
                SMCGridStatus(responsedata.ConsentQueryVariant);
            }
        }
        /// <summary>
        /// Maps a consent variant to the screen. PRETICKED and UNTICKED show the explicit grid with
        /// the check box ticked or cleared. UNTICKEDWITHCOPYTEXT and IMPLICIT show the implicit
        /// grid with no check box. NoSelection changes nothing. Each branch writes the variant back
        /// to the engine inside its dispatcher post, so the stored value changes only when that
        /// post runs.
        /// </summary>
        internal void SMCGridStatus(ConsentType consentType)
        {
            if (ConsentType.PRETICKED == consentType)
            {
                Dispatcher.BeginInvoke(() =>
                {
                    NoaEngine.Instance.m_consent_type = (int)consentType;
                    this.SMCGridImplicit.Visibility = Visibility.Collapsed;
                    this.SMCGridExplicit.Visibility = Visibility.Visible;
                    SmcCheckBox.IsChecked = true;
                });
                return;

            }
            else
                if (ConsentType.UNTICKED == consentType)
                {
                    Dispatcher.BeginInvoke(() =>
                    {
                        NoaEngine.Instance.m_consent_type = (int)consentType;
                        this.SMCGridImplicit.Visibility = Visibility.Collapsed;
                        this.SMCGridExplicit.Visibility = Visibility.Visible;
                        SmcCheckBox.IsChecked = false;
                    });
                    return;
                }
                else
                {
                    // Neither implicit-grid branch touches SmcCheckBox. Its previous state still
                    // counts at submit time, together with the consent-type test there.
                    if (ConsentType.UNTICKEDWITHCOPYTEXT == consentType)
                    {
                        Dispatcher.BeginInvoke(() =>
                        {
                            NoaEngine.Instance.m_consent_type = (int)consentType;
                            this.SMCGridExplicit.Visibility = Visibility.Collapsed;
                            this.SMCGridImplicit.Visibility = Visibility.Visible;
                        });
                        return;
                    }
                    if (ConsentType.IMPLICIT == consentType)
                    {
                        Dispatcher.BeginInvoke(() =>
                        {
                            NoaEngine.Instance.m_consent_type = (int)consentType;
                            this.SMCGridExplicit.Visibility = Visibility.Collapsed;
                            this.SMCGridImplicit.Visibility = Visibility.Visible;
                        });
                        return;
                    }

                }

        }
        /*
         * Handles the keyup event
         */
        private void TextKeyUp(object sender, KeyEventArgs e)
        {

            // Enter in the email box calls Focus on both password fields. Focus fails on a
            // collapsed control, so focus ends on whichever password field is visible.
            if (sender as TextBox == email)
            {
                if (e.Key == Key.Enter)
                {
                    password.Focus();
                }
                if (e.Key == Key.Enter)
                {
                    Passwordtext.Focus();
                }
            }
            // Enter in either password field moves focus off the text inputs to the parent page,
            // which in turn triggers password_LostFocus and its checks.
            if (sender as PasswordBox == password)
            {
                if (e.Key == Key.Enter)
                {
                    ((Control)m_parent).Focus();
                }
            }
            if (sender as TextBox == Passwordtext)
            {
                if (e.Key == Key.Enter)
                {
                    ((Control)m_parent).Focus();
                }
            }
        }

        /// <summary>
        /// Checks a non-empty masked password in a fixed order: forbidden characters (/ space | * `
        /// &lt; &gt;), then minimum length, then the literal words "password" or "Password", then
        /// equality with the email. The first failure disables the button and returns; only the
        /// length failure shows no message. For example, "abc*defg" is rejected for '*' before its
        /// length is checked. An empty password with an empty email disables the button, and an
        /// empty password with an email present leaves the button as it was.
        /// </summary>
        internal void PasswordValidator()
        {
            if (password.Password != string.Empty)
            {
                if (password.Password == string.Empty)
                {
                    password.Password = Passwordtext.Text;
                }
                if (password.Password.Contains("/") || password.Password.Contains(" ") || password.Password.Contains("|") || password.Password.Contains("*") || password.Password.Contains("`") || password.Password.Contains("<") || password.Password.Contains(">"))
                {
                    MessageBox.Show(StringLibrary.wp7_error_pwd_invalidchar_text, StringLibrary.wp7_error_pwd_invalidchar_header, MessageBoxButton.OK);
                    SignInButton.IsEnabled = false;
                    return;
                }

                else if (password.Password.Length < ValidationUtils.MinimumPasswordLength)
                {
                    SignInButton.IsEnabled = false;
                    return;
                }

                else if (password.Password == "password" || password.Password == "Password")
                {
                    MessageBox.Show(StringLibrary.wp7_error_signin_credentials_text, StringLibrary.wp7_error_signin_credentials_header, MessageBoxButton.OK);
                    SignInButton.IsEnabled = false;
                    return;
                }
                else if (password.Password == email.Text)
                {
                    MessageBox.Show(StringLibrary.wp7_sso_error_pwdemailsame);
                    SignInButton.IsEnabled = false;
                    return;
                }
                else
                {
                    // This is the only place that enables the button on a passing check.
                    // EmailValidator runs afterwards and can still disable it.
                    SignInButton.IsEnabled = true;
                }
            }
            else if (email.Text == string.Empty)
            {
                SignInButton.IsEnabled = false;
            }
        }

        /// <summary>
        /// Can only disable the sign-in button, never enable it; both callers run it after
        /// PasswordValidator, so an email failure overrides a password pass. A space anywhere in
        /// the address shows the invalid-email message without calling ValidateText.
        /// </summary>
        internal void EmailValidator()
        {
            if (password.Password != string.Empty || email.Text != string.Empty)
            {
                // When the masked box is empty, the plain-text value is copied into it. This keeps
                // password.Password current for the checks that follow, even if the user typed
                // while the password was shown.
                if (password.Password == string.Empty)
                {
                    password.Password = Passwordtext.Text;
                }

                if (email.Text.Contains(" "))
                {
                    MessageBox.Show(StringLibrary.wp7_error_createacc_emailinvalid_text, StringLibrary.wp7_error_createacc_emailinvalid_header, MessageBoxButton.OK);
                    SignInButton.IsEnabled = false;
                    return;
                }
                else
                {
                    string result = validationUtils.ValidateText(email.Text, TextType.Email);
                    // An empty email skips the message even when ValidateText fails, so clearing
                    // the field alone produces no dialog. The final checks in both LostFocus
                    // handlers still disable the button in that case.
                    if (result != "Success" && email.Text != string.Empty)
                    {
                        MessageBox.Show(StringLibrary.wp7_error_createacc_emailinvalid_text, StringLibrary.wp7_error_createacc_emailinvalid_header, MessageBoxButton.OK);
                        SignInButton.IsEnabled = false;
                        return;
                    }

                }
            }
            else if (email.Text == string.Empty)
            {
                SignInButton.IsEnabled = false;
            }
        }
        /// <summary>
        /// Runs both validators, then requires both the email and the masked password box to be
        /// non-empty. A password present only in the plain-text box therefore leaves the button
        /// disabled until it is copied across.
        /// </summary>
        private void email_LostFocus(object sender, RoutedEventArgs e)
        {
            PasswordValidator();
            EmailValidator();
            if (email.Text == string.Empty || password.Password == string.Empty)
            {
                SignInButton.IsEnabled = false;
            }
        }

        /// <summary>
        /// The checks are handed to a new background thread rather than run inside the LostFocus
        /// handler itself; SupressScrolling then queues them back onto the UI thread.
        /// </summary>
        private void password_LostFocus(object sender, RoutedEventArgs e)
        {
            Thread thread = new Thread(SupressScrolling);
            thread.Start();
        }

        private void SupressScrolling()
        {
            // Waits 3 milliseconds on the background thread, then posts the work, so it runs in a
            // later dispatcher pass than the focus change.
            Thread.Sleep(3);
            Dispatcher.BeginInvoke(() =>
            {
                // While the password is shown, the text box holds the current value, so it is
                // copied into the password box that the checks below read.
                if (passwordCheckBox.IsChecked == true)
                {
                    password.Password = Passwordtext.Text;
                }
                // Same sequence as email_LostFocus: password checks, email checks, then a final
                // non-empty test that can only disable the button.
                PasswordValidator();
                EmailValidator();
                if (email.Text == string.Empty || password.Password == string.Empty)
                {
                    SignInButton.IsEnabled = false;
                }
                // Undoes Password_GotFocus: scroll back to the top, turn scrolling off, and
                // restore the viewer to the control's own height.
                scrollViewer.ScrollToVerticalOffset(0);
                scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
                scrollViewer.Height = this.Height;
            });
        }

        /*
         * To show the password as text
         */
        private void passowrdCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // Copies the masked value into the plain text box and swaps which field is visible.
            // From here until unchecked, the text box holds the value the user edits.
            String enteredPassword;
            if (passwordCheckBox.IsChecked == true)
            {
                enteredPassword = password.Password.ToString();
                password.Visibility = System.Windows.Visibility.Collapsed;
                Passwordtext.Visibility = System.Windows.Visibility.Visible;
                Passwordtext.Text = enteredPassword;
            }
        }

        /*
         * To show the password as password
         */
        private void passowrdCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            // Copies the edited plain text back into the masked box before showing it again, so
            // edits made while the password was visible are kept.
            if (passwordCheckBox.IsChecked == false)
            {
                password.Password = Passwordtext.Text;
                Passwordtext.Visibility = System.Windows.Visibility.Collapsed;
                password.Visibility = System.Windows.Visibility.Visible;
            }

        }
        /*
         * Handles SignIn button clicked event
         */
        private void SignInButton_Click(object sender, RoutedEventArgs e)
        {
            // One handler is attached per click and detached at the end of SignInResponseHandler.
            // A click that takes the sign-in redirect detaches it at once.
            NoaEngine.Instance.RegistrationCompleted += new Nokia.Noa.Sdk.Core.NoaAuthenticationHandler(SignInResponseHandler);

            // While show-password is on, the masked box may be stale, so it is refreshed before
            // regData reads it below.
            if (passwordCheckBox.IsChecked == true)
            {
                password.Password = Passwordtext.Text;
            }

            // Addresses of the service's own mail domain are directed to the sign in page.
            string pattern = "[a-z]+@portal.example";
            // The match ignores case and surrounding whitespace. On a match, the untrimmed address
            // is kept in Defines.EMAIL for the sign-in view, and the handler added above is
            // removed because no request is sent.
            Match m = Regex.Match(email.Text.Trim(), pattern, RegexOptions.IgnoreCase);
            if (m.Success)
            {
                Defines.EMAIL = email.Text;
                NoaEngine.Instance.RegistrationCompleted -= new Nokia.Noa.Sdk.Core.NoaAuthenticationHandler(SignInResponseHandler);
                m_parent.UpdateView(NoaUiInternal.FTUSignInUserExists);
            }
            else
            {
                // Shows the progress bar, the wait text and the overlay, which covers the form,
                // then builds the registration request. Email and mobile marketing are both set
                // true when the consent box is ticked or the engine's consent type is zero.
                RegistrationData regData = new RegistrationData();
                MarketingData marketingData = new MarketingData();
                RegistrationProgressBar.Visibility = System.Windows.Visibility.Visible;
                PleaseWait.Visibility = System.Windows.Visibility.Visible;
                RegistrationProgressBar.IsIndeterminate = true;
                overlayCanvas.Visibility = Visibility.Visible;
                regData.Email = email.Text;
                regData.Password = password.Password;
                marketingData.Email = ((SmcCheckBox.IsChecked == true || (NoaEngine.Instance).m_consent_type == 0) ? true : false);
                marketingData.Mobile = ((SmcCheckBox.IsChecked == true || (NoaEngine.Instance).m_consent_type == 0) ? true : false);
                regData.MarketingInfo = marketingData;
                regData.ServiceId = "OneConsent";
                // Set just before the call so HandleGoBack blocks the back key until
                // SignInResponseHandler clears it.
                m_bOperationInProgress = true;
                NoaEngine.Instance.CreateAccount(regData);

            }
        }

        /// <summary>
        /// Receives RegistrationCompleted; a null error means the account was created. The first
        /// half handles a plain submission and clears the password fields on errors. The second
        /// half, chosen by Captcha_Flag after a captcha answer, reports errors over the captcha
        /// panel and keeps the credentials so CaptchaHandler can resend them. Each half detaches
        /// this handler at its end.
        /// </summary>
        private void SignInResponseHandler(ErrorData data, Account responsedata)
        {
            m_bOperationInProgress = false;
            if (FTUCreateAccount.Captcha_Flag == false)
            {
                if (data != null)
                {
                    ErrorStatus clientErrorCode = data.ClientErrorCode();

                    // A service-tag error starts a captcha fetch. Captcharesponse receives the
                    // image and opens the panel, and the in-progress flag stays set until that
                    // callback runs.
                    if (clientErrorCode == ErrorStatus.E_SERVICETAG_ERROR)
                    {
                        Dispatcher.BeginInvoke(() =>
                        {
                            RegistrationProgressBar.Visibility = System.Windows.Visibility.Visible;
                            NoaEngine.Instance.CaptchaResponseImageCompleted += new CaptchaResponseHandler(Captcharesponse);
                            m_bOperationInProgress = true;
                            NoaEngine.Instance.RetrieveCaptcha();

                        });
                    }
                    else
                    {
                        // Every error except a service-tag error first hides progress and the
                        // overlay and disables the button. The code-specific posts below are
                        // queued after this one, so their dialogs appear with the form already
                        // unlocked.
                        Dispatcher.BeginInvoke(() =>
                        {
                            this.RegistrationProgressBar.Visibility = System.Windows.Visibility.Collapsed;
                            this.PleaseWait.Visibility = System.Windows.Visibility.Collapsed;
                            RegistrationProgressBar.IsIndeterminate = false;
                            SignInButton.IsEnabled = false;
                            overlayCanvas.Visibility = Visibility.Collapsed;
                        });
                    }
                    // This test stands apart from the chain below, but only one code can match. It
                    // clears the captcha answer and image and leaves the panel's overlay showing.
                    if (ErrorStatus.E_CAPTCHA_ERROR == clientErrorCode)
                    {
                        Dispatcher.BeginInvoke(() =>
                        {
                            objSecurityCheck.overlayCanvas.Visibility = Visibility.Visible;
                            this.objSecurityCheck.PleaseWait.Visibility = System.Windows.Visibility.Collapsed;
                            this.objSecurityCheck.SignInProgressBar.Visibility = System.Windows.Visibility.Collapsed;
                            MessageBox.Show(StringLibrary.wp7_error_captcha_incorrect);
                            objSecurityCheck.Captchatext.Text = string.Empty;
                            objSecurityCheck.captchaImg.ImageSource = null;
                            objSecurityCheck.ContinueButton.IsEnabled = false;
                            objSecurityCheck.Captchatext.Text = string.Empty;
                        });
                    }
                    // Timeout, bad address, reserved name, no network and unknown error each show
                    // a message and clear both password fields, so the user must type the password
                    // again. A syntax error also clears the email. Codes not listed here show no
                    // message.
                    if (ErrorStatus.E_TIMEOUT == clientErrorCode)
                    {
                        Dispatcher.BeginInvoke(() =>
                            {
                                MessageBox.Show(StringLibrary.wp7_error_general_networkerror);
                                Passwordtext.Text = string.Empty;
                                password.Password = string.Empty;
                            }
                        );
                    }
                    else if (ErrorStatus.E_INVALID_EMAIL_ADDRESS == clientErrorCode)
                    {
                        Dispatcher.BeginInvoke(() =>
                        {
                            MessageBox.Show(StringLibrary.wp7_error_signin_credentials_text, StringLibrary.wp7_error_signin_credentials_header, MessageBoxButton.OK);
                            Passwordtext.Text = string.Empty;
                            password.Password = string.Empty;
                        }
                        );
                    }

                    else if (ErrorStatus.E_USERNAME_RESERVED == clientErrorCode)
                    {
                        // A reserved user name means the address already has an account, so the
                        // view switches to the existing-user sign-in screen with the address
                        // passed through Defines.EMAIL.
                        Dispatcher.BeginInvoke(() =>
                        {
                            overlayCanvas.Visibility = Visibility.Visible;
                            Defines.EMAIL = email.Text;
                            m_parent.UpdateView(NoaUiInternal.FTUSignInUserExists);
                            Passwordtext.Text = string.Empty;
                            password.Password = string.Empty;
                        }
                        );
                    }
                    else if (ErrorStatus.E_S_NETWORK_UNAVAILABLE == clientErrorCode)
                    {
                        Dispatcher.BeginInvoke(() =>
                        {
                            MessageBox.Show(StringLibrary.wp7_error_general_connectionerror02);
                            Passwordtext.Text = string.Empty;
                            password.Password = string.Empty;
                        }
                        );
                    }
                    else if (ErrorStatus.E_ATTRIBUTE_SYNTAX_ERROR == clientErrorCode)
                    {
                        Dispatcher.BeginInvoke(() =>
                        {
                            MessageBox.Show(StringLibrary.wp7_error_createacc_emailinvalid_text, StringLibrary.wp7_error_createacc_emailinvalid_header, MessageBoxButton.OK);
                            Passwordtext.Text = string.Empty;
                            password.Password = string.Empty;
                            email.Text = string.Empty;
                        }
                        );
                    }
                    else if (ErrorStatus.E_UNKNOWN_ERROR == clientErrorCode)
                    {
                        Dispatcher.BeginInvoke(() =>
                        {
                            MessageBox.Show(StringLibrary.wp7_error_general_connectionerror01);
                            Passwordtext.Text = string.Empty;
                            password.Password = string.Empty;
                        }
                        );
                    }

                }
                else
                {
                    Dispatcher.BeginInvoke(() =>
                    {
                        // Defines.EMAIL receives the localized welcome text formatted with the
                        // address, not the bare address. When IsRunningInCherryApp is true, the
                        // post stops here and leaves progress showing without closing the page.
                        Defines.EMAIL = string.Format(StringLibrary.wp7_contacts_txfr_welcome, email.Text);
                        if (Nokia.Noa.Sdk.Core.NoaEngine.Instance.IsRunningInCherryApp()) return;
                        RegistrationProgressBar.Visibility = System.Windows.Visibility.Collapsed;
                        PleaseWait.Visibility = System.Windows.Visibility.Collapsed;
                        MessageBox.Show(StringLibrary.wp7_sso_txtlabel_acctcreated);
                        m_parent.Close();
                    }
                    );
                }
                // Detaching on every path of this half keeps the handler count at zero between
                // clicks. Otherwise the += at the next submission would add a second subscription
                // and handle each response twice.
                NoaEngine.Instance.RegistrationCompleted -= new Nokia.Noa.Sdk.Core.NoaAuthenticationHandler(SignInResponseHandler);

            }

            else
            {
                // Reached only after CaptchaHandler has resubmitted. Unlike the first half, codes
                // without their own branch fall to a generic connection message, and the password
                // fields are left intact.
                if (data != null)
                {


                    ErrorStatus clientErrorCode = data.ClientErrorCode();
                    // A service-tag error after a captcha answer fetches a fresh captcha through
                    // the same Captcharesponse path; that path re-adds the panel to LayoutRoot.
                    if (clientErrorCode == ErrorStatus.E_SERVICETAG_ERROR)
                    {
                        Dispatcher.BeginInvoke(() =>
                        {
                            this.RegistrationProgressBar.Visibility = System.Windows.Visibility.Visible;
                            NoaEngine.Instance.CaptchaResponseImageCompleted += new CaptchaResponseHandler(Captcharesponse);
                            m_bOperationInProgress = true;
                            NoaEngine.Instance.RetrieveCaptcha();
                        }
                         );
                    }
                    else
                    {
                        Dispatcher.BeginInvoke(() =>
                        {
                            this.RegistrationProgressBar.Visibility = System.Windows.Visibility.Collapsed;
                            this.PleaseWait.Visibility = System.Windows.Visibility.Collapsed;
                            RegistrationProgressBar.IsIndeterminate = false;
                            SignInButton.IsEnabled = false;
                            objSecurityCheck.Captchatext.Text = string.Empty;
                            overlayCanvas.Visibility = Visibility.Collapsed;
                        }
                        );
                    }

                    // A wrong answer clears and disables the captcha input, drops the image and
                    // disables Continue. A new image then comes only through a refresh, which
                    // CaptchaRefresh starts.
                    if (ErrorStatus.E_CAPTCHA_ERROR == clientErrorCode)
                    {
                        Dispatcher.BeginInvoke(() =>
                        {
                            objSecurityCheck.overlayCanvas.Visibility = Visibility.Collapsed;
                            this.objSecurityCheck.PleaseWait.Visibility = System.Windows.Visibility.Collapsed;
                            this.objSecurityCheck.SignInProgressBar.Visibility = System.Windows.Visibility.Collapsed;
                            MessageBox.Show(StringLibrary.wp7_error_captcha_incorrect);
                            objSecurityCheck.Captchatext.Text = string.Empty;
                            objSecurityCheck.Captchatext.IsEnabled = false;
                            objSecurityCheck.captchaImg.ImageSource = null;
                            objSecurityCheck.ContinueButton.IsEnabled = false;
                            objSecurityCheck.Captchatext.Text = string.Empty;
                        }
                        );
                    }
                    else if (ErrorStatus.E_TIMEOUT == clientErrorCode)
                    {
                        Dispatcher.BeginInvoke(() =>
                        {
                            objSecurityCheck.overlayCanvas.Visibility = Visibility.Collapsed;
                            MessageBox.Show(StringLibrary.wp7_error_general_networkerror);
                        }
                        );
                    }
                    else if (ErrorStatus.E_INVALID_EMAIL_ADDRESS == clientErrorCode)
                    {
                        Dispatcher.BeginInvoke(() =>
                        {
                            objSecurityCheck.overlayCanvas.Visibility = Visibility.Visible;
                            MessageBox.Show(StringLibrary.wp7_error_signin_credentials_text, StringLibrary.wp7_error_signin_credentials_header, MessageBoxButton.OK);

                        }
                        );
                    }

                    else if (ErrorStatus.E_USERNAME_RESERVED == clientErrorCode)
                    {
                        // As in the first half, a reserved name switches to the existing-user
                        // sign-in view. The captcha overlay stays visible until that view replaces
                        // this one.
                        Dispatcher.BeginInvoke(() =>
                        {
                            objSecurityCheck.overlayCanvas.Visibility = Visibility.Visible;
                            Defines.EMAIL = email.Text;
                            m_parent.UpdateView(NoaUiInternal.FTUSignInUserExists);
                        }
                        );
                    }
                    else if (ErrorStatus.E_S_NETWORK_UNAVAILABLE == clientErrorCode)
                    {
                        Dispatcher.BeginInvoke(() =>
                        {
                            objSecurityCheck.overlayCanvas.Visibility = Visibility.Collapsed;

                            MessageBox.Show(StringLibrary.wp7_error_general_connectionerror02);
                        }
                        );
                    }

                    else if (ErrorStatus.E_UNKNOWN_ERROR == clientErrorCode)
                    {
                        Dispatcher.BeginInvoke(() =>
                        {
                            objSecurityCheck.overlayCanvas.Visibility = Visibility.Collapsed;

                            MessageBox.Show(StringLibrary.wp7_error_general_connectionerror01);
                        }

                        );
                    }

                    else if (ErrorStatus.E_ATTRIBUTE_SYNTAX_ERROR == clientErrorCode)
                    {
                        Dispatcher.BeginInvoke(() =>
                        {
                            objSecurityCheck.overlayCanvas.Visibility = Visibility.Collapsed;

                            MessageBox.Show(StringLibrary.wp7_error_createacc_emailinvalid_text, StringLibrary.wp7_error_createacc_emailinvalid_header, MessageBoxButton.OK);
                        }
                        );
                    }
                    else
                    {
                        Dispatcher.BeginInvoke(() =>
                        {
                            objSecurityCheck.overlayCanvas.Visibility = Visibility.Collapsed;
                            MessageBox.Show(StringLibrary.wp7_error_general_connectionerror01);
                        }
                        );
                    }
                }
                else
                {

                    // After a successful captcha submission, the panel's progress is hidden before
                    // the confirmation message and the page closes; in IsRunningInCherryApp mode
                    // the post returns first.
                    Dispatcher.BeginInvoke(() =>
                    {
                        if (Nokia.Noa.Sdk.Core.NoaEngine.Instance.IsRunningInCherryApp()) return;
                        this.objSecurityCheck.PleaseWait.Visibility = System.Windows.Visibility.Collapsed;
                        this.objSecurityCheck.SignInProgressBar.Visibility = System.Windows.Visibility.Collapsed;
                        MessageBox.Show(StringLibrary.wp7_sso_txtlabel_acctcreated);
                        m_parent.Close();
                    }
                    );
                }
                NoaEngine.Instance.RegistrationCompleted -= new Nokia.Noa.Sdk.Core.NoaAuthenticationHandler(SignInResponseHandler);
            }


        }

        /// <summary>
        /// Creates an XNA Game object and calls Exit on it.
        /// </summary>
        public static void Quit()
        {
            Microsoft.Xna.Framework.Game game = new Microsoft.Xna.Framework.Game();
            game.Exit();
        }

        /*
         * Handles Cancel button clicked event
         */
        private void LaterButton_Click(object sender, RoutedEventArgs e)
        {
            (Nokia.Noa.Sdk.Core.NoaEngine.Instance).m_consent_type = (int)ConsentType.NoSelection;
            // Clears the credentials and show-password state and disables submission before going
            // back, so a later visit starts with an empty form. The consent type is reset to
            // NoSelection just above.
            passwordCheckBox.IsChecked = false;
            SignInButton.IsEnabled = false;
            email.Text = string.Empty;
            password.Password = string.Empty;
            Passwordtext.Text = string.Empty;
            RegistrationProgressBar.IsIndeterminate = false;
            PleaseWait.Visibility = System.Windows.Visibility.Collapsed;
            m_parent.GoBack();
        }

        /*
         * Handles "Tips and Offers" hyper link clicked event
         */
        private void tipsButton_Click(object sender, RoutedEventArgs e)
        {
            // Swaps the main content for the tips-and-offers grid and records that it is open, so
            // the back key closes it rather than leaving the page.
            m_tipsOpened = true;
            FullContent.Visibility = Visibility.Collapsed;
            this.TipsGrid.Visibility = Visibility.Visible;
            this.TipsAndOffersGridMyNokia.Visibility = Visibility.Visible;
        }
        /*
         * Handles Back button clicked event
         */
        private void backButton_Click(object sender, RoutedEventArgs e)
        {
            // According to UX guidelines, change the colour of the hyperlinks to match the system theme.
            Visibility theme = (Visibility)Resources["PhoneLightThemeVisibility"];
            if (theme == Visibility.Visible)
            {
                // The theme is light, so set the colour to black.
                TipsLink1.Foreground = new SolidColorBrush(Colors.Black);
                TipsLink2.Foreground = new SolidColorBrush(Colors.Black);
            }
            else
            {
                // The theme is dark, so set the colour to white.
                TipsLink1.Foreground = new SolidColorBrush(Colors.White);
                TipsLink2.Foreground = new SolidColorBrush(Colors.White);
            }

            // Restores the main content and clears the tips flag; HandleGoBack calls this with
            // null arguments. The theme-based link colours are reapplied each time the grid
            // closes.
            FullContent.Visibility = Visibility.Visible;
            this.TipsGrid.Visibility = Visibility.Collapsed;
            m_tipsOpened = false;
        }

        /// <summary>
        /// One-shot handler for a captcha fetch started after a service-tag error or by
        /// button3_Click. On error it unlocks the form and shows a message only for the three named
        /// error codes. On success it decodes the bytes into a BitmapImage, hides the form and
        /// shows the captcha panel. Both paths detach the handler.
        /// </summary>
        private void Captcharesponse(ErrorData error, byte[] data)
        {
            m_bOperationInProgress = false;
            if (error != null)
            {
                Dispatcher.BeginInvoke(() =>
                {
                    objSecurityCheck.ContinueButton.IsEnabled = false;
                    this.RegistrationProgressBar.Visibility = System.Windows.Visibility.Collapsed;
                    this.PleaseWait.Visibility = System.Windows.Visibility.Collapsed;
                    RegistrationProgressBar.IsIndeterminate = false;
                    overlayCanvas.Visibility = Visibility.Collapsed;
                    if (error.ErrorCode == "networkTimeout")
                    {
                        objSecurityCheck.overlayCanvas.Visibility = Visibility.Collapsed;
                        MessageBox.Show(StringLibrary.wp7_error_general_networkerror);
                    }
                    else
                        if (error.ErrorCode == "networkUnAvailable")
                        {
                            objSecurityCheck.overlayCanvas.Visibility = Visibility.Collapsed;
                            MessageBox.Show(StringLibrary.wp7_error_general_connectionerror02);
                        }
                        else
                            if (error.ErrorCode == "errorUnknown")
                            {
                                objSecurityCheck.overlayCanvas.Visibility = Visibility.Collapsed;
                                MessageBox.Show(StringLibrary.wp7_error_general_connectionerror01);
                            }
                    NoaEngine.Instance.CaptchaResponseImageCompleted -= new CaptchaResponseHandler(Captcharesponse);
                }
                );
            }
            else
            {
                Dispatcher.BeginInvoke(() =>
                {
                    this.FullContent.Visibility = Visibility.Collapsed;
                    BitmapImage image = new BitmapImage();
                    MemoryStream ms = new MemoryStream(data);
                    image.SetSource(ms);
                    objSecurityCheck.captchaImg.ImageSource = image;
                    overlayCanvas.Visibility = Visibility.Collapsed;
                    // An element can have only one parent, and adding it to Children a second time
                    // throws InvalidOperationException. The panel is therefore removed before
                    // being added, which also covers repeated fetches.
                    if (LayoutRoot.Children.Contains(objSecurityCheck))
                        LayoutRoot.Children.Remove(objSecurityCheck);
                    LayoutRoot.Children.Add(objSecurityCheck);
                    objSecurityCheck.Visibility = System.Windows.Visibility.Visible;
                    // Set only once the image is shown, so the back key closes the panel from here
                    // on through the unload reset.
                    m_captchaOpened = true;
                    NoaEngine.Instance.CaptchaResponseImageCompleted -= new CaptchaResponseHandler(Captcharesponse);
                }
                );
            }
        }


        /// <summary>
        /// Raised by the captcha panel with the typed answer. It sets the static flag so the reply
        /// takes the second half of SignInResponseHandler, and it re-attaches that handler because
        /// the previous response removed it. It then resends the same email, password and consent
        /// choices with CaptchaText added.
        /// </summary>
        private void CaptchaHandler(string responsedata)
        {
            FTUCreateAccount.Captcha_Flag = true;
            objSecurityCheck.overlayCanvas.Visibility = Visibility.Visible;
            this.objSecurityCheck.PleaseWait.Visibility = System.Windows.Visibility.Visible;
            this.objSecurityCheck.SignInProgressBar.Visibility = System.Windows.Visibility.Visible;
            objSecurityCheck.SignInProgressBar.IsIndeterminate = true;
            NoaEngine.Instance.RegistrationCompleted += new Nokia.Noa.Sdk.Core.NoaAuthenticationHandler(SignInResponseHandler);
            RegistrationData regData = new RegistrationData();
            MarketingData marketingData = new MarketingData();
            regData.Email = email.Text;
            regData.Password = password.Password;
            // The consent values are worked out again at this point, so a consent change made
            // while the captcha was showing is used for the resubmission.
            marketingData.Email = ((SmcCheckBox.IsChecked == true || (NoaEngine.Instance).m_consent_type == 0) ? true : false);
            marketingData.Mobile = ((SmcCheckBox.IsChecked == true || (NoaEngine.Instance).m_consent_type == 0) ? true : false);
            regData.MarketingInfo = marketingData;
            regData.ServiceId = "OneConsent";
            regData.CaptchaText = responsedata;
            m_bOperationInProgress = true;
            NoaEngine.Instance.CreateAccount(regData);
        }

        /// <summary>
        /// Fetches a replacement image into the already open panel through a separate handler,
        /// CaptchaRefreshClicked, which swaps the image instead of rebuilding the view. The shell's
        /// progress bar shows activity meanwhile.
        /// </summary>
        private void CaptchaRefresh()
        {
            objSecurityCheck.overlayCanvas.Visibility = Visibility.Visible;
            m_parent.ShellProgressBar.IsIndeterminate = true;
            objSecurityCheck.PleaseWait.Visibility = System.Windows.Visibility.Collapsed;
            NoaEngine.Instance.CaptchaResponseImageCompleted += new CaptchaResponseHandler(CaptchaRefreshClicked);
            m_bOperationInProgress = true;
            NoaEngine.Instance.RetrieveCaptcha();
        }
        /// <summary>
        /// The first post always stops the shell progress and clears the captcha input and
        /// Continue. Error-specific posts are queued after it. On error the handler is detached at
        /// once on the calling thread; on success it is detached inside the post that sets the new
        /// image.
        /// </summary>
        private void CaptchaRefreshClicked(ErrorData error, byte[] data)
        {
            m_bOperationInProgress = false;
            Dispatcher.BeginInvoke(() =>
            {
                m_parent.ShellProgressBar.IsIndeterminate = false;
                objSecurityCheck.ContinueButton.IsEnabled = false;
                objSecurityCheck.Captchatext.Text = string.Empty;
            }
                );
            if (error != null)
            {
                // Only these three error codes hide the overlay; any other code leaves the panel's
                // overlay showing with no message.
                if (error.ErrorCode == "networkTimeout")
                {
                    Dispatcher.BeginInvoke(() =>
                    {
                        objSecurityCheck.overlayCanvas.Visibility = Visibility.Collapsed;
                        MessageBox.Show(StringLibrary.wp7_error_general_networkerror);
                    }
                    );

                }
                else
                    if (error.ErrorCode == "networkUnAvailable")
                    {
                        Dispatcher.BeginInvoke(() =>
                        {
                            objSecurityCheck.overlayCanvas.Visibility = Visibility.Collapsed;
                            MessageBox.Show(StringLibrary.wp7_error_general_connectionerror02);
                        }
                        );

                    }
                    else
                        if (error.ErrorCode == "errorUnknown")
                        {
                            Dispatcher.BeginInvoke(() =>
                            {
                                objSecurityCheck.overlayCanvas.Visibility = Visibility.Collapsed;
                                MessageBox.Show(StringLibrary.wp7_error_general_connectionerror01);
                            }
                            );
                        }
                NoaEngine.Instance.CaptchaResponseImageCompleted -= new CaptchaResponseHandler(CaptchaRefreshClicked);
            }
            else
            {

                Dispatcher.BeginInvoke(() =>
                {
                    BitmapImage image = new BitmapImage();
                    MemoryStream ms = new MemoryStream(data);
                    image.SetSource(ms);
                    objSecurityCheck.captchaImg.ImageSource = image;
                    objSecurityCheck.overlayCanvas.Visibility = Visibility.Collapsed;
                    NoaEngine.Instance.CaptchaResponseImageCompleted -= new CaptchaResponseHandler(CaptchaRefreshClicked);
                }
                );
            }
        }


        private void captchaImg_ImageFailed(object sender, ExceptionRoutedEventArgs e)
        {
        }

        /// <summary>
        /// Starts the same captcha fetch as the service-tag path, marking a request as in progress
        /// until Captcharesponse runs.
        /// </summary>
        private void button3_Click(object sender, RoutedEventArgs e)
        {
            NoaEngine.Instance.CaptchaResponseImageCompleted += new CaptchaResponseHandler(Captcharesponse);
            m_bOperationInProgress = true;
            NoaEngine.Instance.RetrieveCaptcha();
        }

        /// <summary>
        /// Returns true when it has consumed the back key. It checks in this order: a pending
        /// request blocks it, an open captcha panel is closed through the unload reset, and an open
        /// tips grid is closed. Otherwise it clears the credentials and returns false.
        /// </summary>
        public bool HandleGoBack()
        {
            if (m_bOperationInProgress)
            {
                // Another operation already in progress, so ignore these gestures.
                return true;
            }
            if (m_captchaOpened)
            {
                FTUCreateAccount_UnLoaded(null, null);
                return true;
            }
            if (m_tipsOpened)
            {
                backButton_Click(null, null);
                return true;
            }
            email.Text = string.Empty;
            password.Password = string.Empty;
            Passwordtext.Text = string.Empty;
            return false;
        }

        /// <summary>
        /// Tapping the consent text toggles the check box. An indeterminate (null) state becomes
        /// ticked, because only an explicit true counts as ticked.
        /// </summary>
        private void RichText2_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (SmcCheckBox.IsChecked == true)
            {
                SmcCheckBox.IsChecked = false;
            }
            else
            {
                SmcCheckBox.IsChecked = true;
            }
        }

        //To refrain the text area from being cut while keypad appear on screen on password gotfocus event
        private void Password_GotFocus(object sender, RoutedEventArgs e)
        {
            // Builds a rectangle from the check box's margin offset and rendered size, and maps it
            // into the scroll viewer's coordinates. The viewer's height then becomes that
            // rectangle's top, so if the box maps to y=300 the viewer shrinks to 300 and can
            // scroll. SupressScrolling restores the height when the password field loses focus.
            scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
            GeneralTransform gt = passwordCheckBox.TransformToVisual(scrollViewer);
            var rect = new Rect(new Point(passwordCheckBox.Margin.Left, passwordCheckBox.Margin.Top), passwordCheckBox.RenderSize);
            var t_rect = gt.TransformBounds(rect);
            scrollViewer.Height = t_rect.Top;
        }
    }
}
