/*
 * Shows the user's recent mixes in a grid and lets each one be played, taken offline or deleted
 * from a context menu. Tapping a grid item does not act on the mix directly: it opens the context
 * menu for that item, and the chosen menu entry is then handed to a view model command. The
 * bindings set up in OnCreateBindings switch between the grid and the empty-state controls by the
 * number of recent mixes and by whether the view model is loading. Child controls are looked up
 * lazily from View and cached, so they can only be read once the view has been created.
 */
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Support.Design.Widget;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.ViewModels;
using Nokia.Music.Client.Droid.UIControls;
using Nokia.Music.Converters;
using Nokia.Music.Features.UserHistory.Schema;
using Nokia.Music.Types;
using Nokia.Music.ViewModels.Radio;
using Cirrious.MvvmCross.Binding.Droid.Views;

namespace Nokia.Music.Client.Droid.Views
{
    /// <summary>
    /// Tab screen whose layout is the CreateAMixHomeView resource, passed to the base constructor.
    /// </summary>
    public class CreateAMixHomeView : TabViewBase
    {

        private TextView _newMixButton;
        private TextView _createAMixTextLabel;
        private TextView _createAMixTitleLabel;
        private TextView _recentMixLabel;
        private ImageView _plusImage;
        private MvxGridView _mixesListView;
        private FloatingActionButton _newCreateAMixButton;

        /// <summary>
        /// Constructor
        /// </summary>
        public CreateAMixHomeView() : base(Resource.Layout.CreateAMixHomeView) { }

        /// <summary>
        /// Builds the menu from the RecentMixViewContextMenu resource each time a context menu is
        /// opened for the grid.
        /// </summary>
        public override void OnCreateContextMenu(IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo)
        {
            base.OnCreateContextMenu(menu, v, menuInfo);
            Activity.MenuInflater.Inflate(Resource.Menu.RecentMixViewContextMenu, menu);
        }

        protected override bool OnContextItem(IMenuItem item)
        {
            // The base result is ignored and true is always returned, so every item reaching this
            // method counts as handled.
            base.OnContextItem(item);
            AdapterView.AdapterContextMenuInfo info =
                (AdapterView.AdapterContextMenuInfo)item.MenuInfo;
            // Treats the adapter item id as the position in RecentMixes; ElementAt throws if that
            // id is past the end of the list.
            var mix = CreateAMixHomeViewModel.RecentMixes.ElementAt((int)info.Id);

            switch (item.ItemId)
            {
                case Resource.Id.menu_rename_recent_mix:
                    // Each command runs on a thread-pool thread through Task.Run, so the menu
                    // callback returns without waiting for it.
                    Task.Run(async () => await CreateAMixHomeViewModel.PlayRecentMixCommand.ExecuteAsync(mix).ConfigureAwait(false));
                    break;
                case Resource.Id.delete_recent_mix:
                    Task.Run(async () => await CreateAMixHomeViewModel.OfflineRecentMixCommand.ExecuteAsync(mix).ConfigureAwait(false));
                    break;
                case Resource.Id.delete_permanently_recent_mix:
                    // This command is run with the synchronous Execute rather than ExecuteAsync.
                    Task.Run(() => CreateAMixHomeViewModel.DeleteRecentMixCommand.Execute(mix));
                    break;
            }

            return true;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            //First, register for a context menu click
            MixesListView.ItemClick = new MvxCommand<Mix>((mix) =>
            {
                // The grid is registered only for the length of this click and unregistered
                // straight after the menu opens.
                RegisterForContextMenu(MixesListView);

                //Find the index of the mix that has been requested
                int index = 0;
                // Linear search for the first entry equivalent to the tapped mix, e.g. the third
                // of five mixes gives index 2; if none matches, index ends at RecentMixes.Count.
                for (;
                    index < CreateAMixHomeViewModel.RecentMixes.Count &&
                    !CreateAMixHomeViewModel.RecentMixes[index].IsEquivalent(mix);
                    index++)
                {
                }

                //Send the location of the child that had it's context click requested
                Activity.OpenContextMenu(MixesListView.GetChildAt(index - MixesListView.FirstVisiblePosition));

                //unregister for the next context menu click because we need to receive individual responses
                UnregisterForContextMenu(MixesListView);
            });
        }

        /// <summary>
        /// Navigation sub-page reported for this view's context menu.
        /// </summary>
        public override NavigationSubPage ContextMenuSubPageName
        {
            get { return NavigationSubPage.CreateAMixRecentMix; }
        }

