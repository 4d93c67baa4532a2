#define ENABLE_NAC_LOGGING

namespace Nokia.Noa.Sdk.View
{ 
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Media;
    using Microsoft.Phone.Shell;
    using Nokia.Noa.Sdk.Localization;
    using Nokia.Noa.Sdk.Utilities.NAC;
    using Nokia.Dormevo.Sdk.ViewModel;
    using Nokia.Noa.Sdk.Data;

    /// <summary>
    /// Displays Link Account view used for prompting the user to enter password for an already existing NokiaID
    /// </summary>
    internal partial class LinkAccountPage : UserControl, INavigation
    {
        private readonly ContainerPage _parent;
        private readonly LinkAccountViewModel _viewModel;
        private ApplicationBarIconButton _doneButton;
        private bool _proceedWithBack;
        private string _fieldToBeFocussed;
        double scrollHeight = 0;
        private RecoverPasswordHelp _objRecoverPasswordHelp;

         #region Constructor
        /// <summary>
        /// Creates an instance of link account page.
        /// </summary>
        /// <param name="parent">Parent container to this user control that holds application bar</param>
        internal LinkAccountPage(ContainerPage parent)
        {
            InitializeComponent();
            _parent = parent;
            _proceedWithBack = false;

            MasterViewModel tmp;
            if (null != (tmp = (parent.DataContext as MasterViewModel)))
            {
                DataContext = _viewModel = (LinkAccountViewModel)tmp.LinkAccountInfo;
            }
            AdjustFontSizeBasedOnResolution();
        }
        #endregion

         #region Life cycle of this user control
        /// <summary>
        /// Allows to handle back key in user control.
        /// </summary>
        /// <returns>true if back has been handled.</returns>
        public bool HandleGoBack()
        {
            if (!_viewModel.IsOperationInProgress)
            {
                if (MessageGrid.Visibility == Visibility.Visible)
                {
                    OnMessageGridNoButtonClick(this, null);
                    return true;
                }

                if (_viewModel.IsResetPasswordOpened)
                {
                    OnRecoverPasswordHelpCancelButtonClick();
                    return true;
                }

                if (false == _proceedWithBack)
                {
                    MessageGridContent.Text = string.Format(StringLibrary.A198, _viewModel.SelectedIdentityProvider.Name);
                    overlayCanvasForMessageGrid.Visibility = Visibility.Visible;
                    MessageGrid.Visibility = Visibility.Visible;
                    MessageGrid.Visibility = Visibility.Collapsed;
                    MessageGrid.Visibility = Visibility.Visible;
                    foreach (ApplicationBarIconButton button in _parent.ApplicationBar.Buttons)
                    {
                        button.IsEnabled = false;
                    }
                    SystemTray.SetBackgroundColor(_parent, (Color)Application.Current.Resources["PhoneChromeColor"]);
                    return true;
                }
                _parent.NumberOfAdditionalUiPops++;
            }
            return _viewModel.IsOperationInProgress;
        }

        /// <summary>
        /// <para>Failed requests and some other events might cause the page creation in Auth View Controller.</para> 
        /// <para> Take care that Auth View Controller contains only one instance of each of its user controls.</para>
        /// </summary>
        public void HandleUiReloaded()
        {
            if (_viewModel.IsResetPasswordOpened)
            {
                RecoverPasswordHelpCancelButtonClick();
            }

            if (MessageGrid.Visibility == Visibility.Visible)
            {
                OnMessageGridNoButtonClick(this, null);
            }

            _viewModel.Password = string.Empty;

            InitializeApplicationBar();
            if (string.IsNullOrEmpty(_viewModel.FocussedFieldName))
            {
                DeActivateScrollBar();
            }
            else if (_viewModel.FocussedFieldName == PasswordMaskedBox.Name)
            {
                PasswordMaskedBox.Focus();
            }
            else if (_viewModel.FocussedFieldName == PasswordTextBox.Name)
            {
                PasswordTextBox.Focus();
            }

            SystemTray.SetBackgroundColor(_parent, (Color)Application.Current.Resources["PhoneBackgroundColor"]);
            SystemTray.SetForegroundColor(_parent, (Color)Application.Current.Resources["PhoneForegroundColor"]);
            _parent.ApplicationBar.BackgroundColor = (Color)Application.Current.Resources["PhoneChromeColor"];
        }
        #endregion

