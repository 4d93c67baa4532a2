/*
 * Runs the captcha security check screen: it fetches a captcha through the view model, takes the
 * typed answer and passes it, with the SMC consent checkbox state, to the host page through
 * CaptchaRetrieved. The constructor takes its view model from the parent page's MasterViewModel,
 * then sets the consent grid and font sizes. Loading wires the parent's shared application bar
 * button as Done, colours the links and tracks the keyboard, and unloading unhooks these again.
 * The scroll viewer is resized as the captcha text box gains and loses focus, and a tips overlay
 * blocks the page while it is open.
 */
#define ENABLE_NAC_LOGGING
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows;
using Nokia.Noa.Sdk.Utilities.NAC;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Phone.Info;
using Microsoft.Phone.Shell;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Localization;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.ViewModel;
using Nokia.Dormevo.Sdk.ViewModel;

namespace Nokia.Noa.Sdk.View
{
    internal partial class SecurityCheck : UserControl
    {
        /// <summary>
        /// Raised by Done; smcStatus is the checkbox state at submit time and captchaText is the
        /// text box content.
        /// </summary>
        internal delegate void CaptchaInputHandler(bool smcStatus, string captchaText);

        /// <summary>
        /// Forwards a captcha retrieval result that did not close the page, only while no Done
        /// button is wired.
        /// </summary>
        internal delegate void CaptchaNetworkErrorHandler(ErrorData data);

        private const int ScrollViewerPadding = 50;

        private readonly SecurityCheckViewModel _viewModel;

        private readonly ContainerPage _parent;

        private ApplicationBarIconButton _doneButton;

        /// <summary>
        /// Holds the captcha box bottom in scroll viewer coordinates during ActivateScrollBar, then
        /// the height applied to the viewer.
        /// </summary>
        private double scrollHeight = 0;

        /// <summary>
        /// Set only when a refresh comes from the UI (non-null sender), so only those completions
        /// move focus to the text box.
        /// </summary>
        private bool _userInitiatedCaptchaRefresh = false;

        /// <summary>
        /// Consent state as first set from ConsentTypeValue, before any user change; it stays false
        /// for Implicit and is logged as the original value beside the final one on Done.
        /// </summary>
        private bool _isSmcCheckBoxChecked = false;

        internal SecurityCheck(ContainerPage parent)
        {
            InitializeComponent();

            _parent = parent;

            MasterViewModel viewModel = _parent.DataContext as MasterViewModel;
            // Later members use _viewModel without null checks, so the parent's DataContext is
            // expected to be a MasterViewModel.
            if (viewModel != null) DataContext = _viewModel = viewModel.SecurityCheckInfo;

            // Must follow the view model assignment because it reads ConsentTypeValue and writes
            // IsSmcCheckBoxChecked.
            SetSmcGridStatus();
            
            AdjustFontSizeBasedOnResolution();
        }

        internal event CaptchaInputHandler CaptchaRetrieved;

        internal event CaptchaNetworkErrorHandler CaptchaError;

        /// <summary>
        /// Passes a null sender, so a programmatic fetch never takes focus, and its completion can
        /// reach CaptchaError instead.
        /// </summary>
        internal void RetrieveCaptcha()
        {
            OnRefreshCaptchaClick(null, null);
        }

        /// <summary>
        /// Returns true when the back press is consumed: while an operation runs, or when the open
        /// tips overlay is closed instead of leaving. When leaving, the Done handler is removed.
        /// </summary>
        internal bool HandleGoBack()
        {
            if (!_viewModel.IsOperationInProgress)
            {
                if (_viewModel.IsTipsOpened)
                {
                    OnTipsAndOffersCloseButtonClick(null, null);
                    return true;
                }
                else if (_doneButton != null)
                {
                    _doneButton.Click -= OnDoneButtonClick;
                }
            }
            return _viewModel.IsOperationInProgress;
        }

        /// <summary>
        /// Restores focus to the captcha box if it had it, and resets tray and bar colours, which
        /// the tips overlay changes.
        /// </summary>
        internal void HandleUiReloaded()
        {
            if (_viewModel.FocussedFieldName == CaptchaText.Name)
            {
                CaptchaText.Focus();
            }
            SystemTray.SetBackgroundColor(_parent, (Color)Application.Current.Resources["PhoneBackgroundColor"]);
            SystemTray.SetForegroundColor(_parent, (Color)Application.Current.Resources["PhoneForegroundColor"]); 
            _parent.ApplicationBar.BackgroundColor = (Color)Application.Current.Resources["PhoneChromeColor"];
        }

        internal void ResetUiElements()
        {
            _viewModel.ResetUiElements(true, false);
        }

