#define ENABLE_NAC_LOGGING

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Text.RegularExpressions;
using Microsoft.Phone.Info;
using Microsoft.Phone.Shell;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Localization;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.Utilities.NAC;
using Nokia.Noa.Sdk.ViewModel;
using Nokia.Dormevo.Sdk.ViewModel;

namespace Nokia.Noa.Sdk.View
{
    /// <summary>
    /// Account creation view contains all the ui element require to create the account
    /// </summary>
    internal partial class CreateAccount : UserControl, INavigation
    {
        private readonly SecurityCheck _objSecurityCheck;
        private readonly ContainerPage _parent;
        private readonly ValidationUtils _vu;
        private readonly CreateAccountViewModel _viewModel;
        private ApplicationBarIconButton _signInButton;
        private string _fieldToBeFocussed;

        /// <summary>
        /// Height of scroll bar
        /// </summary>
        private double scrollHeight = 0;

        /// <summary>
        /// Holds the status of Hardware service tag
        /// </summary>
        private bool _isHWServiceTagAvailable;

        /// <summary>
        /// Check DOB is set or not
        /// </summary>
        private bool _dobSet = false;

        /// <summary>
        /// Checks whether the DOB will be navigated or not.
        /// </summary>
        private bool _navigateToDOBPage = false;

        /// <summary>
        /// Is captcha to be kept reloaded on orientation change (during user registration)
        /// </summary>
        private bool _retainCaptcha;

        /// <summary>
        /// Initializes the view.
        /// </summary>
        /// <param name="parent">The parent.</param>
        internal CreateAccount(ContainerPage parent)
        {
            // Initialization of the UI
            InitializeComponent();
            _parent = parent;
            _vu = new ValidationUtils();
            _objSecurityCheck = new SecurityCheck(_parent);
            // A captcha entered in the security check starts account creation through
            // CaptchaHandler.
            _objSecurityCheck.CaptchaRetrieved += CaptchaHandler;

            if ((_parent.DataContext as MasterViewModel) != null)
            {
                DataContext = _viewModel = (_parent.DataContext as MasterViewModel).CreateAccountInfo;
            }

            // The captcha state lives in the view model, so a control rebuilt after a reload
            // starts with the captcha showing if it was open.
            if (_viewModel.IsCaptchaOpened)
            {
                _objSecurityCheck.Visibility = Visibility.Visible;
                FullContent.Visibility = Visibility.Collapsed;
            }

            //If hardware service tag is available, show TipsAndOffer and SMC to user
            if (_isHWServiceTagAvailable)
            {
                SetSmcGridStatus();
            }

            AdjustFontSizeBasedOnResolution();
        }

        #region Interface Impl

        /// <summary>
        /// Called by master page when User pressed hardware Back button
        /// </summary>
        /// <returns></returns>
        public bool HandleGoBack()
        {

            if (!_viewModel.IsOperationInProgress)
            {
                //remove the captcha if open
                if (_viewModel.IsCaptchaOpened)
                {
                    // HandleGoBack on the security check returning false means it did not consume
                    // Back. The captcha is then closed but kept, so the next create tap reuses it
                    // without fetching.
                    if (_objSecurityCheck != null && !_objSecurityCheck.HandleGoBack())
                    {
                        _retainCaptcha = true;
                        RemoveCaptchaUi();
                        UpdateBinding();
                    }
                    // Back is consumed whenever the captcha was open, whether or not the captcha
                    // closed.
                    return true;
                }
                //close the tips and offers.
                if (_viewModel.IsTipsOpened)
                {
                    OnTipsAndOffersCloseButtonClick(null, null);
                    return true;
                }

                _viewModel.UserName = string.Empty;
            }

            // True tells the master page that Back was handled. While an operation runs Back is
            // always swallowed. Otherwise it is passed on after the user name is cleared.
            return _viewModel.IsOperationInProgress;
        }

        /// <summary>
        /// Called by master page when the View is reloaded due to orientation
        /// change on name page.
        /// </summary>
        public void HandleUiReloaded()
        {
            //If Captcha is open update all Elements using the singleton security check object and resetting them
            if (_viewModel.IsCaptchaOpened)
            {
                _objSecurityCheck.HandleUiReloaded();
            }
            else
            {
                // Once the view is reloaded the date picker round trip is over, so the next unload
                // must tear down normally.
                if (_navigateToDOBPage) _navigateToDOBPage = false;

                InitializeApplicationBar();

                // FocussedFieldName is written by CheckFocus into the view model, which outlives
                // this control. This lets the field focused before the orientation change be
                // focused again.
                if (string.IsNullOrEmpty(_viewModel.FocussedFieldName))
                {
                    DeActivateScrollBar();
                }
                else if (_viewModel.FocussedFieldName == Email.Name)
                {
                    Email.Focus();
                }
                else if (_viewModel.FocussedFieldName == PasswordTextBox.Name)
                {
                    PasswordTextBox.Focus();
                }
                else if (_viewModel.FocussedFieldName == PasswordMaskedBox.Name)
                {
                    PasswordMaskedBox.Focus();
                }
            }

            // The tray keeps the chrome colour while the tips overlay is open, matching
            // OnTipsLinkClick.
            if (TipsGrid.Visibility == Visibility.Visible)
            {
                SystemTray.SetBackgroundColor(_parent, (Color)Resources["PhoneChromeColor"]);
            }

            else
            {
                SystemTray.SetBackgroundColor(_parent, (Color)Application.Current.Resources["PhoneBackgroundColor"]);
                SystemTray.SetForegroundColor(_parent, (Color)Application.Current.Resources["PhoneForegroundColor"]);
            }
            
            _parent.ApplicationBar.BackgroundColor = (Color)Application.Current.Resources["PhoneChromeColor"];
        }

