/*
 * Receives the phone app's activated, deactivated and closing events and tells whether the app was
 * relaunched.
 */
using Microsoft.Phone.Shell;

namespace Nokia.DeviceHub.Models
{
    public interface INavigator
    {
        bool AppWasReLaunched { get; }

        void Activated(object sender, ActivatedEventArgs e);

        void Deactivated(object sender, DeactivatedEventArgs e);

        void Closing(object sender, ClosingEventArgs e);
    }
}
