using Android.App;
using Android.Views;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Binding.Droid.Views;
using GarvaTo.ViewModels.FTU;

namespace GarvaTo.Droid.Views
{
    /// <summary>
    /// The first step of the taste profile: the service's genres, a tap ticks or unticks one, and
    /// the next button (on once one is ticked) saves them and goes on to the artist selection.
    /// </summary>
    [Activity(Label = "@string/C_FTUMixViewTitle", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class GenreSelectionView : ViewBase
    {
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.GenreSelectionView);
        }

        protected override void OnInflateMenu(IMenu menu)
        {
            // The taste selection pages have no menu.
        }

        protected override void OnCreateBindings()
        {
            base.OnCreateBindings();

            var set = this.CreateBindingSet<GenreSelectionView, GenreSelectionViewModel>();
            set.Bind(FindViewById<MvxListView>(Resource.Id.genreSelectionList)).For(v => v.ItemsSource).To(vm => vm.Genres);
            set.Bind(FindViewById<MvxListView>(Resource.Id.genreSelectionList)).For(v => v.ItemClick).To(vm => vm.ItemSelectedCommand);
            set.Bind(FindViewById(Resource.Id.genreSelectionNextButton)).For("Click").To(vm => vm.OnNext);
            set.Bind(FindViewById(Resource.Id.genreSelectionNextButton)).For("Enabled").To(vm => vm.CanProceed);
            set.Apply();
        }
    }
}
