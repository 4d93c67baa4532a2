// Stand-in for Windows.ApplicationModel.SuspendingEventArgs (Windows Runtime).
namespace Windows.ApplicationModel
{
    public sealed class SuspendingEventArgs
    {
        internal SuspendingEventArgs(SuspendingOperation operation)
        {
            this.SuspendingOperation = operation;
        }

        public SuspendingOperation SuspendingOperation { get; private set; }
    }
}
