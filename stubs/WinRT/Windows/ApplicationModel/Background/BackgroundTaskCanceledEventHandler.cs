// Stand-in for Windows.ApplicationModel.Background.BackgroundTaskCanceledEventHandler (Windows Runtime).
namespace Windows.ApplicationModel.Background
{
    public delegate void BackgroundTaskCanceledEventHandler(IBackgroundTaskInstance sender, BackgroundTaskCancellationReason reason);
}
