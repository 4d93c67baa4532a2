namespace Nokia.DeviceHub.Views.Controls
{
    using Microsoft.Phone.Controls;

    using System.Windows;

    using Nokia.DeviceHub.Models;

    /// <summary>
    /// Overrides Microsoft.Phone.Controls.MenuItem to support StyleClasses
    /// </summary>
    public class DeviceHubMenuItem : MenuItem
    {

        /// <summary>
        /// Dependency property for Device object type.
        /// </summary>
        public static readonly DependencyProperty IsBluetoothDeviceProperty = DependencyProperty.Register("IsBluetoothDevice", typeof(bool), typeof(DeviceHubMenuItem), new PropertyMetadata(false, OnDeviceObjectChanged));

        /// <summary>
        /// Dependency property for device availability status
        /// </summary>
        public static readonly DependencyProperty AvailabilityStatusProperty = DependencyProperty.Register(
            "AvailabilityStatus", typeof(AvailabilityStatusType), typeof(DeviceHubMenuItem), new PropertyMetadata(AvailabilityStatusType.NotAvailable, OnDeviceObjectChanged));

        /// <summary>
        /// Dependency property for bluetooth enabled state
        /// </summary>
        public static readonly DependencyProperty BluetoothStateProperty = DependencyProperty.Register("BluetoothState", typeof(bool), typeof(DeviceHubMenuItem), new PropertyMetadata(true, OnDeviceObjectChanged));

        /// <summary>
        /// Initializes a new instance of the DeviceHubMenuItem class
        /// </summary>
        public DeviceHubMenuItem()
            : base()
        {

        }
               
        /// <summary>
        /// Gets or sets a Boolean property to indicate whether the device is enable or not.
        /// </summary>
        public bool IsBluetoothDevice
        {
            get { return (bool)GetValue(IsBluetoothDeviceProperty); }
            set { SetValue(IsBluetoothDeviceProperty, value); }
        }

        /// <summary>
        /// Gets or sets the device connectiontype
        /// </summary>
        public AvailabilityStatusType AvailabilityStatus
        {
            get { return (AvailabilityStatusType)GetValue(AvailabilityStatusProperty); }
            set { SetValue(AvailabilityStatusProperty, value); }
        }

        /// <summary>
        /// Gets or sets the device connectivity
        /// </summary>
        public bool BluetoothState
        {
            get { return (bool)GetValue(BluetoothStateProperty); }
            set { SetValue(BluetoothStateProperty, value); }
        }
        
        /// <summary>
        /// This method handles the dependency property change event.
        /// </summary>
        /// <param name="d">Reference to dependency object</param>
        /// <param name="e">Arguments to the dependency property changed event</param>
        public static void OnDeviceObjectChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // One callback serves all three properties; it recomputes IsEnabled from their
            // combined values whichever one changed.
            DeviceHubMenuItem menuItem = d as DeviceHubMenuItem;
            if (menuItem != null)
            {
                if (e.Property == DeviceHubMenuItem.IsBluetoothDeviceProperty)
                {
                    // The value is written back to the property that just changed it. The set is
                    // the same value, so it should not raise another change.
                    menuItem.IsBluetoothDevice = (bool)e.NewValue;
                }
                else if (e.Property == DeviceHubMenuItem.AvailabilityStatusProperty)
                {
                    menuItem.AvailabilityStatus = (AvailabilityStatusType)e.NewValue;
                }
                else if (e.Property == DeviceHubMenuItem.BluetoothStateProperty)
                {
                    menuItem.BluetoothState = (bool)e.NewValue;
                }

                // Defaults are not a Bluetooth device, NotAvailable and Bluetooth on. The callback
                // does not run for defaults, so IsEnabled stays at the MenuItem default until one
                // of these properties changes.
                menuItem.IsEnabled = EvaluateIsEnabled(menuItem.BluetoothState, menuItem.IsBluetoothDevice, menuItem.AvailabilityStatus);
            }
        }

        /// <summary>
        /// The method called to evaluate the IsEnabled state
        /// </summary>
        /// <param name="bluetoothEnabled">Whether BT is enabled</param>
        /// <param name="bluetoothDevice">Whether the device is BT enabled</param>
        /// <param name="availability">The current device availability status</param>
        /// <returns>True if enabled</returns>
        public static bool EvaluateIsEnabled(bool bluetoothEnabled, bool bluetoothDevice, AvailabilityStatusType availability)
        {
            // Items that are not Bluetooth devices are always enabled. A Bluetooth device is
            // disabled when Bluetooth is off, and also when its status is NotRegistered. For
            // example, (true, true, NotAvailable) gives true, while (false, true, anything) gives
            // false.
            bool enabled = true;
            if (bluetoothDevice)
            {
                if (bluetoothEnabled)
                {
                    enabled = (availability != AvailabilityStatusType.NotRegistered);
                }
                else
                {
                    enabled = false;
                }
            }

            return enabled;
        }
    }
}
