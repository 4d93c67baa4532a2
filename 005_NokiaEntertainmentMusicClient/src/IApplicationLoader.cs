using System.Threading.Tasks;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Activation;

namespace Nokia.Entertainment.Music.Client
{
    /// <summary>
    /// The app's start-up and lifetime: initialisation behind the splash screen, handling of each
    /// activation, suspend/resume and unhandled errors.
    /// </summary>
    internal interface IApplicationLoader
    {
        bool PullResourcesFromRootFrameCalled { get; }

        Task InitialiseAsync();

        Task SuspendAsync(SuspendingEventArgs args);

        Task UnhandledExceptionAsync(Windows.UI.Xaml.UnhandledExceptionEventArgs e);

        Task Resume();

        void SetLaunchArguments(IActivatedEventArgs args);

        Task HandleLaunch();

        void PullResourcesFromRootFrame();
    }
}
