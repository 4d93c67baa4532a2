/*
 * Declares one method that takes a property name, a value, an option value and the related
 * ListPickerElement, all supplied by the caller.
 */
using System.Windows;
using System.Windows.Controls;
using Nokia.DeviceHub;
using Nokia.DeviceHub.Common;
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.ContentProviders.DeviceProperties;


namespace Nokia.DeviceHub.Views.Utils
{
    public interface ISelectedPropertyAction
    {
        void SetPropertyAction(string propName, string value, string optionValue, DeviceDetailsUIHandler.ListPickerElement listElement);
    }
}
