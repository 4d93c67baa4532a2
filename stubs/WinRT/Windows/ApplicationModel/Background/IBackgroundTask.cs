// Stand-in for Windows.ApplicationModel.Background.IBackgroundTask (Windows Runtime).
namespace Windows.ApplicationModel.Background
{
    public interface IBackgroundTask
    {
        void Run(IBackgroundTaskInstance taskInstance);
    }
}
