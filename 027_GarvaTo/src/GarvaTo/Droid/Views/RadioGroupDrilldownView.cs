/*
 * Shows a group of radio mixes in a recycler list and swaps it for a progress bar while the view
 * model loads. OnCreate only sets the layout. The bindings are made later in OnCreateBindings,
 * which ViewBase calls through PostSetContentViewAction from its SetContentView(View) override.
 * The list and the progress bar are looked up by id on first use and then cached. Long-press menus
 * use the add-to-collection menu, and the MixGroup sub-page name lets ViewBase log each menu
 * opening for analytics.
 */
using System.Diagnostics.CodeAnalysis;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Droid.Support.RecyclerView;
using GarvaTo.Converters;
using GarvaTo.ViewModels.Radio;

namespace GarvaTo.Droid.Views
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Garvato group drilldown view.")]
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, ParentActivity = typeof(MainContainerView))]
    public class RadioGroupDrilldownView : ViewBase
    {
        private MvxCustomRecyclerView _mixesList;
        private ProgressBar _loadingProgressBar;

        public override void OnCreateContextMenu(IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo)
        {
            // The base call resets ViewBase's selection flag and records the MixGroup sub-page
            // before the menu items are added.
            base.OnCreateContextMenu(menu, v, menuInfo);
            MenuInflater.Inflate(Resource.Menu.add_to_collection_menu, menu);
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.RadioGroupDrilldownView);
        }

        public override Features.UserHistory.Schema.NavigationSubPage ContextMenuSubPageName
        {
            get { return Features.UserHistory.Schema.NavigationSubPage.MixGroup; }
        }

        protected RadioGroupDrilldownViewModel RadioGroupDrilldownViewModel
        {
            get { return ViewModel as RadioGroupDrilldownViewModel; }
        }

        protected override void OnCreateBindings()
        {
            base.OnCreateBindings();

            var set = this.CreateBindingSet<RadioGroupDrilldownView, RadioGroupDrilldownViewModel>();

            // The item and footer templates are set before ItemsSource is bound, so rows and the
            // footer are inflated with these layouts.
            MixesList.ItemTemplateId = Resource.Layout.MixesItemListView;
            MixesList.FooterItemTemplateId = Resource.Layout.ListViewPlayLibraryFooter;

            set.Bind(MixesList).For(v => v.ItemsSource).To(vm => vm.Mixes);
            // The list and the progress bar both follow IsLoading, but through opposite
            // converters: while loading is true the bar shows and the list is hidden, and the
            // reverse once it is false.
            set.Bind(MixesList).For(v => v.Visibility).To(vm => vm.IsLoading).WithConversion(new InvertedBooleanToVisibilityConverter());
            set.Bind(MixesList).For(v => v.ItemClick).To(vm => vm.PlayMixCommand);
            // The first item has its own command, bound to OfflineMixCommand and separate from the
            // ItemClick play command.
            set.Bind(MixesList).For(x => x.FirstItemCommand).To(vm => vm.OfflineMixCommand);
            // The footer follows ShownMiniPlayer, so it appears only while the view model reports
            // the mini player as shown.
            set.Bind(MixesList).For(x => x.ShowFooter).To(vm => vm.ShownMiniPlayer);

            set.Bind(LoadingProgressBar).For(v => v.Visibility).To(vm => vm.IsLoading).WithConversion(new BooleanToVisibilityConverter());

            set.Apply();
        }

        public MvxCustomRecyclerView MixesList
        {
            get
            {
                return _mixesList ?? (_mixesList = FindViewById<MvxCustomRecyclerView>(Resource.Id.MixesList));
            }
        }

        public ProgressBar LoadingProgressBar
        {
            get
            {
                return _loadingProgressBar ?? (_loadingProgressBar = FindViewById<ProgressBar>(Resource.Id.ProgressBar));
            }
        }
    }
}
