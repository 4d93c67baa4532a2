using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Cirrious.MvvmCross.Binding.BindingContext;
using GarvaTo.Converters;
using GarvaTo.Droid.UIControls;
using GarvaTo.ViewModels.Player;

namespace GarvaTo.Droid.Views
{
    /// <summary>
    /// The now-playing page: artwork, track, artist and mix, play/pause, skip back and forward
    /// with the skips left, and like/dislike. While it is shown the app is bound to the
    /// preferences service of the background audio process (Setup registers it), so likes and
    /// dislikes reach the player at once.
    /// </summary>
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleTop, ParentActivity = typeof(MainContainerView))]
    public class PlayerView : ViewBase
    {
        protected PlayerViewModel PlayerViewModel
        {
            get { return ViewModel as PlayerViewModel; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.PlayerView);
        }

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            PlayerViewModel.ViewDismissed += OnViewDismissed;
        }

        protected override void OnDestroy()
        {
            if (PlayerViewModel != null)
            {
                PlayerViewModel.ViewDismissed -= OnViewDismissed;
            }

            base.OnDestroy();
        }

        protected override void OnInflateMenu(IMenu menu)
        {
            // The player page has no menu of its own.
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item != null && item.ItemId == Android.Resource.Id.Home)
            {
                OnBackPressed();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        protected override void OnCreateBindings()
        {
            base.OnCreateBindings();

            var set = this.CreateBindingSet<PlayerView, PlayerViewModel>();
            set.Bind(FindViewById<TextView>(Resource.Id.player_song_name)).To(vm => vm.PlayerDetails.SongName);
            set.Bind(FindViewById<TextView>(Resource.Id.player_artist_name)).To(vm => vm.PlayerDetails.ArtistName);
            set.Bind(FindViewById<TextView>(Resource.Id.player_mix_name)).To(vm => vm.PlayerDetails.PlaylistName);
            set.Bind(FindViewById<CacheImageView>(Resource.Id.player_artwork)).For(v => v.ImageUrl).To(vm => vm.PlayerDetails.Artwork);
            set.Bind(FindViewById<TextView>(Resource.Id.player_skips_left)).To(vm => vm.PlayerDetails.SkipsRemaining);
            set.Bind(FindViewById<TextView>(Resource.Id.player_skips_left)).For(v => v.Visibility).To(vm => vm.PlayerDetails.IsSkipforwardRestricted).WithConversion(new BooleanToVisibilityConverter(), null);

            // A track being buffered (the next one of a playing mix, e.g. after an advert) is playback going on, as the
            // playback service's notification shows it: the page offers pause then too.
            var pause = FindViewById(Resource.Id.playerPause);
            set.Bind(pause).For("Click").To(vm => vm.PauseCommand);
            set.Bind(pause).For(v => v.Visibility).To(vm => vm.PlayerDetails.PlayerState).WithConversion(new EnumToVisibilityConverter(), "Playing|Buffering");

            var play = FindViewById(Resource.Id.playerPlay);
            set.Bind(play).For("Click").To(vm => vm.PlayCommand);
            set.Bind(play).For(v => v.Visibility).To(vm => vm.PlayerDetails.PlayerState).WithConversion(new InvertedEnumToVisibilityConverter(), "Playing|Buffering");

            set.Bind(FindViewById(Resource.Id.playerSkipforward)).For("Click").To(vm => vm.SkipForwardCommand);
            var skipBack = FindViewById(Resource.Id.playerSkipback);
            set.Bind(skipBack).For("Click").To(vm => vm.SkipBackwardCommand);
            set.Bind(skipBack).For(v => v.Visibility).To(vm => vm.ShouldShowSkipback).WithConversion(new BooleanToVisibilityConverter(), null);

            var like = FindViewById(Resource.Id.player_like);
            set.Bind(like).For("Click").To(vm => vm.ThumbUpCommand);
            set.Bind(like).For(v => v.Visibility).To(vm => vm.ShouldShowThumbs).WithConversion(new BooleanToVisibilityConverter(), null);
            var dislike = FindViewById(Resource.Id.player_dislike);
            set.Bind(dislike).For("Click").To(vm => vm.ThumbDownCommand);
            set.Bind(dislike).For(v => v.Visibility).To(vm => vm.ShouldShowThumbs).WithConversion(new BooleanToVisibilityConverter(), null);
            set.Bind(FindViewById(Resource.Id.player_heart)).For(v => v.Visibility).To(vm => vm.ShowHeart).WithConversion(new BooleanToVisibilityConverter(), null);

            set.Bind(FindViewById(Resource.Id.player_artist_name)).For("Click").To(vm => vm.ArtistDetailsNavigateCommand);
            set.Bind(FindViewById(Resource.Id.playerMinimize)).For("Click").To(vm => vm.CloseCommand);
            set.Apply();
        }

        private void OnViewDismissed(object sender, System.EventArgs e)
        {
            RunOnUiThread(Finish);
        }
    }
}