        /// <summary>
        /// Easier to access ViewModel for <see cref="CreateAMixHomeView"/>
        /// 
        /// This is a recommended approach in MvvmCross
        /// </summary>
        protected CreateAMixHomeViewModel CreateAMixHomeViewModel
        {
            // Null when ViewModel is not a CreateAMixHomeViewModel, and then every member read
            // through it throws.
            get { return ViewModel as CreateAMixHomeViewModel; }
        }

        /// <summary>
        /// This is where binding is mapped to ViewModel <see cref="CreateAMixHomeViewModel"/>
        ///
        /// See Cirrious.MvvmCross.Binding.BindingContext.MvxBindingContextOwnerExtensions
        /// 
        /// </summary>
        protected override void OnCreateBindings()
        {
            base.OnCreateBindings();
            // One instance of each count converter is shared by all the bindings below that use
            // it.
            var invertedCountToVisibilityConverter = new InvertedCountToVisibilityConverter();
            var countToVisibilityConverter = new CountToVisibilityConverter();

            var set = this.CreateBindingSet<CreateAMixHomeView, CreateAMixHomeViewModel>();

            // The item layout is set before the bindings are applied, so rows created from
            // RecentMixes use it.
            MixesListView.ItemTemplateId = Resource.Layout.CreateAMixTemplateView;

            set.Bind(MixesListView).For(v => v.ItemsSource).To(vm => vm.RecentMixes);
            // The grid is hidden while IsLoading is true, through the inverted boolean converter.
            set.Bind(MixesListView).For(v => v.Visibility).To(vm => vm.IsLoading).WithConversion(new InvertedBooleanToVisibilityConverter(), null);
            set.Bind(NewMixButton).For("Click").To(vm => vm.CreateNewMixNavigateCommand);
            // The four empty-state controls below all follow RecentMixes.Count with the inverted
            // converter and parameter 0.
            set.Bind(NewMixButton).For(v => v.Visibility).To(vm => vm.RecentMixes.Count).WithConversion(invertedCountToVisibilityConverter, 0);
            set.Bind(PlusImage).For(v => v.Visibility).To(vm => vm.RecentMixes.Count).WithConversion(invertedCountToVisibilityConverter, 0);
            set.Bind(CreateAMixTextLabel).For(v => v.Visibility).To(vm => vm.RecentMixes.Count).WithConversion(invertedCountToVisibilityConverter, 0);
            set.Bind(CreateAMixTitleLabel).For(v => v.Visibility).To(vm => vm.RecentMixes.Count).WithConversion(invertedCountToVisibilityConverter, 0);
            // The recent-mixes label and the floating button use the other converter with
            // parameter 1, and the floating button also runs the same navigate command as
            // NewMixButton.
            set.Bind(RecentMixLabel).For(v => v.Visibility).To(vm => vm.RecentMixes.Count).WithConversion(countToVisibilityConverter, 1);
            set.Bind(NewCreateAMixButton).For(v => v.Visibility).To(vm => vm.RecentMixes.Count).WithConversion(countToVisibilityConverter, 1);
            set.Bind(NewCreateAMixButton).For("Click").To(vm => vm.CreateNewMixNavigateCommand);

            // No binding above takes effect until Apply is called.
            set.Apply();
        }

        public MvxGridView MixesListView
        {
            get
            {
                // The lookup runs once and is cached in the field; it dereferences View, so it
                // must not be read before the view exists.
                return _mixesListView ?? (_mixesListView = this.View.FindViewById<MvxGridView>(Resource.Id.mixesListView));
            }
        }

        public TextView NewMixButton
        {
            get
            {
                return _newMixButton ?? (_newMixButton = this.View.FindViewById<TextView>(Resource.Id.newMixButton));
            }
        }

        public TextView CreateAMixTitleLabel
        {
            get
            {
                return _createAMixTitleLabel ?? (_createAMixTitleLabel = this.View.FindViewById<TextView>(Resource.Id.createAMixTitleLabel));
            }
        }

        public TextView RecentMixLabel
        {
            get
            {
                return _recentMixLabel ?? (_recentMixLabel = this.View.FindViewById<TextView>(Resource.Id.recentMixLabel));
            }
        }

        public ImageView PlusImage
        {
            get
            {
                return _plusImage ?? (_plusImage = this.View.FindViewById<ImageView>(Resource.Id.plusImage));
            }
        }

        public TextView CreateAMixTextLabel
        {
            get
            {
                return _createAMixTextLabel ?? (_createAMixTextLabel = this.View.FindViewById<TextView>(Resource.Id.createAMixTextLabel));
            }
        }

        public FloatingActionButton NewCreateAMixButton
        {
            get
            {
                return _newCreateAMixButton ?? (_newCreateAMixButton = this.View.FindViewById<FloatingActionButton>(Resource.Id.newCreateAMixButton));
            }
        }
    }
}
