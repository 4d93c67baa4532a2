/*
 * Lets the user edit a device's nickname from a page with Save and Cancel application bar buttons.
 * The constructor stores its collaborators, wires both buttons and seeds the editable name from
 * the device's current nickname. Save logs whether the name changed, stores and persists the
 * nickname, reads the Bluetooth address for gear accessories, refreshes tiles only on a real
 * change and navigates back. Cancel logs an unchanged name and navigates back without touching the
 * device.
 */
using System.Collections.Generic;
using Microsoft.Phone.Shell;
using Nokia.DeviceHub.Common;
using Nokia.DeviceHub.Common.Analytics;
using Nokia.DeviceHub.ContentProviders;
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.Models.AccessWrappers;
using Nokia.DeviceHub.Service;
using Nokia.DeviceHub.Utils;
using Nokia.DeviceHub.L10n.Resx;

namespace Nokia.DeviceHub.ViewModels
{
    /// <summary>
    /// This ViewModel handles renaming the device.
    /// </summary>
    public class RenameDeviceViewModel : BaseViewModel
    {
        private string newDeviceName;
        private readonly PageUtils pageUtils;
        private readonly IDeviceManager deviceManager;
        private readonly IDeviceHubAnalytics analytics;
        private readonly ShellTileManager shellTileManager;
        private readonly IDeviceHubService service;
        private readonly IUpdateTileHelper updateTileHelper;

        /// <summary>
        /// Constructor used for real code.
        /// </summary>
        /// <param name="utils">PageUtils.</param>
        /// <param name="inAnalytics">Analytics.</param>
        /// <param name="inDeviceManager">Device Manager.</param>
        /// <param name="inShellTileManager">Shell Tile Manager.</param>
        /// <param name="inCurrentDevice">Currently selected device.</param>
        /// <param name="inSaveButton">Save button instance.</param>
        /// <param name="inCancelButton">Cancel button instance.</param>
        /// <param name="inUpdateTileHelper">Tile updater.</param>
        /// <param name="inService">Access to DeviceHubService.</param>
        public RenameDeviceViewModel(PageUtils utils, IDeviceHubAnalytics inAnalytics, IDeviceManager inDeviceManager, ShellTileManager inShellTileManager, IDevice inCurrentDevice, IApplicationBarIconButton inSaveButton, IApplicationBarIconButton inCancelButton, IUpdateTileHelper inUpdateTileHelper, IDeviceHubService inService)
        {
            this.analytics = inAnalytics;
            this.deviceManager = inDeviceManager;
            this.shellTileManager = inShellTileManager;
            pageUtils = utils;

            CurrentDevice = inCurrentDevice;
            // pageUtils must already be assigned here, because SetupApplicationBar adds the
            // buttons to pageUtils.ApplicationBar straight away; service and updateTileHelper can
            // follow, since the click handlers read them only when clicked.
            SetupApplicationBar(inSaveButton, inCancelButton);

            // CurrentDevice is set above first, so the text box starts with the existing nickname.
            newDeviceName = CurrentDevice.Nickname;
            service = inService;
            updateTileHelper = inUpdateTileHelper;
        }

        /// <summary>
        /// Shows the stored nickname, not the text being edited, so the title keeps the old name
        /// until Save writes it; no change notification is raised for it.
        /// </summary>
        public string PageTitle
        {
            get
            {
                return CurrentDevice.Nickname;
            }
        }

        /// <summary>
        /// Bound to the edit box; the setter notifies only when the text actually differs, so
        /// assigning the same string raises nothing.
        /// </summary>
        public string NewDeviceName
        {
            get
            {
                return newDeviceName;
            }
            set
            {
                if (newDeviceName != value)
                {
                    newDeviceName = value;
                    NotifyPropertyChanged("NewDeviceName");
                    CurrentDevice.CapabilityPropertyValue(CurrentDevice.Capabilities, "bt-device-mac-address");
                }
            }
        }

        private IDevice CurrentDevice { get; set; }

        /// <summary>
        /// Logs the cancel as NameChanged "no" but does not navigate, unlike the Cancel button
        /// handler.
        /// </summary>
        public void CancelRenaming()
        {
            LogRenameEvent(false);
        }

        private void LogRenameEvent(bool nameChanged)
        {
            // For example, LogRenameEvent(true) sends DeviceRenamed with NameChanged = "yes".
            string nameChangedParam = nameChanged ? "yes" : "no";
            analytics.LogUserActivity(
                            "DeviceRenamed",
                            new Dictionary<string, string>
                                {
                                    { "NameChanged", nameChangedParam },
                                });
        }

        private void SetupApplicationBar(IApplicationBarIconButton saveButton, IApplicationBarIconButton cancelButton)
        {
            saveButton.Text = AppResources.NLNokiaDeviceHubSaveAppBarButtonText;
            saveButton.IconUri = new System.Uri("/Assets/Icons/save.png", System.UriKind.Relative);
            pageUtils.ApplicationBar.Buttons.Add(saveButton);
            saveButton.Click += (sender, e) =>
                {
                    // The change is measured before the nickname is overwritten; comparing
                    // afterwards would always report no change.
                    // A blank name would leave the accessory nameless: it gets its own name back.
                    if (string.IsNullOrWhiteSpace(newDeviceName)) newDeviceName = CurrentDevice.FriendlyName;
                    bool nameChanged = CurrentDevice.Nickname != newDeviceName;
                    LogRenameEvent(nameChanged);

                    // The nickname is changed on the in-memory device first, then persisted
                    // through the device manager.
                    CurrentDevice.Nickname = newDeviceName;
                    deviceManager.SaveChanges(CurrentDevice);
                    // The Bluetooth address is read only when the device is a gear accessory and
                    // has a Bluetooth capability.
                    var gearDevice = new GearAccessory(CurrentDevice);
                    if (gearDevice.IsGearAccessory() && gearDevice.BluetoothCapability != null)
                    {
                        gearDevice.GetBluetoothAddress();
                    }

                    // Tiles are refreshed only for a real rename; the helper gets its localized
                    // strings before UpdateTileFor, which also receives the full device list.
                    if (nameChanged)
                    {
                        LocalizationHelperForTileUpdater.SetLocalizedString(updateTileHelper);
                        updateTileHelper.UpdateTileFor(CurrentDevice, deviceManager.Devices);
                    }

                    // If there is no page to go back to, the user stays on this page after saving.
                    if (pageUtils.NavigationService.CanGoBack)
                    {
                        pageUtils.NavigationService.GoBack();
                    }
                };

            cancelButton.Text = AppResources.NLNokiaDeviceHubCancelAppBarButtonText;
            cancelButton.IconUri = new System.Uri("/Assets/Icons/cancel.png", System.UriKind.Relative);
            pageUtils.ApplicationBar.Buttons.Add(cancelButton);
            // The edited text is dropped: CurrentDevice.Nickname is never assigned here, so the
            // device keeps its old name.
            cancelButton.Click += (sender, e) =>
                {
                    LogRenameEvent(false);
                    if (pageUtils.NavigationService.CanGoBack)
                    {
                        pageUtils.NavigationService.GoBack();
                    }
                };
        }
    }
}
