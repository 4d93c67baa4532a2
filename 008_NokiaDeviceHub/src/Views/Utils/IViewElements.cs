/*
 * Exposes getter-only references to three StackPanel containers, two Grid containers and one
 * DataTemplate, so code outside the view can reach these layout parts.
 */
using System.Windows;
using System.Windows.Controls;
using Nokia.DeviceHub;
using Nokia.DeviceHub.Common;
using Nokia.DeviceHub.Models;
using Windows.Devices.Sensors;
using Windows.Storage;
namespace Nokia.DeviceHub.Views.Utils
{
    public interface IViewElements
    {
        StackPanel SettingsListPanel { get; }
        StackPanel RedirectButtonPanelRef { get; }
        Grid SettingsImageGrid { get; }
        Grid DeviceImageGrid { get; }
        StackPanel IconImageListPanel { get; }

        DataTemplate ListPickerTemplateItem { get; }
    }

}
