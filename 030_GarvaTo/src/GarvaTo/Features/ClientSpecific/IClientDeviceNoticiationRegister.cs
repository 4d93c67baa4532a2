/*
 * A single synchronous RegisterDevice call that takes no arguments and returns no result.
 */
namespace GarvaTo.Features.ClientSpecific
{
    public interface IClientDeviceNoticiationRegister
    {
        void RegisterDevice();
    }
}
