using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Plugins.Visibility;
using Nokia.Music.Converters;
using Nokia.Music.Client.Droid.UIControls;
using Nokia.Music.ViewModels.Player;

namespace Nokia.Music.Client.Droid.Views
{
    /// <summary>
    /// The now-playing page: artwork, track, artist and mix, play/pause, skip back and forward
    /// with the skips left, and like/dislike.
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
            set.Bind(FindViewById<TextView>(Resource.Id.player_skips_left)).To(vm => vm.PlayerDetails.AllowedSkips);
            set.Bind(FindViewById<TextView>(Resource.Id.player_skips_left)).For(v => v.Visibility).To(vm => vm.PlayerDetails.IsSkipRestricted).WithConversion(new MvxVisibilityValueConverter(), null);

            var pause = FindViewById(Resource.Id.playerPause);
            set.Bind(pause).For("Click").To(vm => vm.PauseCommand);
            set.Bind(pause).For(v => v.Visibility).To(vm => vm.PlayerDetails.PlayerState).WithConversion(new EnumToVisibilityConverter(), "Playing");

            var play = FindViewById(Resource.Id.playerPlay);
            set.Bind(play).For("Click").To(vm => vm.PlayCommand);
            set.Bind(play).For(v => v.Visibility).To(vm => vm.PlayerDetails.PlayerState).WithConversion(new EnumToVisibilityConverter(), "Closed|Opening|Buffering|Paused|Stopped|Error|StoppedWithError");

            set.Bind(FindViewById(Resource.Id.playerSkipforward)).For("Click").To(vm => vm.SkipForwardCommand);
            set.Bind(FindViewById(Resource.Id.playerSkipback)).For("Click").To(vm => vm.SkipBackwardCommand);

            var like = FindViewById(Resource.Id.player_like);
            set.Bind(like).For("Click").To(vm => vm.ThumbUpCommand);
            set.Bind(like).For(v => v.Visibility).To(vm => vm.ShouldShowThumbs).WithConversion(new MvxVisibilityValueConverter(), null);
            var dislike = FindViewById(Resource.Id.player_dislike);
            set.Bind(dislike).For("Click").To(vm => vm.ThumbDownCommand);
            set.Bind(dislike).For(v => v.Visibility).To(vm => vm.ShouldShowThumbs).WithConversion(new MvxVisibilityValueConverter(), null);

            set.Bind(FindViewById(Resource.Id.player_artist_name)).For("Click").To(vm => vm.ArtistDetailsNavigateCommand);
            set.Apply();

            FindViewById(Resource.Id.playerMinimize).Click += (sender, e) => PlayerViewModel.DismissView();
        }

        private void OnViewDismissed(object sender, System.EventArgs e)
        {
            RunOnUiThread(Finish);
        }
    }
}
