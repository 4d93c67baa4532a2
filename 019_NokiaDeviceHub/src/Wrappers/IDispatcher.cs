using System;
using System.Windows.Threading;

namespace Nokia.DeviceHub.Wrappers
{
    /// <summary>
    /// Item that can perform the same interface as a dispatcher
    /// This is implemented by PageDispatcher, which wraps a Dispatcher
    /// </summary>
    public interface IDispatcher
    {
        DispatcherOperation BeginInvoke(Action a);
        DispatcherOperation BeginInvoke(Delegate d, params object[] args);
        bool CheckAccess();
    }
}
