/*
 * Fragment that shows the themes list from the Themes_View layout. Each time it resumes, it shows
 * the list footer only when the view model reports that the mini player is shown.
 */
namespace GarvaTo.Droid
{
    using Adapters;
    using Android.OS;
    using Android.Views;
    using Cirrious.CrossCore;
    using Cirrious.MvvmCross.Binding.Droid.BindingContext;
    using Cirrious.MvvmCross.Droid.Support.RecyclerView;
    using Cirrious.MvvmCross.ViewModels;
    using Features.Analytics.Collectors;
    using ViewModels;
    using GarvaTo.ViewModels.Player;
    using View = Android.Views.View;
    using ViewStates = Android.Views.ViewStates;

    public class ThemesView : Views.FragmentBase
    {
        private MvxRecyclerView _themesListView;

        public ThemesView() : base(Resource.Layout.Themes_View)
        {
        }

        public override void OnResume()
        {
            base.OnResume();
            // A view model that is null or not a BaseViewModel counts as no mini player, so the
            // footer is hidden.
            _themesListView.ShowFooter = (ViewModel as GarvaTo.ViewModels.BaseViewModel)?.ShownMiniPlayer ?? false;
        }
    }
}
