using System;
using System.Threading.Tasks;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.ViewModel;
using Windows.Foundation.Metadata;
using Windows.UI;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using Nokia.Noa.Sdk.Data;
using Nokia.Dormevo.Sdk.View;
using Nokia.Dormevo.Sdk.ViewModel;

namespace Nokia.Noa.Sdk.View
{
    /// <summary>
    /// ShadowAccountUi page
    /// </summary>
    public sealed partial class ShadowAccountUi : DormevoPage
    {
        private ViewContainer _parent;
        private ShadowAccountUiViewModel _viewModel;
        private Popup _popup;
        private PopUpType _popUpType;

        /// <summary>
        /// Initializes a new instance of the <see cref="ShadowAccountUi"/> class.
        /// </summary>
        public ShadowAccountUi()
        {
            InitializeComponent();
            DataContext = _viewModel = ViewModelLocator.GetViewModelInstance(NoaUiInternal.ShadowAccountUi) as ShadowAccountUiViewModel;
            HideError();
        }

        /// <inheritdoc/>
        internal override void GoBack(int numberOfUis)
        {
            // The container walks back the requested number of pages, then this page itself steps
            // back one.
            _parent.GoBack(numberOfUis);
            base.GoBack(1);
        }

        /// <inheritdoc/>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            if(e != null)
            {
                if (e.Parameter != null)
                {
                    // A navigation without a parameter keeps the AuthData already held by the view
                    // model.
                    _viewModel.AuthData = (AuthenticationData)e.Parameter;
                }
            }
            // The view model is filled before the label text and consent defaults are set, because
            // SetConsentGridVisibility reads MarketingConsentType from it.
            _viewModel.PopulateUiElements();
            _parent = ViewContainer.GetInstance();

            SetTipsAndOffersHyperlinkText();
            SetConsentGridVisibility(false);
            base.OnNavigatedTo(e);
        }

        private void SetConsentGridVisibility(bool isPageSizeChangeEvent = false)
        {
			TipsAndOffersLink.Content = StringResourceLoader.GetStringResource("w8_sso_txtlink_smc_newsandoffers/Text");
            // Implicit consent collapses the checkbox column to zero width so no checkbox shows,
            // and leaves the checked value untouched.
            if (_viewModel.MarketingConsentType == ConsentType.Implicit)
            {
                TipsNOffersCheckBoxColumn.Width = new GridLength(0);
                return;
            }

            // On a resize the user's current choice must survive, so the default from the consent
            // type is applied only on the first load.
            if (!isPageSizeChangeEvent)   // Sets checkbox visibility only when page first loads. Not in case of resize.
            {
                if (_viewModel.MarketingConsentType == ConsentType.Preticked)
                {
                    _viewModel.IsTipsAndOffersCheckBoxChecked = true;
                }
                else
                {
                    _viewModel.IsTipsAndOffersCheckBoxChecked = false;
                }
            }
        }

        private void SetTipsAndOffersHyperlinkText()
        {
			{

                string tipsText = StringResourceLoader.GetStringResource("w8_sso_txtlabel_smc_01/Text");
                // Splitting on the placeholder with RemoveEmptyEntries drops the empty piece when
                // the link sits at either end, so "{0} text" gives one entry, not two.
                String[] tipsTextParts = tipsText.Split(new String[] { "{0}" }, StringSplitOptions.RemoveEmptyEntries);

                if (tipsTextParts != null)
                {
                    // Two pieces mean the link sits mid-sentence: the first piece goes before the
                    // link column and the second after it.
                    if (tipsTextParts.Length == 2)
                    {
                        PreText_TipsAndOffersLabel.Text = tipsTextParts[0];
                        PostText_TipsAndOffersLabel.Text = tipsTextParts[1];
                    }
                    else
                    {
                        // With only one piece, the placeholder's position decides which side of
                        // the link the text belongs on. A string with no placeholder also lands
                        // here and fills the pre-text.
                        if (tipsText.StartsWith("{0}"))
                        {
                            // set {0} hyperlink first, opposite arrangement as compared to euro
                            PostText_TipsAndOffersLabel.Text = tipsTextParts[0];
                        }
                        else
                        {
                            PreText_TipsAndOffersLabel.Text = tipsTextParts[0];
                        }
                    }
                    // Drops the space that followed the placeholder so the text does not start
                    // with a gap after the link.
                    PostText_TipsAndOffersLabel.Text = PostText_TipsAndOffersLabel.Text.TrimStart(' ');
                }               
            }
        }

