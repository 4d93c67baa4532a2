/*
 * A user control that shows one of several help texts or a yes/no confirmation. The constructor
 * stores an optional page and partner name, then PopulateUiElements picks the width, text row
 * height, link rows, button visibility and localized strings for the given popup type, and
 * RenderCulture sets the flow direction from the UI language. PopupWidth and PopupHeight are
 * computed from the values PopulateUiElements sets, so they are meaningful only after
 * construction. The close button shuts the hosting Popup, the yes button also sends the page back
 * two steps, and the link opens a password reminder address built from the configured server URL.
 */
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Markup;

namespace Nokia.Dormevo.Sdk.View;

/// <summary>
/// This is the popup window that renders help texts and confirmations.
/// </summary>
internal sealed partial class PopUpUi : UserControl, IComponentConnector
{
    /// <summary>
    /// Page the yes handler navigates on. It stays null when the constructor's default is used,
    /// which only suits popup types that never show the yes button.
    /// </summary>
    private DormevoPage _dormevoPage;

    /// <summary>
    /// Inserted into the formatted texts of PermissionToShare and AreYouSure. If it is null,
    /// string.Format renders it as an empty string.
    /// </summary>
    private string _partnerName;

    internal double PopupWidth
    {
        get
        {
            // The width chosen per popup type is capped by the MaxWidth chosen per view state. For
            // example, PermissionToShare sets 480, and in Snapped view MaxWidth is 278, so 278 is
            // returned.
            if (LayoutRoot.Width > LayoutRoot.MaxWidth)
            {
                return LayoutRoot.MaxWidth;
            }
            return LayoutRoot.Width;
        }
    }

    internal double PopupHeight
    {
        get
        {
            // Fixed spacing plus the row heights that PopulateUiElements sets. For AreYouSure,
            // with TextRow at 113 and both link rows at 0, the constants and rows add up to 224
            // plus HeaderRow.MinHeight.
            return 24.0 + HeaderRow.MinHeight + 8.0 + TextRow.Height.Value + 8.0 + LinkRow1.Height.Value + LinkRow2.Height.Value + 15.0 + 32.0 + 22.0 + 2.0;
        }
    }

    internal PopUpUi(Nokia.Noa.Sdk.Utilities.PopUpType uiType, DormevoPage page = null, string partnerName = null)
    {
        // Must run first, because every named element used below only exists after the markup is
        // loaded.
        InitializeComponent();
        _dormevoPage = page;
        _partnerName = partnerName;
        // Sizing and texts are set before the flow direction, and the two steps do not depend on
        // each other.
        PopulateUiElements(uiType);
        RenderCulture();
        return;
    }

