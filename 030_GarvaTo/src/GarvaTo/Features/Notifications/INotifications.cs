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
        TrackSavedToast = 2000
    }
}
