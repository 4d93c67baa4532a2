/*
 * Code-behind for the page opened from a live tile notification. Each navigation to it reads the
 * artist and source query parameters and hands them to the view model. The source is first parsed
 * into the live tile navigation source enum.
 */
using System;
using System.Windows;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Nokia.Music.Types;
using LiveTileNotificationModel = Nokia.Media.MusicClient.Models.LiveTileNotification;

namespace Nokia.Media.MusicClient.Pages.Notifications
{
    public partial class LiveTileNotification
    {
        public LiveTileNotification()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            this.ExtractArtistName();
            this.ExtractSource();
        }

        private void ExtractArtistName()
        {
            string artist;
            // A missing artist parameter leaves artist null, and that null is still passed to the
            // view model.
            NavigationContext.QueryString.TryGetValue("artist", out artist);
            ViewModel.SetFavourateArtist(artist);
        }

        private void ExtractSource()
        {
            string source;
            NavigationContext.QueryString.TryGetValue("source", out source);

            // Enum.Parse is case-sensitive here and throws if source is missing (null) or names no
            // member of the enum, so the navigation URI must carry a valid source.
            var typedSource = (LiveTileNotificationModel.LiveTileNavigationSourceEnum)Enum.Parse(typeof(LiveTileNotificationModel.LiveTileNavigationSourceEnum), source);
            ViewModel.SetSource(typedSource);
        }
    }
}
