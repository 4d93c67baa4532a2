/*
 * Defines three downloader action kinds: queueing, dequeueing and a status change.
 */
namespace Nokia.Music.Client.Droid.Models.Offline
{
    internal enum DownloaderActionType
    {
        Queue,
        Dequeue,
        StatusChanged,
    }
}
