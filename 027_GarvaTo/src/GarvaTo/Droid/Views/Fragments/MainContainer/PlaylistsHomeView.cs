/*
 * Shows the user's playlists in a recycler view with an empty-state layout and a floating button
 * for creating a playlist. Bindings let the playlist count choose between the empty-state widgets
 * and the floating button, and let the mini-player state set the button's bottom margin and the
 * list footer. While started, the fragment listens for the list adapter's extra-menu visibility
 * events and animates the button away while that menu is open and back when it closes.
 * _previousMenuVisibility records whether the button is currently hidden for the menu, so repeated
 * events do not replay an animation. Widget references are looked up once on first use and cached.
 */
using System;
using Android.Animation;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Cirrious.CrossCore.Converters;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Droid.Support.RecyclerView;
using GarvaTo.Droid.Adapters;
using GarvaTo.Droid.Converters;
using GarvaTo.Converters;
using GarvaTo.Features.Library.Types;
using GarvaTo.ViewModels.Playlists;
using RecyclerView = Android.Support.V7.Widget.RecyclerView;

namespace GarvaTo.Droid.Views.Fragments.MainContainer
{
    public class PlaylistsHomeView : FragmentBase
    {
        /// <summary>
        /// True while the button is hidden because the item menu is open.
        /// </summary>
        private bool _previousMenuVisibility;

        protected PlaylistsHomeViewModel PlaylistsHomeViewModel
        {
            get { return ViewModel as PlaylistsHomeViewModel; }
        }

        /// <summary>
        /// With no playlists the button is hidden by binding, so menu events must not animate it
        /// back.
        /// </summary>
        private bool NewPlaylistFABIsActive { get { return PlaylistsHomeViewModel.Playlists.Count > 0; } }

        public PlaylistsHomeView()
            : base(Resource.Layout.PlaylistsHomeView)
        {

        } 

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            // Set before the layout manager; the footer's visibility is bound to ShownMiniPlayer
            // below.
            PlaylistView.FooterItemTemplateId = Resource.Layout.BaseMenuFooter;
            
            PlaylistView.SetLayoutManager(new ExtraSpaceLinearLayoutManager(Context));
        }

        public override void OnStart()
        {
            base.OnStart();

            // Forces the show animation on start, whatever state was left from the previous
            // session.
            EnableAndDisplayCreatePlaylistFAB(true);
            PlaylistView.Adapter.OnAdditionalMenuVisibilityChange += OnAdditionalMenuVisibilityChange;
        }

        public override void OnStop()
        {
            PlaylistView.Adapter.OnAdditionalMenuVisibilityChange -= OnAdditionalMenuVisibilityChange;
            // Clears the adapter's remembered click when the fragment stops.
            PlaylistView.Adapter.ResetLastClickedItem();

            base.OnStop();
        }
        
        /// <summary>
        /// Events are ignored while the list is empty.
        /// </summary>
        private void OnAdditionalMenuVisibilityChange(object sender, bool menuIsVisible)
        {
            if (NewPlaylistFABIsActive)
            {
                if (menuIsVisible)
                {
                    DisableAndHideCreatePlaylistFAB();
                }
                else
                {
                    EnableAndDisplayCreatePlaylistFAB();
                }
            }
        }

        private void EnableAndDisplayCreatePlaylistFAB(bool ignorePreviousState = false)
        {
            // Animates only when the button was hidden for the menu, unless the caller overrides;
            // returns to scale 1 and original position with an overshoot.
            if (_previousMenuVisibility || ignorePreviousState)
            {
                CreatePlaylistFAB.Clickable = true;

                var animator = new
                {
                    Interpolator = new OvershootInterpolator(),
                    Y = 0,
                    ScaleX = 1,
                    ScaleY = 1,
                    Duration = 220
                };

                CreatePlaylistFAB.Animate().
                    SetInterpolator(animator.Interpolator).TranslationY(animator.Y).
                    ScaleX(animator.ScaleX).ScaleY(animator.ScaleY).
                    SetDuration(animator.Duration).WithLayer().Start();
            }

            // Cleared even when no animation ran, so the next menu opening will hide the button.
            _previousMenuVisibility = false;
        }

        private void DisableAndHideCreatePlaylistFAB()
        {
            // Skips when already hidden, so a second menu-open event does not shrink the button
            // again.
            if (!_previousMenuVisibility)
            {
                CreatePlaylistFAB.Clickable = false;

                var animator = new
                {
                    Interpolator = new AccelerateInterpolator(),
                    Y = CreatePlaylistFAB.MeasuredHeight,
                    Duration = 160
                };

                // Scale drops by 1, from 1 to 0, while it moves down by its own measured height.
                CreatePlaylistFAB.Animate().
                    SetInterpolator(animator.Interpolator).TranslationY(animator.Y).
                    ScaleXBy(-1).ScaleYBy(-1).
                    SetDuration(animator.Duration).WithLayer().Start();
            }

            // Marks the button hidden so EnableAndDisplayCreatePlaylistFAB will bring it back.
            _previousMenuVisibility = true;
        }