    /// <summary>
    /// Render the right UI element for the different scenarios.
    /// </summary>
    private void PopulateUiElements(Nokia.Noa.Sdk.Utilities.PopUpType uiType)
    {
        // Starts from a state with both link rows at zero and the yes button hidden. Only the
        // IDontSeeMyId and AreYouSure cases below turn them back on.
        LinkRow1.MinHeight = 0.0;
        RowDefinition linkRow = LinkRow1;
        GridLength height = (LinkRow2.Height = new GridLength(0.0));
        linkRow.Height = height;
        YesButton.Visibility = Visibility.Collapsed;
        // Narrower view states get a smaller width cap. FullScreenLandscape matches none of these
        // branches and leaves MaxWidth as it already was.
        if (Windows.UI.ViewManagement.ApplicationView.Value == Windows.UI.ViewManagement.ApplicationViewState.Snapped)
        {
            LayoutRoot.MaxWidth = 278.0;
        }
        else
        {
            if (Windows.UI.ViewManagement.ApplicationView.Value == Windows.UI.ViewManagement.ApplicationViewState.FullScreenPortrait)
            {
                LayoutRoot.MaxWidth = 310.0;
            }
            else
            {
                if (Windows.UI.ViewManagement.ApplicationView.Value == Windows.UI.ViewManagement.ApplicationViewState.Filled)
                {
                    LayoutRoot.MaxWidth = 430.0;
                }
            }
        }
        // A popup type not listed here keeps the width, row heights and texts it already had.
        switch (uiType)
        {
            case Nokia.Noa.Sdk.Utilities.PopUpType.NewsAndOffers:
                LayoutRoot.Width = 265.0;
                TextRow.Height = new GridLength(148.0);
                TitleLabel.Text = Nokia.Noa.Sdk.Utilities.StringResourceLoader.GetStringResource("w8_sso_smc_learnmore_header/Text");
                InfoLabelRunOne.Text = Nokia.Noa.Sdk.Utilities.StringResourceLoader.GetStringResource("w8_sso_smc_learnmore_text/Text");
                InfoLabelRunTwo.Text = string.Empty;
                InfoLabelRunThree.Text = string.Empty;
                break;

            case Nokia.Noa.Sdk.Utilities.PopUpType.UsingAnExistingId:
                LayoutRoot.Width = 486.0;
                TextRow.Height = new GridLength(128.0);
                TitleLabel.Text = Nokia.Noa.Sdk.Utilities.StringResourceLoader.GetStringResource("w8_sso_landing_learnmore_header/Text");
                InfoLabelRunOne.Text = Nokia.Noa.Sdk.Utilities.StringResourceLoader.GetStringResource("w8_sso_landing_learnmore_text01/Text");
                InfoLabelRunTwo.Text = Nokia.Noa.Sdk.Utilities.StringResourceLoader.GetStringResource("w8_sso_landing_learnmore_text02/Text");
                InfoLabelRunThree.Text = string.Empty;
                break;

            case Nokia.Noa.Sdk.Utilities.PopUpType.PermissionToShare:
                LayoutRoot.Width = 480.0;
                // Landscape full screen has more room per line, so the text row shrinks from 128
                // to 93.
                if (Windows.UI.ViewManagement.ApplicationView.Value != Windows.UI.ViewManagement.ApplicationViewState.FullScreenLandscape)
                {
                    TextRow.Height = new GridLength(128.0);
                }
                else
                {
                    TextRow.Height = new GridLength(93.0);
                }
                TitleLabel.Text = Nokia.Noa.Sdk.Utilities.StringResourceLoader.GetStringResource("w8_sso_Idpsignin_learnmore_header/Text");
                InfoLabelRunOne.Text = Nokia.Noa.Sdk.Utilities.StringResourceLoader.GetStringResource("w8_sso_Idpsignin_learnmore_text01/Text");
                TextBlock infoLabelRunTwo = InfoLabelRunTwo;
                double lineHeight;
                // The chained assignment gives both the second and third text runs a line height
                // of 20.
                InfoLabelRunThree.LineHeight = (lineHeight = 20.0);
                infoLabelRunTwo.LineHeight = lineHeight;
                // This resource is looked up without the "/Text" suffix and used as a format
                // string, with the partner name as its argument.
                InfoLabelRunTwo.Text = string.Format(Nokia.Noa.Sdk.Utilities.StringResourceLoader.GetStringResource("w8_sso_Idpsignin_learnmore_text02"), _partnerName);
                InfoLabelRunThree.Text = Nokia.Noa.Sdk.Utilities.StringResourceLoader.GetStringResource("w8_sso_Idpsignin_learnmore_text03/Text");
                break;

            case Nokia.Noa.Sdk.Utilities.PopUpType.AreYouSure:
                LayoutRoot.Width = 264.0;
                TextRow.Height = new GridLength(113.0);
                // The only type that shows the yes button. The close button is relabeled as "No"
                // further down, so the pair reads as yes and no.
                YesButton.Visibility = Visibility.Visible;
                TitleLabel.Text = Nokia.Noa.Sdk.Utilities.StringResourceLoader.GetStringResource("w8_error_forgotpwd_noacc_email_header");
                InfoLabelRunOne.Text = string.Format(Nokia.Noa.Sdk.Utilities.StringResourceLoader.GetStringResource("w8_sso_txtlabel_confirmcancel"), _partnerName);
                // Collapsed as well as cleared, so the hidden runs take up no space under the
                // single confirmation line.
                InfoLabelRunTwo.Visibility = Visibility.Collapsed;
                InfoLabelRunThree.Visibility = Visibility.Collapsed;
                InfoLabelRunTwo.Text = string.Empty;
                InfoLabelRunThree.Text = string.Empty;
                CloseButton.Content = Nokia.Noa.Sdk.Utilities.StringResourceLoader.GetStringResource("w8_sso_button_no");
                break;

            case Nokia.Noa.Sdk.Utilities.PopUpType.IDontSeeMyId:
                LayoutRoot.Width = 264.0;
                TextRow.Height = new GridLength(87.0);
                // The only type that opens the link row. It is given a minimum height of 34 and a
                // spacer row of 8 beneath it.
                LinkRow1.MinHeight = 34.0;
                LinkRow1.Height = GridLength.Auto;
                LinkRow2.Height = new GridLength(8.0);
                TitleLabel.Text = Nokia.Noa.Sdk.Utilities.StringResourceLoader.GetStringResource("w8_sso_header_dontsee_ID/Text");
                InfoLabelRunOne.Text = Nokia.Noa.Sdk.Utilities.StringResourceLoader.GetStringResource("w8_sso_txtlabel_dontsee_ID/Text");
                InfoLabelRunTwo.Text = string.Empty;
                InfoLabelRunThree.Text = string.Empty;
                IDontRememberMyPasswordLink.Content = Nokia.Noa.Sdk.Utilities.StringResourceLoader.GetStringResource("w8_sso_txtlink_dont_rememberpwd/Text");
                CloseButton.Content = Nokia.Noa.Sdk.Utilities.StringResourceLoader.GetStringResource("w8_sso_button_OK/Content");
                break;

            case Nokia.Noa.Sdk.Utilities.PopUpType.DateOfBirth:
                LayoutRoot.Width = 258.0;
                TextRow.Height = new GridLength(128.0);
                TitleLabel.Text = Nokia.Noa.Sdk.Utilities.StringResourceLoader.GetStringResource("w8_sso_fieldlabel_dob/Text");
                InfoLabelRunOne.Text = Nokia.Noa.Sdk.Utilities.StringResourceLoader.GetStringResource("w8_sso_dobdialog_text");
                InfoLabelRunThree.Text = string.Empty;
                InfoLabelRunTwo.Text = string.Empty;
                break;
        }
        return;
    }