        #endregion

        #region UI Event Handlers

        /// <summary>
        /// Called when User Control is loaded. Initializes applicationBar and label button size
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Details.</param>
        private void OnPageLoaded(object sender, RoutedEventArgs e)
        {
            InitializeApplicationBar();

            // Each load starts without a retained captcha, so only an open captcha
            // (IsCaptchaOpened) is reused.
            _retainCaptcha = false;

            GetHardWareServiceTag();

            if (_isHWServiceTagAvailable)
            {
                SetTipsAndOffersText();

                RefreshAllLinks();

                SMCAndContextGrid.Visibility = Visibility.Visible;
            }
            else
            {
                SMCAndContextGrid.Visibility = Visibility.Collapsed;
            }

            if (!_viewModel.IsCaptchaOpened)
            {
                _objSecurityCheck.Visibility = Visibility.Collapsed;
                FullContent.Visibility = Visibility.Visible;
            }
            else
            {
                // A captcha that was open before the reload is shown again without a new fetch.
                InitializeCaptchaUi(false);
            }


            // Detached in OnPageUnloaded, except while the date picker is open.
            DeviceStatus.KeyboardDeployedChanged += OnKeyboardDeployedChanged;

            if (_viewModel.IsTipsOpened)
            {
                OnTipsLinkClick(null, null);
            }

            Visibility isVisible = (Visibility)Resources["PhoneLightThemeVisibility"];
            if (isVisible == Visibility.Visible)
            {
                _parent.ApplicationBar.ForegroundColor = System.Windows.Media.Colors.Black;
            }
            else
            {
                _parent.ApplicationBar.ForegroundColor = System.Windows.Media.Colors.White;
            }

            // The hint covers the password fields only while no password is entered.
            PasswordHintBox.Visibility = string.IsNullOrEmpty(_viewModel.Password) ? Visibility.Visible : Visibility.Collapsed;

            SystemTray.SetBackgroundColor(_parent, (Color)Application.Current.Resources["PhoneBackgroundColor"]);
            SystemTray.SetForegroundColor(_parent, (Color)Application.Current.Resources["PhoneForegroundColor"]);
            _parent.ApplicationBar.BackgroundColor = (Color)Application.Current.Resources["PhoneChromeColor"];

            LayoutRoot.UpdateLayout();
            // The scroll bar appears once the content comes within 15 of the page height. For a
            // page height of 800, an extent of 785 or more shows it.
            if (scrollViewer.ExtentHeight >= _parent.pageHeightAsPerResolution - 15)
            {
                scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
                scrollViewer.Height = _parent.pageHeightAsPerResolution;
            }
        }

        /// <summary>
        /// Called when user Control is unloaded. Removes the event handling for ApplicationBar.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Details.</param>
        private void OnPageUnloaded(object sender, RoutedEventArgs e)
        {
            // Opening the date picker unloads this control. Teardown is skipped then, so the app
            // bar, its handler and the view model state survive the return.
            if (!_navigateToDOBPage)
            {
                _parent.ApplicationBar.IsVisible = false;
                if (_signInButton != null)
                {
                    _signInButton.Click -= OnSignInButtonClick;
                }
                _signInButton = null;
                DeviceStatus.KeyboardDeployedChanged -= OnKeyboardDeployedChanged;
                _viewModel.ResetUiElements(false, false);
            }
        }

        /// <summary>
        /// DOB picker's value changed event. This will set the value ui element in user control.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Details.</param>
        private void DatePicker_ValueChanged(object sender, Microsoft.Phone.Controls.NoA.DateTimeValueChangedEventArgs e)
        {
            if (e.NewDateTime != null)
            {
                // A date counts as set only when the picker holds a value. A null NewDateTime
                // leaves the flag as it was.
                if (DOBPicker.Value.HasValue)
                {
                    _dobSet = true;
                }
                else
                {
                    _dobSet = false;
                }
            }
            // Queued so the button update runs after the picker has finished. It is skipped while
            // the app bar button is not yet set up.
            Dispatcher.BeginInvoke(() =>
            {
                //Update binding to enable/disable the SignInButton
                if (_signInButton != null)
                {
                    UpdateBinding();
                }
            });

        }

        /// <summary>
        /// When clicked pops up message box
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DOB_Why_Tap(object sender, GestureEventArgs e)
        {
            NacLogger.Log("use_whycrt", null);

            MessageBox.Show(StringLibrary.A242, StringLibrary.A237, MessageBoxButton.OK);

        }

        #region ApplicationBar

        /// <summary>
        /// Set the application bar for already sign-in view.
        /// </summary>
        private void InitializeApplicationBar()
        {
            _parent.ApplicationBar.IsVisible = true;
            // The button is fetched and its Click attached only once per load. OnPageUnloaded sets
            // it back to null.
            if (_signInButton == null)
            {
               _signInButton = _parent.ApplicationBar.Buttons[0] as ApplicationBarIconButton;
               if (_signInButton != null)
               {
                   if (_isHWServiceTagAvailable)
                   {
                       _signInButton.Text = StringLibrary.A132;//Using captcha = false
                   }
                   else
                   {
                       _signInButton.Text = StringLibrary.A255;//Using captcha = True
                   }

                   _signInButton.Click += OnSignInButtonClick;
               }

               
            }

            if (_signInButton != null)
            {
                if (!_viewModel.IsOperationInProgress)
                {
                    // The button is enabled only when a user name is entered, the password has at
                    // least 6 characters, a date of birth has been picked and no operation is
                    // running. For example, "abcde" keeps it disabled.
                    _signInButton.IsEnabled = !(string.IsNullOrEmpty(_viewModel.UserName)
                                                || string.IsNullOrEmpty(_viewModel.Password)
                                                || _viewModel.Password.Length < ValidationUtils.MinimumPasswordLength || !(_dobSet));
                }
                else
                {
                    _signInButton.IsEnabled = false;
                }
            }

            // Only the create button is kept. A second button, if present, is removed.
            if (_parent.ApplicationBar.Buttons.Count == 2)
            {
                _parent.ApplicationBar.Buttons.RemoveAt(1);
            }

        }

