using System;
using System.Device.Location;
using System.Threading.Tasks;
using System.Windows;
using Nokia.DeviceHub.Wrappers;

namespace Nokia.DeviceHub.Utils
{
    public static class Helper
    {
        /// <summary>
        /// True when the phone uses the light theme.
        /// </summary>
        public static bool IsLightTheme
        {
            get
            {
                object visibility = Application.Current.Resources["PhoneLightThemeVisibility"];
                return visibility is Visibility && (Visibility)visibility == Visibility.Visible;
            }
        }

        /// <summary>
        /// Runs the work on the UI thread (inline when already there).
        /// </summary>
        public static void GuiAsync(Func<Task> work)
        {
            var dispatcher = Deployment.Current.Dispatcher;
            if (dispatcher.CheckAccess())
            {
                work();
            }
            else
            {
                dispatcher.BeginInvoke(new Action(async () => await work()));
            }
        }

        /// <summary>
        /// Opens the maps app at the coordinate, titled with the label.
        /// </summary>
        public static void ShowMap(GeoCoordinate location, string label)
        {
            var app = (App)Application.Current;
            var task = new DHShowBingMapsPlaceTask(DHMapsApiKeys.APPLICATION_ID, DHMapsApiKeys.AUTHENTICATON_TOKEN,
                new PageNavigation(App.RootFrame), new DHLauncher(app.ContentService.DeviceHubService))
            {
                Location = location,
                Title = label ?? string.Empty
            };
            task.Show();
        }
    }
}
