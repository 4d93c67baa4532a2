/*
 * Fragment that shows the home screen's items in a recycler list bound to a HomescreenViewModel.
 * The layout id is passed to the FragmentBase constructor. The list is looked up lazily from the
 * fragment's View and cached. OnDestroyView clears that cache so a recreated view gets a fresh
 * lookup. OnResume sets the footer row template, and the footer's display is bound to
 * ShownMiniPlayer.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Droid.Support.RecyclerView;
using GarvaTo.ViewModels.Home;

namespace GarvaTo.Droid.Views
{
    [Register("garvato.droid.views.HomescreenView")]
    public class HomescreenView : FragmentBase
    {
        MvxCustomRecyclerView _recyclerView;

        public HomescreenView() : base(Resource.Layout.HomescreenView) { }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Without this reset, the cached list would still point at the destroyed view's
            // RecyclerView after the view is recreated.
            _recyclerView = null;
        }

        public override void OnResume()
        {
            base.OnResume();
            // Set again on every resume, after the base call. The footer row appears only while
            // ShowFooter is true.
            ItemsRecyclerView.FooterItemTemplateId = Resource.Layout.ItemMiniplayer;
        }

        protected HomescreenViewModel HomescreenViewModel => ViewModel as HomescreenViewModel;

        protected override void OnCreateBindings()
        {
            var set = this.CreateBindingSet<HomescreenView, HomescreenViewModel>();
            
            set.Bind(ItemsRecyclerView)
                .For(x => x.ItemsSource)
                .To(vm => vm.Items);

            set.Bind(ItemsRecyclerView)
                .For("ItemClick")
                .To(vm => vm.PrimaryItemCommand);
            
            set.Bind(ItemsRecyclerView)
                .For(x => x.FirstItemCommand)
                .To(vm => vm.SecondaryItemCommand);

            set.Bind(ItemsRecyclerView)
                .For(x => x.ShowFooter)
                .To(vm => vm.ShownMiniPlayer);

            set.Apply();
        }

        public MvxCustomRecyclerView ItemsRecyclerView
        {
            // Needs the fragment's View, so this must not be read before the layout is inflated;
            // the lookup is cached until the fragment's view is destroyed.
            get { return _recyclerView ?? (_recyclerView = View.FindViewById<MvxCustomRecyclerView>(Resource.Id.rvDataList)); }
        }
    }
}
