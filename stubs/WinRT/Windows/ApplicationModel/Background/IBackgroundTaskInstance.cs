// Stand-in for Windows.ApplicationModel.Background.IBackgroundTaskInstance (Windows Runtime).
using System;

namespace Windows.ApplicationModel.Background
{
    public interface IBackgroundTaskInstance
    {
        Guid InstanceId { get; }
        BackgroundTaskRegistration Task { get; }
        uint Progress { get; set; }
        object TriggerDetails { get; }
        uint SuspendedCount { get; }
        event BackgroundTaskCanceledEventHandler Canceled;
        BackgroundTaskDeferral GetDeferral();
    }
}
