// Stand-in for Windows.ApplicationModel.Background.BackgroundTaskCompletedEventHandler (Windows Runtime).
namespace Windows.ApplicationModel.Background
{
    public delegate void BackgroundTaskCompletedEventHandler(BackgroundTaskRegistration sender, BackgroundTaskCompletedEventArgs args);
}
