/*
 * Lets the user request a password reset by entering either an email address or a mobile number.
 * When a box loses focus, its value is validated. A valid value enables Next and disables the
 * other box, and an invalid non-empty value clears both boxes. Next subscribes to
 * NoaEngine.Instance.PasswordRecoveryCompleted, sets m_bOperationInProgress and calls
 * RecoverPassword with the filled field. The response handler clears the flag, queues UI updates
 * through the Dispatcher according to the returned error status, and unsubscribes. A null result
 * counts as success and sends the user back through the parent. HandleGoBack reports the
 * in-progress flag to the back-navigation logic.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Localization;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Dormevo.Sdk.UI;

namespace Nokia.Noa.Sdk.UI
{
    internal partial class PasswordRecoveryPage : UserControl, INavigation
    {
        /// <summary>
        /// Both validators return the string "Success" for valid input, and the focus handlers
        /// treat any other string as a failure.
        /// </summary>
        private ValidationUtils validationUtils = new ValidationUtils();
        /// <summary>
        /// Hosting container, used to navigate back and to take focus away from the text boxes.
        /// </summary>
        private ContainerPage m_parent;
        /// <summary>
        /// Set just before RecoverPassword is called and cleared as soon as the response arrives,
        /// so it is true only while a request is pending.
        /// </summary>
        private Boolean m_bOperationInProgress;

        public PasswordRecoveryPage(ContainerPage _parent)
        {
            InitializeComponent();

            m_parent = _parent;
        }

        /// <summary>
        /// Focus handlers are attached here. Calling email_LostFocus with nulls applies the normal
        /// rules to any text already present, so an empty form leaves Next disabled.
        /// </summary>
        private void ResetPassword_Loaded(object sender, RoutedEventArgs e)
        {
            Email.LostFocus += new RoutedEventHandler(email_LostFocus);
            Mobile.LostFocus += new RoutedEventHandler(mobile_LostFocus);
            NextButton.IsEnabled = false;
            // The overlay stays hidden until a request is sent.
            overlayCanvas.Visibility = System.Windows.Visibility.Collapsed;

            email_LostFocus(null,null);
        }

        /// <summary>
        /// A valid email enables Next and locks Mobile, so only one identifier can be active. If
        /// the email is invalid and Mobile has text, nothing changes and the mobile path stays in
        /// charge. If both boxes are empty, Next is disabled and both boxes are re-enabled. A
        /// non-empty invalid email shows an error and clears both boxes.
        /// </summary>
        private void email_LostFocus(object sender, RoutedEventArgs e)
        {
            string mailresult = validationUtils.ValidateText(Email.Text, TextType.Email);
            if (mailresult != "Success")
            {
                if (Mobile.Text == "")
                {
                    if (Email.Text == "")
                    {
                        NextButton.IsEnabled = false;
                        PreviousButton.IsEnabled = true;
                        Email.IsEnabled = true;
                        Mobile.IsEnabled = true;
                    }
                    else
                    {
                        MessageBox.Show(StringLibrary.wp7_error_createacc_emailinvalid_text, StringLibrary.wp7_error_createacc_emailinvalid_header, MessageBoxButton.OK);
                        Email.IsEnabled = true;
                        Mobile.IsEnabled = true;
                        Email.Text = String.Empty;
                        Mobile.Text = String.Empty;
                        NextButton.IsEnabled = false;
                    }
                }
            }
            else
            {
                NextButton.IsEnabled = true;
                Mobile.IsEnabled = false;
            }
        }

        /// <summary>
        /// Mirrors email_LostFocus with the two boxes swapped, then applies an extra length check.
        /// </summary>
        private void mobile_LostFocus(object sender, RoutedEventArgs e)
        { 
            string mobileresult = validationUtils.ValidateMobile(Mobile.Text);
            if (mobileresult != "Success")
            {
                if (Email.Text == "")
                {
                    if (Mobile.Text == "")
                    {
                        NextButton.IsEnabled = false;
                        PreviousButton.IsEnabled = true;
                        Email.IsEnabled = true;
                        Mobile.IsEnabled = true;
                    }
                    else
                    {
                        MessageBox.Show(StringLibrary.wp7_error_createacc_mobileinvalid);
                        Email.IsEnabled = true;
                        Mobile.IsEnabled = true;
                        Email.Text = String.Empty;
                        Mobile.Text = String.Empty;
                        NextButton.IsEnabled = false;
                    }
                }
            }
            else
            {
                NextButton.IsEnabled = true;
                Email.IsEnabled = false;
            }

            // This check runs even when ValidateMobile returned "Success". With Email empty,
            // "12345678" (8 characters) is rejected and both boxes are cleared, while "123456789"
            // passes. After the invalid branch above has cleared Mobile, its length is 0, so the
            // message is not shown twice.
            if ((Mobile.Text.Length < 9) && (Mobile.Text.Length > 0) && (Email.Text == ""))
            {
                MessageBox.Show(StringLibrary.wp7_error_createacc_mobileinvalid);
                Email.IsEnabled = true;
                Mobile.IsEnabled = true;
                Email.Text = String.Empty;
                Mobile.Text = String.Empty;
                NextButton.IsEnabled = false;
            }
        }

        /// <summary>
        /// Shows the progress overlay, subscribes to the completion event and sends one recovery
        /// request.
        /// </summary>
        private void NextButton_Click(object sender, RoutedEventArgs e)
        {
            // Guards against a click when both boxes are empty, for example after a handler has
            // cleared them.
            if (String.IsNullOrEmpty(Email.Text) && String.IsNullOrEmpty(Mobile.Text))
            {
                NextButton.IsEnabled = false;
                return;
            }

            PasswordprogressBar.Visibility = Visibility.Visible;
            PleaseWait.Visibility = Visibility.Visible;
            PasswordprogressBar.IsIndeterminate = true;
            overlayCanvas.Visibility = System.Windows.Visibility.Visible;
			
            // The handler is attached before RecoverPassword is called so it is in place whenever
            // the event fires. PasswordRecoverResponseEvent removes it again.
            NoaEngine.Instance.PasswordRecoveryCompleted += new NoaGenericResponseHandler(PasswordRecoverResponseEvent);

            // If both boxes hold text, the email wins and the mobile number is not sent.
            if (!(String.IsNullOrEmpty(Email.Text)))
            {
                m_bOperationInProgress = true;
                NoaEngine.Instance.RecoverPassword(Email.Text);
            }
            else if (!(String.IsNullOrEmpty(Mobile.Text)))
            {
                m_bOperationInProgress = true;
                NoaEngine.Instance.RecoverPassword(Mobile.Text);
            }
        }

        /// <summary>
        /// UI work here goes through Dispatcher.BeginInvoke rather than touching controls directly.
        /// The flag and the unsubscription are handled immediately, while the queued UI updates run
        /// later.
        /// </summary>
        public void PasswordRecoverResponseEvent(ErrorData data)
        {
            m_bOperationInProgress = false;

            // Queued for every response, so the overlay is hidden whatever the outcome.
            this.Dispatcher.BeginInvoke(() => { overlayCanvas.Visibility = System.Windows.Visibility.Collapsed; });
                
            // A null ErrorData means the request succeeded, and that case is handled in the else
            // branch at the end.
            if (null != data)
            {
                ErrorStatus errorReason = data.ClientErrorCode();

                // Invalid username
                if (ErrorStatus.E_INVALID_EMAIL_ADDRESS == errorReason)
                {
                    this.Dispatcher.BeginInvoke(() =>
                    {
                        PasswordprogressBar.Visibility = Visibility.Collapsed;
                        PleaseWait.Visibility = Visibility.Collapsed;
                        PasswordprogressBar.IsIndeterminate = false;

                        // When both boxes are filled, both messages are shown one after the other.
                        if (!(String.IsNullOrEmpty(Email.Text)))
                        {
                            MessageBox.Show(StringLibrary.wp7_error_forgotpwd_noacc_email);
                        }
                        if (!(String.IsNullOrEmpty(Mobile.Text)))
                        {
                            MessageBox.Show(StringLibrary.wp7_error_forgotpwd_noacc_mobile);
                        }
                    }
                    );
                }
                else if (ErrorStatus.E_INAVLID_PHONE_NUMBER == errorReason)
                {
                    this.Dispatcher.BeginInvoke(() =>
                    {
                        PasswordprogressBar.IsIndeterminate = false;
                        PleaseWait.Visibility = Visibility.Collapsed;

                        if (!(String.IsNullOrEmpty(Email.Text)))
                        {
                            MessageBox.Show(StringLibrary.wp7_error_forgotpwd_noacc_email);
                        }
                        if (!(String.IsNullOrEmpty(Mobile.Text)))
                        {
                            MessageBox.Show(StringLibrary.wp7_error_forgotpwd_noacc_mobile);
                        }
                    }
                    );
                }
                // limit
                else if (errorReason == ErrorStatus.E_SMS_SENDING_FAILED)
                {
                    // On a send failure the page is fully reset and the user is taken back to the
                    // previous page.
                    this.Dispatcher.BeginInvoke(() =>
                    {
                        PasswordprogressBar.Visibility = Visibility.Collapsed;
                        PasswordprogressBar.IsIndeterminate = false;
						PleaseWait.Visibility = Visibility.Collapsed;
                        PreviousButton.IsEnabled = true;
                        Email.IsEnabled = true;
                        Mobile.IsEnabled = true;
                        Email.Text = "";
                        Mobile.Text = "";
                        overlayCanvas.Visibility = System.Windows.Visibility.Collapsed;
                        MessageBox.Show(StringLibrary.wp7_error_changepwd_maxlimit);
                        m_parent.GoBack();
                    }
                    );
                }
                else if (errorReason == ErrorStatus.E_EMAIL_SENDING_FAILED)
                {
                    this.Dispatcher.BeginInvoke(() =>
                    {
                        PasswordprogressBar.Visibility = Visibility.Collapsed;
                        PasswordprogressBar.IsIndeterminate = false;

                        PleaseWait.Visibility = Visibility.Collapsed;
                        PreviousButton.IsEnabled = true;
                        Email.IsEnabled = true;
                        Mobile.IsEnabled = true;
                        Email.Text = String.Empty;
                        Mobile.Text = String.Empty;
                        overlayCanvas.Visibility = System.Windows.Visibility.Collapsed;
                        MessageBox.Show(StringLibrary.wp7_error_changepwd_maxlimit);
                        m_parent.GoBack();
                    }
                    );
                }
                else if (errorReason == ErrorStatus.E_S_NETWORK_UNAVAILABLE)
                {
                    // Entered text is kept but Next is disabled. It becomes enabled again only
                    // when a box next loses focus with valid input.
                    this.Dispatcher.BeginInvoke(() =>
                    {
                        PasswordprogressBar.Visibility = Visibility.Collapsed;
                        PasswordprogressBar.IsIndeterminate = false;

                        PleaseWait.Visibility = Visibility.Collapsed;
                        NextButton.IsEnabled = false;
                        MessageBox.Show(StringLibrary.wp7_error_general_connectionerror02);
                    }
                    );
                }
                // time out
                else if (errorReason == ErrorStatus.E_TIMEOUT)
                {
                    // Clears both boxes but leaves their enabled state as it was.
                    this.Dispatcher.BeginInvoke(() =>
                    {
                        PasswordprogressBar.Visibility = Visibility.Collapsed;
                        PasswordprogressBar.IsIndeterminate = false;

                        PleaseWait.Visibility = Visibility.Collapsed;
                        Email.Text = String.Empty;
                        Mobile.Text = String.Empty;
                        MessageBox.Show(StringLibrary.wp7_error_general_networkerror);
                    }
                    );
                }
                // unknown error
                else if (errorReason == ErrorStatus.E_UNKNOWN_ERROR)
                {
                    // These last branches only clear the boxes and show a message. Error codes not
                    // listed here get no UI update apart from the overlay.
                    this.Dispatcher.BeginInvoke(() =>
                    {
                        Email.Text = String.Empty;
                        Mobile.Text = String.Empty;
                        MessageBox.Show(StringLibrary.wp7_error_general_connectionerror01);
                    }
                    );
                }
                else if (errorReason == ErrorStatus.E_NOT_AUTHORIZED)
                {
                    this.Dispatcher.BeginInvoke(() =>
                    {
                        Email.Text = String.Empty;
                        Mobile.Text = String.Empty;
                        MessageBox.Show(StringLibrary.wp7_error_signin_credentials_text, StringLibrary.wp7_error_signin_credentials_header, MessageBoxButton.OK);
                    }
                    );
                }
                else if (errorReason == ErrorStatus.E_INVALID_MESSAGE_FORMAT)
                {
                    this.Dispatcher.BeginInvoke(() =>
                    {
                        Email.Text = String.Empty;
                        Mobile.Text = String.Empty;
                        MessageBox.Show(StringLibrary.wp7_error_signin_credentials_text, StringLibrary.wp7_error_signin_credentials_header, MessageBoxButton.OK);
                    }
                    );
                }
            }
            else
            {
                // Success: the page is reset, a confirmation is shown and the parent navigates
                // back.
                this.Dispatcher.BeginInvoke(() =>
                {
                    PasswordprogressBar.Visibility = Visibility.Collapsed;
                    PasswordprogressBar.IsIndeterminate = false;

					PleaseWait.Visibility = Visibility.Collapsed;
                    NextButton.IsEnabled = false;
                    PreviousButton.IsEnabled = true;
                    Email.IsEnabled = true;
                    Mobile.IsEnabled = true;
                    overlayCanvas.Visibility = System.Windows.Visibility.Collapsed;
                    Email.Text = "";
                    Mobile.Text = "";
                    MessageBox.Show(StringLibrary.wp7_sso_pwd_reset_text, StringLibrary.wp7_sso_pwd_reset_header, MessageBoxButton.OK);
                    m_parent.GoBack();
                }
                );
            }
            // A new delegate over the same method and target compares equal, so this removes the
            // subscription added by NextButton_Click. It runs for every outcome, before the queued
            // UI work executes.
            NoaEngine.Instance.PasswordRecoveryCompleted -= new Nokia.Noa.Sdk.Core.NoaGenericResponseHandler(PasswordRecoverResponseEvent);
        }

        /// <summary>
        /// Resets the fields and controls before leaving, so the page is clean if it is shown
        /// again.
        /// </summary>
        private void PreviousButton_Click(object sender, RoutedEventArgs e)
        {
            PreviousButton.IsEnabled=true;
            Email.IsEnabled=true;
            Mobile.IsEnabled=true;
            overlayCanvas.Visibility = System.Windows.Visibility.Collapsed;
            Email.Text = "";
            Mobile.Text = "";
            m_parent.GoBack();
        }

        /// <summary>
        /// Enter, and also Decimal in the mobile box, moves focus to the parent. The resulting
        /// LostFocus runs the same validation as tapping elsewhere.
        /// </summary>
        private void TextKeyUp(object sender, KeyEventArgs e)
        {
            if ((sender as TextBox) == Email)
            {
                if (e.Key == System.Windows.Input.Key.Enter)
                {
                    this.m_parent.Focus();
                }
            }

            if ((sender as TextBox) == Mobile)
            {
                if (e.Key == System.Windows.Input.Key.Enter || e.Key == System.Windows.Input.Key.Decimal)
                {
                    this.m_parent.Focus();
                }
            }
        }

        /// <summary>
        /// Restores the default control state and clears input whenever the control is unloaded.
        /// </summary>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            PreviousButton.IsEnabled = true;
            Email.IsEnabled = true;
            Mobile.IsEnabled = true;
            overlayCanvas.Visibility = System.Windows.Visibility.Collapsed;
            Email.Text = "";
            Mobile.Text = "";
        }

        /// <summary>
        /// Returns true only while a recovery request is pending, letting the caller block back
        /// navigation until the response arrives.
        /// </summary>
        public bool HandleGoBack()
        {
            // If request already in progress, return.
            if (m_bOperationInProgress)
            {
                return true;
            }

            return false;
        }
    }
}
