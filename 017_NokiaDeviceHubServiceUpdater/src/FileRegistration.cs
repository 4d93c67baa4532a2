/*
 * Lists four file registration targets, with zero meaning no registration.
 */
namespace Nokia.DeviceHub.Service.Updater
{
    public enum FileRegistration
    {
        NoRegistration           = 0,
        Register2ServiceHost     = 1,
        Register2Service         = 2,
        Register2PluginServiceHost = 3
    }
}
