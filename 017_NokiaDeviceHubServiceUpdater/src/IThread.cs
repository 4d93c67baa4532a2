/*
 * Puts a millisecond sleep behind an interface so its implementation can be swapped.
 */
namespace Nokia.DeviceHub.Service.Updater
{
    public interface IThread
    {
        void Sleep(int milliseconds);
    }
}
