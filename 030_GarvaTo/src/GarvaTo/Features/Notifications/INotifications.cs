namespace GarvaTo.Features.Notifications
{
    public interface INotifications
    {
        void ShowNotification(NotificationType type, System.Action onTap, string title);
    }

    /// <summary>
    /// Values are explicit, so keep them unchanged wherever they are stored or sent.
    /// </summary>
    public enum NotificationType
    {
        AddedToPlaylistToast = 500,
        TrackSavedToast = 2000,
        // Members the callers name that this enum lacked, added after the existing ones.
        AddingSongToPlaylist = 2001,
        Info = 2002,
        TrackSaved = TrackSavedToast,
        TracksAddedToPlaylistConfirmation = AddedToPlaylistToast
    }
}
