/*
 * Identifies a user by an id string in a single call.
 */
namespace GarvaTo.Features.Errors
{
    public interface IXamarinInsights
    {
        void Identify( string userId );
    }
}
