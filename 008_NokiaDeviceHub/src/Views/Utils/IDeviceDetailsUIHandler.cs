/*
 * Declares members that build device detail UI: an image from an Icon, status shown from an
 * AvailabilityStatusType, icon entries driven by caller-supplied Binding objects, and elements
 * created from a device configuration, capability, device and notification device. Helper types
 * nested in DeviceDetailsUIHandler carry the binding and app picker state.
 */
using System.Collections.Generic;
using System.Windows.Data;
using System.Windows.Controls;
using Nokia.DeviceHub.ContentProviders.DeviceProperties;
using Nokia.DeviceHub.Models;
namespace Nokia.DeviceHub.Views.Utils
{
    public interface IDeviceDetailsUIHandler
    {
        List<DeviceDetailsUIHandler.BindingPropertyHelper> BindingProperties { get; set; }
        DeviceDetailsUIHandler.BindingPropertyHelper BindingProperty { get; set; }
        DeviceDetailsUIHandler.ViewEnabledBindingProperty IsViewEnabledProperty { get; }
        bool SetDeviceProperty { get; set; }
        DeviceDetailsUIHandler.AppPickerPropertiesHelper AppPickerProperties { get; set; }
        INotificationDevice NotificationDevice { get; set; }

        void CreateDeviceImage(Icon icon);
        void UpdateImageStatus(AvailabilityStatusType status);
        /// <summary>
        /// isPanelVisibleBinding defaults to null, so callers may pass only the two text bindings.
        /// </summary>
        void CreateIconImage(string iconPathResource, Binding iconTextBinding, Binding iconStatusTextBinding, Binding isPanelVisibleBinding = null);
        void CreateUIElements(DeviceConfiguration deviceConfig, ICapability bluetoothCapa, IDevice device, INotificationDevice notificationDevice);
        /// <summary>
        /// Callers that omit the layout arguments get row 0, column 0 and spans of 1.
        /// </summary>
        TextBlock GetDetailTextBlock(string style, int row = 0, int column = 0, int rowSpan = 1, int columnSpan = 1);
        void RebuildAppList();
    }
}
