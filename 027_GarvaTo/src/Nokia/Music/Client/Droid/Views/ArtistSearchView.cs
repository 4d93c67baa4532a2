/*
 * Artist search activity: it shows the search layout with the soft keyboard visible and adds no
 * menu items. The back key goes to the view model's AbandonSearch. NoHistory keeps the activity
 * off the back stack once the user leaves it.
 */
using Android.App;
using Android.Views.InputMethods;
using Android.Widget;
using Android.OS;
using Android.Views;
using Nokia.Music.ViewModels.FTU;
using Nokia.Music.Features.UserHistory.Schema;
using Nokia.Music.Client.Droid.Analytics;

namespace Nokia.Music.Client.Droid.Views
{
    [Activity(NoHistory = true, WindowSoftInputMode = SoftInput.StateVisible)]
    public class ArtistSearchView : ViewBase
    {
        private ArtistSearchViewModel ArtistSearchViewModel
        {
            get
            {
                return ViewModel as ArtistSearchViewModel;
            }
        }

        protected override void OnInflateMenu(IMenu menu)
        {
            // Do not add any menu item
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.artist_search_view);
        }

        /// <summary>
        /// The base method is not called, so the back key does not finish the activity by itself;
        /// whether the screen closes depends on AbandonSearch.
        /// </summary>
        public override void OnBackPressed()
        {
            this.ArtistSearchViewModel.AbandonSearch();
        }

        /// <summary>
        /// On each resume the search box is registered as the ArtistSearchBox navigation control
        /// and given focus again.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            var autoCompleteEditText = this.FindViewById<AutoCompleteTextView>(Resource.Id.autoCompleteTextView_SearchBox);
            autoCompleteEditText.RegisterNavigationControl(NavigationControl.ArtistSearchBox, false);
            autoCompleteEditText.RequestFocus();
        }
    }
}