        private void OnPageLoaded(object sender, RoutedEventArgs e)
        {
            // The application bar belongs to the container page; its first button is reused as
            // Done and any second button is removed.
            InitializeApplicationBar();
            SetTipsAndOffersText();
            RefreshAllLinks();
            DeviceStatus.KeyboardDeployedChanged += OnKeyboardDeployedChanged;
            // The view model remembers an open overlay, so it is shown again when the control
            // loads.
            if (_viewModel.IsTipsOpened)
            {
                OnTipsLinkClick(null, null);
            }
            // The theme resource picks black or white bar text for light or dark themes.
            Visibility phoneContrast = (Visibility)this.Resources["PhoneLightThemeVisibility"];
            if (phoneContrast == Visibility.Visible)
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
            // UpdateLayout makes ExtentHeight current before comparing; with a 15 pixel tolerance,
            // a page height of 800 and extent 790 passes (790 ≥ 785), so the scrollbar shows and
            // the height is fixed at 800.
            LayoutRoot.UpdateLayout();
            if (scrollViewer.ExtentHeight >= _parent.pageHeightAsPerResolution - 15)
            {
                scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
                scrollViewer.Height = _parent.pageHeightAsPerResolution;
            }
        }

        private void OnPageUnloaded(object sender, RoutedEventArgs e)
        {
            // Removing handlers on unload keeps repeated loads from stacking subscriptions on Done
            // and on the static DeviceStatus event.
            DeviceStatus.KeyboardDeployedChanged -= OnKeyboardDeployedChanged;
            if (_doneButton != null) _doneButton.Click -= OnDoneButtonClick;
            _doneButton = null;
        }

        private void InitializeApplicationBar()
        {
            _parent.ApplicationBar.IsVisible = true;
            _doneButton = _parent.ApplicationBar.Buttons[0] as ApplicationBarIconButton;
            if (_doneButton != null)
            {
                _doneButton.Text = StringLibrary.A132;
                _doneButton.Click += OnDoneButtonClick;
                // Done is enabled only when captcha text is non-empty; UpdateBinding keeps this
                // current as the user types.
                _doneButton.IsEnabled = !string.IsNullOrEmpty(_viewModel.CaptchaText);
            }
            if (_parent.ApplicationBar.Buttons.Count == 2) _parent.ApplicationBar.Buttons.RemoveAt(1);
        }

        private void OnDoneButtonClick(object sender, EventArgs e)
        {
            _viewModel.ProgressBarMessage = StringLibrary.A184;
            // Disabling Done blocks a second submit while the request runs; focusing the parent
            // dismisses the keyboard.
            if (_doneButton != null) _doneButton.IsEnabled = false;
            _parent.Focus();
            Dictionary<string, string> nacParameters = new Dictionary<string, string>();
            // Both consent values are logged as "pre-ticked" or "un-ticked".
            nacParameters.Add("use_smcact_original", _isSmcCheckBoxChecked ? "pre-ticked" : "un-ticked");
            nacParameters.Add("use_smcact_final", _viewModel.IsSmcCheckBoxChecked ? "pre-ticked" : "un-ticked");
            NacLogger.Log("use_smcact", nacParameters);
            // The answer is read from the text box itself, not from the view model.
            if (CaptchaRetrieved != null) CaptchaRetrieved(_viewModel.IsSmcCheckBoxChecked, CaptchaText.Text);
        }

        private void OnCancelButtonClick(object sender, EventArgs e)
        {
            _parent.GoBack(false);
        }

        private void OnRefreshCaptchaClick(object sender, RoutedEventArgs e)
        {
            NacLogger.Log("use_captapcrt", null);
            if (_doneButton != null) _doneButton.IsEnabled = false;
            if (sender != null) _userInitiatedCaptchaRefresh = true;
            _viewModel.ProgressBarMessage = StringLibrary.A187;
            // Subscribes per request; the completion handler unsubscribes itself, so each refresh
            // leaves no handler behind.
            _viewModel.RetrieveCaptchaCompleted += OnRetrieveCaptchaCompleted;
            _viewModel.RetrieveCaptcha();
        }

        private void OnRetrieveCaptchaCompleted(ErrorData error)
        {
            _viewModel.RetrieveCaptchaCompleted -= OnRetrieveCaptchaCompleted;
            // An IO error closes the whole container page rather than staying on the check.
            if (error != null && error.IsIOError())
            {
                _parent.Close(true);
            }
            else
            {
                // A successful user refresh focuses the answer box; otherwise, when Done is not
                // wired and someone listens, the result goes to CaptchaError, where error may be
                // null.
                if (_userInitiatedCaptchaRefresh && error == null)
                {
                    CaptchaText.Focus();
                    _userInitiatedCaptchaRefresh = false;
                }
                else if (_doneButton == null && CaptchaError != null)
                {
                    CaptchaError(error);
                }
            }
        }

