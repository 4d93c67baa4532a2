/*
 * Receives one notification carrying the UpdateStatus when an update finishes.
 */
namespace Nokia.DeviceHub.Service.Updater
{
    public interface IUpdaterCallback 
    {
        void UpdateCompleted(UpdateStatus status);
    }
}
