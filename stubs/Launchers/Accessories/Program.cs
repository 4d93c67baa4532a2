// Launcher of the device accessories app on the Windows Phone stand-in (the phone's part only): points the app's
// service settings at this machine, creates the real App, raises Launching, navigates to the manifest's first page
// through the app's own LaunchUriMapper, then runs the command loop (stdin, or the script file given).
using System;
using System.IO;
using StandIn.WindowsPhone;
using Windows.ApplicationModel.Background;

namespace Accessories.Launcher
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // The package folder: WMAppManifest.xml, the pages' .xaml and the service content sit beside the program.
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);
            Settings.ApplyDefaults();

            var host = new PhoneHost();
            // `task NAME [DETAILS]`: a background task the app registered (or declared), run as the OS would when its
            // trigger fires; DETAILS (the rest of the line) are the trigger's details, e.g.
            // `task MyrskyNotificationTask app-notification APPID`.
            host.TaskResolver = line =>
            {
                int space = line.IndexOf(' ');
                return space < 0
                    ? BackgroundTaskHost.RunAsync(line)
                    : BackgroundTaskHost.RunAsync(line.Substring(0, space), line.Substring(space + 1).Trim());
            };
            host.Launch(() => new Nokia.DeviceHub.App());
            return host.RunCommands(args);
        }
    }
}
