/*
 * An initialisable tracker that asynchronously logs app startup and named events.
 */
using System.Threading.Tasks;

namespace GarvaTo.Features.ClientSpecific
{
    public interface IAdTracker : Utilities.IInitialisable
    {
        Task LogStartup();

        Task LogEvent( string eventName );
    }
}
