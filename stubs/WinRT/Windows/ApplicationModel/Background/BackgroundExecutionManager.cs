// Stand-in for Windows.ApplicationModel.Background.BackgroundExecutionManager (Windows Runtime): the
// user always allows the app's background tasks, as a phone does for an app it lets run them.
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Foundation;

namespace Windows.ApplicationModel.Background
{
    public static class BackgroundExecutionManager
    {
        private static BackgroundAccessStatus status = BackgroundAccessStatus.Unspecified;

        public static IAsyncOperation<BackgroundAccessStatus> RequestAccessAsync()
        {
            status = BackgroundAccessStatus.AllowedMayUseActiveRealTimeConnectivity;
            return AsyncInfo.Run(token => Task.FromResult(status));
        }

        /// <summary>Unspecified until the app has asked (RequestAccessAsync), then what the user allowed.</summary>
        public static BackgroundAccessStatus GetAccessStatus()
        {
            return status;
        }
    }
}