        /// <summary>
        /// This gets called when user click create account from signIp view.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Details.</param>
        private void OnSignInButtonClick(object sender, EventArgs e)
        {
            Utilities.Logger.Log(this, "Start : UseCase : CreateAccount");

            // Moving focus off the text fields lets DeActivateScrollBar, which the validators
            // call, reset the scroll position. It does nothing while a TextBox or PasswordBox has
            // focus.
            _parent.Focus();

            if (!IsEmailIdValid(_viewModel.UserName)) return;

            // Check whether whether the email is ovi or nokiamail
            Match iMatch = Regex.Match(Email.Text.Trim(), "@(ovi|nokiamail).com", RegexOptions.IgnoreCase);
            if (iMatch.Success)
            {
                Dictionary<string, string> _list = new Dictionary<string, string>();
                _list.Add("pro_regret_email_domain", Email.Text.Contains("ovi") ? "ovi" : "nokiamail");
                NacLogger.Log("pro_regret", _list);
                _viewModel.UserExistsEmail = _viewModel.UserName;
                _parent.UpdateView(NoaUiInternal.SignInUserExists);
                return;
            }
            
            if (!IsPasswordValid(_viewModel.Password, _viewModel.UserName)) return;
            if (!IsValidDateOfBirth(_viewModel.UserDateOfBirth)) return;

            if (_signInButton != null)
            {
                // Disabled before the request starts, so the create command cannot be started
                // again while it runs.
                _signInButton.IsEnabled = false;
            }

            _parent.Focus();

            if (_isHWServiceTagAvailable)
            {
                // Subscribed before CreateAccount so a completion raised at once is not missed.
                _viewModel.RegistrationCompleted += OnAccountCreationCompleted;

                _viewModel.ProgressBarMessage = StringLibrary.A184;

                _viewModel.CreateAccount(_viewModel.IsSmcCheckBoxChecked, null);
                
            }
            else
            {
                _viewModel.ProgressBarMessage = StringLibrary.A187;//Starting Account Creation ...

                // A captcha that is already open or retained is shown again without a new fetch.
                // Otherwise one is fetched first, and the error handler detaches itself after its
                // single result.
                if (_viewModel.IsCaptchaOpened || _retainCaptcha)
                {
                    InitializeCaptchaUi(false);
                }
                else
                {
                    _objSecurityCheck.CaptchaError += CaptchaErrorHandler;
                    _objSecurityCheck.RetrieveCaptcha();
                }
            }
        }

        /// <summary>
        /// Handles the result of the captcha retrieval. Shows the captcha UI on success,
        /// otherwise returns to the account creation fields.
        /// </summary>
        /// <param name="data">Error data, null on success</param>
        private void CaptchaErrorHandler(ErrorData data)
        {
            _objSecurityCheck.CaptchaError -= CaptchaErrorHandler;
            // Null means the captcha arrived. Any error data returns the user to the form with the
            // operation flag cleared, so the button can be re-enabled.
            if (data == null)
            {
                InitializeCaptchaUi(false);
            }
            else
            {
                FullContent.Visibility = Visibility.Visible;
                _objSecurityCheck.Visibility = Visibility.Collapsed;
                _viewModel.IsOperationInProgress = false;
                UpdateBinding();
            }
        }

        /// <summary>
        /// Navigates back when the cancel button is clicked.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Details.</param>
        private void OnCancelButtonClick(object sender, EventArgs e)
        {
            _parent.GoBack(false);
        }
        #endregion

        

        /// <summary>
        /// Checks whether the username is valid or not.
        /// </summary>
        /// <param name="emailId"></param>
        /// <returns></returns>
        internal bool IsEmailIdValid(string emailId)
        {
            DeActivateScrollBar();

            // Empty input fails without a message. The create button is disabled in that case.
            if (String.IsNullOrEmpty(emailId)) return false;

            if (emailId.Contains(" ") || String.IsNullOrWhiteSpace(emailId))
            {
                MessageBox.Show(StringLibrary.A104, StringLibrary.A103, MessageBoxButton.OK);
                return false;
            }
            
                // ValidateText reports a pass with the exact string "Success". Any other result is
                // treated as invalid.
                if (_vu.ValidateText(_viewModel.UserName, TextType.Email) != "Success")
                {
                    MessageBox.Show(StringLibrary.A104, StringLibrary.A103, MessageBoxButton.OK);
                    return false;
                }
            

            return true;

        }

