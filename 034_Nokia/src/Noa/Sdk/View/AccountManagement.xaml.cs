/*
 * Shows the signed-in account's details and lets the user change the password or delete the
 * account, working as one view inside a container page. The constructor takes its view model from
 * the container's master view model, and that object is both the binding source and the holder of
 * shared state such as the password, the focused field name and the progress flags. Loading wires
 * the container's application bar buttons and unloading unwires them, so each display subscribes
 * once. While a password field has focus the scroll viewer is shortened to make room for the soft
 * keyboard, and it is restored afterwards. Completion events from the view model are turned into
 * container actions: going back, closing, or switching to another internal view.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Phone.Info;
using Microsoft.Phone.Tasks;
using System.Threading;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.ViewModel;
using Nokia.Noa.Sdk.Localization;
using Microsoft.Phone.Shell;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Dormevo.Sdk.ViewModel;

namespace Nokia.Noa.Sdk.View
{
    /// <summary>
    /// Represents the Noa UI for account editing and deleting.
    /// This code behind takes care of the UI representation.
    /// </summary>
    internal partial class AccountManagement : UserControl, INavigation
    {
        /// <summary>
        /// Subtracted from the bottom edge of RichText3 in ActivateScrollBar to get the scroll
        /// viewer height used while the keyboard is shown.
        /// </summary>
        private const int ScrollViewerPadding = 215;
        /// <summary>
        /// Sixteen asterisks shown in the plain text box as a placeholder. OnDoneButtonClick
        /// compares the text with this value to tell whether the user typed a new password.
        /// </summary>
        private const string _passwordAsterix16 = "****************";
        private AccountManagementViewModel _viewModel;
        private ContainerPage _parent;
        private ApplicationBarIconButton _doneButton;
        private ApplicationBarIconButton _cancelButton;
        /// <summary>
        /// Focused field name captured when the pointer enters the show-password checkbox, before
        /// the checkbox takes focus. OnShowPasswordStateChanged consumes it and then clears it to
        /// empty.
        /// </summary>
        private string _fieldToBeFocussed;
        /// <summary>
        /// Height computed by ActivateScrollBar and reapplied on later password focus; zero means
        /// it has not been computed yet.
        /// </summary>
        private double scrollHeight = 0;

        /// <summary>
        /// Constuctor of the Account Mangement class
        /// </summary>
        /// <param name="parent">Reference to ContainerPage</param>
        internal AccountManagement(ContainerPage parent)
        {
            InitializeComponent();

            _parent = parent;
            MasterViewModel masterViewModel = _parent.DataContext as MasterViewModel;
            if (masterViewModel != null)
            {
                // The control's DataContext and _viewModel are the same object, so XAML bindings
                // and the code-behind read and write the same state.
                DataContext = _viewModel = masterViewModel.AccountManagement;
            }
            // Font scaling runs once per instance, after InitializeComponent has created the named
            // text elements.
            AdjustFontSizeBasedOnResolution();
        }

        /// <summary>
        /// Overide Handler for visible page is about to go back
        /// </summary>
        /// <returns>bool true- operatoion is progress,false otherwise</returns>
        public bool HandleGoBack()
        {
            // A visible delete confirmation is dismissed first, exactly as if its cancel button
            // had been pressed (null event args).
            if (DeleteAccountGrid.Visibility == Visibility.Visible)
            {
                OnDeleteCancelButtonClick(this, null);
            }
            // Returns the view model's in-progress flag, so the caller can tell whether an update
            // or delete is still running.
            return _viewModel.IsOperationInProgress;
        }

        /// <summary>
        /// Creates or Re-setup the ui application bar
        /// </summary>
        public void HandleUiReloaded()
        {
            // Clearing the bound password and putting placeholders back into both boxes means a
            // Done press without new input is treated as "no change". The 16-character masked
            // value matches the 16 asterisks in the text box.
            _viewModel.Password = string.Empty;
            PasswordMaskedBox.Password = "1234567890123456";
            PasswordTextBox.Text = _passwordAsterix16;
            if (!string.IsNullOrEmpty(_viewModel.Username))
            {
                // If the stored username no longer matches the engine's signed-in user, the
                // container is closed and none of the restore steps below run.
                if (_viewModel.Username != NoaEngine.Instance.SignedInUser)
                {
                    _parent.Close(true);
                    return;
                }
            }
            UpdateHyperlinks();
            // Focus goes back to whichever password field CheckFocus last recorded. With no
            // recorded field, the scroll viewer is reset through DeActivateScrollBar.
            if (!string.IsNullOrEmpty(_viewModel.FocussedFieldName))
            {
                if (_viewModel.FocussedFieldName == PasswordMaskedBox.Name)
                {
                    PasswordMaskedBox.Focus();
                }
                else if (_viewModel.FocussedFieldName == PasswordTextBox.Name)
                {
                    PasswordTextBox.Focus();
                }
            }
            else
            {
                DeActivateScrollBar();
            }
            // The system tray and application bar colors are set again from the phone theme
            // resources.
            SystemTray.SetBackgroundColor(_parent, (Color)Application.Current.Resources["PhoneBackgroundColor"]);
            SystemTray.SetForegroundColor(_parent, (Color)Application.Current.Resources["PhoneForegroundColor"]);
            _parent.ApplicationBar.BackgroundColor = (Color)Application.Current.Resources["PhoneChromeColor"];
        }

        private void OnPageLoaded(object sender, RoutedEventArgs e)
        {
            Email.Text = NoaEngine.Instance.SignedInUser;
            PasswordMaskedBox.Password = "1234567890123456";
            PasswordTextBox.Text = _passwordAsterix16;
            _viewModel.ProgressBarMessage = StringLibrary.A189;
            // The password section is shown only for the Normal account type. The linked-account
            // section is shown only when the user signed in through an identity provider.
            NoAType accountType = NoaEngine.Instance.AccountType;
            if (accountType == NoAType.Normal)
            {
                _viewModel.PasswordVisibility = true;
            }
            if (NoaEngine.Instance.IsUserSignedInWithIdp())
            {
                _viewModel.LinkedAccountVisibility = true;
                IdpName.Text = _viewModel.IdpName;
            }
            // The application bar is wired before its colors are set, so the buttons exist when
            // the foreground color is applied.
            InitiateApplicationBar();
            // The PhoneLightThemeVisibility resource is Visible under the light theme, which gets
            // a black bar foreground; any other value gets white.
            Visibility visibility = (Visibility)Resources["PhoneLightThemeVisibility"];
            if (visibility == Visibility.Visible)
            {
                _parent.ApplicationBar.ForegroundColor = System.Windows.Media.Colors.Black;
            }
            else
            {
                _parent.ApplicationBar.ForegroundColor = System.Windows.Media.Colors.White;
            }
            SystemTray.SetBackgroundColor(_parent, (Color)Application.Current.Resources["PhoneBackgroundColor"]);
            SystemTray.SetForegroundColor(_parent, (Color)Application.Current.Resources["PhoneForegroundColor"]);
            _parent.ApplicationBar.BackgroundColor = ((Color)Application.Current.Resources["PhoneChromeColor"]);
            // Forcing layout makes ExtentHeight reflect the current content. Example: with a page
            // height of 800, any extent of 785 or more turns the scroll bar on and pins the viewer
            // to 800.
            LayoutRoot.UpdateLayout();
            if (scrollViewer.ExtentHeight >= _parent.pageHeightAsPerResolution - 15)
            {
                scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
                scrollViewer.Height = _parent.pageHeightAsPerResolution;
            }
        }

        private void OnPageUnloaded(object sender, RoutedEventArgs e)
        {
            // These flags live on the view model, so they are reset here and the next display
            // starts with the overlay, progress and optional sections hidden.
            _viewModel.IsOperationInProgress = false;
            _viewModel.IsOverlayCanvasVisible = false;
            _viewModel.PasswordVisibility = false;
            _viewModel.LinkedAccountVisibility = false;
            if (_doneButton != null)
            {
                // Unsubscribing here pairs with the subscriptions in InitiateApplicationBar;
                // without it, a reload would attach a second handler to the same buttons.
                _doneButton.Click -= new EventHandler(OnDoneButtonClick);
            }
            if (_cancelButton != null)
            {
                _cancelButton.Click -= new EventHandler(OnCancelButtonClick);
            }
            UpdateHyperlinks();
            if (_viewModel.IsFromSettingsApp)
            {
                // Removes the delete item that InitiateApplicationBar added at index 0 for the
                // settings-app entry, and disables the menu again.
                ApplicationBarMenuItem deleteAccountMenuItem = _parent.ApplicationBar.MenuItems[0] as ApplicationBarMenuItem;
                if (deleteAccountMenuItem != null)
                {
                    deleteAccountMenuItem.Click -= new System.EventHandler(OnDeleteAccountButtonClicked);
                    _parent.ApplicationBar.MenuItems.Remove(deleteAccountMenuItem);
                    _parent.ApplicationBar.IsMenuEnabled = false;
                }
            }
        }
        /// <summary>
        /// Expects the container's bar to hold the Done button at index 0 and Cancel at index 1.
        /// The delete menu item is added only when the control was opened from the settings app and
        /// the menu is empty, which prevents a duplicate item on repeated loads.
        /// </summary>
        private void InitiateApplicationBar()
        {
            _parent.ApplicationBar.IsVisible = true;
            _doneButton = _parent.ApplicationBar.Buttons[0] as ApplicationBarIconButton;
            if (_doneButton != null)
            {
                _doneButton.Text = StringLibrary.A135;
                _doneButton.Click += new EventHandler(OnDoneButtonClick);
                // Done starts enabled only if the view model already holds a non-empty password.
                // UpdateBinding keeps this state current as the user types.
                _doneButton.IsEnabled = !string.IsNullOrEmpty(_viewModel.Password);
            }
            _cancelButton = _parent.ApplicationBar.Buttons[1] as ApplicationBarIconButton;
            if (_cancelButton != null)
            {
                _cancelButton.Text = StringLibrary.A130;
                _cancelButton.Click += new EventHandler(OnCancelButtonClick);
                _cancelButton.IsEnabled = true;
            }
            if (_viewModel.IsFromSettingsApp && _parent.ApplicationBar.MenuItems.Count == 0)
            {
                ApplicationBarMenuItem deleteAccountMenuItem = new ApplicationBarMenuItem();
                deleteAccountMenuItem.Text = StringLibrary.A134;
                deleteAccountMenuItem.Click += new System.EventHandler(OnDeleteAccountButtonClicked);
                _parent.ApplicationBar.MenuItems.Add(deleteAccountMenuItem);
                _parent.ApplicationBar.IsMenuEnabled = true;
            }
        }
        private void OnDoneButtonClick(object sender, EventArgs e)
        {
            // The text box still holding the 16-asterisk placeholder means no new password was
            // typed, so the view simply goes back.
            if (PasswordTextBox.Text.Equals(_passwordAsterix16))
            {
                //Do not update the password, In this case because 
                //user did not provide the new password
                _parent.GoBack(false);
                return;
            }
            // The overlay and progress state are set and the bar is disabled before the update
            // starts. The handler is attached before UpdatePassowrd is called, so it is in place
            // whenever completion is raised.
            _viewModel.IsOperationInProgress = true;
            _viewModel.ProgressBarMessage = StringLibrary.A189;
            _viewModel.IsOverlayCanvasVisible = true;
            DisableUiControls();
            _viewModel.OperationCompletedEvent += new NoaGenericResponseHandler(OnOperationCompletedEvent);
            _viewModel.UpdatePassowrd();
        }
        private void OnCancelButtonClick(object sender, EventArgs e)
        {
            _parent.GoBack(false);
        }
        private void OnOperationCompletedEvent(Data.ErrorData error)
        {
            // Detached first, so each Done press leaves at most one subscription behind.
            _viewModel.OperationCompletedEvent -= new NoaGenericResponseHandler(OnOperationCompletedEvent);
            // The outcome is chosen in order: an I/O error closes the container; a pending terms
            // acceptance switches to the terms view; success goes back. Any other error re-enables
            // Cancel, and re-enables Done only if a password is present.
            if (error != null && error.IsIOError())
            {
                _parent.Close(true);
                return;
            }

            if (_viewModel.NeedsTosAcceptance)
            {
                // Queued on the UI dispatcher so the view switch happens on the UI thread.
                Deployment.Current.Dispatcher.BeginInvoke(() => _parent.UpdateView(NoaUiInternal.TermsUpdate));
                return;
            }

            if (error == null)
            {
                Deployment.Current.Dispatcher.BeginInvoke(() => _parent.GoBack(false));
            }
            else
            {
                if (_cancelButton != null)
                {
                    _cancelButton.IsEnabled = true;
                }
                if (_doneButton != null)
                {
                    _doneButton.IsEnabled = !string.IsNullOrEmpty(_viewModel.Password);
                }
            }
        }
        private void DisableUiControls()
        {
            // Moves focus off the input fields before the bar is disabled.
            _parent.Focus();
            if (_doneButton != null)
            {
                _doneButton.IsEnabled = false;
            }
            if (_cancelButton != null)
            {
                _cancelButton.IsEnabled = false;
            }
            ApplicationBarMenuItem deleteAccountMenuItem = new ApplicationBarMenuItem();
            // The menu item at index 0 is disabled only when the menu has items; the delete item
            // exists only for the settings-app entry.
            if (_parent.ApplicationBar.MenuItems.Count > 0)
            {
                deleteAccountMenuItem = _parent.ApplicationBar.MenuItems[0] as ApplicationBarMenuItem;
                if (deleteAccountMenuItem != null)
                {
                    deleteAccountMenuItem.IsEnabled = false;
                }
            }
        }
        /// <summary>
        /// Re-enables Cancel and the menu item but leaves Done alone. In the delete-cancel path,
        /// Done is set again by the UpdateBinding call that follows.
        /// </summary>
        private void EnableUiControls()
        {
            if (_cancelButton != null)
            {
                _cancelButton.IsEnabled = true;
            }
            ApplicationBarMenuItem deleteAccountMenuItem = new ApplicationBarMenuItem();
            if (_parent.ApplicationBar.MenuItems.Count > 0)
            {
                deleteAccountMenuItem = _parent.ApplicationBar.MenuItems[0] as ApplicationBarMenuItem;
                if (deleteAccountMenuItem != null)
                {
                    deleteAccountMenuItem.IsEnabled = true;
                }
            }
        }

        private void TosLinkClick(object sender, RoutedEventArgs e)
        {
            // Switches the container to its WeCare internal view.
            _parent.UpdateView(NoaUiInternal.WeCare);
        }

        private void UpdateHyperlinks()
        {
            // Link text is black under the light theme and white otherwise, matching the bar
            // colors set in OnPageLoaded.
            Visibility visibility = (Visibility)Resources["PhoneLightThemeVisibility"];
            if (visibility == Visibility.Visible)
            {
                TOSLink.Foreground = new System.Windows.Media.SolidColorBrush(Colors.Black);
                BrowserURL.Foreground = new System.Windows.Media.SolidColorBrush(Colors.Black);
            }
            else
            {
                TOSLink.Foreground = new System.Windows.Media.SolidColorBrush(Colors.White);
                BrowserURL.Foreground = new System.Windows.Media.SolidColorBrush(Colors.White);
            }
        }

        private void BrowserUrlClick(object sender, RoutedEventArgs e)
        {
            // Opens the account web page in the system browser, outside the app.
            WebBrowserTask browserTask = new WebBrowserTask
            {
                Uri = new Uri("https://account.example", UriKind.Absolute),
            };
            browserTask.Show();
        }

        private void OnPasswordGotFocus(object sender, RoutedEventArgs e)
        {
            // Records the focused field first, so HandleUiReloaded can restore focus after the app
            // comes back.
            CheckFocus();
            TextBox focussedTextBox = FocusManager.GetFocusedElement() as TextBox;
            PasswordBox focussedPasswordBox = FocusManager.GetFocusedElement() as PasswordBox;
            if (focussedTextBox != null)
            {
                // Selecting everything means the first keystroke replaces the placeholder instead
                // of appending to it.
                focussedTextBox.SelectAll();
            }
            if (focussedPasswordBox != null)
            {
                focussedPasswordBox.SelectAll();
            }
            // the conditional Softkeyboard check is to avoid the render issue with Password box
            if ((focussedTextBox != null || focussedPasswordBox != null)
                            && !DeviceStatus.IsKeyboardDeployed)
            {
                // Runs only when no hardware keyboard is deployed, that is, when the soft keyboard
                // will cover part of the page.
                ActivateScrollBar();
            }
            //Set the scroll height whenever password box gets focus otherwise we will not 
            //gadd the scroll height by the actual value that virtual kaeyboard provide
            if (scrollHeight != 0)
            {
                // Reapplies the raw height saved by ActivateScrollBar, overriding the adjusted
                // height that method may have set.
                scrollViewer.Height = scrollHeight;
            }
        }

        private void OnPasswordLostFocus(object sender, RoutedEventArgs e)
        {
            CheckFocus();
            if (string.IsNullOrEmpty(_fieldToBeFocussed))
            {
                // Skipped while a checkbox-driven focus swap is pending, so the viewer is not
                // reset between the two password boxes. The worker thread reaches the UI only
                // through DeActivateScrollBar's dispatcher call.
                var thread = new Thread(SupressScrolling);
                thread.Start();
            }
            LayoutRoot.UpdateLayout();
            // Same overflow check as in OnPageLoaded. The viewer height returns to the full page
            // height whether or not the scroll bar is shown.
            if (scrollViewer.ExtentHeight >= _parent.pageHeightAsPerResolution - 15)
            {
                scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
            }
            scrollViewer.Height = _parent.pageHeightAsPerResolution;
        }
        /// <summary>
        /// Stores the name of the focused TextBox or PasswordBox in the view model, or empty when
        /// focus is on anything else.
        /// </summary>
        private void CheckFocus()
        {
            TextBox focussedTextBox = FocusManager.GetFocusedElement() as TextBox;
            PasswordBox focussedPasswordBox = FocusManager.GetFocusedElement() as PasswordBox;
            if (focussedTextBox != null)
            {
                _viewModel.FocussedFieldName = focussedTextBox.Name;
            }
            else if (focussedPasswordBox != null)
            {
                _viewModel.FocussedFieldName = focussedPasswordBox.Name;
            }
            else
            {
                _viewModel.FocussedFieldName = string.Empty;
            }
        }

        private void SupressScrolling()
        {
            // Waits 3 ms on the worker thread before queuing the reset.
            Thread.Sleep(3);
            DeActivateScrollBar();
        }
        private void DeActivateScrollBar()
        {
            // to fix scroll viewer not to scroll when 
            // the user becomes LostFocus after the SIP is closed
            Dispatcher.BeginInvoke(() =>
            {
                PasswordBox focussedPasswordBox = FocusManager.GetFocusedElement() as PasswordBox;
                TextBox focussedTextBox = FocusManager.GetFocusedElement() as TextBox;
                if (focussedTextBox == null && focussedPasswordBox == null)
                {
                    scrollViewer.ScrollToVerticalOffset(0);
                    // With the linked-account section shown, the scroll bar stays on at a fixed
                    // height of 685. Otherwise scrolling is disabled and the viewer takes the
                    // control's own Height.
                    if (_viewModel.LinkedAccountVisibility)
                    {
                        scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
                        scrollViewer.Height = 685;//set this height to avoid annoying scrolling after dectivate
                    }
                    else
                    {
                        scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
                        scrollViewer.Height = Height;
                    }
                }
            });
        }

        private void ActivateScrollBar()
        {
            scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
            // Computes RichText3's bottom edge relative to the scroll viewer, with its margin
            // offset included, so the viewer can end near that text.
            GeneralTransform transform = RichText3.TransformToVisual(scrollViewer);
            Rect relativePosition = transform.TransformBounds(new Rect(new System.Windows.Point(RichText3.Margin.Left, RichText3.Margin.Top), RichText3.RenderSize));
            // Example: a bottom of 900 gives scrollHeight 900 - 215 = 685.
            scrollHeight = scrollViewer.Height = relativePosition.Bottom - ScrollViewerPadding;
            // When content is taller than the page, the extra is taken off. With extent 900 and
            // page 800: 685 - 900 + 800 = 585. Otherwise 60 is subtracted (685 gives 625) and the
            // minimum height is raised by 30.
            if ((scrollViewer.ExtentHeight - _parent.pageHeightAsPerResolution) > 0)
            {
                scrollViewer.MinHeight = _parent.minScrollHeightOnPasswordFieldFocus;
                scrollViewer.Height = scrollHeight - scrollViewer.ExtentHeight + _parent.pageHeightAsPerResolution;
            }
            else
            {
                scrollViewer.MinHeight = _parent.minScrollHeightOnPasswordFieldFocus + 30;
                scrollViewer.Height = scrollHeight - 60;//it is aribitrary to get the last "show password" text's satisfactory visibility
            }
        }
        private void OnTextKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Enter moves focus to the container, which ends editing in the field.
                _parent.Focus();
            }
        }

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateBinding();
        }

        private void OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            UpdateBinding();
        }

        private void UpdateBinding()
        {
            // Pushes the focused box's value into the view model on every change instead of
            // waiting for the binding's own update trigger. This keeps _viewModel.Password
            // current, and the Done button state is derived from it.
            BindingExpression bindingExpression = null;
            TextBox focussedTextBox = FocusManager.GetFocusedElement() as TextBox;
            PasswordBox focussedPasswordBox = FocusManager.GetFocusedElement() as PasswordBox;
            if (focussedTextBox != null)
            {
                bindingExpression = focussedTextBox.GetBindingExpression(TextBox.TextProperty);
            }
            else if (focussedPasswordBox != null)
            {
                bindingExpression = focussedPasswordBox.GetBindingExpression(PasswordBox.PasswordProperty);
            }
            if (bindingExpression != null)
            {
                bindingExpression.UpdateSource();
            }
            if (_doneButton != null)
            {
                _doneButton.IsEnabled = !string.IsNullOrEmpty(_viewModel.Password);
            }
        }

        private void OnDeleteAccountButtonClicked(object sender, System.EventArgs e)
        {
            // The bar is disabled before the confirmation grid is shown, as the inline note
            // explains. The page is then dimmed, every input is disabled, and the tray takes the
            // chrome color so it matches the dialog.
            Deployment.Current.Dispatcher.BeginInvoke(
               () =>
               {
                   //Before show the delete account dialog, application bar should be disabled
                   //otherwise the dialog is getting dismissed by the app bar
                   DisableUiControls();
                   DeleteAccountGrid.Visibility = System.Windows.Visibility.Visible;
                   FullContent.Opacity = 0.7;
                   ShowPasswordCheckBox.IsEnabled = PasswordTextBox.IsEnabled = PasswordMaskedBox.IsEnabled = RichText2.IsEnabled = RichText3.IsEnabled = false;
                   StackPanelLinks.Opacity = 0.5;
                   SystemTray.SetBackgroundColor(_parent, (Color)Application.Current.Resources["PhoneChromeColor"]);
               });
        }

        private void OnDeleteButtonClick(object sender, RoutedEventArgs e)
        {
            // Restores the page to its normal state before deletion starts, and turns scrolling
            // off.
            DeleteAccountGrid.Visibility = System.Windows.Visibility.Collapsed;
            FullContent.Opacity = 1;
            ShowPasswordCheckBox.IsEnabled = PasswordTextBox.IsEnabled = PasswordMaskedBox.IsEnabled = RichText2.IsEnabled = RichText3.IsEnabled = true;
            StackPanelLinks.Opacity = 1;
            SystemTray.SetBackgroundColor(_parent, (Color)Application.Current.Resources["PhoneBackgroundColor"]);
            scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
            // The overlay and progress are shown, the sign-out handler is attached, and only then
            // is DeleteAccount called.
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                _viewModel.ProgressBarMessage = StringLibrary.A185;
                _viewModel.IsOverlayCanvasVisible = true;
                _viewModel.IsOperationInProgress = true;
                _viewModel.SignOutCompleted += new NoaGenericResponseHandler(OnSignoutCompleted);
                _viewModel.DeleteAccount();
            });
        }

        private void OnDeleteCancelButtonClick(object sender, RoutedEventArgs e)
        {
            // Undoes every change made by OnDeleteAccountButtonClicked. This runs both from the
            // dialog's cancel button and from HandleGoBack.
            DeleteAccountGrid.Visibility = System.Windows.Visibility.Collapsed;
            FullContent.Opacity = 1;
            ShowPasswordCheckBox.IsEnabled = PasswordTextBox.IsEnabled = PasswordMaskedBox.IsEnabled = RichText2.IsEnabled = RichText3.IsEnabled = true;
            StackPanelLinks.Opacity = 1;
            SystemTray.SetBackgroundColor(_parent, (Color)Application.Current.Resources["PhoneBackgroundColor"]);
            // The bar is re-enabled only after the dialog has been dismissed, as queued work.
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                // Enable appbar after the dialog is dismissed
                EnableUiControls();
            });
            // Re-evaluates the Done button, which EnableUiControls leaves untouched, then repeats
            // the overflow check from OnPageLoaded.
            UpdateBinding();
            LayoutRoot.UpdateLayout();
            if (scrollViewer.ExtentHeight >= _parent.pageHeightAsPerResolution - 15)
            {
                scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
            }
            scrollViewer.Height = _parent.pageHeightAsPerResolution;
        }

        private void OnUpdatePasswordButtonClicked(object sender, RoutedEventArgs e)
        {
            // update the main UI with update password UI
            _parent.UpdateView(NoaUiInternal.UpdatePassword);
            LayoutRoot.Background = (Brush)Application.Current.Resources["Transparent"];
        }

        private void OnShowPasswordStateChanged(object sender, RoutedEventArgs e)
        {
            //Added this test to ensure that this handler gets the control if its a state change due to 
            //mouse enter or hover. 
            if (!string.IsNullOrEmpty(_fieldToBeFocussed))
            {
                if (_fieldToBeFocussed == PasswordMaskedBox.Name)
                {
                    PasswordTextBox.Focus();
                    if(PasswordTextBox!=null)
                        PasswordTextBox.Select(PasswordTextBox.Text.Length, 0);
                }
                else if (_fieldToBeFocussed == PasswordTextBox.Name)
                {
                    PasswordMaskedBox.Focus();
                }
                // Cleared so a later state change without a fresh mouse enter does not swap focus,
                // and so OnPasswordLostFocus resets scrolling again.
                _fieldToBeFocussed = string.Empty;
            }
        }

        private void OnShowPasswordMouseEnter(object sender, MouseEventArgs e)
        {
            _fieldToBeFocussed = _viewModel.FocussedFieldName;
        }

        private void OnSignoutCompleted(Data.ErrorData error)
        {
            // Closes the container whatever the error value is, queued on the dispatcher.
            Dispatcher.BeginInvoke(() => _parent.Close(true));
        }

        private void PasswordTextBox_SelectionChanged(object sender, RoutedEventArgs e)
        {
            // Passes the text box itself to the container, which handles the selection change.
            _parent.PasswordTextBoxSelectionChanged(sender);
        }

        private void AdjustFontSizeBasedOnResolution()
        {
            ResolutionHelper resolutionHelper = new ResolutionHelper();
            // On full-HD screens each label and rich text block is scaled to 80% (a 30-point font
            // becomes 24), and RichText3 is moved up by 20.
            if (resolutionHelper.IsFullHD)
            {
                //Adjust the font sizes of all TextBlocks in Account mangement page
                AccountName.FontSize = AccountName.FontSize * 0.8;
                EmailOrUsernameLabel.FontSize = EmailOrUsernameLabel.FontSize * 0.8;
                NokiaPasswordLabel.FontSize = NokiaPasswordLabel.FontSize * 0.8;
                LinkedAccountLabel.FontSize = LinkedAccountLabel.FontSize * 0.8;
                NokiaAccountSettings.FontSize = NokiaAccountSettings.FontSize * 0.8;
                RichText3.FontSize = RichText3.FontSize * 0.8;
                RichText2.FontSize = RichText2.FontSize * 0.8;
                RichText3.Margin = new System.Windows.Thickness(0, -20, 0, 0);
            }
        }
    }
}
