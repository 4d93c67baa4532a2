/*
 * Holds the data behind an app notification picker: the list of notifications and the selected
 * one. Both setters go through DHObject's SetProperty, passing the backing field by reference with
 * the property's name string, which must match the property if it is renamed. Adding or removing
 * items in the ObservableCollection raises its own collection events, so SetProperty is involved
 * only when the whole list is replaced.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.Models.Implementation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Nokia.DeviceHub.L10n.Resx;

namespace Nokia.DeviceHub.Views
{
    /// <summary>
    /// Holds the app notifications and the selected one for the app notification picker.
    /// </summary>
    public class AppNotificationPickerProperties : DHObject
    {
        private IAppNotifications selectedNotification;
        private ObservableCollection<IAppNotifications> appNotificationsList;

        public IAppNotifications SelectedNotification
        {
            get
            {
                return selectedNotification;
            }
            set
            {
                SetProperty(ref selectedNotification, value, "SelectedNotification");
            }
        }

        public ObservableCollection<IAppNotifications> AppNotificationsList
        {
            get
            {
                return appNotificationsList;
            }
            set
            {
                SetProperty(ref appNotificationsList, value, "AppNotificationsList");
            }
        }
    }
}
