// Stand-in for Windows.ApplicationModel.Background.BackgroundExecutionManager (Windows Runtime): the
// user always allows the app's background tasks, as a phone does for an app it lets run them.
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Foundation;

namespace Windows.ApplicationModel.Background
{
    public static class BackgroundExecutionManager
    {
        public static IAsyncOperation<BackgroundAccessStatus> RequestAccessAsync()
        {
            return AsyncInfo.Run(token => Task.FromResult(BackgroundAccessStatus.AllowedMayUseActiveRealTimeConnectivity));
        }
    }
}
