/*
 * Tab fragment that lists offline mixes in an MvxRecyclerView bound to OfflineRadioViewModel.
 * OnViewCreated sets the item animator and an adapter that gets the refresh and delete commands,
 * and registers the learn-more label. OnCreateBindings binds the list, its item clicks, its footer
 * and the learn-more click. It binds the visibility of the arrow, scroll view, intro, how-to and
 * learn-more views to the mix count through InvertedCountToVisibilityConverter. Each view property
 * looks its view up once and caches it.
 */
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using Cirrious.MvvmCross.Droid.Support.RecyclerView;
using GarvaTo.Converters;
using GarvaTo.Droid.Adapters;
using GarvaTo.Droid.Analytics;
using GarvaTo.Features.Types.Radio;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.ViewModels.Radio;

namespace GarvaTo.Droid.Views.Fragments.MainContainer
{
    public class OfflineRadioView : TabViewBase
    {
        private MvxRecyclerView _mixesListView;
        private TextView _learnMoreLabel;
        private ImageView _arrowImage;
        private TextView _introLabel;
        private TextView _howToLabel;
        private ScrollView _scrollViewOffline;

        public OfflineRadioView()
            : base(Resource.Layout.TabOfflineRadio)
        { }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // The default animator animates item additions and removals.
            MixesListView.SetItemAnimator(new DefaultItemAnimator());
            // The commands go to the adapter directly, not through bindings, so ViewModel must
            // already be an OfflineRadioViewModel; otherwise the cast gives null and this line
            // throws.
            MixesListView.Adapter = new OfflineRecyclerAdapter((IMvxAndroidBindingContext)this.BindingContext, OfflineRadioViewModel.RefreshMixCommand, OfflineRadioViewModel.DeleteMixCommand);
            LearnMoreLabel.RegisterNavigationControl(NavigationControl.OfflineMixesLearnMore);
        }

        protected OfflineRadioViewModel OfflineRadioViewModel
        {
            get { return this.ViewModel as OfflineRadioViewModel; }
        }

        protected override void OnCreateBindings()
        {
            base.OnCreateBindings();

            var invertedCountToVisibilityConverter = new InvertedCountToVisibilityConverter();

            var bindingSet = this.CreateBindingSet<OfflineRadioView, OfflineRadioViewModel>();
            // The footer layout is set before binding; ShowFooter follows ShownMiniPlayer below.
            MixesListView.FooterItemTemplateId = Resource.Layout.FooterOfflineRadio;
            bindingSet.Bind(MixesListView).For(v => v.ItemsSource).To(vm => vm.OfflineMixes);
            // A tap on an item runs PlayOfflineMixCommand.
            bindingSet.Bind(MixesListView).For("ItemClick").To(vm => vm.PlayOfflineMixCommand);
            bindingSet.Bind(MixesListView).For(v => v.ShowFooter).To(vm => vm.ShownMiniPlayer);
            bindingSet.Bind(LearnMoreLabel).For("Click").To(vm => vm.LearnMoreNavigateCommand);

            // All five views share one converter instance and take their visibility from the path
            // OfflineMixes.Count, so they change together.
            bindingSet.Bind(ArrowImage).For(v => v.Visibility).To(vm => vm.OfflineMixes.Count).WithConversion(invertedCountToVisibilityConverter, null);
            bindingSet.Bind(ScrollViewOffline).For(v => v.Visibility).To(vm => vm.OfflineMixes.Count).WithConversion(invertedCountToVisibilityConverter, null);
            bindingSet.Bind(IntroLabel).For(v => v.Visibility).To(vm => vm.OfflineMixes.Count).WithConversion(invertedCountToVisibilityConverter, null);
            bindingSet.Bind(HowToLabel).For(v => v.Visibility).To(vm => vm.OfflineMixes.Count).WithConversion(invertedCountToVisibilityConverter, null);
            bindingSet.Bind(LearnMoreLabel).For(v => v.Visibility).To(vm => vm.OfflineMixes.Count).WithConversion(invertedCountToVisibilityConverter, null);

            // Nothing on screen updates from these bindings until Apply runs.
            bindingSet.Apply();
        }

        public MvxRecyclerView MixesListView
        {
            // Finds the view on first use and caches it; View must be non-null, so this works only
            // after the fragment's view exists.
            get { return _mixesListView ?? (_mixesListView = View.FindViewById<MvxRecyclerView>(Resource.Id.OfflineMixes)); }
        }

        public TextView LearnMoreLabel
        {
            get { return _learnMoreLabel ?? (_learnMoreLabel = View.FindViewById<TextView>(Resource.Id.LearnMoreLabel)); }
        }

        public ImageView ArrowImage
        {
            get { return _arrowImage ?? (_arrowImage = View.FindViewById<ImageView>(Resource.Id.DownArrow)); }
        }

        public TextView IntroLabel
        {
            get { return _introLabel ?? (_introLabel = View.FindViewById<TextView>(Resource.Id.IntroLabel)); }
        }

        public TextView HowToLabel
        {
            get { return _howToLabel ?? (_howToLabel = View.FindViewById<TextView>(Resource.Id.HowToLabel)); }
        }

        public ScrollView ScrollViewOffline
        {
            get { return _scrollViewOffline ?? (_scrollViewOffline = View.FindViewById<ScrollView>(Resource.Id.ScrollViewOffline)); }
        }
    }
}
