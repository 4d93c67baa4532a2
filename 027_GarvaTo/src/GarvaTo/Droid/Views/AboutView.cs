/*
 * Shows the About screen: it inflates the AboutView layout and sets up three text views as links,
 * two with translated text that are registered against navigation controls and one with fixed
 * English text.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using GarvaTo.Droid.Analytics;
using GarvaTo.Features.UserHistory.Schema;

namespace GarvaTo.Droid.Views
{
    /// <summary>
    /// Locked to portrait, with SettingsView as the parent activity for up navigation.
    /// </summary>
    [Activity(
        Label = "@string/C_SettingsViewAboutTitle",
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait,
        ParentActivity = typeof(SettingsView))]

    // ReSharper disable once InconsistentNaming
    public class AboutView : ViewBase
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.AboutView);

            var serviceTermsTextView = (TextView)FindViewById(Resource.Id.aboutServiceTermsTextView);
            // ToHtmlUnderline returns formatted text, which is why TextFormatted is set here
            // rather than Text.
            serviceTermsTextView.TextFormatted = Strings.Translation.C_ServiceTermsLink.ToHtmlUnderline();
            // Tags the view with AboutServiceTerms through RegisterNavigationControl; the privacy
            // view below gets AboutPrivacyPolicy the same way.
            serviceTermsTextView.RegisterNavigationControl(NavigationControl.AboutServiceTerms);

            var privacyPolicyTextView = (TextView)FindViewById(Resource.Id.aboutPrivacyPolicyTextView);
            privacyPolicyTextView.TextFormatted = Strings.Translation.C_PrivacyPolicyLink.ToHtmlUnderline();
            privacyPolicyTextView.RegisterNavigationControl(NavigationControl.AboutPrivacyPolicy);

            var licensesTextView = (TextView)FindViewById(Resource.Id.aboutLicensesTextView);
            // Unlike the two links above, this label is a fixed English string and gets no
            // RegisterNavigationControl call.
            licensesTextView.TextFormatted = "Open Source Software Licenses".ToHtmlUnderline();
        }
    }
}
