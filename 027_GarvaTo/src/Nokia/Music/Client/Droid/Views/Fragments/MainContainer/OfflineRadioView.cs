/*
 * An MvvmCross fragment lists offline radio mixes in a grid and shows an empty-state intro when
 * there are none. A tap on a mix finds its position in the view model's list. Depending on the
 * mix's download status, the tap then either opens a context menu for that row or runs the view
 * model's expired or error command. OnCreateContextMenu chooses the menu layout from the same
 * status, and OnContextItem hands the chosen entry to a view model command. Child views are looked
 * up lazily and cached, and bindings drive the grid contents, the empty-state visibility and the
 * mix count text.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Webkit;
using Android.Widget;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Droid.Fragging.Fragments;
using Nokia.Music.Client.Droid.Analytics;
using Nokia.Music.Features.UserHistory.Schema;
using Nokia.Music.Converters;
using Nokia.Music.ViewModels.Radio;
using System.Threading.Tasks;
using Android.Views;
using Android.Views.Animations;
using System;
using Android.Util;
using Nokia.Music.Features.Download;
using Nokia.Music.Features.Types.Radio;
using DownloadStatus = Nokia.Music.Features.Download.DownloadStatus;

#pragma warning disable 1591

namespace Nokia.Music.Client.Droid.Views.Fragments.MainContainer
{
    public class OfflineRadioView : TabViewBase
    {
        public OfflineRadioView()
            : base(Resource.Layout.fragment_offlineradio)
        { }

        //Only show the right menu for a selected mix
        public override void OnCreateContextMenu(IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo)
        {
            // The adapter's item id is used directly as an index into OfflineMixes, so ids must
            // match list positions.
            var info = (AdapterView.AdapterContextMenuInfo)menuInfo;
            var offlineMix = OfflineRadioViewModel.OfflineMixes[(int)info.Id];

            // Each status picks one menu layout: Expired gets the missing-mix menu, Queued gets
            // the downloaded-mix menu, and Error, DataError or any unlisted status gets the
            // general menu.
            switch (offlineMix.DownloadStatus)
            {
                case DownloadStatus.Missing:
                case DownloadStatus.Paused:
                case DownloadStatus.Moved:
                case DownloadStatus.Expired:
                    Activity.MenuInflater.Inflate(Resource.Menu.cm_mix_missing, menu);
                    break;
                case DownloadStatus.Downloaded:
                case DownloadStatus.InProgress:
                case DownloadStatus.OnExternalDevice:
                case DownloadStatus.Queued:
                    Activity.MenuInflater.Inflate(Resource.Menu.cm_mix_downloaded, menu);
                    break;
                case DownloadStatus.Error:
                case DownloadStatus.DataError:
                default:
                    Activity.MenuInflater.Inflate(Resource.Menu.cm_mix_general, menu);
                    break;
            }
            base.OnCreateContextMenu(menu, v, menuInfo);
        }

        protected override bool OnContextItem(IMenuItem item)
        {
            // The base result is ignored, and this override returns true for every item, listed or
            // not.
            base.OnContextItem(item);

            var info = (AdapterView.AdapterContextMenuInfo)item.MenuInfo;
            var offlineMix = OfflineRadioViewModel.OfflineMixes[(int)info.Id];

            switch (item.ItemId)
            {
                case Resource.Id.mix_menu_refresh:
                    // The refresh is started without awaiting, so the handler returns at once.
                    OfflineRadioViewModel.RefreshMixCommand.ExecuteAsync(offlineMix);
                    break;
                case Resource.Id.mix_menu_delete:
                    OfflineRadioViewModel.DeleteMixCommand.Execute(offlineMix);
                    break;
                case Resource.Id.mix_menu_play:
                    // Play runs on the thread pool, and ConfigureAwait(false) keeps its
                    // continuation off the UI thread.
                    Task.Run(async () => await OfflineRadioViewModel.PlayOfflineMixCommand.ExecuteAsync(offlineMix).ConfigureAwait(false));
                    break;
                // This entry returns true without running any command.
                case Resource.Id.mix_menu_load_onto_sd:
                    break;
                default:
                    return true;
            }
            return true;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            MixesListView.ItemClick = new Cirrious.MvvmCross.ViewModels.MvxCommand<OfflineMix>(
                mix =>
            {
                // The grid is registered here so that OpenContextMenu below can show a menu for
                // the tapped row, and it is unregistered again at the end of the handler.
                this.RegisterForContextMenu(MixesListView);
                // This is a linear search by IsEquivalent. With five mixes and a match at position
                // 3, index ends at 3; with no match, it ends at Count.
                var index = 0;
                for (; index < OfflineRadioViewModel.OfflineMixes.Count; index++)
                {
                    if (OfflineRadioViewModel.OfflineMixes[index].Mix.IsEquivalent(mix.Mix))
                        break;
                }
                // DataError opens the menu here, but OnCreateContextMenu gives it the general
                // layout. Statuses not listed here do nothing on a tap.
                switch (mix.DownloadStatus)
                {
                    case DownloadStatus.Downloaded:
                    case DownloadStatus.DataError:
                    case DownloadStatus.InProgress:
                    case DownloadStatus.OnExternalDevice:
                    case DownloadStatus.Queued:
                        // The list index is converted to a visible-child index. For example, index
                        // 7 with FirstVisiblePosition 4 gives child 3.
                        Activity.OpenContextMenu(MixesListView.GetChildAt(index - MixesListView.FirstVisiblePosition));
                        break;
                    case DownloadStatus.Expired:
                        OfflineRadioViewModel.ExpiredMixCommand.Execute(mix);
                        break;
                    case DownloadStatus.Missing:
                    case DownloadStatus.Paused:
                    case DownloadStatus.Moved:
                    case DownloadStatus.Error:
                        OfflineRadioViewModel.ErrorMixCommand.Execute(mix);
                        break;
                }
                this.UnregisterForContextMenu(MixesListView);
            });

            // The learn-more label is registered with the NoMusicAvailablePage_LearnMoreLink
            // navigation control, passing false.
            LearnMoreLabel.RegisterNavigationControl(NavigationControl.NoMusicAvailablePage_LearnMoreLink, false);
        }

        public override NavigationSubPage ContextMenuSubPageName { get { return (NavigationSubPage.OfflineMixContextPage); } }

        /// <summary>
        /// The as-cast yields null when ViewModel is not an OfflineRadioViewModel.
        /// </summary>
        protected OfflineRadioViewModel OfflineRadioViewModel { get { return ViewModel as OfflineRadioViewModel; } }

        protected override void OnCreateBindings()
        {
            base.OnCreateBindings();

            // One converter instance is shared by the four empty-state views, each given parameter
            // 0. MixesCountLabel uses the non-inverted CountToVisibilityConverter, so these views
            // and the count label change visibility in opposite ways as the count changes.
            var converter = new InvertedCountToVisibilityConverter();

            var bindingSet = this.CreateBindingSet<OfflineRadioView, OfflineRadioViewModel>();

            // The row template is set before the ItemsSource binding takes effect through Apply.
            MixesListView.ItemTemplateId = Resource.Layout.row_playlistTracks;
            bindingSet.Bind(MixesListView).For(v => v.ItemsSource).To(vm => vm.OfflineMixes);

            bindingSet.Bind(LearnMoreLabel).For("Click").To(vm => vm.LearnMoreNavigateCommand);

            bindingSet.Bind(ArrowImage).For(v => v.Visibility).To(vm => vm.OfflineMixes.Count).WithConversion(converter, 0);
            bindingSet.Bind(IntroLabel).For(v => v.Visibility).To(vm => vm.OfflineMixes.Count).WithConversion(converter, 0);
            bindingSet.Bind(HowToLabel).For(v => v.Visibility).To(vm => vm.OfflineMixes.Count).WithConversion(converter, 0);
            bindingSet.Bind(LearnMoreLabel).For(v => v.Visibility).To(vm => vm.OfflineMixes.Count).WithConversion(converter, 0);

            bindingSet.Bind(MixesCountLabel).For(v => v.Visibility).To(vm => vm.OfflineMixes.Count).WithConversion(new CountToVisibilityConverter(), null);

            // The count is turned into pluralised text using the "C_MixesCount" key.
            bindingSet.Bind(MixesCountLabel).For(v => v.Text).To(vm => vm.OfflineMixes.Count).WithConversion(new StringPluralisationConverter(), "C_MixesCount");

            // None of the bindings above take effect until Apply is called.
            bindingSet.Apply();
        }

        /// <summary>
        /// Each view property looks up its control on first access and caches it in its backing
        /// field. These properties must only be read once the fragment's View exists.
        /// </summary>
        public Cirrious.MvvmCross.Binding.Droid.Views.MvxGridView MixesListView { get { return _mixesListView ?? (_mixesListView = this.View.FindViewById<Cirrious.MvvmCross.Binding.Droid.Views.MvxGridView>(Resource.Id.OfflineRadioListView)); } }
        public TextView LearnMoreLabel { get { return _learnMoreLabel ?? (_learnMoreLabel = this.View.FindViewById<TextView>(Resource.Id.noMusicLearnMore)); } }
        public ImageView ArrowImage { get { return _arrowImage ?? (_arrowImage = this.View.FindViewById<ImageView>(Resource.Id.noMusicArrowImage)); } }
        public TextView IntroLabel { get { return _introLabel ?? (_introLabel = this.View.FindViewById<TextView>(Resource.Id.noMusicIntroLabel)); } }
        public TextView HowToLabel { get { return _howToLabel ?? (_howToLabel = this.View.FindViewById<TextView>(Resource.Id.noMusicHowToLabel)); } }
        public TextView MixesCountLabel { get { return _mixesCountLabel ?? (_mixesCountLabel = this.View.FindViewById<TextView>(Resource.Id.txt_mixesCount)); } }

        private Cirrious.MvvmCross.Binding.Droid.Views.MvxGridView _mixesListView;
        private TextView _learnMoreLabel;
        private ImageView _arrowImage;
        private TextView _introLabel;
        private TextView _howToLabel;
        private TextView _mixesCountLabel;
    }
}
