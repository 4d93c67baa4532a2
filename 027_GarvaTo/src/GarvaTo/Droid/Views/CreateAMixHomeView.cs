/*
 * Wires a fragment's controls to a CreateAMixHomeViewModel with MvvmCross bindings. The header
 * image, labels and button, along with a floating action button, switch visibility based on the
 * number of recent mixes. A recycler list shows those mixes, plays one on click, hides while
 * loading, and shows a footer when the mini player is shown. Each control is found in the inflated
 * layout on first use and then cached.
 */
using Android.Views;
using Android.Widget;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Droid.Support.RecyclerView;
using GarvaTo.Converters;
using Fragment = Android.Support.V4.App.Fragment;
using Android.Support.Design.Widget;
using GarvaTo.ViewModels.Radio;

namespace GarvaTo.Droid.Views
{
    public class CreateAMixHomeView : FragmentBase
    {
        private TextView _newMixButton;
        private TextView _createAMixTextLabel;
        private TextView _createAMixTitleLabel;
        private ImageView _plusImage;
        private MvxCustomRecyclerView _mixesListView;
        private FloatingActionButton _createMixFAB;

        /// <summary>
        /// Passes the layout resource to FragmentBase, and every id looked up below is expected to
        /// exist in that layout.
        /// </summary>
        public CreateAMixHomeView()
            : base(Resource.Layout.create_new_mix_fragment)
        {

        }

        /// <summary>
        /// Because of the as cast, this is null when ViewModel is null or of another type.
        /// </summary>
        protected GarvaTo.ViewModels.Radio.CreateAMixHomeViewModel CreateAMixHomeViewModel
        {
            get { return ViewModel as GarvaTo.ViewModels.Radio.CreateAMixHomeViewModel; }
        }

        protected override void OnCreateBindings()
        {
            base.OnCreateBindings();
            // One converter instance is shared by all four header bindings, while the FAB uses a
            // different converter on the same count.
            var RecentMixesCountToVisibility = new InvertedCountToVisibilityConverter();
            var RecentMixesCountToVisibilityGone = new CountToVisibilityConverter();
            var booleanToIntConverter = new BooleanToIntConverter();

            var set = this.CreateBindingSet<CreateAMixHomeView, CreateAMixHomeViewModel>();

            //Binding
            set.Bind(PlusImage).For(v => v.Visibility).To(vm => vm.RecentMixes.Count).WithConversion(RecentMixesCountToVisibility);
            set.Bind(CreateAMixTitleLabel).For(v => v.Visibility).To(vm => vm.RecentMixes.Count).WithConversion(RecentMixesCountToVisibility);
            set.Bind(CreateAMixTextLabel).For(v => v.Visibility).To(vm => vm.RecentMixes.Count).WithConversion(RecentMixesCountToVisibility);
            // The header button and the FAB both run CreateNewMixNavigateCommand.
            set.Bind(NewMixButton).For("Click").To(vm => vm.CreateNewMixNavigateCommand);
            set.Bind(NewMixButton).For(v => v.Visibility).To(vm => vm.RecentMixes.Count).WithConversion(RecentMixesCountToVisibility);

            // The templates are set directly on the view rather than bound, so they are in place
            // before Apply activates the ItemsSource binding.
            MixesListView.FooterItemTemplateId = Resource.Layout.see_more_footer;
            MixesListView.ItemTemplateId = Resource.Layout.listitem_recentmix;
            set.Bind(MixesListView).For(x => x.FirstItemCommand).To(vm => vm.OfflineRecentMixInlineCommand);
            set.Bind(MixesListView).For(x => x.ItemsSource).To(vm => vm.RecentMixes);
            set.Bind(MixesListView).For("ItemClick").To(vm => vm.PlayRecentMixCommand);
            set.Bind(MixesListView).For(v => v.Visibility).To(vm => vm.IsLoading).WithConversion(new InvertedBooleanToVisibilityConverter());
            set.Bind(MixesListView).For(x => x.ShowFooter).To(vm => vm.ShownMiniPlayer);

            set.Bind(CreateMixFAB).For( x => x.Visibility).To(vm => vm.RecentMixes.Count).WithConversion(RecentMixesCountToVisibilityGone);
            set.Bind(CreateMixFAB).For("Click").To(vm => vm.CreateNewMixNavigateCommand);
            // The string "16,96" is handed to BooleanToIntConverter as its parameter, so the
            // margin for each ShownMiniPlayer value comes from how that converter reads the
            // string.
            set.Bind(CreateMixFAB).For("BottomMargin").To(vm => vm.ShownMiniPlayer).WithConversion(booleanToIntConverter, "16,96");

            // None of the bindings above take effect until Apply runs.
            set.Apply();
        }

        /// <summary>
        /// Each of these getters reads View, so it must only be called once the fragment's view
        /// exists. A lookup that returns null is not cached and is retried on the next read.
        /// </summary>
        public Cirrious.MvvmCross.Droid.Support.RecyclerView.MvxCustomRecyclerView MixesListView 
        {
            get { return _mixesListView ?? (_mixesListView = View.FindViewById<Cirrious.MvvmCross.Droid.Support.RecyclerView.MvxCustomRecyclerView>(Resource.Id.myMixesListView)); }
        }

        public TextView NewMixButton 
        {
            get { return _newMixButton ?? (_newMixButton = View.FindViewById<TextView>(Resource.Id.createMixButton)); }
        }

        public TextView CreateAMixTitleLabel 
        {
            get { return _createAMixTitleLabel ?? (_createAMixTitleLabel = View.FindViewById<TextView>(Resource.Id.create_a_mix_title)); }
        }

        public ImageView PlusImage 
        {
            get { return _plusImage ?? (_plusImage = View.FindViewById<ImageView>(Resource.Id.plusImage)); }
        }

        public TextView CreateAMixTextLabel 
        {
            get { return _createAMixTextLabel ?? (_createAMixTextLabel = View.FindViewById<TextView>(Resource.Id.createMixLabel)); }
        }

        public FloatingActionButton CreateMixFAB
        {
            get { return _createMixFAB ?? (_createMixFAB = View.FindViewById<FloatingActionButton>(Resource.Id.createMixFloatingActionButton)); }
        }
    }
}
