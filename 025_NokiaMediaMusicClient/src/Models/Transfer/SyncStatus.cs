/*
 * Three sync states, with Unknown as the default zero value.
 */
namespace Nokia.Media.MusicClient.Models.Transfer
{
    public enum SyncStatus
    {
        Unknown,
        Idle,
        Syncing
    }
}
