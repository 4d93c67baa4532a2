/*
 * Checks for and launches an update; ShowUpdateMessage changes are notifiable.
 */
using System.ComponentModel;

namespace Nokia.Media.MusicClient.Models.Version
{
    public interface IUpdateManager : INotifyPropertyChanged
    {
        bool ShowUpdateMessage { get; }

        void CheckForUpdate();
        void LaunchUpdate();
    }
}
