using Android.App;
using Android.Views;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Binding.Droid.Views;
using GarvaTo.Converters;
using GarvaTo.Features.Types.Radio;
using GarvaTo.ViewModels.Radio;

namespace GarvaTo.Droid.Views
{
    /// <summary>
    /// Create a mix from up to three artist seeds: the artist search (a search box and the
    /// artists the service suggests; a tap adds one as a seed), the mix's name from its seeds,
    /// add and remove artist, and play. Back removes the last artist, or leaves the page when
    /// there is none.
    /// </summary>
    [Activity(
        Label = "@string/C_ArtistMixViewTitle",
        LaunchMode = Android.Content.PM.LaunchMode.SingleTop,
        ParentActivity = typeof(MainContainerView),
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class CreateAMixView : ViewBase
    {
        private CreateAMixViewModel CreateAMixViewModel
        {
            get { return ViewModel as CreateAMixViewModel; }
        }

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.CreateAMixView);
        }

        protected override void OnStart()
        {
            base.OnStart();

            // With no seeds the page opens on the artist search; otherwise on the mix.
            CreateAMixViewModel.ViewState = CreateAMixViewModel.ArtistSeedsModel.Artists.Count == 0
                ? CreateRadioViewState.SearchResults
                : CreateRadioViewState.ArtistSeeds;
        }

        protected override void OnInflateMenu(IMenu menu)
        {
            // The page's search is its own artist search box.
        }

        public override void OnBackPressed()
        {
            // The count is read before the command may remove a seed: the page closes only when
            // there was nothing left to remove.
            int seedsBefore = CreateAMixViewModel.ArtistSeedsModel.Artists.Count;
            CreateAMixViewModel.DeleteArtistSeedUsingBackCommand.Execute();
            if (seedsBefore == 0)
            {
                base.OnBackPressed();
            }
        }

        protected override void OnCreateBindings()
        {
            base.OnCreateBindings();

            var set = this.CreateBindingSet<CreateAMixView, CreateAMixViewModel>();

            set.Bind(FindViewById(Resource.Id.artistSeeds)).For(v => v.Visibility).To(vm => vm.ViewState).WithConversion(new EnumToVisibilityConverter(), CreateRadioViewState.ArtistSeeds);
            set.Bind(FindViewById(Resource.Id.mixName)).For("Text").To(vm => vm.ArtistSeedsModel.MixName);
            set.Bind(FindViewById(Resource.Id.featuringArtists)).For("Text").To(vm => vm.ArtistSeedsModel.FeaturingArtists).WithConversion(new StringFormatConverter(), "C_ArtistMixAlsoFeaturing");
            set.Bind(FindViewById(Resource.Id.featuringArtists)).For(v => v.Visibility).To(vm => vm.ArtistSeedsModel.FeaturingArtists).WithConversion(new NullToVisibilityConverter());
            set.Bind(FindViewById<MvxListView>(Resource.Id.artistSeedsList)).For(v => v.ItemsSource).To(vm => vm.ArtistSeedsModel.Artists);

            set.Bind(FindViewById(Resource.Id.addArtistButton)).For("Click").To(vm => vm.ShowSearchCommand);
            set.Bind(FindViewById(Resource.Id.addArtistButton)).For("Enabled").To(vm => vm.IsArtistBoxEnabled);
            set.Bind(FindViewById(Resource.Id.deleteArtistButton)).For("Click").To(vm => vm.DeleteArtistSeedCommand);
            set.Bind(FindViewById(Resource.Id.playMixButton)).For("Click").To(vm => vm.PlayArtistMixCommand);
            set.Bind(FindViewById(Resource.Id.playMixButton)).For(v => v.Visibility).To(vm => vm.ArtistSeedsModel.Artists.Count).WithConversion(new CountToVisibilityConverter());

            set.Bind(FindViewById(Resource.Id.searchLayer)).For(v => v.Visibility).To(vm => vm.ViewState).WithConversion(new EnumToVisibilityConverter(), CreateRadioViewState.SearchResults);
            set.Bind(FindViewById(Resource.Id.artistSearchBox)).For("Text").To(vm => vm.SearchTerm);
            set.Bind(FindViewById<MvxListView>(Resource.Id.artistSuggestionsList)).For(v => v.ItemsSource).To(vm => vm.Suggestions);
            set.Bind(FindViewById<MvxListView>(Resource.Id.artistSuggestionsList)).For(v => v.ItemClick).To(vm => vm.ArtistSuggestionChosenCommand);

            set.Apply();
        }
    }
}
