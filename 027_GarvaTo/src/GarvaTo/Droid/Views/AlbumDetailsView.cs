/*
 * Activity that shows one album: header artwork, name, info text, a track list and action buttons,
 * all driven by an AlbumDetailsViewModel. OnCreate inflates the layout and configures the track
 * list and the blurred header. OnCreateBindings wires each view to view-model properties and
 * commands in a single binding set. Views are reached through properties that call FindViewById on
 * first read and keep the result in the matching field, so none can be read before SetContentView.
 * The DetailsFetched flag switches the screen between the loading indicator and the content views.
 */
using Android.App;
using Android.Support.V7.Widget;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Droid.Support.RecyclerView;
using GarvaTo.Converters;
using GarvaTo.Droid.UIControls;
using GarvaTo.ViewModels.Search;

namespace GarvaTo.Droid.Views
{
    /// <summary>
    /// Locked to portrait orientation.
    /// </summary>
    [Activity(Label = "", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class AlbumDetailsView : ViewBase
    {
        /// <summary>
        /// Each field caches the view returned by the property of the same name below. Null means
        /// the view has not been looked up yet, or the lookup found nothing.
        /// </summary>
        ImageView _defaultImage;
        CacheImageView _headerImage;
        CacheImageView _headerImageBlurred;
        TextView _albumName;
        ProgressBar _loadingIndicator;
        TextView _albumDetail;
        MvxCustomRecyclerView _tracksList;
        LinearLayout _tracks;
        EnhancedButton _shufflePlayButton;
        FrameLayout _shufflePlayButtonWrapper;
        EnhancedButton _takeOfflineButton;
        FrameLayout _takeOfflineButtonWrapper;
        EnhancedButton _moreFromArtist;
        FloatingActionButton _playAlbumButton;
        FrameLayout _playAlbumButtonWrapper;
        View _miniplayerFooter;
        LinearLayout _bottomLayer;

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            // Must come before any view property is read, because each property searches the
            // activity's inflated layout by id.
            SetContentView(Resource.Layout.AlbumDetailsView);

            TracksList.HasFixedSize = true;
            // Nested scrolling is off for the list. The layout manager set on the next line is the
            // project's UnscrollableLinearLayoutManager, vertical and not reversed.
            TracksList.NestedScrollingEnabled = false;

            TracksList.SetLayoutManager(new UnscrollableLinearLayoutManager(this, LinearLayoutManager.Vertical, false));

            // The blurred header gets a transformation object with blur radius 8 and saturation 0.
            // Its image comes from the DefaultArtworkUri binding.
            HeaderImageBlurred.Transformation = new UIControls.ImageViewControl.BackgroundTransformation(this)
                {
                    BlurRadius = 8,
                    Saturation = 0
                };
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Every selected menu item, not only the up button, acts as a back press. Returning
            // true marks the selection as handled.
            OnBackPressed();
            return true;
        }

        /// <summary>
        /// The as-cast yields null if ViewModel is of another type. OnCreateBindings dereferences
        /// this without a null check.
        /// </summary>
        protected AlbumDetailsViewModel AlbumDetailsViewModel => ViewModel as AlbumDetailsViewModel;

        protected override void OnCreateBindings()
        {
            base.OnCreateBindings();

            TracksList.HasFixedSize = true;
            
            // All bindings go into this one set, and none of them is active until set.Apply() at
            // the end of the method.
            var set = this.CreateBindingSet<AlbumDetailsView, AlbumDetailsViewModel>();

            set.Bind(HeaderImageBlurred)
                .For(x => x.ImageUrl)
                .To(vm => vm.DefaultArtworkUri);

            set.Bind(HeaderImage)
                .For("ThumbnailSet")
                .To(vm => vm.Artwork);

            set.Bind(AlbumName)
                .To(vm => vm.Album.Name);

            set.Bind(PlayAlbumButton)
               .For("Click")
               .To(vm => vm.PlayCommand);

            // The inverted converter shows the indicator while DetailsFetched is false. The list,
            // buttons and bottom layer bound further down show only once it turns true.
            set.Bind(LoadingIndicator)
                .For(x => x.Visibility)
                .To(vm => vm.DetailsFetched)
                .WithConversion(new InvertedBooleanToVisibilityConverter(), null);

            set.Bind(AlbumDetail)
                .To(vm => vm.AlbumInfo);

            set.Bind(TracksList)
                .For(v => v.ItemsSource)
                .To(vm => vm.Tracks);

            set.Bind(TracksList)
                .For(v => v.ItemClick)
                .To(vm => vm.PlayTrackCommand);

            // Each track row carries two extra actions and an error action. The list forwards
            // these to the bound view-model commands.
            set.Bind(TracksList)
                .For(v => v.FirstItemCommand)
                .To(vm => vm.DownloadTrackCommand);

            set.Bind(TracksList)
                .For(v => v.SecondItemCommand)
                .To(vm => vm.AddProductToPlaylist);

            set.Bind(TracksList)
                .For(v => v.ErrorItemCommand)
                .To(vm => vm.TrackDownloadErrorCommand);

            set.Bind(TracksList)
                .For(v => v.Visibility)
                .To(vm => vm.DetailsFetched)
                .WithConversion(new BooleanToVisibilityConverter(), null);

            set.Bind(TracksList)
                .For(v => v.ShowKebabAction)
                .To(vm => vm.ShowKebabAction);

            // Playlist mode is read once, while the bindings are built. The row context action is
            // bound only if the flag was true at that moment, and a later change to the flag
            // neither adds nor removes this binding.
            if (AlbumDetailsViewModel.TrackSearchIsInPlaylistMode)
            {
                set.Bind(TracksList)
                .For(v => v.ItemContextCommand)
                .To(vm => vm.AddProductToPlaylist);
            }

            set.Bind(MiniPlayerFooter)
                .For(v => v.Visibility)
                .To(vm => vm.ShownMiniPlayer)
                .WithConversion(new BooleanToVisibilityConverter(), null);

            set.Bind(ShufflePlayButton)
                .For("Click")
                .To(vm => vm.ShufflePlayCommand);

            set.Bind(TakeOfflineButton)
                .For("Click")
                .To(vm => vm.DownloadAlbumCommand);

            // The button text is the artist name passed through StringFormatConverter, with the
            // given resource key as the converter parameter.
            set.Bind(MoreFromArtist)
                .For(v => v.Text)
                .To(vm => vm.Album.ArtistName)
                .WithConversion(new StringFormatConverter(), "C_AlbumPageArtistPageLink");

            set.Bind(MoreFromArtist)
                .For(v => v.Visibility)
                .To(vm => vm.ShowArtistInfoLink)
                .WithConversion(new BooleanToVisibilityConverter(), null);
            
            set.Bind(MoreFromArtist)
                .For("Click")
                .To(vm => vm.ArtistInfoNavigateCommand);
            
            // EnableTakeOffline feeds two properties of this button: Enabled here, and Alpha
            // through the inverted half-opacity converter near the end of the method.
            set.Bind(TakeOfflineButton)
                .For(v => v.Enabled)
                .To(vm => vm.EnableTakeOffline);

            set.Bind(TakeOfflineButton)
                .For(v => v.Visibility)
                .To(vm => vm.DetailsFetched)
                .WithConversion(new BooleanToVisibilityConverter(), null);

            // The wrapper follows ShowKebab, separately from the button inside it. When the
            // wrapper is hidden, the button is not shown whatever its own Visibility says.
            set.Bind(TakeOfflineButtonWrapper)
                .For(v => v.Visibility)
                .To(vm => vm.ShowKebab)
                .WithConversion(new BooleanToVisibilityConverter(), null);

            set.Bind(BottomLayer)
                .For(v => v.Visibility)
                .To(vm => vm.DetailsFetched)
                .WithConversion(new BooleanToVisibilityConverter(), null);
            
             // PlayAlbumButton's Visibility has two sources: DetailsFetched here and ShowKebab a
             // few lines below. Each source writes the property when it changes, so the one that
             // changed last decides.
             set.Bind(PlayAlbumButton)
                .For(v => v.Visibility)
                .To(vm => vm.DetailsFetched)
                .WithConversion(new BooleanToVisibilityConverter(), null);

            // FadeVisibility is a named custom target fed by the same DetailsFetched flag. It is
            // bound the same way on the other buttons and on the list.
            set.Bind(PlayAlbumButton)
               .For("FadeVisibility")
               .To(vm => vm.DetailsFetched);

            set.Bind(PlayAlbumButton)
                .For(v => v.Visibility)
                .To(vm => vm.ShowKebab)
                .WithConversion(new BooleanToVisibilityConverter(), null);

            set.Bind(PlayAlbumButtonWrapper)
                .For(v => v.Visibility)
                .To(vm => vm.ShowKebab)
                .WithConversion(new BooleanToVisibilityConverter(), null);

            set.Bind(TakeOfflineButton)
               .For("FadeVisibility")
               .To(vm => vm.DetailsFetched);

            set.Bind(ShufflePlayButton)
               .For("FadeVisibility")
               .To(vm => vm.DetailsFetched);

            set.Bind(ShufflePlayButton)
                .For(v => v.Visibility)
                .To(vm => vm.DetailsFetched)
                .WithConversion(new BooleanToVisibilityConverter(), null);

            set.Bind(ShufflePlayButtonWrapper)
                .For(v => v.Visibility)
                .To(vm => vm.ShowKebab)
                .WithConversion(new BooleanToVisibilityConverter(), null);

            set.Bind(MoreFromArtist)
               .For("FadeVisibility")
               .To(vm => vm.DetailsFetched);
            
            set.Bind(TracksList)
               .For("FadeVisibility")
               .To(vm => vm.DetailsFetched);

            set.Bind(TakeOfflineButton)
                .For(x => x.Alpha)
                .To(vm => vm.EnableTakeOffline)
                .WithConversion(new InvertedBooleanToHalfOpacityConverter(), null);

            // Nothing declared above is bound until this call.
            set.Apply();
        }

        /// <summary>
        /// Each property finds its view by id on first read and stores it in its field. If the id
        /// is missing from the layout, FindViewById returns null, nothing is cached, and the search
        /// runs again on every read.
        /// </summary>
        internal ImageView DefaultImage
        {
            get { return _defaultImage ?? (_defaultImage = FindViewById<ImageView>(Resource.Id.defaultImage)); }
        }

        internal CacheImageView HeaderImage
        {
            get { return _headerImage ?? (_headerImage = FindViewById<CacheImageView>(Resource.Id.headerImage)); }
        }

        internal CacheImageView HeaderImageBlurred
        {
            get { return _headerImageBlurred ?? (_headerImageBlurred = FindViewById<CacheImageView>(Resource.Id.headerImageBlurred)); }
        }

        internal TextView AlbumName
        {
            get { return _albumName ?? (_albumName = FindViewById<TextView>(Resource.Id.AlbumName)); }
        }

        internal ProgressBar LoadingIndicator
        {
            get { return _loadingIndicator ?? (_loadingIndicator = FindViewById<ProgressBar>(Resource.Id.LoadingIndicator)); }
        }

        internal TextView AlbumDetail
        {
            get { return _albumDetail ?? (_albumDetail = FindViewById<TextView>(Resource.Id.album_detail)); }
        }

        internal MvxCustomRecyclerView TracksList
        {
            // First read in OnCreate right after SetContentView, which is the earliest point this
            // lookup can find the view.
            get { return _tracksList ?? (_tracksList = FindViewById<MvxCustomRecyclerView>(Resource.Id.TracksList)); }
        }

        internal LinearLayout Tracks
        {
            get { return _tracks ?? (_tracks = FindViewById<LinearLayout>(Resource.Id.tracks)); }
        }

        internal EnhancedButton ShufflePlayButton
        {
            get { return _shufflePlayButton ?? (_shufflePlayButton = FindViewById<EnhancedButton>(Resource.Id.ShufflePlayButton)); }
        }

        internal FrameLayout ShufflePlayButtonWrapper
        {
            get { return _shufflePlayButtonWrapper ?? (_shufflePlayButtonWrapper = FindViewById<FrameLayout>(Resource.Id.ShufflePlayButtonWrapper)); }
        }

        internal EnhancedButton TakeOfflineButton
        {
            get { return _takeOfflineButton ?? (_takeOfflineButton = FindViewById<EnhancedButton>(Resource.Id.TakeOfflineButton)); }
        }

        internal FrameLayout TakeOfflineButtonWrapper
        {
            get { return _takeOfflineButtonWrapper ?? (_takeOfflineButtonWrapper = FindViewById<FrameLayout>(Resource.Id.TakeOfflineButtonWrapper)); }
        }

        internal EnhancedButton MoreFromArtist
        {
            get { return _moreFromArtist ?? (_moreFromArtist = FindViewById<EnhancedButton>(Resource.Id.MoreFromArtistButton)); }
        }

        internal FloatingActionButton PlayAlbumButton
        {
            get { return _playAlbumButton ?? (_playAlbumButton = FindViewById<FloatingActionButton>(Resource.Id.PlayAlbumButton)); }
        }

        internal FrameLayout PlayAlbumButtonWrapper
        {
            get { return _playAlbumButtonWrapper ?? (_playAlbumButtonWrapper = FindViewById<FrameLayout>(Resource.Id.PlayAlbumButtonWrapper)); }
        }

        internal View MiniPlayerFooter
        {
            get { return _miniplayerFooter ?? (_miniplayerFooter = FindViewById<View>(Resource.Id.miniTrackInfo)); }
        }

        internal LinearLayout BottomLayer
        {
            get { return _bottomLayer ?? (_bottomLayer = FindViewById<LinearLayout>(Resource.Id.BottomLayer)); }
        }
    }
}