        /// <summary>
        /// Enter moves focus to the control, which hides the keyboard and fires the focus-changed
        /// handler.
        /// </summary>
        private void OnTextKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                Focus();
            }
        }

        private void OnCaptchaTextFocusChanged(object sender, RoutedEventArgs e)
        {
            // A focused TextBox means the captcha box gained focus; anything else means focus left
            // it.
            var item = FocusManager.GetFocusedElement() as TextBox;
            if (item != null)
            {
                _viewModel.FocussedFieldName = item.Name;
                ActivateScrollBar();
            }
            else
            {
                // Clearing the field name stops HandleUiReloaded from refocusing the box.
                _viewModel.FocussedFieldName = string.Empty;
                DeActivateScrollBar();
                LayoutRoot.UpdateLayout();
                if (scrollViewer.ExtentHeight >= _parent.pageHeightAsPerResolution - 15)
                {
                    scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
                }
                scrollViewer.Height = _parent.pageHeightAsPerResolution;
            }
        }

        /// <summary>
        /// Deferred through the Dispatcher so focus has settled; if focus moved to a PasswordBox,
        /// the layout is left alone.
        /// </summary>
        private void DeActivateScrollBar()
        {
            Dispatcher.BeginInvoke(() =>
            {
                PasswordBox focusObj = FocusManager.GetFocusedElement() as PasswordBox;
                if (focusObj == null)
                {
                    scrollViewer.ScrollToVerticalOffset(0);
                    LayoutRoot.UpdateLayout();
                    if (scrollViewer.ExtentHeight >= _parent.pageHeightAsPerResolution - 15)
                    {
                        scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
                    }
                    scrollViewer.Height = _parent.pageHeightAsPerResolution;
                }
            });
        }

        private void ActivateScrollBar()
        {
            scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
            var item = FocusManager.GetFocusedElement() as TextBox;
            if (item != null)
            {
                // The box bottom is taken 30 pixels below its top margin. Example: bottom 600,
                // extent 1000, page 800 gives height 600 − 1000 + 800 = 400; when extent does not
                // exceed the page, the height is simply 600.
                GeneralTransform transform = CaptchaText.TransformToVisual(scrollViewer);
                Rect bounds = transform.TransformBounds(new Rect(new Point(CaptchaText.Margin.Left, CaptchaText.Margin.Top + 30), CaptchaText.RenderSize));
                scrollHeight = bounds.Bottom;
                if (scrollViewer.ExtentHeight - _parent.pageHeightAsPerResolution > 0)
                {
                    scrollViewer.MinHeight = _parent.minScrollHeightOnUserFieldFocus;
                    scrollViewer.Height = scrollHeight - (scrollViewer.ExtentHeight) + _parent.pageHeightAsPerResolution;
                    scrollHeight = scrollViewer.Height;
                }
                else
                {
                    scrollViewer.MinHeight = _parent.minScrollHeightOnUserFieldFocus;
                    scrollViewer.Height = scrollHeight;
                }
            }
        }

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateBinding();
        }

        /// <summary>
        /// Pushes the focused text box value to its source at once, so CaptchaText is current when
        /// Done enablement is computed just after.
        /// </summary>
        private void UpdateBinding()
        {
            BindingExpression exp = null;
            TextBox fieldGotFocus = FocusManager.GetFocusedElement() as TextBox;
            if (fieldGotFocus != null)
            {
                exp = fieldGotFocus.GetBindingExpression(TextBox.TextProperty);
            }
            if (exp != null) exp.UpdateSource();
            if (_doneButton != null)
            {
                _doneButton.IsEnabled = !string.IsNullOrEmpty(_viewModel.CaptchaText);
            }
        }

        private void OnKeyboardDeployedChanged(object sender, EventArgs e)
        {
            // Only the deployed transition resets the layout; DeActivateScrollBar dispatches again
            // internally.
            if (DeviceStatus.IsKeyboardDeployed)
            {
                Dispatcher.BeginInvoke(DeActivateScrollBar);
            }
        }

        private void SetTipsAndOffersText()
        {
            string temp = StringLibrary.A234;
            // The localized strings carry a {0} placeholder where a link sits; the text before and
            // after it fills separate blocks, and index 1 is read, so the placeholder is expected
            // to be present.
            string[] splittedString = Regex.Split(temp, @"\{0\}");
            // The same leading text is used in both the implicit and explicit consent grids.
            PleaseSendMe.Text = NokiaWillSendMe.Text = splittedString[0].TrimEnd(' ');
            if (!string.IsNullOrEmpty(splittedString[1]))
            {
                PleaseSendMe1.Text = NokiaWillSendMe1.Text = splittedString[1].TrimStart(' ');
            }
            temp = StringLibrary.A196;
            splittedString = Regex.Split(temp, @"\{0\}");
            ConsentText.Text = splittedString[0];
            if (!string.IsNullOrEmpty(splittedString[1]))
            {
                ConsentText1.Text = splittedString[1];
            }
        }

        private void SetSmcGridStatus()
        {
            // Implicit consent shows only the informational grid; Preticked and Unticked set both
            // the view model and the original snapshot, and other values leave the checkbox as it
            // is.
            if (_viewModel.ConsentTypeValue == ConsentType.Implicit)
            {
                SMCGridImplicit.Visibility = Visibility.Visible;
                SMCGridExplicit.Visibility = Visibility.Collapsed;                
            }
            else
            {
                SMCGridImplicit.Visibility = Visibility.Collapsed;
                SMCGridExplicit.Visibility = Visibility.Visible;
                if (_viewModel.ConsentTypeValue == ConsentType.Preticked)
                {                    
                    _viewModel.IsSmcCheckBoxChecked = _isSmcCheckBoxChecked = true;
                }
                else if (_viewModel.ConsentTypeValue == ConsentType.Unticked)
                {
                    _viewModel.IsSmcCheckBoxChecked = _isSmcCheckBoxChecked = false;
                }
            }
        }

        private void OnTipsLinkClick(object sender, RoutedEventArgs e)
        {
            // Opening the overlay disables Done and the text behind it, turns the tray to chrome
            // colour and stops scrolling.
            NacLogger.Log("use_newoffcrt", null);
            _parent.Focus();
            if (_doneButton != null) _doneButton.IsEnabled = false;
            overlayExitCanvas.Visibility = Visibility.Visible;                             
            TipsGrid.Visibility = Visibility.Visible;
            _viewModel.IsTipsOpened = true;
            RichText1.IsEnabled = false;
            SystemTray.SetBackgroundColor(_parent, (Color)this.Resources["PhoneChromeColor"]);
            scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
        }

        private void OnTipsAndOffersCloseButtonClick(object sender, RoutedEventArgs e)
        {
            SystemTray.SetBackgroundColor(_parent, (Color)this.Resources["PhoneBackgroundColor"]);
            // Done is disabled first and UpdateBinding re-enables it from the current text, so it
            // ends matching the typed input.
            if (_doneButton != null) _doneButton.IsEnabled = false;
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

        private void OnTosLinkClick(object sender, RoutedEventArgs e)
        {
            // Switches the container page to its WeCare view.
            _parent.UpdateView(NoaUiInternal.WeCare);
        }

        private void RefreshAllLinks()
        {
            Visibility phoneContrast = (Visibility)this.Resources["PhoneLightThemeVisibility"];
            if (phoneContrast == Visibility.Visible)
            {
                TipsLink1.Foreground = new SolidColorBrush(Colors.Black);
                TipsLink2.Foreground = new SolidColorBrush(Colors.Black);
                TosLink.Foreground = new SolidColorBrush(Colors.Black);
            }
            else
            {
                TipsLink1.Foreground = new SolidColorBrush(Colors.White);
                TipsLink2.Foreground = new SolidColorBrush(Colors.White);
                TosLink.Foreground = new SolidColorBrush(Colors.White);
            }
        }

        /// <summary>
        /// Tapping the consent text toggles the checkbox; IsChecked is bool?, so a null state stays
        /// null.
        /// </summary>
        private void RichText2MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            SmcCheckBox.IsChecked = !(SmcCheckBox.IsChecked);            
        }

        /// <summary>
        /// On Full HD screens these texts shrink to 80%, e.g. 30 becomes 24; this runs once from
        /// the constructor, and further calls would compound.
        /// </summary>
        private void AdjustFontSizeBasedOnResolution()
        {            
            ResolutionHelper config = new ResolutionHelper();
            if (config.IsFullHD)
            {
                ThankyouTitle2.FontSize *= 0.8;
                textBlock4.FontSize *= 0.8;                
                textBlock5.FontSize *= 0.8;
                textBlock2.FontSize *= 0.8;
                RichText.FontSize *= 0.8;
                RichText2.FontSize *= 0.8;
                RichText1.FontSize *= 0.8;
            }
        }
    }
}
