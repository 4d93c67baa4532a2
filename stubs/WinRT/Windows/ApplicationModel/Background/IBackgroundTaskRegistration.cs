// Stand-in for Windows.ApplicationModel.Background.IBackgroundTaskRegistration (Windows Runtime).
using System;

namespace Windows.ApplicationModel.Background
{
    public interface IBackgroundTaskRegistration
    {
        Guid TaskId { get; }
        string Name { get; }
        event BackgroundTaskProgressEventHandler Progress;
        event BackgroundTaskCompletedEventHandler Completed;
        void Unregister(bool cancelTask);
    }
}
