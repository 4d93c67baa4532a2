/*
 * A single Launch call that takes no arguments and returns no result.
 */
namespace GarvaTo.Features.ClientSpecific
{
    public interface IAppStoreLauncher
    {
        void Launch();
    }
}