        protected override void OnCreateBindings()
        {
            base.OnCreateBindings();

            // The empty-state widgets use this converter with parameter 0, and the floating button
            // uses the count converter with parameter 1, so the two are shown for opposite
            // playlist counts.
            var hideIfPlaylistsIsEmptyConverter = new ZeroCountToVisibility();
            var showIfPlaylistsIsNotEmptyConverter = new CountToVisibilityConverter();
            var converter = new BooleanToIntConverter();

            var set = this.CreateBindingSet<PlaylistsHomeView, PlaylistsHomeViewModel>();
            set.Bind(PlusImage).For(v => v.Visibility).To(vm => vm.Playlists.Count).
                WithConversion(hideIfPlaylistsIsEmptyConverter, 0);
            set.Bind(PlaylistsHomeTitleLabel).For(x => x.Visibility).To(vm => vm.Playlists.Count).
                WithConversion(hideIfPlaylistsIsEmptyConverter, 0);
            set.Bind(PlaylistsHomeTextLabel).For(x => x.Visibility).To(vm => vm.Playlists.Count).
                WithConversion(hideIfPlaylistsIsEmptyConverter, 0);
            set.Bind(CreatePlaylistButton).For(x => x.Visibility).To(vm => vm.Playlists.Count).
                WithConversion(hideIfPlaylistsIsEmptyConverter, 0);
            set.Bind(CreatePlaylistButton).For("Click").To(vm => vm.AddTracksToNewPlaylistCommand);
            set.Bind(CreatePlaylistFAB).For(x => x.Visibility).To(vm => vm.Playlists.Count).
                WithConversion(showIfPlaylistsIsNotEmptyConverter, 1);
            set.Bind(CreatePlaylistFAB).For("Click").To(vm => vm.AddTracksToNewPlaylistCommand);
            // The margin is picked from the two given values according to whether the mini player
            // is shown.
            set.Bind(CreatePlaylistFAB).For("BottomMargin").To(vm => vm.ShownMiniPlayer).
                WithConversion(converter, new[] { "16", "96" });

            set.Bind(PlaylistView).For(x => x.ItemsSource).To(vm => vm.Playlists);
            set.Bind(PlaylistView).For("ItemClick").To(vm => vm.DisplayPlaylistDetailsCommand);
            set.Bind(PlaylistView).For(x => x.FirstItemCommand).To(vm => vm.PlayPlaylistCommand);
            set.Bind(PlaylistView).For(x => x.SecondItemCommand).To(vm => vm.AddTracksToPlaylistCommand);
            set.Bind(PlaylistView).For(x => x.ThirdItemCommand).To(vm => vm.DeletePlaylistCommand);
            set.Bind(PlaylistView).For(x => x.ShowFooter).To(vm => vm.ShownMiniPlayer);

            set.Apply();
        }
        
        #region -- Get widget references -- 

        public TextView PlaylistsHomeTitleLabel
        {
            // Each getter finds its widget on first access and caches it; View must already exist
            // when it is first read.
            get { return _playlistsHomeTitleLabel ?? (_playlistsHomeTitleLabel = View.FindViewById<TextView>(Resource.Id.PlaylistsFragmentTitleLabel)); }
        }
        private TextView _playlistsHomeTitleLabel;

        public TextView PlaylistsHomeTextLabel
        {
            get { return _playlistsHomeTextLabel ?? (_playlistsHomeTextLabel = View.FindViewById<TextView>(Resource.Id.PlaylistsFragmentTextLabel)); }
        }
        private TextView _playlistsHomeTextLabel;

        public MvxCustomRecyclerView PlaylistView
        {
            get { return _playlist_list ?? (_playlist_list = View.FindViewById<MvxCustomRecyclerView>(Resource.Id.PlaylistListFragment)); }
        }
        private MvxCustomRecyclerView _playlist_list;

        public ImageView PlusImage
        {
            get { return _plusImage ?? (_plusImage = View.FindViewById<ImageView>(Resource.Id.PlaylistsFragmentPlusImage)); }
        }
        private ImageView _plusImage;

        public TextView CreatePlaylistButton
        {
            get { return _createPlaylistButton ?? (_createPlaylistButton = View.FindViewById<TextView>(Resource.Id.PlaylistsFragmentButton)); }
        }
        private TextView _createPlaylistButton;

        public FloatingActionButton CreatePlaylistFAB
        {
            get { return _createPlaylistFAB ?? (_createPlaylistFAB = View.FindViewById<FloatingActionButton>(Resource.Id.PlaylistsFragmentFABButton)); }
        }
        private FloatingActionButton _createPlaylistFAB;

        #endregion
    }
}
