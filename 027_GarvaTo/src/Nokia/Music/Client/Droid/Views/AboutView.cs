/*
 * Builds the About screen. It loads the aboutview layout and fills three TextViews with underlined
 * link text taken from the translated strings. It registers each of them as a navigation-analytics
 * control and swaps the base menu for the about_view menu.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Cirrious.MvvmCross.Binding.BindingContext;
using Nokia.Music.Client.Droid.Analytics;
using Nokia.Music.Client.Droid.Views;
using Nokia.Music.Features.UserHistory.Schema;

namespace Nokia.Music.Client.Droid.Views
{
    [Activity]
    public class AboutView : ViewBase
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);                        	
            SetContentView(Resource.Layout.aboutview);
        
            var linkPrivacy = (TextView)FindViewById(Resource.Id.textViewPrivacyPolicy);
            linkPrivacy.TextFormatted = Strings.Translation.C_PrivacyPolicyLink.ToHtmlUnderline();
            // Each link gets its own NavigationControl value and isEndPoint set to true; the
            // header text in ViewBase registers with false instead.
            linkPrivacy.RegisterNavigationControl(NavigationControl.ExploreAboutPrivacyPolicyExternalLink, isEndPoint: true);

            var linkTerms = (TextView)FindViewById(Resource.Id.textViewTerms);
            linkTerms.TextFormatted = Strings.Translation.C_ServiceTermsLink.ToHtmlUnderline();
            linkTerms.RegisterNavigationControl(NavigationControl.ExploreAboutTermsOfUseExternalLink, isEndPoint: true);

            var linkMusicPrivacy = (TextView)FindViewById(Resource.Id.textViewMusicPolicy);
            linkMusicPrivacy.TextFormatted = Strings.Translation.C_MusicPrivacyPolicyLink.ToHtmlUnderline();
            linkMusicPrivacy.RegisterNavigationControl(NavigationControl.ExploreAboutMusicPrivacyPolicyExternalLink, isEndPoint: true);
        }

        /// <summary>
        /// ViewBase.OnCreateOptionsMenu calls this hook and then still searches for the header and
        /// logging-icon items. Both lookups null-check their result, so they are skipped when this
        /// menu lacks them.
        /// </summary>
        protected override void OnInflateMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.about_view, menu);
        }
    }
}