        #region User control event handlers
        private void OnPageLoaded(object sender, RoutedEventArgs e)
        {
            InitializeApplicationBar();
            _viewModel.ProgressBarMessage = StringLibrary.A187;
            HeaderText.Text = string.Format(StringLibrary.A174, _viewModel.UserFirstName); // Welcome back
            IdpConfirmLabel1.Text = string.Format(StringLibrary.A173, _viewModel.UserName);  // Please enter the password of your account


            Visibility uiVisibility = (Visibility)Resources["PhoneLightThemeVisibility"];
            if (uiVisibility == Visibility.Visible)
            {
                _parent.ApplicationBar.ForegroundColor = Colors.Black;
            }
            else
            {
                _parent.ApplicationBar.ForegroundColor = Colors.White;
            }


            SystemTray.SetBackgroundColor(_parent, (Color)Application.Current.Resources["PhoneBackgroundColor"]);
            SystemTray.SetForegroundColor(_parent, (Color)Application.Current.Resources["PhoneForegroundColor"]);
            _parent.ApplicationBar.BackgroundColor = (Color)Application.Current.Resources["PhoneChromeColor"];

            LayoutRoot.UpdateLayout();
            if(scrollViewer.ExtentHeight >= _parent.pageHeightAsPerResolution - 15)
            {
                scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
                scrollViewer.Height = _parent.pageHeightAsPerResolution;
            }
        }

        private void OnPageUnloaded(object sender, RoutedEventArgs e)
        {
            _parent.ApplicationBar.IsVisible = false;
            if (null != _doneButton)
            {
                _doneButton.Click -= OnDoneButtonClick;
            }
            _doneButton = null;
            _viewModel.ResetUiElements(false, true);

            if (_viewModel.IsResetPasswordOpened)
            {
                RecoverPasswordHelpCancelButtonClick();
            }
            else
            {
                MasterViewModel vm = _parent.DataContext as MasterViewModel;
                if (vm.RecoverPasswordInfo != null)
                {
                    vm.DestructViewModel(Utilities.NoaUiInternal.RecoverPassword);
                }
            }
        }
        #endregion

         #region Application bar handling
        /// <summary>
        /// This dynamically updates the UI of application bar.
        /// </summary>
        private void InitializeApplicationBar()
        {
            _parent.ApplicationBar.IsVisible = true;

            if (null == _doneButton)
            {
                _doneButton = _parent.ApplicationBar.Buttons[0] as ApplicationBarIconButton;
                if (null != _doneButton)
                {
                    _doneButton.Text = StringLibrary.A135; // Done
                    _doneButton.Click += OnDoneButtonClick;
                }
            }

            if (null != _doneButton)
            {
                if (!_viewModel.IsOperationInProgress)
                {
                    _doneButton.IsEnabled = !string.IsNullOrEmpty(_viewModel.Password);
                }
                else
                {
                    _doneButton.IsEnabled = false;
                }
            }
            if (_parent.ApplicationBar.Buttons.Count == 2)
            {
                _parent.ApplicationBar.Buttons.RemoveAt(1);
            }
        }

        /// <summary>
        /// User has clicked Done button in link account
        /// Proceed with attaching partner user account with Nokia user account
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDoneButtonClick(object sender, System.EventArgs e)
        {

             #if ENABLE_NAC_LOGGING
            Utilities.Logger.Log(this, "Start : UseCase : LinkAccount");
             #endif
            if (null != _doneButton)
            {
                _doneButton.IsEnabled = false;
            }
            _parent.Focus();

            _viewModel.SignInCompleted += OnSignInCompleted;
            _viewModel.LinkPartnerAccountWithNokia();
        }

        /// <summary>
        /// User has clicked cancel button in link account.
        /// So show user required message and exit
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCancelButtonClick(object sender, System.EventArgs e)
        {
            _parent.GoBack(false);
        }

