using System;
using System.Windows.Navigation;
using Microsoft.Phone.Shell;
using Nokia.DeviceHub.Models;

namespace Nokia.DeviceHub.Utils
{
    /// <summary>
    /// Fast resume: when the app is relaunched from Start while an instance is kept (a Reset navigation
    /// followed by a New one), the page the user was on is kept if the app was sent to the background
    /// less than ResumeTimeout ago; otherwise the old pages are dropped from the back stack.
    /// </summary>
    public class ResumeNavigationHandler : INavigator
    {
        private const string DeactivatedAtKey = "ResumeNavigationDeactivatedAt";
        private static readonly TimeSpan ResumeTimeout = TimeSpan.FromMinutes(30);

        private readonly ISettings settings;
        private readonly IRootFrame rootFrame;
        private bool resetting;
        private bool clearBackStack;

        public ResumeNavigationHandler(ISettings inSettings, IRootFrame inRootFrame)
        {
            settings = inSettings;
            rootFrame = inRootFrame;
            rootFrame.Navigating += RootFrameNavigating;
            rootFrame.Navigated += RootFrameNavigated;
        }

        public bool AppWasReLaunched { get; private set; }

        public void Activated(object sender, ActivatedEventArgs e)
        {
            AppWasReLaunched = false;
        }

        public void Deactivated(object sender, DeactivatedEventArgs e)
        {
            settings[DeactivatedAtKey] = DateTime.UtcNow;
            settings.Save();
        }

        public void Closing(object sender, ClosingEventArgs e)
        {
            settings.Remove(DeactivatedAtKey);
            settings.Save();
        }

        private void RootFrameNavigating(object sender, NavigatingCancelEventArgs e)
        {
            if (resetting && e.NavigationMode == NavigationMode.New)
            {
                resetting = false;
                DateTime deactivatedAt;
                if (settings.TryGetValue(DeactivatedAtKey, out deactivatedAt) && DateTime.UtcNow - deactivatedAt < ResumeTimeout)
                {
                    // Resume: stay on the page the user left.
                    e.Cancel = true;
                }
                else
                {
                    clearBackStack = true;
                }
            }
        }

        private void RootFrameNavigated(object sender, DHNavigationEventArgs e)
        {
            if (e.NavigationMode == NavigationMode.Reset)
            {
                resetting = true;
                AppWasReLaunched = true;
            }
            else if (clearBackStack)
            {
                clearBackStack = false;
                while (rootFrame.RemoveBackEntry() != null)
                {
                }
            }
        }
    }
}
