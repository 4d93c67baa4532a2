using System.Threading;

namespace Nokia.DeviceHub.Service.Updater
{
    /// <summary>
    /// IThread over the calling thread: blocks it for the given time.
    /// </summary>
    public class DHThread : IThread
    {
        public void Sleep(int milliseconds)
        {
            Thread.Sleep(milliseconds);
        }
    }
}
