/*
 * Code-behind for a debug menu with three click handlers. One navigates to the exceptions log page
 * by its relative URI. One shows the device's manufacturer, model, firmware and hardware versions
 * in a message box. One tells the net promoter score trigger model from the dependency injection
 * kernel to stop listening.
 */
using System.Windows;
using Microsoft.Phone.Controls;
using Nokia.Music;
using Nokia.Media.MusicClient.Pages.Debugging;
using System.Windows.Controls;

namespace Nokia.Media.MusicClient.Pages.Debugging
{
    public partial class DebugMenuPage
    {
        public DebugMenuPage()
        {
            InitializeComponent();
        }

        private void LogLink_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new System.Uri(PageUri.ExceptionsLog, System.UriKind.Relative));
        }

        private void ShowDeviceInfoLink_Click(object sender, RoutedEventArgs e)
        {
            // The device identifiers are fetched from the kernel on each click rather than being
            // held by the page.
            var device = DependencyInjection.Kernel_DeviceIdentifiers.Get();
            MessageBox.Show(
                string.Format("{0} {1}\nfirmware {2}\nhardware {3}", device.Manufacturer, device.Model, device.FirmwareVersion, device.HardwareVersion),
                "device info",
                MessageBoxButton.OK);
        }

        private void StopNpsNags_Click(object sender, RoutedEventArgs e)
        {
            DependencyInjection.Kernel_NetPromoterScoreTriggerModel.Get().StopListening();
        }
    }
}
