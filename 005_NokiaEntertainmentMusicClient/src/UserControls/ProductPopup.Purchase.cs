namespace Nokia.Entertainment.Music.Client.UserControls
{
    using Windows.UI.Xaml;

    /// <summary>
    /// The popup's "buy song" button: buys the album's track the popup was opened for (SelectedTrack).
    /// </summary>
    sealed partial class ProductPopup
    {
        private void OnPurchaseSongClick(object sender, RoutedEventArgs e)
        {
            var track = ViewModel.SelectedTrack;
            if (track != null && ViewModel.PurchaseSong.CanExecute(track))
            {
                ViewModel.PurchaseSong.Execute(track);
            }
        }
    }
}
