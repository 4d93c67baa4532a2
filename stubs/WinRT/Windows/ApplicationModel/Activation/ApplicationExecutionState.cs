// Stand-in for Windows.ApplicationModel.Activation.ApplicationExecutionState (Windows Runtime).
namespace Windows.ApplicationModel.Activation
{
    public enum ApplicationExecutionState
    {
        NotRunning = 0,
        Running = 1,
        Suspended = 2,
        Terminated = 3,
        ClosedByUser = 4,
    }
}
