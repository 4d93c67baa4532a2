/*
 * Pushes notification settings chosen in the device details UI to NotificationDevice. The two
 * async methods each send one change to the device while holding notificationDeviceMutex, and wait
 * at most MAX_DEVICE_COMMUNICATION_WAIT_TIME for it. On a timeout they write a trace and drop the
 * change, and any exception from the device call is swallowed. ToggleCrtlChanged attaches handlers
 * to a property's ToggleSwitch. By control ID, these enable or disable dependent UI, write the
 * matching flag to NotificationDevice and then call UpdateVisibilities.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Nokia.DeviceHub.ContentProviders.DeviceProperties;
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.Models.AccessWrappers;
using Nokia.DeviceHub.Models.Implementation;


namespace Nokia.DeviceHub.Views.Utils
{
    public partial class DeviceDetailsUIHandler : DHObject, IDeviceDetailsUIHandler, ISelectedPropertyAction, IDisposable
    {

         
        /// <summary>
        /// Sends one app's notification setting to the device, and does nothing while
        /// NotificationDevice is null. Because it is async void, callers cannot await it or observe
        /// its failures.
        /// </summary>
        private async void AppNotificationChanged(IAppNotifications notification)
        {
            if (NotificationDevice != null)
            {
                // Blocks the calling thread for up to MAX_DEVICE_COMMUNICATION_WAIT_TIME so that
                // two device writes do not run at once. On a timeout the change is lost and only a
                // trace is written.
                if (notificationDeviceMutex.WaitOne(MAX_DEVICE_COMMUNICATION_WAIT_TIME))
                {
                    try
                    {
                        // The device API takes a collection, so the single changed notification is
                        // wrapped in a one-element list.
                        List<IAppNotifications> notifications = new List<IAppNotifications>();
                        notifications.Add(notification);
                        await NotificationDevice.SetNotificationApplicationsAsync(notifications);
                    }
                    catch
                    {

                    }
                    // Reached after both success and failure because the catch swallows every
                    // exception, so a failed device call does not leave the mutex held.
                    notificationDeviceMutex.ReleaseMutex();
                }
                else
                {
                    Common.Tracer.Trace(System.Reflection.MethodBase.GetCurrentMethod().Name +" couldn't get mutex");
                }
            }
        }
         
        /// <summary>
        /// Sends the indicator level unchanged to the device, under the same null check, mutex and
        /// timeout rules as AppNotificationChanged.
        /// </summary>
        private async void SetLightIntensityLevel(int level)
        {
            if (NotificationDevice != null)
            {
                if (notificationDeviceMutex.WaitOne(MAX_DEVICE_COMMUNICATION_WAIT_TIME))
                {
                    try
                    {
                        await NotificationDevice.SetNotificationIndicatorLevelAsync(level);
                    }
                    catch
                    { 
                    }
                    notificationDeviceMutex.ReleaseMutex();
                }
                else
                {
                    Common.Tracer.Trace("SetAllNotifications couldn't get mutex");
                }
            }
        }
       
        /// <summary>
        /// Assumes property.UIControl is a ToggleSwitch, since the as-cast gives null otherwise and
        /// the handler wiring throws. Each call adds another Checked and Unchecked handler pair, so
        /// calling it twice for one control runs every update twice.
        /// </summary>
        private void ToggleCrtlChanged(Property property)
        {
            ToggleSwitch toggleSwitch = property.UIControl as ToggleSwitch;
           
            toggleSwitch.Checked += delegate
            {
                // Both handlers read IsChecked instead of assuming the event's direction, which is
                // why the Checked and Unchecked bodies can be identical. Comparing with true turns
                // a null IsChecked into false.
                if (property.CtrlToggle.ID == "NotifyCtrl")
                {
                    if (toggleSwitch.IsChecked == true)
                    {
                        SetToggleSwitchEnable(property);
                    }
                    else
                    {
                        SetToggleSwitchDisable(property);
                    }
                    NotificationDevice.IsNotificationStatusEnabled = toggleSwitch.IsChecked == true;
                }
                // This if/else-if chain is separate from the NotifyCtrl test above. Because the
                // IDs differ, at most one branch runs for each event.
                if (property.CtrlToggle.ID == "BatteryNotifyCtrl")
                {
                    if (toggleSwitch.IsChecked == true)
                    {
                        SetToggleSwitchEnable(property);
                    }
                    else
                    {
                        SetToggleSwitchDisable(property);
                    }
                    NotificationDevice.IsBatteryNotificationStatusEnabled = toggleSwitch.IsChecked == true;
                } 
                else if (property.CtrlToggle.ID == "NightCtrl")
                {
                    if (toggleSwitch.IsChecked == true)
                    {
                        SetToggleSwitchEnable(property);
                    }
                    else
                    {
                        SetToggleSwitchDisable(property);
                    }

                    // Night mode is applied through SetNotificationNightModeStatus rather than
                    // through a NotificationDevice property.
                    SetNotificationNightModeStatus(toggleSwitch.IsChecked == true);
                    
                }

                // Runs for every toggle, even one whose ID matched no branch, so dependent
                // controls are refreshed after each change.
                UpdateVisibilities();
            };
            toggleSwitch.Unchecked += delegate
            {
                if (property.CtrlToggle.ID == "NotifyCtrl")
                {
                    if (toggleSwitch.IsChecked == true)
                    {
                        SetToggleSwitchEnable(property);
                    }
                    else
                    {
                        SetToggleSwitchDisable(property);
                    }
                    NotificationDevice.IsNotificationStatusEnabled = toggleSwitch.IsChecked == true;
                } 
                if (property.CtrlToggle.ID == "BatteryNotifyCtrl")
                {
                    if (toggleSwitch.IsChecked == true)
                    {
                        SetToggleSwitchEnable(property);
                    }
                    else
                    {
                        SetToggleSwitchDisable(property);
                    }
                    NotificationDevice.IsBatteryNotificationStatusEnabled = toggleSwitch.IsChecked == true;
                } 
                else if (property.CtrlToggle.ID == "NightCtrl")
                {
                    if (toggleSwitch.IsChecked == true)
                    {
                        SetToggleSwitchEnable(property);
                    }
                    else
                    {
                        SetToggleSwitchDisable(property);
                    }

                    SetNotificationNightModeStatus(toggleSwitch.IsChecked == true);    
                }

                
                UpdateVisibilities();
            };
             
        }

      
    }
}
