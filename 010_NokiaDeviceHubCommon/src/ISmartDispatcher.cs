using System;

namespace Nokia.DeviceHub.Common
{
    /// <summary>
    /// Runs work on the UI thread: inline when already there, queued otherwise (see SmartDispatcher).
    /// </summary>
    public interface ISmartDispatcher
    {
        bool CheckAccess();

        void BeginInvoke(Action a);
    }
}
