/*
 * Shows a scrolling list of an artist's items in an MvvmCross activity backed by
 * ArtistItemsViewModel. OnCreate loads the layout and picks the row template from the view model's
 * ItemsToShow. OnCreateBindings then gives the list a linear layout manager and an endless-scroll
 * listener that runs LoadMoreItemsCommand. It also binds the list, the loader and the mini-player
 * footer to view-model properties and commands. Child views are looked up lazily with FindViewById
 * and cached in fields, so they resolve only once the layout from SetContentView is in place.
 */
using GarvaTo.Commands;
using GarvaTo.Converters;

namespace GarvaTo.Droid.Views
{
    using Android.App;
    using Android.Content.PM;
    using Android.OS;
    using Android.Support.V7.Widget;
    using Android.Views;
    using Android.Widget;
    using Cirrious.CrossCore;
    using Cirrious.MvvmCross.Binding.BindingContext;
    using Cirrious.MvvmCross.Droid.Support.RecyclerView;
    using global::GarvaTo.ViewModels;

    [Activity(ScreenOrientation = ScreenOrientation.Portrait, ParentActivity = typeof(ArtistDetailsView))]
    public class ArtistItemsView : ViewBase
    {
        /// <summary>
        /// Kept as a field so the binding set can bind its Text property to TotalItemResults.
        /// </summary>
        private EndlessRecyclerOnScrollListener _itemsScrollListener;
        private MvxCustomRecyclerView _artistItemsList;
        private ProgressBar _loader;
        private View _miniplayerFooter;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.VariousItems);

            // Setting the item template to the appropriate one
            if (ArtistItemsViewModel.ItemsToShow == "track")
            {
                ArtistItemsList.ItemTemplateId = Resource.Layout.ItemTracks;
            }
            else
            {
                ArtistItemsList.ItemTemplateId = Resource.Layout.Item;
            }
        }

        public ArtistItemsViewModel ArtistItemsViewModel
        {
            get
            {
                // The as-cast yields null when ViewModel is not an ArtistItemsViewModel.
                return ViewModel as ArtistItemsViewModel;
            }
        }

        protected override void OnCreateBindings()
        {
            base.OnCreateBindings();

            ArtistItemsList.HasFixedSize = true;

            // The listener is created before the binding set so the set has an instance to bind
            // to.
            _itemsScrollListener = SetupEndlessScroll(ArtistItemsList, ArtistItemsViewModel.LoadMoreItemsCommand);
            ArtistItemsList.FooterItemTemplateId = Resource.Layout.LoadingFooterItem;

            // None of these bindings take effect until set.Apply() runs at the end.
            var set = this.CreateBindingSet<ArtistItemsView, ArtistItemsViewModel>();

            set.Bind(_itemsScrollListener).For("Text").To(vm => vm.TotalItemResults);
            set.Bind(ArtistItemsList).For(v => v.ItemsSource).To(vm => vm.ArtistItemsResults);
            set.Bind(ArtistItemsList).For(v => v.ItemClick).To(vm => vm.ItemSelectionCommand);
            set.Bind(ArtistItemsList).For(v => v.FirstItemCommand).To(vm => vm.ItemFirstCommand);
            set.Bind(ArtistItemsList).For(v => v.ErrorItemCommand).To(vm => vm.DownloadErrorCommand);
            set.Bind(ArtistItemsList).For(v => v.SecondItemCommand).To(vm => vm.ItemSecondCommand);
            // ShownMiniPlayer drives both the list's footer flag and the footer view's visibility
            // below, so the two change together.
            set.Bind(ArtistItemsList).For(v => v.ShowFooter).To(vm => vm.ShownMiniPlayer);
            set.Bind(ArtistItemsList).For(v => v.ShowKebabAction).To(vm => vm.ShowKebabAction);

            // Checked only once, when bindings are created; a later change of mode does not add or
            // remove this binding.
            if (ArtistItemsViewModel.TrackSearchIsInPlaylistMode)
            {
                set.Bind(ArtistItemsList).For(v => v.ItemContextCommand).To(vm => vm.AddProductToPlaylistCommand);
            }

            set.Bind(Loader).For(x => x.Visibility).To(vm => vm.IsLoading).WithConversion(new BooleanToVisibilityConverter(), null);
            set.Bind(MiniPlayerFooter).For(v => v.Visibility).To(vm => vm.ShownMiniPlayer).WithConversion(new BooleanToVisibilityConverter(), null);

            set.Apply();
        }

        /// <summary>
        /// The same LinearLayoutManager goes to both the listener and the recycler view, so the
        /// listener reads positions from the manager that lays out the list.
        /// </summary>
        private EndlessRecyclerOnScrollListener SetupEndlessScroll(MvxCustomRecyclerView recyclerView, IAsyncMusicCommand<int> loadMoreCommand)
        {
            LinearLayoutManager layoutManager = new LinearLayoutManager(this);

            var scrollListener = new EndlessRecyclerOnScrollListener(layoutManager)
            {
                LoadPageCommand = loadMoreCommand
            };

            recyclerView.SetLayoutManager(layoutManager);
            recyclerView.AddOnScrollListener(scrollListener);

            return scrollListener;
        }

        public MvxCustomRecyclerView ArtistItemsList
        {
            // Caches the first lookup; if FindViewById returns null, the lookup is repeated on the
            // next access.
            get { return _artistItemsList ?? (_artistItemsList = FindViewById<MvxCustomRecyclerView>(Resource.Id.artistItemsList)); }
        }

        public ProgressBar Loader
        {
            get { return _loader ?? (_loader = FindViewById<ProgressBar>(Resource.Id.loader)); }
        }

        internal View MiniPlayerFooter
        {
            get { return _miniplayerFooter ?? (_miniplayerFooter = FindViewById(Resource.Id.miniPlayerFooter)); }
        }
    }
}
