// Stand-in for Windows.Networking.PushNotifications.PushNotificationChannelManager (Windows Runtime):
// the app's push channel is a URI under the address in the WINRT_PUSH_SERVICE environment variable
// (default http://127.0.0.1:8790/push), named after the app and this device, valid for 30 days.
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
                if (string.IsNullOrEmpty(service))
                {
                    service = "http://127.0.0.1:8790/push";
                }

                string uri = service.TrimEnd('/') + "/" + Uri.EscapeDataString(Package.Current.Id.Name) + "/" + new EasClientDeviceInformation().Id.ToString("N");
                return Task.FromResult(new PushNotificationChannel(uri, DateTimeOffset.Now.AddDays(30)));
            });
        }
    }
}