        private void OnSignInCompleted(ErrorData error)
        {
            _viewModel.SignInCompleted -= OnSignInCompleted;
            if (null != error)
            {
                if (error.IsIOError())
                {
                    _parent.Close(true);
                    return;
                }
                if (error.MapInternalErrorCode().Equals(InternalErrorCode.E_INVALID_OR_EXPIRED_EXTERNAL_TOKEN))
                {
                    _proceedWithBack = true;                 
                    _parent.NumberOfAdditionalUiPops -=1 ;                    
                    _parent.GoBack(false);
                    return;
                }
                
                if (error.ErrorCode.Equals("Confirm Purchase failed"))
                {
                    _proceedWithBack = true;
                    _parent.GoBack(false);
                    return;
                }
                
                if (null != _doneButton)
                {
                    _doneButton.IsEnabled = !string.IsNullOrEmpty(_viewModel.Password);
                }
                
            }

            if (_viewModel.NeedsTosAcceptance)
            {
                Deployment.Current.Dispatcher.BeginInvoke(() => _parent.UpdateView(Utilities.NoaUiInternal.TermsUpdate));
            }
            else if (null == error)
            {
                _parent.Close(true);
            }
        }
        #endregion

         #region Handling focus and scroll viewer
        private void OnPasswordGotFocus(object sender, RoutedEventArgs e)
        {
            CheckFocus();

            //When textbox or password boxes gets focus activate the scrollmode
            if ((FocusManager.GetFocusedElement() as TextBox != null) || (FocusManager.GetFocusedElement() as PasswordBox != null))
            {
                ActivateScrollBar();
            }
            if (!(scrollHeight == 0))
            {
               scrollViewer.Height = scrollHeight;
            }
        }

        private void OnPasswordLostFocus(object sender, RoutedEventArgs e)
        {
            CheckFocus();
            
            if (string.IsNullOrEmpty(_fieldToBeFocussed))
            {
                DeActivateScrollBar();
            }
            
            LayoutRoot.UpdateLayout();
            if (scrollViewer.ExtentHeight >= _parent.pageHeightAsPerResolution - 15)
            {
                scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
            }
            scrollViewer.Height = _parent.pageHeightAsPerResolution;
        }

        /// <summary>
        /// Checks which textbox has focus.
        /// </summary>
        private void CheckFocus()
        {
            TextBox focusedTextBox = FocusManager.GetFocusedElement() as TextBox;
            PasswordBox focusedPasswordBox = FocusManager.GetFocusedElement() as PasswordBox;
            if (null != focusedTextBox)
            {
                _viewModel.FocussedFieldName = focusedTextBox.Name;
            }
            else if (null != focusedPasswordBox)
            {
                _viewModel.FocussedFieldName = focusedPasswordBox.Name;
            }
            else
            {
                _viewModel.FocussedFieldName = string.Empty;
            }
        }

        /// <summary>
        /// Handles the key press.
        /// </summary>
        /// <param name="sender">Text box that has the focus.</param>
        /// <param name="e">On key up event.</param>
        private void OnTextKeyUp(object sender, KeyEventArgs e)
        {
            if (Key.Enter == e.Key)
            {
                _parent.Focus();
            }
        }


        /// <summary>
        /// De-activates the scroll mode of the user control.
        /// </summary>
        private void DeActivateScrollBar()
        {
            Dispatcher.BeginInvoke(() =>
                {
                    PasswordBox focusedPasswordBox = FocusManager.GetFocusedElement() as PasswordBox;
                    if (null == focusedPasswordBox)
                    {
                        scrollViewer.ScrollToVerticalOffset(0);
                        scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
                        scrollViewer.Height = 697;
                    }
                });
        }

        /// <summary>
        /// Activates the scroll mode.
        /// </summary>
        private void ActivateScrollBar()
        {
            scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
            GeneralTransform transform = ShowPasswordCheckBox.TransformToVisual(scrollViewer);
            Rect rectT = transform.TransformBounds(new Rect(new Point(ShowPasswordCheckBox.Margin.Left, ShowPasswordCheckBox.Margin.Top), ShowPasswordCheckBox.RenderSize));
            scrollHeight = rectT.Bottom;
            
            if (scrollViewer.ExtentHeight - _parent.pageHeightAsPerResolution > 0)
            {
                scrollViewer.MinHeight = _parent.minScrollHeightOnPasswordFieldFocus;
                scrollViewer.Height = scrollHeight - scrollViewer.ExtentHeight + _parent.pageHeightAsPerResolution;
            }
            else
            {
                scrollViewer.MinHeight = _parent.minScrollHeightOnPasswordFieldFocus;
                scrollViewer.Height = scrollHeight - 60;
            }

        }
        #endregion

