/*
 * Kinds of downloader action: queuing, dequeuing and a status change.
 */
namespace GarvaTo.Droid.Models.Offline
{
   internal enum DownloaderActionType
   {
      Queue,
      Dequeue,
      StatusChanged
   }
}
