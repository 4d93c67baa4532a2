/*
 * Contract for asynchronously launching a URI or support, each reporting success as a bool.
 */
using System;
using System.Threading.Tasks;

namespace Nokia.Entertainment.Music.Client.Models.Tasks
{
    internal interface ILauncher
    {
        Task<bool> LaunchUriAsync(Uri uri);

        Task<bool> LaunchSupportAsync();
    }
}
