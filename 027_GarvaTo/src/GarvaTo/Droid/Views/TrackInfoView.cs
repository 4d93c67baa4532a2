/*
 * Activity that shows a track's details in a sliding-up panel over a blurred and a clear cover
 * image. OnCreate sets the layout, records the image's starting height and a full height, and
 * subscribes to the panel's slide and state events. OnResume then animates the panel into place.
 * While the panel slides, both images resize between those two heights, the clear image fades, and
 * the action bar is hidden or shown. Back, the Home item and taps on the content area outside an
 * expanded panel all start a hide animation, and when that animation ends the activity finishes.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Cirrious.MvvmCross.Binding.BindingContext;
using GarvaTo.Converters;
using GarvaTo.Droid.Extensions;
using GarvaTo.Droid.UIControls;
using GarvaTo.ViewModels.Search;
using Animator = Android.Animation.Animator;

namespace GarvaTo.Droid.Views
{
    [Activity(Label = "Track", ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/Theme.GarvaTo.TransparentBackground", NoHistory = true)]
    public class TrackInfoView : ViewBase, Animator.IAnimatorListener
    {
        /// <summary>
        /// Image height at slide offset 0; _initialHeight is the height from the layout at offset
        /// 1.
        /// </summary>
        private int _maxHeight;
        private int _initialHeight;
        private FloatingActionButton _offlineTrackButton;
        private FloatingActionButton _downloadingTrackButton;
        private FloatingActionButton _playTrackButton;
        private TextView _mixName;
        private TextView _releaseDate;
        private TextView _label;
        private TextView _artist;
        private CacheImageView _blurredImage;
        private CacheImageView _clearImage;
        private SlidingUpPanelLayout _slidingLayout;
        private Button _contentLayout;
        private RelativeLayout _slidingPanel;
        private ProgressBar _loaderTrackInfoIndeterminate;
        private ProgressBar _progressDownloadTrack;

        /// <summary>
        /// The cast throws if DataContext holds another type.
        /// </summary>
        protected TrackInfoViewModel TrackInfoViewModel
        {
            get { return (TrackInfoViewModel)DataContext; }
        }

        /// <summary>
        /// Each view property looks its view up once with FindViewById and caches it, so first
        /// access must follow SetContentView; a null result is not kept, so the next access looks
        /// it up again.
        /// </summary>
        public FloatingActionButton OfflineTrackButton
        {
            get { return _offlineTrackButton ?? (_offlineTrackButton = FindViewById<FloatingActionButton>(2131493337)); }
        }

        public FloatingActionButton PlayTrackButton
        {
            get { return _playTrackButton ?? (_playTrackButton = FindViewById<FloatingActionButton>(2131493338)); }
        }

        public FloatingActionButton DownloadingTrackButton
        {
            get { return _downloadingTrackButton ?? (_downloadingTrackButton = FindViewById<FloatingActionButton>(2131493339)); }
        }

        public ProgressBar LoaderTrackInfoIndeterminate
        {
            get { return _loaderTrackInfoIndeterminate ?? (_loaderTrackInfoIndeterminate = FindViewById<ProgressBar>(2131493340)); }
        }

        public ProgressBar ProgressDownloadTrack
        {
            get { return _progressDownloadTrack ?? (_progressDownloadTrack = FindViewById<ProgressBar>(2131493341)); }
        }

        public TextView MixName
        {
            get { return _mixName ?? (_mixName = FindViewById<TextView>(2131493276)); }
        }

        public TextView ReleaseDate
        {
            get { return _releaseDate ?? (_releaseDate = FindViewById<TextView>(2131493332)); }
        }

        public TextView Label
        {
            get { return _label ?? (_label = FindViewById<TextView>(2131493333)); }
        }

        public TextView Artist
        {
            get { return _artist ?? (_artist = FindViewById<TextView>(2131493334)); }
        }

        internal CacheImageView BlurredImage
        {
            get { return _blurredImage ?? (_blurredImage = FindViewById<CacheImageView>(2131493270)); }
        }

        internal CacheImageView ClearImage
        {
            get { return _clearImage ?? (_clearImage = FindViewById<CacheImageView>(2131493271)); }
        }

        internal SlidingUpPanelLayout SlidingLayout
        {
            get { return _slidingLayout ?? (_slidingLayout = FindViewById<SlidingUpPanelLayout>(2131493267)); }
        }

        internal RelativeLayout SlidingPanel
        {
            get { return _slidingPanel ?? (_slidingPanel = FindViewById<RelativeLayout>(2131493268)); }
        }

        internal Button ContentLayout
        {
            get { return _contentLayout ?? (_contentLayout = FindViewById<Button>(2131493269)); }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Passing 0, 0 suppresses the window enter animation; the panel animation started in
            // OnResume takes its place.
            this.OverridePendingTransition(0, 0);
            SetContentView(Resource.Layout.TrackInfoLayout);

            BlurredImage.Transformation = new UIControls.ImageViewControl.BackgroundTransformation(this) { BlurRadius = 8f };

            // Read before any slide, because OnSlideChanged replaces the layout parameters this
            // value comes from.
            _initialHeight = BlurredImage.LayoutParameters.Height;
            _maxHeight = ScreenHelper.GetArtistSeedsFullHeight(this); // artist seeds and track info have the same full height

            SlidingLayout.SlideChanged += OnSlideChanged;
            SlidingLayout.StateChanged += OnStateChanged;

            ContentLayout.Click += OnClickContentLayout;
        }

        private void OnClickContentLayout(object sender, EventArgs e)
        {
            // Taps are ignored while the panel is expanded; in any other state they dismiss the
            // screen.
            if (SlidingLayout.State != SlidingUpPanelLayout.SlideState.Expanded)
            {
                ShowHidePanel(false);
            }
        }

        protected override void OnCreateToolbar()
        {
            base.OnCreateToolbar();
            // The bar starts hidden; OnSlideChanged shows it again once the offset is 0.2 or less.
            SupportActionBar.Hide();
        }

        protected override void OnDestroy()
        {
            // Handlers are detached before base teardown so the layout no longer holds references
            // to this activity.
            SlidingLayout.SlideChanged -= OnSlideChanged;
            SlidingLayout.StateChanged -= OnStateChanged;
            ContentLayout.Click -= OnClickContentLayout;
            base.OnDestroy();
        }

        public void OnAnimationCancel(Animator animation)
        { }

        /// <summary>
        /// ShowHidePanel registers this activity as listener only in its hide branch, so this runs
        /// when a dismissal has finished; the 0, 0 transition removes the exit animation.
        /// </summary>
        public void OnAnimationEnd(Animator animation)
        {
            Finish();
            this.OverridePendingTransition(0, 0);
        }

        public void OnAnimationRepeat(Animator animation)
        { }

        public void OnAnimationStart(Animator animation)
        { }

        protected override void OnResume()
        {
            base.OnResume();
            // Every resume runs the show animation, moving the panel back to TranslationY 0.
            ShowHidePanel();
        }

        void OnSlideChanged(Object sender, SlidingPanelEventArgs e)
        {
            // The IsShowing checks avoid calling Hide or Show when the bar is already in that
            // state.
            if (e.Offset > 0.2)
            {
                if (SupportActionBar.IsShowing)
                {
                    SupportActionBar.Hide();
                }
            }
            else
            {
                if (!SupportActionBar.IsShowing)
                {
                    SupportActionBar.Show();
                }
            }

            // Offset 0 gives _maxHeight and offset 1 gives _initialHeight; with 300 and 900,
            // offset 0.5 gives 300 + 0.5 × 600 = 600, and the cast truncates any fraction.
            var newImageHeight = _initialHeight + (int)((1 - e.Offset) * (_maxHeight - _initialHeight));
            BlurredImage.LayoutParameters = new RelativeLayout.LayoutParams(BlurredImage.Width, newImageHeight);
            // Both images take the blurred image's current width so they stay the same size.
            ClearImage.LayoutParameters = new RelativeLayout.LayoutParams(BlurredImage.Width, newImageHeight);
            // Alpha drops 1.25 per unit of offset: 0.4 gives 0.5 and it reaches 0 at 0.8; Math.Max
            // keeps larger offsets from going negative.
            ClearImage.Alpha = Math.Max(0, 1 - e.Offset * 1.25f);
        }

        void OnStateChanged(Object sender, SlidingPanelEventArgs e)
        {
            // Expanded records a TrackInfo page view, collapsed records a subpage under the parent
            // page name, and other states record nothing.
            if (e.State == SlidingUpPanelLayout.SlideState.Expanded)
            {
                TrackInfoViewModel.NavigationAnalyticsCollector.RegisterPage(Features.UserHistory.Schema.NavigationPage.TrackInfo);
            }
            else if (e.State == SlidingUpPanelLayout.SlideState.Collapsed)
            {
                TrackInfoViewModel.NavigationAnalyticsCollector.RegisterSubpageNavigation(TrackInfoViewModel.ParentNavigationPageName, Features.UserHistory.Schema.NavigationSubPage.SixtySecondsTrackInfo);
            }
        }

        /// <summary>
        /// Base is not called; the activity finishes from OnAnimationEnd once the panel has slid
        /// away.
        /// </summary>
        public override void OnBackPressed()
        {
            ShowHidePanel(false);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item != null)
            {
                var itemId = item.ItemId;
                if (itemId == Android.Resource.Id.Home)
                {
                    ShowHidePanel(false);
                }
            }

            // The Home item still reaches the base handler after the hide animation has been
            // started.
            return base.OnOptionsItemSelected(item);
        }

        void ShowHidePanel(Boolean show = true)
        {
            // The clear image is hidden at the start of either animation and only regains alpha on
            // the next slide event.
            ClearImage.Alpha = 0;
            if (show)
            {
                SlidingPanel.Animate()
                            .TranslationY(0)
                            .SetDuration(300)
                            .SetInterpolator(new DecelerateInterpolator());
            }
            else
            {
                // When expanded the panel moves down by the full screen height, otherwise by
                // SlidingLayout.PanelHeight; both branches last 300 ms and decelerate.
                SlidingPanel.Animate()
                            .TranslationY((SlidingLayout.State == SlidingUpPanelLayout.SlideState.Expanded
                                ? this.GetScreenHeight()
                                : SlidingLayout.PanelHeight))
                            .SetDuration(300)
                            .SetInterpolator(new DecelerateInterpolator())
                            .SetListener(this);
            }
        }

        protected override void OnCreateBindings()
        {
            base.OnCreateBindings();
            var set = this.CreateBindingSet<TrackInfoView, TrackInfoViewModel>();

            // The offline button runs AddTrackToCollectionCommand and is visible only while
            // CanAddToCollection is true.
            set.Bind(OfflineTrackButton).For("Click").To(vm => vm.AddTrackToCollectionCommand);
            set.Bind(OfflineTrackButton).For(v => v.Visibility).To(vm => vm.CanAddToCollection).WithConversion(new BooleanToVisibilityConverter());

            // The play button is visible only while SongGlobal.IsAvailable is true.
            set.Bind(PlayTrackButton).For(v => v.Visibility).To(vm => vm.SongGlobal.IsAvailable).WithConversion(new BooleanToVisibilityConverter());
            set.Bind(PlayTrackButton).For("Click").To(vm => vm.PlaySongCommand);

            set.Bind(DownloadingTrackButton).For(v => v.Visibility).To(vm => vm.SongGlobal.DownloadProgress).WithConversion(new DownloadToVisibilityConverter());
            set.Bind(DownloadingTrackButton).For(v => v.Visibility).To(vm => vm.CloudManager.IsBusy).WithConversion(new BooleanToVisibilityConverter());
            // Tapping the downloading button runs ShowLibraryCommand.
            set.Bind(DownloadingTrackButton).For("Click").To(vm => vm.ShowLibraryCommand);

            // The blurred image loads the 100 thumbnail and the clear image the 320 thumbnail.
            set.Bind(BlurredImage).For(x => x.ImageUrl).To(vm => vm.Track.Thumb100Uri);
            set.Bind(ClearImage).For(x => x.ImageUrl).To(vm => vm.Track.Thumb320Uri);

            set.Bind(LoaderTrackInfoIndeterminate).For(v => v.Visibility).To(vm => vm.CloudManager.IsBusy).WithConversion(new BooleanToVisibilityConverter());

            // The download bar takes both its progress value and its visibility from
            // SongGlobal.DownloadProgress.
            set.Bind(ProgressDownloadTrack).For(v => v.Progress).To(vm => vm.SongGlobal.DownloadProgress);
            set.Bind(ProgressDownloadTrack).For(v => v.Visibility).To(vm => vm.SongGlobal.DownloadProgress).WithConversion(new DownloadToVisibilityConverter());

            set.Bind(MixName).To(vm => vm.Track.Name);
            set.Bind(Label).To(vm => vm.Track.Label);
            set.Bind(Artist).To(vm => vm.Track.ArtistName);

            // None of the bindings above take effect until Apply is called.
            set.Apply();
        }
    }
}
