/*
 * Exposes the phone shell's system tray visibility through IShowSystemTray. It reads and writes
 * SystemTray.IsVisible directly and keeps no state of its own.
 */
using Microsoft.Phone.Shell;

namespace Nokia.DeviceHub.ContentProviders.Implementation
{
    public class SystemTrayVisibility : IShowSystemTray
    {
        public bool IsSystemTrayVisible
        {
            get
            {
                return SystemTray.IsVisible;
            }
            set
            {
                SystemTray.IsVisible = value;
            }
        }
    }
}
