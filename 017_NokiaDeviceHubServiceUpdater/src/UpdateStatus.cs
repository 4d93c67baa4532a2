/*
 * Lists the outcomes an update reports, with zero meaning Success. SuccessButAutoLoadFailed and
 * UpdateNotNeeded are distinct values, so a check for zero treats them as non-success.
 */
namespace Nokia.DeviceHub.Service.Updater
{
    public enum UpdateStatus
    {
        Success                      = 0,
        ServiceRefusedToStop         = 1,
        ServiceStoppingTookTooLong   = 2,
        CopyingNewFilesFailed        = 3,
        RegisteringCallbackDllFailed = 4,
        PluginServiceHostNotRunning  = 5,
        UnloadServiceFailed          = 6,
        LoadServiceFailed            = 7,
        SuccessButAutoLoadFailed     = 8,
        UpdateNotNeeded              = 9 
    }
}
