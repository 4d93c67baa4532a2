// Stand-in for the native component's background task Nokia_DeviceHub_BackgroundTasks.BLEConnectionTask: the OS runs it when
// the Bluetooth LE accessory it was registered for (a DeviceConnectionChangeTrigger) connects or disconnects. The stand-in
// notes each run in the accessories' log ("connection-task NAME").
using Stubs.Accessories;
using Windows.ApplicationModel.Background;

namespace Nokia_DeviceHub_BackgroundTasks
{
    public sealed class BLEConnectionTask : IBackgroundTask
    {
        public void Run(IBackgroundTaskInstance taskInstance)
        {
            AccessoryWorld.Record("connection-task " + (taskInstance.Task != null ? taskInstance.Task.Name : string.Empty));
        }
    }
}
