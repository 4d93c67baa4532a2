/*
 * Two parameterless registration calls: one common, one for offline use.
 */
namespace GarvaTo
{
    public interface IDependenciesRegister
    {
        void RegisterCommon();
        void RegisterForOffline();
    }
}