         #region Other common handling
        /// <summary>
        /// Opens recover password help grid.
        /// </summary>
        /// <param name="sender">Forgot password link</param>
        /// <param name="e">On click</param>
        private void OnForgotPasswordLinkClick(object sender, RoutedEventArgs e)
        {
            _parent.ApplicationBar.IsVisible = false;
            SystemTray.SetBackgroundColor(_parent, (Color)Resources["PhoneChromeColor"]);
            scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
            MasterViewModel vm = _parent.DataContext as MasterViewModel;
            if (vm.RecoverPasswordInfo == null)
            {
                vm.InitializeViewModel(Utilities.NoaUiInternal.RecoverPassword, true, false);
            }

            _objRecoverPasswordHelp = new RecoverPasswordHelp(_parent);
            _objRecoverPasswordHelp.CancelButtonClick += OnRecoverPasswordHelpCancelButtonClick;
            _objRecoverPasswordHelp.CaptchaDownloadStarted += (bool isEmailFieldUsed) =>
                {
                    _viewModel.IsOperationInProgress = true;
                    _viewModel.ProgressBarMessage = StringLibrary.A187; // Please wait
                    System.Collections.Generic.Dictionary<string, string> hashMap = new System.Collections.Generic.Dictionary<string, string> ();
                    hashMap.Add ("use_fbpwdr_option", isEmailFieldUsed ? "email" : "phone");
                    NacLogger.Log ("use_fbpwdr", hashMap);
                };

            if (false == RecoverPasswordHelpGrid.Children.Contains(_objRecoverPasswordHelp))
            {
                RecoverPasswordHelpGrid.Children.Add(_objRecoverPasswordHelp);
            }

            overlayCanvasForMessageGrid.Visibility = Visibility.Visible;
            RecoverPasswordHelpGrid.Visibility = Visibility.Visible;
            FullContent.Opacity = 0.7;
            scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;

            _viewModel.IsResetPasswordOpened = true;

            _viewModel.ResetUiElements(false, false);
            _parent.ApplicationBar.IsVisible = false;
        }

        /// <summary>
        /// Closes recover password help grid on cancel.
        /// </summary>
        private void RecoverPasswordHelpCancelButtonClick()
        {
            SystemTray.SetBackgroundColor(_parent, (Color)Resources["PhoneBackgroundColor"]);
            if (RecoverPasswordHelpGrid.Children.Contains(_objRecoverPasswordHelp))
            {
                RecoverPasswordHelpGrid.Children.Remove(_objRecoverPasswordHelp);
            }

            overlayCanvasForMessageGrid.Visibility = Visibility.Collapsed;
            RecoverPasswordHelpGrid.Visibility = Visibility.Collapsed;
            _viewModel.IsResetPasswordOpened = false;
            FullContent.Opacity = 1;
            LayoutRoot.UpdateLayout();
            _parent.ApplicationBar.IsVisible = true;
            if(scrollViewer.ExtentHeight >= _parent.pageHeightAsPerResolution - 15)
            {
                scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
                scrollViewer.Height = _parent.pageHeightAsPerResolution;
            }
        }

        private void OnRecoverPasswordHelpCancelButtonClick()
        {
            _objRecoverPasswordHelp.CancelButtonClick -= OnRecoverPasswordHelpCancelButtonClick;
            RecoverPasswordHelpCancelButtonClick();
        }
        #endregion

         #region Handling binding
        /// <summary>
        /// Updates the text property binding on email and password text boxes.
        /// </summary>
        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateBinding();
        }

