using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Nokia.Music.Features.Favourites;
using Nokia.Music.Private.Types.Relationships;
using Nokia.Music.Types;

namespace Nokia.Media.MusicClient.Pages.NotificationInbox
{
    /// <summary>
    /// The notification inbox: messages (pivot 0) and favourite artists (pivot 1); the query's pivotIndex picks the
    /// pivot to open. Opening the messages marks them seen; returning (from the artist selector) syncs favourites.
    /// </summary>
    [CoverageExclude]
    public partial class Inbox
    {
        public Inbox()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            string pivotIndex;
            int index;
            if (e.NavigationMode == NavigationMode.New
                && NavigationContext.QueryString.TryGetValue("pivotIndex", out pivotIndex)
                && int.TryParse(pivotIndex, NumberStyles.Integer, CultureInfo.InvariantCulture, out index)
                && index >= 0 && index < InboxPivot.Items.Count)
            {
                InboxPivot.SelectedIndex = index;
            }

            ViewModel.LoadMessages();
            var ignored = ViewModel.SyncFavourites(e.NavigationMode == NavigationMode.Back);
            InboxPivot.SelectionChanged += InboxPivotSelectionChanged;
            MarkSeenIfMessagesShown();
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            InboxPivot.SelectionChanged -= InboxPivotSelectionChanged;
            base.OnNavigatedFrom(e);
        }

        private void InboxPivotSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ViewModel.LogPivotNavigation(InboxPivot.SelectedIndex == 0 ? "/Pages/NotificationInbox/Inbox.xaml#messages" : "/Pages/NotificationInbox/Inbox.xaml#favourites");
            MarkSeenIfMessagesShown();
        }

        private void OnPinArtistClick(object sender, RoutedEventArgs e)
        {
            // The favourites list holds cached artists; the command takes the artist's relationship.
            var artist = (FavouriteArtistCacheItem)((FrameworkElement)sender).DataContext;
            ViewModel.PinArtistCommand.Execute(new Relationship { Entity = new Artist { Id = artist.Id, Name = artist.Name } });
        }

        private void MarkSeenIfMessagesShown()
        {
            if (InboxPivot.SelectedIndex == 0)
            {
                ViewModel.MarkMessagesReadLocal();
            }
        }
    }
}
