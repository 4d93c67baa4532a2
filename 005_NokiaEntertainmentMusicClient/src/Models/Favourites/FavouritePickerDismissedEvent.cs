namespace Nokia.Entertainment.Music.Client.Models.Favourites {
    /// <summary>
    /// Event broadcasted when add favourites is dismissed.
    /// </summary>
    internal sealed class FavouritePickerDismissedEvent {
    }
}
