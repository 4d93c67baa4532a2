/*
 * A settable notifications flag whose changes are reported through INotifyPropertyChanged.
 */
using System.ComponentModel;

namespace Nokia.Media.MusicClient.ViewModels.Notifications
{
    public interface INotificationsEnabledModel: INotifyPropertyChanged
    {
        bool NotificationsEnabled { get; set; }
    }
}
