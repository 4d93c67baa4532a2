namespace Nokia.Entertainment.Music.Client.Views.MoreFromArtist
{
    using Windows.UI.Xaml.Controls;

    /// <summary>
    /// The artist page's mixes section: a clicked mix plays through the page's radio view model, as a station
    /// chosen on the hub does.
    /// </summary>
    internal sealed partial class ArtistDetails
    {
        private void ArtistMixSelected(object sender, ItemClickEventArgs e)
        {
            this.ViewModel.StationSelectedCommand.Execute(e.ClickedItem);
        }
    }
}
