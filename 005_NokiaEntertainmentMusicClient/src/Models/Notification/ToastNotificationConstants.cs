/*
 * Three string markers for player, download and library toasts; because they are const, their
 * values are copied into callers at compile time.
 */
namespace Nokia.Entertainment.Music.Client.Models.Notification
{
    internal static class ToastNotificationConstants
    {
        public const string PlayerToastParameter = "NOKIAMUSICPLAYERTOAST";
        public const string DownloadToastParameter = "NOKIAMUSICDOWNLOADTOAST";
        public const string MyMusicToastParameter = "NOKIAMUSICMYMUSICTOAST";
    }
}
