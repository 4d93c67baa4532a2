using Android.App;
using Android.Content;
using GarvaTo.Droid.ClientSpecific;
using GarvaTo.Features.ClientSpecific;

namespace GarvaTo.Droid
{
    /// <summary>
    /// Registers the device for push messages: GCMRegistratorService fetches the push token and
    /// hands it to the music service when it has changed.
    /// </summary>
    public class ClientDeviceNotificationRegister : IClientDeviceNoticiationRegister
    {
        public void RegisterDevice()
        {
            var context = Application.Context;
            context.StartService(new Intent(context, typeof(GCMRegistratorService)));
        }
    }
}
