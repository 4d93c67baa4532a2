/*
 * Outcomes an add-music operation can report, from success to several distinct failure reasons.
 */
namespace Nokia.Media.MusicClient.Models.Transfer
{
    public enum AddMusicResult
    {
        Success,
        OutOfMemory,
        SyncingInProgress,
        OperationInProgress,
        MustRegisterForNotifications,
        ItemAlreadyInLibrary,
        UnknownError,
    }
}