        /// <summary>
        /// Checks whether the password is valid or not.
        /// </summary>
        /// <param name="password"></param>
        /// <param name="userName"></param>
        /// <returns></returns>
        internal bool IsPasswordValid(string password, string userName)
        {

            DeActivateScrollBar();

            // Too short or empty returns false without a message. The create button is only
            // enabled at six or more characters anyway.
            if (String.IsNullOrEmpty(password) || password.Length < ValidationUtils.MinimumPasswordLength) return false; //ValidationUtils.ValidatePassword provides the same validation

            //Check against predetermined invalid sequences

            var hasInvalidCharacter = Regex.IsMatch(password, "[/\\\\<>*`| ']");
            // Rejects two or more dots in a row, so "ab..cd" fails while "a.b.c" passes.
            var hasDotSequence = Regex.IsMatch(password, "\\.{2,}?");
            if (hasInvalidCharacter || hasDotSequence)
            {
                MessageBox.Show(StringLibrary.A123, StringLibrary.A122, MessageBoxButton.OK);
                return false;
            }

            //Check if the password is same as the username
            if (password.Equals(userName))
            {
                MessageBox.Show(StringLibrary.A143, StringLibrary.A144, MessageBoxButton.OK);
                return false;
            }

            return true;

        }

        /// <summary>
        /// This method is used to check the date picker we should not select any future DOB.
        /// </summary>
        /// <param name="dateTime">DOB of the user</param>
        /// <returns>True is date of birth is ok else False.</returns>
        internal bool IsValidDateOfBirth(DateTime? dateTime)
        {
            if (!dateTime.HasValue) return false;
            if (dateTime.HasValue)
            {
                // Only the date parts are compared, so today's date is accepted and only a
                // strictly later day is rejected.
                if (dateTime.Value.Date > DateTime.Now.Date)
                {
                    NacLogger.Log("use_regfdob", null);
                    MessageBox.Show(StringLibrary.A254, StringLibrary.A114, MessageBoxButton.OK);
                    return false;
                }
            }
            return true;

        }

        /// <summary>
        /// Called when User Taps on T&amp;C link in Consent Text field. Clears the entered
        /// credentials and shows the terms view.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Details.</param>
        private void OnTosLinkClick(object sender, RoutedEventArgs e)
        {
            // Both credentials are cleared before the terms view is shown. The hint is shown again
            // because the password is now empty.
            _viewModel.UserName = string.Empty;
            _parent.UpdateView(NoaUiInternal.WeCare);

            _viewModel.Password = string.Empty;
            PasswordHintBox.Visibility = Visibility.Visible;
        }

        #region Consent Text,Tips And Offer and SMC

        /// <summary>
        /// This method sets the consent text according to the language.
        /// </summary>
        private void SetTipsAndOffersText()
        {
            var iConsent = StringLibrary.A234;

            // A234 and A196 must contain "{0}". Without it, Split returns one element and words[1]
            // throws. Example: "Send me {0} now" gives "Send me" and "now" around the link.
            var words = Regex.Split(iConsent, "\\{0\\}");

            PleaseSendMe.Text = NokiaWillSendMe.Text = words[0].TrimEnd(' '); //TrimEnd Used for JP Languages
            if (!string.IsNullOrEmpty(words[1]))
            {
                PleaseSendMe1.Text = NokiaWillSendMe1.Text = words[1].TrimStart(' ');//TrimStrat used for JP Languages
            }

            var iConsentText = StringLibrary.A196;
            var consentWords = Regex.Split(iConsentText, "\\{0\\}");
            ConsentText.Text = consentWords[0];
            if (!string.IsNullOrEmpty(consentWords[1]))
            {
                ConsentText1.Text = consentWords[1];
            }
        }

        /// <summary>
        /// Changes the visibility of the SMCGrid, according to the consenttype value
        /// and checks the state of _isHWServiceTagAvailable to enable or disable the SMCAndContextGrid
        /// </summary>
        private void SetSmcGridStatus()
        {
            if (_viewModel.ConsentTypeValue == ConsentType.Implicit)
            {
                //visibility of implicit grid will be visible
                SMCGridImplicit.Visibility = Visibility.Visible;
                SMCGridExplicit.Visibility = Visibility.Collapsed;
            }
            else
            {
                //visibility of explicit grid will be visible
                SMCGridImplicit.Visibility = Visibility.Collapsed;
                SMCGridExplicit.Visibility = Visibility.Visible;
                // Explicit consent presets the check box from the consent type. Any other explicit
                // value leaves its current state.
                if (_viewModel.ConsentTypeValue == ConsentType.Preticked)
                {
                    _viewModel.IsSmcCheckBoxChecked = true;
                }
                else if (_viewModel.ConsentTypeValue == ConsentType.Unticked)
                {
                    _viewModel.IsSmcCheckBoxChecked = false;
                }
            }
        }  

