// Stand-in for Windows.Networking.PushNotifications.PushNotificationChannelManager (Windows Runtime):
// the app's push channel is a URI under the address in the WINRT_PUSH_SERVICE environment variable
// (default: the stand-in OS's own push service, StandIn.WinRT.PushNotificationService), named after the app and
// this device, valid for 30 days.
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.ApplicationModel;
using Windows.Foundation;
using Windows.Security.ExchangeActiveSyncProvisioning;

namespace Windows.Networking.PushNotifications
{
    public static class PushNotificationChannelManager
    {
        /// <summary>Environment variable with the base address of the push notification service stand-in.</summary>
        public const string ServiceVariable = "WINRT_PUSH_SERVICE";

        public static IAsyncOperation<PushNotificationChannel> CreatePushNotificationChannelForApplicationAsync()
        {
            return AsyncInfo.Run(token =>
            {
                string service = Environment.GetEnvironmentVariable(ServiceVariable);
                string device = new EasClientDeviceInformation().Id.ToString("N");
                string uri = string.IsNullOrEmpty(service)
                    ? StandIn.WinRT.PushNotificationService.Current.Channel(Package.Current.Id.Name, device)
                    : service.TrimEnd('/') + "/" + Uri.EscapeDataString(Package.Current.Id.Name) + "/" + device;
                return Task.FromResult(new PushNotificationChannel(uri, DateTimeOffset.Now.AddDays(30)));
            });
        }
    }
}
