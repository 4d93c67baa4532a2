/*
 * A tab fragment that lists library items in a recycler view. Its items source, item click,
 * per-item remove, play-artist and failure commands, and its footer are bound to the view model.
 * An empty-state panel is shown or hidden from a boolean. OnActivityCreated installs the layout
 * manager and footer template. OnResume restores the scroll index the view model holds.
 * OnDestroyView drops the cached view references so later lookups run against the next inflated
 * view.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Droid.Support.RecyclerView;
using GarvaTo.Converters;
using GarvaTo.ViewModels.Library;

namespace GarvaTo.Droid.Views
{
    public class LibraryView : TabViewBase
    {
        protected LibraryViewModel LibraryViewModel
        {
            get { return ViewModel as LibraryViewModel; }
        }

        /// <summary>
        /// Hands the library layout id to the tab base class.
        /// </summary>
        public LibraryView()
            : base(Resource.Layout.LibraryView)
        {
        }

        public override void OnActivityCreated(Android.OS.Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            LibraryItemsRecyclerView.SetLayoutManager(new AutoScrollingLinearLayoutManager(this.Activity, 75f)); // Re-use the item size for platform independence.
            LibraryItemsRecyclerView.FooterItemTemplateId = Resource.Layout.ListFooterView;
        }

        public override void OnResume()
        {
            base.OnResume();
            // An index of -1 means there is nothing to restore; any other index is scrolled to the
            // top with zero offset. The cast relies on the manager installed in OnActivityCreated
            // being a LinearLayoutManager, and throws InvalidCastException otherwise.
            if (LibraryViewModel.ScrollingIndex != -1)
            {
                ((LinearLayoutManager)LibraryItemsRecyclerView.GetLayoutManager()).ScrollToPositionWithOffset(LibraryViewModel.ScrollingIndex, 0);
            }
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Clearing both caches makes the properties look the widgets up again in the
            // fragment's next view instead of returning ones from the destroyed view.
            _libraryItemsRecyclerView = null;
            _emptyLibraryView = null;
        }

        public MvxCustomRecyclerView LibraryItemsRecyclerView
        {
            get { return _libraryItemsRecyclerView ?? (_libraryItemsRecyclerView = View.FindViewById<MvxCustomRecyclerView>(Resource.Id.LibraryItemsRecyclerView)); }
        }
        MvxCustomRecyclerView _libraryItemsRecyclerView;

        public ViewGroup EmptyLibraryView
        {
            get { return _emptyLibraryView ?? (_emptyLibraryView = View.FindViewById<ViewGroup>(Resource.Id.EmptyLibraryView)); }
        }
        ViewGroup _emptyLibraryView;

        protected override void OnCreateBindings()
        {
            var set = this.CreateBindingSet<LibraryView, LibraryViewModel>();

                // Each Bind call goes through the lazy property, so View must exist when bindings
                // are created.
                set.Bind(LibraryItemsRecyclerView).For(x => x.ItemsSource).To(vm => vm.Items);

                // ItemClick is named by string, while the other targets use property expressions.
                set.Bind(LibraryItemsRecyclerView).For("ItemClick").To(vm => vm.SelectItemCommand);

                set.Bind(LibraryItemsRecyclerView).For(x => x.FirstItemCommand).To(vm => vm.RemoveItemCommand);

                set.Bind(LibraryItemsRecyclerView).For(x => x.SecondItemCommand).To(vm => vm.PlayArtistCommand);

                set.Bind(LibraryItemsRecyclerView).For(x => x.ErrorItemCommand).To(vm => vm.FailureCommand);

                // The list footer is shown exactly while the view model reports the mini player as
                // shown.
                set.Bind(LibraryItemsRecyclerView).For(x => x.ShowFooter).To(vm => vm.ShownMiniPlayer);

                // The converter maps the ShowEmptyState boolean to a Visibility value for the
                // empty panel.
                set.Bind(EmptyLibraryView).For(x => x.Visibility).To(vm => vm.ShowEmptyState).WithConversion(new BooleanToVisibilityConverter(), null);

                set.Apply();
        }
    }
}
