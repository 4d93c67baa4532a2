using System.ComponentModel;
using Android.App;
using Android.Views;
using Android.Widget;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Binding.Droid.Views;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Features;

namespace GarvaTo.Droid.Views
{
    /// <summary>
    /// An artist's page: name and biography, a button that plays the artist's mix, like and
    /// dislike, and the artist's albums and tracks (a tap on an album opens it, a tap on a track
    /// plays it).
    /// </summary>
    [Activity(Label = "", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class ArtistDetailsView : ViewBase
    {
        private TextView _artistName;
        private TextView _biography;
        private MvxListView _albums;
        private MvxListView _tracks;

        protected ArtistDetailsViewModel ArtistDetailsViewModel
        {
            get { return ViewModel as ArtistDetailsViewModel; }
        }

        internal TextView ArtistName
        {
            get { return _artistName ?? (_artistName = FindViewById<TextView>(Resource.Id.artist_name)); }
        }

        internal TextView Biography
        {
            get { return _biography ?? (_biography = FindViewById<TextView>(Resource.Id.artist_details_biography)); }
        }

        internal MvxListView AlbumsList
        {
            get { return _albums ?? (_albums = FindViewById<MvxListView>(Resource.Id.artist_details_albums)); }
        }

        internal MvxListView TracksList
        {
            get { return _tracks ?? (_tracks = FindViewById<MvxListView>(Resource.Id.artist_details_tracks)); }
        }

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.ArtistDetailsView);

            AlbumsList.ItemClick = new MvxCommand<ProductWrapper>(OnAlbumClick);
            TracksList.ItemClick = new MvxCommand<ProductWrapper>(OnTrackClick);
        }

        protected override void OnDestroy()
        {
            if (ArtistDetailsViewModel != null)
            {
                ArtistDetailsViewModel.PropertyChanged -= OnViewModelPropertyChanged;
            }

            base.OnDestroy();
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

            var set = this.CreateBindingSet<ArtistDetailsView, ArtistDetailsViewModel>();
            set.Bind(FindViewById(Resource.Id.artist_details_play_mix)).For("Click").To(vm => vm.PlayMixCommand);
            set.Bind(FindViewById(Resource.Id.artist_details_like)).For("Click").To(vm => vm.FavouriteCommand);
            set.Bind(FindViewById(Resource.Id.artist_details_dislike)).For("Click").To(vm => vm.DisfavouriteCommand);
            set.Bind(FindViewById(Resource.Id.LoadingIndicator)).For("Visible").To(vm => vm.IsLoading);
            set.Apply();

            // The artist's details arrive once the page has loaded them; the lists and texts are
            // filled then.
            ArtistDetailsViewModel.PropertyChanged += OnViewModelPropertyChanged;
            ShowArtist();
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CombinedDataSource" || e.PropertyName == "ArtistInformation")
            {
                RunOnUiThread(ShowArtist);
            }
        }

        private void ShowArtist()
        {
            var information = ArtistDetailsViewModel != null ? ArtistDetailsViewModel.ArtistInformation : null;
            if (information == null || information.ArtistDetails == null)
            {
                return;
            }

            ArtistName.Text = information.ArtistDetails.Name;
            Biography.Text = information.ArtistDetails.Biography;
            AlbumsList.ItemsSource = information.Albums;
            TracksList.ItemsSource = information.Tracks;
        }

        private void OnAlbumClick(ProductWrapper album)
        {
            ArtistDetailsViewModel.AlbumDetailNavigateCommand.ExecuteAsync(album);
        }

        private void OnTrackClick(ProductWrapper track)
        {
            ArtistDetailsViewModel.PlayTrackCommand.ExecuteAsync(track);
        }
    }
}
