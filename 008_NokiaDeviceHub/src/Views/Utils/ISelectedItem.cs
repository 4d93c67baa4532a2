/*
 * Declares a single callback, ItemSelected, that receives a ListPickerElement nested in
 * DeviceDetailsUIHandler.
 */
using System.Windows;
using System.Windows.Controls;
using Nokia.DeviceHub;
using Nokia.DeviceHub.Common;
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.ContentProviders.DeviceProperties;


namespace Nokia.DeviceHub.Views.Utils
{
    public interface ISelectedItem
    {
        void ItemSelected(DeviceDetailsUIHandler.ListPickerElement item);
    }
}