        /// <inheritdoc/>
        protected override void OnNavigatingFrom(NavigatingCancelEventArgs e)
        {
            base.OnNavigatingFrom(e);
        }

        /// <summary>
        /// Method to change the size of header Titles on page resize.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached.</param>
        /// <param name="e">Event data for the event.</param>
        protected override void OnDormevoPageSizeChanged(object sender, SizeChangedEventArgs e)
        {
            base.OnDormevoPageSizeChanged(sender, e);
            // An open popup is closed and dropped on resize because it was placed for the old
            // layout; the next CreatePopUp builds a fresh one.
            if (_popup != null && _popup.IsOpen)
            {
                _popup.IsOpen = false;
                _popup = null;
            }

            if (ApplicationView.Value == ApplicationViewState.Snapped)
            {
                TipsAndOffersLabel.Margin = new Thickness(0, 7, 0, -8);
            }
            else
            {
                TipsAndOffersLabel.Margin = new Thickness(0, 3, 0, -8);
            }
            // Passing true keeps the checkbox state the user set while only redoing the width and
            // link text.
            SetConsentGridVisibility(true);
            SetHeaderTitle(TitleLabel, e.NewSize.Width);
        }
        /// <summary>
        /// Event handler for sign in button click
        /// </summary>
        /// <param name="sender">The object where the event handler is attached.</param>
        /// <param name="e">Event data for the event.</param>
        private void OnSignInButton_Click(object sender, RoutedEventArgs e)
        {
            Logger.Log(this, "Start : Use case : Shadow Consent Creation");
            var signInTask = _viewModel.SignIn(_parent.ConfirmUserPageMode);
            // The continuation runs on the UI thread because OnSignInCompleted and Close touch
            // XAML elements. A faulted sign-in closes the whole container instead of showing an
            // error; a cancelled task does nothing.
            signInTask.ContinueWith(
                task =>
                {
                    if (task.Status == TaskStatus.RanToCompletion)
                    {
                        OnSignInCompleted(task.Result);
                    }
                    else if (task.Status == TaskStatus.Faulted)
                    {
                        _parent.Close();
                    }
                }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Event handler for OnSignInCompleted
        /// </summary>
        /// <param name="error">The error code.</param>
        private void OnSignInCompleted(NoaErrorPrivate error)
        {
            if (error == NoaErrorPrivate.NoError)
            {
                // Closes any news or confirm popup still open so it does not outlive the
                // container.
                if (_popup != null)
                {
                    _popup.IsOpen = false;
                }
                _parent.Close();
            }
            else if(error == NoaErrorPrivate.TermsNotAccepted)
            {
                // A terms failure opens the terms update page rather than the inline error.
                _parent.LaunchUi(NoaUiInternal.TermsUpdate, null, null);
            }
            else
            {
                ShowError(error);
            }
        }

        /// <summary>
        /// Event handler for cancel button click
        /// </summary>
        /// <param name="sender">The object where the event handler is attached.</param>
        /// <param name="e">Event data for the event.</param>
        private void OnCancelButton_Click(object sender, RoutedEventArgs e)
        {
            // PageMode is set before the popup is created so the confirmation knows which page it
            // is being raised from.
            PageMode = NoaUiInternal.ShadowAccountUi;
            CreatePopUp(PopUpType.AreYouSure, _parent);
        }

        /// <summary>
        /// Set the error message in the label.
        /// </summary>
        /// <param name="error">Error number.</param>
        private void ShowError(NoaErrorPrivate error)
        {
            // The error rows were collapsed to zero in HideError; they are opened here before the
            // switch, so the space shows even when the mismatch case moves to the confirm page.
            NetworkErrorRow1.MinHeight = 25;
            NetworkErrorRow1.Height = GridLength.Auto;
            NetworkErrorRow2.Height = new GridLength(8);

            switch (error)
            {
                case NoaErrorPrivate.ConfirmUserAccountMismatch:
                    _parent.LaunchUi(NoaUiInternal.ConfirmUser, null, NoaErrorPrivate.ConfirmUserAccountMismatch);
                    break;
                default:
                    NetworkErrorLabel.Text = NoaUtility.MapErrorToString(error);
                    break;
            }
        }

        /// <summary>
        /// Hides the error.
        /// </summary>
        private void HideError()
        {
            NetworkErrorRow1.MinHeight = 0;
            NetworkErrorRow1.Height = NetworkErrorRow2.Height = new GridLength(0);
        }

        /// <summary>
        /// Event handler for OnIDPLabelText_Tapped event.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached.</param>
        /// <param name="e">Event data for the event.</param>
        private void OnIDPLabelText_Tapped(object sender, TappedRoutedEventArgs e)
        {
            // Marks the tap handled so it is not also processed by the parent elements.
            e.Handled = true;
            // Tapping the label text toggles the checkbox the same way a tap on the box would; a
            // null (indeterminate) value stays null.
            _viewModel.IsTipsAndOffersCheckBoxChecked = _viewModel.IsTipsAndOffersCheckBoxChecked == null ? (bool?)null : !_viewModel.IsTipsAndOffersCheckBoxChecked.GetValueOrDefault();
        }

        /// <summary>
        /// CreatePopUp
        /// </summary>
        /// <param name="popUpType"> type of popup</param>
        /// <param name="vc"> viewcontainer</param>
        private void CreatePopUp(PopUpType popUpType, ViewContainer vc = null)
        {
            // The Popup is reused if it exists; only its child is replaced, so one popup shows at
            // a time.
            if (_popup == null)
            {
                _popup = new Popup();
            }

            _popup.Child = new PopUpUi(popUpType, this, _viewModel.AuthData.PartnerName);
            _popup.IsLightDismissEnabled = true;

            // The popup is placed next to the element that opened it: the news link, or the
            // sign-in button for the cancel confirmation.
            if (popUpType == PopUpType.NewsAndOffers)
            {
                CreatePopup(HeaderGrid, ContentGrid, _parent, _popup, (FrameworkElement)TipsAndOffersLink);
            }
            else if (popUpType == PopUpType.AreYouSure)
            {
                CreatePopup(HeaderGrid, ContentGrid, _parent, _popup, (FrameworkElement)SignInButton);
            }
            _popup.IsOpen = true;
            // Records which popup is showing.
            _popUpType = popUpType;
        }

        /// <summary>
        /// Event handler for enabling Hyperlink text color
        /// </summary>
        /// <param name="sender">The object where the event handler is attached.</param>
        /// <param name="e">Event data for the event.</param>
        private void EnableHyperLinkSelectColor(object sender, PointerRoutedEventArgs e)
        {
            TipsAndOffersLink.Foreground = new SolidColorBrush(Colors.MediumPurple);
        }

        /// <summary>
        /// Event handler for disabling Hyperlink text color
        /// </summary>
        /// <param name="sender">The object where the event handler is attached.</param>
        /// <param name="e">Event data for the event.</param>
        private void DisableHyperLinkSelectColor(object sender, PointerRoutedEventArgs e)
        {
            TipsAndOffersLink.Foreground = new SolidColorBrush(Color.FromArgb(255, 18, 65, 145));
        }

        /// <summary>
        /// Event handler for TipsAndOffersLink_Tapped.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached.</param>
        /// <param name="e">Event data for the event.</param>
        private void TipsAndOffersLink_Tapped(object sender, TappedRoutedEventArgs e)
        {
            // Marks the tap handled so it stops at the link.
            e.Handled = true;
            CreatePopUp(PopUpType.NewsAndOffers);
        }
    }
}