        /// <summary>
        /// This method refreshes all the links in this control.
        /// This is being specifically called in case of theme change 
        /// so that the hyperLinks can be aligned with the theme
        /// </summary>
        private void RefreshAllLinks()
        {
            Visibility isVisible = (Visibility)Resources["PhoneLightThemeVisibility"];
            if (isVisible == Visibility.Visible)
            {
                // Link colours follow the theme: black on a light theme, white on a dark one.
                TipsLink1.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black);
                TipsLink2.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black);
                TosLink.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black);
            }
            else
            {
                TipsLink1.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);
                TipsLink2.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);
                TosLink.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);
            }
        }

        #endregion Consent Text,Tips and offers And SMC

        #region Captcha

        /// <summary>
        /// This method initializes the Captcha UI and updates it accordingly and also retrieves the captcha (If Required)
        /// </summary>
        private void InitializeCaptchaUi(bool refreshCaptcha = true)
        {
            // The create button's Click is detached while the captcha is shown.
            // RemoveCaptchaUi(true) reattaches it, which keeps the handler attached at most once.
            if (_signInButton != null)
            {
                _signInButton.Click -= OnSignInButtonClick;
            }
            // The captcha control is removed before it is added. Adding an element that already
            // has a parent throws, and adding it again also places it last, above FullContent in
            // the grid.
            if (LayoutRoot.Children.Contains(_objSecurityCheck))
            {
                LayoutRoot.Children.Remove(_objSecurityCheck);
            }
            LayoutRoot.Children.Add(_objSecurityCheck);
            if (refreshCaptcha)
            {
                _objSecurityCheck.CaptchaText.Text = string.Empty;
                _objSecurityCheck.RetrieveCaptcha();
            }
            FullContent.Visibility = Visibility.Collapsed;
            _objSecurityCheck.Visibility = Visibility.Visible;
            // HandleGoBack, HandleUiReloaded, OnPageLoaded and the constructor all read this flag
            // to decide whether the captcha is on screen.
            _viewModel.IsCaptchaOpened = true;
        }

        /// <summary>
        /// This method removes the Captcha UI , adds the Required UI and resets the ApplicationBar buttons
        /// </summary>
        /// <param name="initializeButtonEvents"></param>
        private void RemoveCaptchaUi(bool initializeButtonEvents = true)
        {
            // Pass false only when the view is about to be left. Otherwise the button would stay
            // without a Click handler.
            if (initializeButtonEvents)
            {
                if (_signInButton != null)
                {
                    _signInButton.Click += OnSignInButtonClick;
                    _signInButton.Text = StringLibrary.A255;
                }
            }
            FullContent.Visibility = Visibility.Visible;
            _objSecurityCheck.Visibility = Visibility.Collapsed;
            if (LayoutRoot.Children.Contains(_objSecurityCheck))
            {
                LayoutRoot.Children.Remove(_objSecurityCheck);
            }
            _viewModel.IsCaptchaOpened = false;
        }

        #endregion Captcha

        #region Focus

        /// <summary>
        /// checks which Textbox is focussed and updates the ViewModel accordingly.
        /// </summary>
        private void CheckFocus()
        {
            var focusedTextBox = FocusManager.GetFocusedElement() as TextBox;
            var focusedPasswordBox = FocusManager.GetFocusedElement() as PasswordBox;

            if (focusedTextBox != null)
            {
                _viewModel.FocussedFieldName = focusedTextBox.Name;
            }
            else if (focusedPasswordBox != null)
            {
                _viewModel.FocussedFieldName = focusedPasswordBox.Name;
            }
            else
            {
                // No text field focused is stored as an empty name, which HandleUiReloaded treats
                // as "reset the scroll".
                _viewModel.FocussedFieldName = string.Empty;
            }
        }

        /// <summary>
        /// Handles KeyUp event for Email/Password Boxes.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Details.</param>
        private void OnTextKeyUp(object sender, KeyEventArgs e)
        {
            // Enter in the e-mail field moves on to the password field. Enter in a password field
            // moves focus off the form, which closes the software keyboard.
            if (e.Key == Key.Enter)
            {
                if ((sender as TextBox) == Email)
                {
                    OnPasswordHintBoxFocus(null, null);
                }
                else
                {
                    _parent.Focus();
                }
            }
        }

        /// <summary>
        /// Handles the event when keyboard is deployed or disposed
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Details.</param>
        private void OnKeyboardDeployedChanged(object sender, EventArgs e)
        {
            if (DeviceStatus.IsKeyboardDeployed)
            {
                Dispatcher.BeginInvoke(DeActivateScrollBar);
            }
        }

        /// <summary>
        /// Resets the scroll viewer to the top and to the page height when no text field has the focus.
        /// </summary>
        private void DeActivateScrollBar()
        {
            var focusedTextBox = FocusManager.GetFocusedElement() as TextBox;
            var focusedPasswordBox = FocusManager.GetFocusedElement() as PasswordBox;

            if (focusedTextBox == null && focusedPasswordBox == null)
            {
                scrollViewer.ScrollToVerticalOffset(0);

                LayoutRoot.UpdateLayout();
                if (scrollViewer.ExtentHeight >= _parent.pageHeightAsPerResolution - 15)
                {
                    scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
                }
                scrollViewer.Height = _parent.pageHeightAsPerResolution;
            }
        }

        /// <summary>
        /// Activates the vertical scroll bar and resizes the scroll viewer so that the focused field stays visible.
        /// </summary>
        private void ActivateScrollBar()
        {
            scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;

            var iFocused = FocusManager.GetFocusedElement() as TextBox;
            // PasswordTextBox is a TextBox, so the visible password field also takes this branch.
            // Only the masked PasswordBox reaches the else branch.
            if (iFocused != null)
            {
                // A height of 0 means none has been computed yet. After the first TextBox focus
                // the value is cached, and later TextBox focuses reuse it.
                if (scrollHeight == 0)
                {
                    var iTransform = Email.TransformToVisual(scrollViewer);
                    var iRect = iTransform.TransformBounds(new Rect(new Point(Email.Margin.Left, Email.Margin.Top + 30),
                                                                    Email.RenderSize));
                    //this is the expected height on this page
                    scrollHeight = iRect.Bottom;
                    if (scrollViewer.ExtentHeight - _parent.pageHeightAsPerResolution > 0)
                    {
                        scrollViewer.MinHeight = _parent.minScrollHeightOnUserFieldFocus;
                        // The viewer shrinks by how far the content overflows the page. Example:
                        // field bottom 500, extent 900, page 800 gives 500 − 100 = 400, bounded
                        // below by MinHeight.
                        scrollViewer.Height = scrollHeight - scrollViewer.ExtentHeight + _parent.pageHeightAsPerResolution;
                        scrollHeight = scrollViewer.Height;
                    }
                    else
                    {
                        scrollViewer.MinHeight = _parent.minScrollHeightOnUserFieldFocus;
                        scrollViewer.Height = scrollHeight;
                    }
                }
            }
            else
            {
                var iTransform = ShowPasswordCheckBox.TransformToVisual(scrollViewer);
                var iRect = iTransform.TransformBounds(new Rect(new Point(ShowPasswordCheckBox.Margin.Left, ShowPasswordCheckBox.Margin.Top),
                                                                ShowPasswordCheckBox.RenderSize));

                //this is the expected height on this page
                scrollHeight = iRect.Bottom;
                if (scrollViewer.ExtentHeight - _parent.pageHeightAsPerResolution > 0)
                {
                    scrollViewer.MinHeight = _parent.minScrollHeightOnPasswordFieldFocus - 35;
                    scrollViewer.Height = scrollHeight - scrollViewer.ExtentHeight + _parent.pageHeightAsPerResolution;
                    scrollViewer.Height = scrollHeight;
                }
                else
                {
                    scrollViewer.MinHeight = _parent.minScrollHeightOnPasswordFieldFocus - 35;
                    scrollViewer.Height = scrollHeight - 60;
                    scrollViewer.Height = scrollHeight;
                }
            }
        }
        #endregion Focus

        #region Text-Update

        /// <summary>
        /// Called when fields text is changed. This will update view model.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Details.</param>
        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateBinding();
        }

        /// <summary>
        /// Called when Password field is changed. This will update view model.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Details.</param>
        private void OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            UpdateBinding();
        }

        /// <summary>
        /// Copy the new values made on user interface code behind object
        /// </summary>
        private void UpdateBinding()
        {
            // Only the focused field's binding is pushed, so the view model holds its text on
            // every keystroke rather than after focus leaves.
            BindingExpression iBindingExpression = null;

            var iTextBox = FocusManager.GetFocusedElement() as TextBox;
            var iPasswordBox = FocusManager.GetFocusedElement() as PasswordBox;

            if (iTextBox != null)
            {
                iBindingExpression = iTextBox.GetBindingExpression(TextBox.TextProperty);
            }

            if (iPasswordBox != null)
            {
                iBindingExpression = iPasswordBox.GetBindingExpression(PasswordBox.PasswordProperty);
            }

            if (iBindingExpression != null)
            {
                iBindingExpression.UpdateSource();
            }

            //Enabling Sign in button
            if (_signInButton != null)
            {
                // Same enabling rule as InitializeApplicationBar and the completion handler.
                if (!_viewModel.IsOperationInProgress)
                {
                    _signInButton.IsEnabled = !(string.IsNullOrEmpty(_viewModel.UserName)
                                                || string.IsNullOrEmpty(_viewModel.Password)
                                                || _viewModel.Password.Length < ValidationUtils.MinimumPasswordLength
                                                || !(_dobSet));
                }
                else
                {
                    _signInButton.IsEnabled = false;
                }
            }
        }

        #endregion Text-Update
       
        /// <summary>
        /// This method handles the event when the show password check box state is be changed
        /// </summary>
        /// <param name="sender">CheckBox objet</param>
        /// <param name="e">Event Arguments</param>
        private void OnShowPasswordStateChanged(object sender, RoutedEventArgs e)
        {
            //PM 61 : Tracking show password checkbox
            NacLogger.Log("use_shwpascrt", null);
            // Focus moves to the counterpart of the field that was focused. A masked box becomes
            // the plain box with the caret at the end, and the reverse.
            if (!string.IsNullOrEmpty(_fieldToBeFocussed))
            {
                if (_fieldToBeFocussed == Email.Name)
                {
                    Email.Focus();
                }
                else if (_fieldToBeFocussed == PasswordMaskedBox.Name)
                {
                    PasswordTextBox.Focus();
                    if (PasswordTextBox != null)
                        PasswordTextBox.Select(PasswordTextBox.Text.Length, 0);
                }
                else if (_fieldToBeFocussed == PasswordTextBox.Name)
                {
                    PasswordMaskedBox.Focus();
                }
                // Cleared so the swap happens once per tap and the lost-focus handler goes back to
                // normal behaviour.
                _fieldToBeFocussed = string.Empty;
            }
        }

        /// <summary>
        /// This method handles the event of mouse entering on the show password check box
        /// </summary>
        /// <param name="sender">CheckBox objet</param>
        /// <param name="e">Mouse event arguments</param>
        private void OnShowPasswordMouseEnter(object sender, MouseEventArgs e)
        {
            // Records the focused field before the tap takes focus away, for use by
            // OnShowPasswordStateChanged and OnEmailOrPasswordLostFocus.
            _fieldToBeFocussed = _viewModel.FocussedFieldName;
        }

        /// <summary>
        /// This event happens when user clicks on the tips and offers link. Opens the tips and offers overlay.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTipsLinkClick(object sender, RoutedEventArgs e)
        {
            _parent.Focus();
            if (_signInButton != null)
            {
                _signInButton.IsEnabled = false;
            }
            // While the overlay is open the form is dimmed to 70%, the terms link is disabled and
            // scrolling is off. IsTipsOpened lets Back close the overlay and a reload reopen it.
            FullContent.Opacity = 0.7;
            overlayExitCanvas.Visibility = Visibility.Visible;
            TipsGrid.Visibility = Visibility.Visible;
            _viewModel.IsTipsOpened = true;
            RichText1.IsEnabled = false;
            //update the system tray background accordingly
            SystemTray.SetBackgroundColor(_parent, (Color)Resources["PhoneChromeColor"]);

            scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
        }

        /// <summary>
        /// Hides the password hint and moves the focus to the visible password field.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPasswordHintBoxFocus(object sender, RoutedEventArgs e)
        {
            // The hint box sits over the password fields. It is hidden, and focus goes to
            // whichever password field the show-password setting makes visible.
            PasswordHintBox.Visibility = Visibility.Collapsed;

            // Focus on the next visible element after a hint to know whether the user wants to see the password
            if (_viewModel.IsShowPasswordEnabled)
            {
                PasswordTextBox.Focus();
            }
            else
            {
                PasswordMaskedBox.Focus();
            }
        }

        /// <summary>
        /// This method handles the event when the close button is clicked on the tips and offers grid
        /// </summary>
        /// <param name="sender">Close button</param>
        /// <param name="e">Event Args</param>
        private void OnTipsAndOffersCloseButtonClick(object sender, RoutedEventArgs e)
        {
            //update the system tray background accordingly
            SystemTray.SetBackgroundColor(_parent, (Color)Resources["PhoneBackgroundColor"]);
            if (_signInButton != null)
            {
                // Forced off here and then re-evaluated by UpdateBinding at the end of this
                // method.
                _signInButton.IsEnabled = false;
            }
            FullContent.Opacity = 1;
            overlayExitCanvas.Visibility = Visibility.Collapsed;
            TipsGrid.Visibility = Visibility.Collapsed;
            _viewModel.IsTipsOpened = false;

            RichText1.IsEnabled = true;
            RefreshAllLinks();

            LayoutRoot.UpdateLayout();
            if (scrollViewer.ExtentHeight >= _parent.pageHeightAsPerResolution - 15)
            {
                scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
            }
            scrollViewer.Height = _parent.pageHeightAsPerResolution; 
            UpdateBinding();
        }

        /// <summary>
        /// This event toggles the SMC checkbox when clicked on the SMC text
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RichText2MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // IsChecked is a nullable bool, so negating null gives null and the box stays
            // indeterminate.
            SmcCheckBox.IsChecked = !SmcCheckBox.IsChecked;
        }
        #endregion UI Event Handlers        

        /// <summary>
        /// This event gets triggered on complete of account creation.
        /// </summary>
        /// <param name="data">ErrorData object (Error status)</param>        
        private void OnAccountCreationCompleted(ErrorData data)
        {
            _viewModel.RegistrationCompleted -= OnAccountCreationCompleted;
            Dispatcher.BeginInvoke(() =>
            {
                if (data != null)
                {
                    // These storage errors are matched on the raw ErrorCode text before any
                    // mapping, and they close the whole flow rather than returning to the form.
                    if (data.ErrorCode.Equals("Device out of memory") || data.ErrorCode.Equals("Disc access denied") ||
                        data.ErrorCode.Equals("Disc general error"))
                    {
                        _parent.Close(true);
                        return;
                    }
                    var iErrStatus = data.ClientErrorCode();
                    switch (iErrStatus)
                    {
                        case ErrorStatus.E_INVALID_REQUEST:
                        case ErrorStatus.E_S_NETWORK_UNAVAILABLE:
                        case ErrorStatus.E_S_NETWORK_FAILURE:
                        case ErrorStatus.E_TIMEOUT:
                        case ErrorStatus.E_SERVICETAG_ERROR:
                            // Network, timeout and service tag failures reopen the captcha with
                            // the image already loaded (refreshCaptcha false), so the user can
                            // retry with the same entry.
                            InitializeCaptchaUi(false);
                            break;
                        case ErrorStatus.E_CAPTCHA_ERROR:
                            // A captcha error uses the default refreshCaptcha true, which clears
                            // the typed text and fetches a new image.
                            InitializeCaptchaUi();
                            break;
                        case ErrorStatus.E_USERNAME_RESERVED:
                            //If username already taken then forward to Login View
                            NacLogger.Log("pro_regret", null);
                            // The false argument leaves the sign-in click handler detached,
                            // because the view is replaced by the sign-in view straight after.
                            RemoveCaptchaUi(false);
                            _parent.UpdateView(NoaUiInternal.SignInUserExists);
                            break;
                        case ErrorStatus.E_MINOR_REGISTRATION_NOT_ALLOWED:
                            _viewModel.FireSignInResponse(data);
                            _parent.Close(true);
                            break;
                        default:
                            if (_viewModel.IsCaptchaOpened)
                            {
                                if (data.MapInternalErrorCode() == InternalErrorCode.E_WEAK_PASSWORD)
                                {
                                    //On weak password clear room for fresh creation cycle
                                    //Captcha is visible at the moment
                                    _objSecurityCheck.ResetUiElements(); //ResetUiElements to free memory
                                    // Clearing this makes the next tap on the create button go
                                    // through RetrieveCaptcha instead of reusing the captcha that
                                    // was just removed.
                                    _retainCaptcha = false; //Make sure next time it creates new captcha and also when device orientation changes
                                    RemoveCaptchaUi();
                                    UpdateBinding();                                    
                                    // Queued so the message box appears after the form has
                                    // replaced the captcha.
                                    NotifyUserInDispatcher(StringLibrary.A247,StringLibrary.A246);
                                }
                                else
                                {
                                    if (_signInButton != null)
                                    {
                                        // Same enabling rule as InitializeApplicationBar and
                                        // UpdateBinding. All three copies must change together.
                                        _signInButton.IsEnabled = !(string.IsNullOrEmpty(_viewModel.UserName)
                                                                    || string.IsNullOrEmpty(_viewModel.Password)
                                                                    || _viewModel.Password.Length < ValidationUtils.MinimumPasswordLength
                                                                    || !(_dobSet));
                                    }
                                }
                            }
                            break;
                    }

                    // if the password is empty after an error, show the password hint again.
                    if (string.IsNullOrEmpty(_viewModel.Password))
                    {
                        PasswordHintBox.Visibility = Visibility.Visible;
                    }


                }
                else
                {
                    // Null error data means the account was created, so the flow closes.
                    _parent.Close(true);
                }                
            });
        }

        /// <summary>
        /// This event gets triggered when the captcha has been entered and starts the account creation.
        /// </summary>
        /// <param name="smcStatus">Boolean value of IsSMcCheckBox</param>
        /// <param name="captchaText">Text entered for the captcha</param>
        private void CaptchaHandler(bool smcStatus, string captchaText)
        {
            // Subscribed before the request, and removed again by the handler itself.
            _viewModel.RegistrationCompleted += OnAccountCreationCompleted;
            Utilities.Logger.Log(this, "Start : Use case : Account creation"); 
            _viewModel.CreateAccount(smcStatus, captchaText);
        }

        /// <summary>
        /// Called on gotFocus of email or password and activates the ScrollBar accordingly.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Details.</param>
        private void OnEmailOrPasswordGotFocus(object sender, RoutedEventArgs e)
        {
            CheckFocus();
            var iTextBox = FocusManager.GetFocusedElement() as TextBox;
            var iPasswordBox = FocusManager.GetFocusedElement() as PasswordBox;
            // The scroll area is only resized while the hardware keyboard is not deployed. When it
            // deploys, OnKeyboardDeployedChanged resets the scroll instead.
            if ((iTextBox != null || iPasswordBox != null) && (!DeviceStatus.IsKeyboardDeployed))
            {
                ActivateScrollBar();
            }

            // The cached height is applied again even when ActivateScrollBar was skipped.
            if (scrollHeight != 0)
            {
                scrollViewer.Height = scrollHeight;
            }
        }

        /// <summary>
        /// Called on lostFocus of email or password and deactivate the ScrollBar accordingly.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Details.</param>
        private void OnEmailOrPasswordLostFocus(object sender, RoutedEventArgs e)
        {
            CheckFocus();

            // A set value means focus is leaving because the show-password box was touched. The
            // reset and the hint are skipped so OnShowPasswordStateChanged can move focus to the
            // other password field.
            if (String.IsNullOrEmpty(_fieldToBeFocussed))
            {
                // Queued rather than called, so the focus check in DeActivateScrollBar sees where
                // focus ends up after this move.
                Dispatcher.BeginInvoke(DeActivateScrollBar);
                if ((((sender as PasswordBox) == PasswordMaskedBox) || ((sender as TextBox) == PasswordTextBox))
                    && string.IsNullOrEmpty(_viewModel.Password))
                {
                    this.PasswordHintBox.Visibility = Visibility.Visible;
                }
            }
            
            LayoutRoot.UpdateLayout();
            if (scrollViewer.ExtentHeight >= _parent.pageHeightAsPerResolution - 15)
            {
                scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
            }
            scrollViewer.Height = _parent.pageHeightAsPerResolution; 
        }

        /// <summary>
        /// This methos is used to notify the user and invoke it in dispatcher
        /// </summary>
        /// <param name="text">Message to speak to the user</param>
        /// <param name="header">Tilte of the message box</param>
        private void NotifyUserInDispatcher(string text, String header)
        {
            Dispatcher.BeginInvoke(() =>
            {
                MessageBox.Show(text, header, MessageBoxButton.OK);
            });
        }

        /// <summary>
        /// Set HardWareServiceTag Availablity based on the response
        /// </summary>
        private void GetHardWareServiceTag()
        {
            // Set on every load. The captcha path is taken whenever this flag is false.
            _isHWServiceTagAvailable = false;
        }

        /// <summary>
        /// When DOB Textblock is tapped it will navigate to DOB page.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">GestureEventArgs</param>
        private void OnDOBTap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            _navigateToDOBPage = true;
        }

        /// <summary>
        /// This method defines the behaviour on the selection change of the password textbox
        /// </summary>
        /// <param name="sender">TextBox</param>
        /// <param name="e">Event Arguments</param>
        private void PasswordTextBox_SelectionChanged(object sender, RoutedEventArgs e)
        {
            _parent.PasswordTextBoxSelectionChanged(sender);
        }

        /// <summary>
        /// This method decreases the font size of the labels on the screen
        /// if the current resolution is FullHD
        /// </summary>
        private void AdjustFontSizeBasedOnResolution()
        {
            ResolutionHelper iHelper = new ResolutionHelper();
            if (iHelper.IsFullHD)
            {
                // Each label shrinks to 80%, for example 30 to 24. Because the sizes are
                // multiplied, this must run only once per instance, as it does from the
                // constructor.
                CreateAccountLabel.FontSize *= 0.8;
                EmailLabel.FontSize *= 0.8;
                PasswordLabel.FontSize *= 0.8;
                DOBLabel.FontSize *= 0.8;
                WhyLabel.FontSize *= 0.8;
            }
        }
    }
}