        /// <summary>
        /// Updates the password property binding on email and password masked boxes.
        /// </summary>
        private void OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            UpdateBinding();
        }

        /// <summary>
        /// Updates the binding on text box.
        /// </summary>
        private void UpdateBinding()
        {
            BindingExpression objBindingExpression = null;
            TextBox focusedTextBox = FocusManager.GetFocusedElement() as TextBox;
            PasswordBox focusedPasswordBox = FocusManager.GetFocusedElement() as PasswordBox;
            if (null != focusedTextBox)
            {
                objBindingExpression = focusedTextBox.GetBindingExpression(TextBox.TextProperty);
            }
            else if (null != focusedPasswordBox)
            {
                objBindingExpression = focusedPasswordBox.GetBindingExpression(PasswordBox.PasswordProperty);
            }

            if (null != objBindingExpression)
            {
                objBindingExpression.UpdateSource();
            }

            if (null != _doneButton)
            {
                if (!_viewModel.IsOperationInProgress)
                {
                    _doneButton.IsEnabled = !string.IsNullOrEmpty(_viewModel.Password);
                }
                else
                {
                    _doneButton.IsEnabled = false;
                }
            }
        }
        #endregion

         #region Miscellaneous handling
        /// <summary>
        /// Switches focus to other control when show password is checked or unchecked.
        /// </summary>
        /// <param name="sender">User control.</param>
        /// <param name="e">On show password state change.</param>
        private void OnShowPasswordStateChanged(object sender, RoutedEventArgs e)
        {
            if (false == string.IsNullOrEmpty(_fieldToBeFocussed))
            {
                if (_fieldToBeFocussed == PasswordMaskedBox.Name)
                {
                    PasswordTextBox.Focus();
                    if (null != PasswordTextBox)
                    {
                        PasswordTextBox.Select(PasswordTextBox.Text.Length, 0);
                    }
                }
                else if (_fieldToBeFocussed == PasswordTextBox.Name)
                {
                    PasswordMaskedBox.Focus();
                }
                _fieldToBeFocussed = string.Empty;
            }
        }

        /// <summary>
        /// Saves the focus in proper field when show password checkbox has the focus.
        /// </summary>
        /// <param name="sender">User control</param>
        /// <param name="e">On mouse enter</param>
        private void OnShowPasswordMouseEnter(object sender, MouseEventArgs e)
        {
            _fieldToBeFocussed = _viewModel.FocussedFieldName;
        }
        #endregion

         #region Custom message grid
        /// <summary>
        /// User has confirmed selecting other account.
        /// </summary>
        /// <param name="sender">confirm yes button</param>
        /// <param name="e">on click</param>
        private void OnMessageGridYesButtonClick(object sender, RoutedEventArgs e)
        {
            MessageGrid.Visibility = Visibility.Collapsed;
            overlayCanvasForMessageGrid.Visibility = Visibility.Collapsed;
            foreach (ApplicationBarIconButton button in _parent.ApplicationBar.Buttons)
            {
                UpdateBinding();
            }

            SystemTray.SetBackgroundColor(_parent, (Color)Application.Current.Resources["PhoneBackgroundColor"]);

            #if ENABLE_NAC_LOGGING
            Nokia.Noa.Sdk.Utilities.NAC.NacLogger.Log("use_fblnkde", null);
            #endif
            _proceedWithBack = true;
            _parent.GoBack(false);
        }

        /// <summary>
        /// User has chosen to continue with selected account.
        /// </summary>
        /// <param name="sender">confirm no button</param>
        /// <param name="e">on click</param>
        private void OnMessageGridNoButtonClick(object sender, RoutedEventArgs e)
        {
            MessageGrid.Visibility = Visibility.Collapsed;
            overlayCanvasForMessageGrid.Visibility = Visibility.Collapsed;
            foreach (ApplicationBarIconButton button in _parent.ApplicationBar.Buttons)
            {
                UpdateBinding();
            }
            SystemTray.SetBackgroundColor(_parent, (Color)Application.Current.Resources["PhoneBackgroundColor"]);
        }
        #endregion
        private void PasswordTextBox_SelectionChanged(object sender, RoutedEventArgs e)
        {
             _parent.PasswordTextBoxSelectionChanged(sender);
        }
        /// <summary>
        /// Adjusts the font size of controls in this user control
        /// </summary>
        private void AdjustFontSizeBasedOnResolution()
        {
            Nokia.Noa.Sdk.Utilities.ResolutionHelper resolutionHelper = new Nokia.Noa.Sdk.Utilities.ResolutionHelper();
            if (resolutionHelper.IsFullHD)
            {
                HeaderText.FontSize *= 0.8; // Shows up to 20 % increased font due to higher density
                IdpConfirmLabel1.FontSize *= 0.8;
                IdpConfirmLabel3.FontSize *= 0.8;
                PasswordLabel.FontSize *= 0.8;
                ForgotPasswordLink.FontSize *= 0.8;
            }
        }
    }
}