    /// <summary>
    /// On button click close the popup.
    /// </summary>
    private void OnCloseButton_Click(object sender, RoutedEventArgs e)
    {
        (base.Parent as Windows.UI.Xaml.Controls.Primitives.Popup).IsOpen = false;
        return;
    }

    /// <summary>
    /// On button click close the popup and go back two pages.
    /// </summary>
    private void OnYesButton_Click(object sender, RoutedEventArgs e)
    {
        // Closes first, so the popup is already gone before the page goes back. This method
        // requires a page to have been passed in, or _dormevoPage is null here.
        OnCloseButton_Click(sender, e);
        _dormevoPage.GoBack(2);
        return;
    }

    /// <summary>
    /// On button click launch forgot password URL.
    /// </summary>
    private async void OnIDontRememberMyPasswordLink_Click(object sender, RoutedEventArgs e)
    {
        // Any failure, such as a malformed address from the configured server URL or a failed
        // launch, is swallowed by the empty catch, so the user sees nothing.
        try
        {
            // The path is appended directly to ServerUrl, so the resulting URI is valid only if
            // ServerUrl already ends in a form this path can follow.
            var forgotPasswordPageUrl = Nokia.Noa.Sdk.Data.ClientConfiguration.ServerUrl + "acct/passwordReminder";
            await Windows.System.Launcher.LaunchUriAsync(new Uri(forgotPasswordPageUrl, UriKind.Absolute));
        }
        catch
        {
        }
        return;
    }

    /// <summary>
    /// Set the right flow direction for different language cultures.
    /// </summary>
    private void RenderCulture()
    {
        // The UI culture decides the flow direction, not the culture used for formatting.
        var currentCulture = System.Globalization.CultureInfo.CurrentUICulture;
        var flowDirection = currentCulture.TwoLetterISOLanguageName;
        string twoLetterISOLanguageName;
        // The listed codes switch the popup to right-to-left. Every other language gets an
        // explicit LeftToRight, which overrides any direction the popup would otherwise inherit.
        switch (twoLetterISOLanguageName = flowDirection)
        {
            case "ar":
            case "he":
            case "fa":
            case "dv":
            case "div":
            case "syr":
            case "ur":
                base.FlowDirection = FlowDirection.RightToLeft;
                break;

            default:
                base.FlowDirection = FlowDirection.LeftToRight;
                break;
        }
        return;
    }
}
