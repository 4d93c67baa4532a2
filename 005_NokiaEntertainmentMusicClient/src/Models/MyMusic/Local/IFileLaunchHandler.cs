/*
 * Queues launched storage items asynchronously and reports the queue state through FilesQueued.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Windows.Storage;

namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Local
{
    internal interface IFileLaunchHandler
    {
        bool FilesQueued { get; }

        Task QueueFilesAsync(IReadOnlyList<IStorageItem> items);
    }
}
