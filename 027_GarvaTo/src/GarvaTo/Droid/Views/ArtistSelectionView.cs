using Android.App;
using Android.Views;
using Android.Widget;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Binding.Droid.Views;
using GarvaTo.Converters;
using GarvaTo.Models;
using GarvaTo.ViewModels.FTU;

namespace GarvaTo.Droid.Views
{
    /// <summary>
    /// The second step of the taste profile: top artists of the chosen genres (a tap ticks or
    /// unticks one; a ticked one brings similar artists), an artist search whose tapped suggestion
    /// is added ticked, done (the ticked artists are liked and the profile is made) and then
    /// continue to "play me".
    /// </summary>
    [Activity(Label = "@string/C_FTUBuildProfileViewTitle", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class ArtistSelectionView : ViewBase
    {
        private ArtistSelectionViewModel ArtistSelectionViewModel
        {
            get { return ViewModel as ArtistSelectionViewModel; }
        }

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.ArtistSelectionView);

            // Each change of the search text asks the service for artist suggestions; the list
            // shows the engine's suggestions as they arrive.
            FindViewById<EditText>(Resource.Id.artistSelectionSearchBox).AfterTextChanged += (sender, e) =>
            {
                var text = ((EditText)sender).Text;
                ArtistSelectionViewModel.ArtistSuggestionsRequestedCommand.Execute(new SearchBoxSuggestionsRequest(text, request => { }));
            };
        }

        protected override void OnInflateMenu(IMenu menu)
        {
            // The taste selection pages have no menu.
        }

        protected override void OnCreateBindings()
        {
            base.OnCreateBindings();

            var set = this.CreateBindingSet<ArtistSelectionView, ArtistSelectionViewModel>();
            set.Bind(FindViewById<MvxListView>(Resource.Id.artistSelectionSuggestions)).For(v => v.ItemsSource).To(vm => vm.Suggestions);
            set.Bind(FindViewById<MvxListView>(Resource.Id.artistSelectionSuggestions)).For(v => v.ItemClick).To(vm => vm.ArtistSuggestionChosenCommand);
            set.Bind(FindViewById<MvxListView>(Resource.Id.artistSelectionList)).For(v => v.ItemsSource).To(vm => vm.Artists);
            set.Bind(FindViewById<MvxListView>(Resource.Id.artistSelectionList)).For(v => v.ItemClick).To(vm => vm.ItemSelectedCommand);
            set.Bind(FindViewById(Resource.Id.artistSelectionDoneButton)).For("Click").To(vm => vm.OnSelectionComplete);
            set.Bind(FindViewById(Resource.Id.artistSelectionDoneButton)).For(v => v.Visibility).To(vm => vm.ProfileCreated).WithConversion(new InvertedBooleanToVisibilityConverter(), null);
            set.Bind(FindViewById(Resource.Id.artistSelectionContinueButton)).For("Click").To(vm => vm.OnContinue);
            set.Bind(FindViewById(Resource.Id.artistSelectionContinueButton)).For(v => v.Visibility).To(vm => vm.ProfileCreated).WithConversion(new BooleanToVisibilityConverter(), null);
            set.Apply();
        }
    }
}
