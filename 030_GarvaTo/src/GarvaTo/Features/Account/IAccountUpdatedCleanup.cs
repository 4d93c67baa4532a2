/*
 * A single Initialise call that reports success as a bool.
 */
namespace GarvaTo.Features.Account
{
    public interface IAccountUpdatedCleanup
    {
        bool Initialise();
    }
}
