/*
 * Holds a settable session id and can generate a new one.
 */
namespace GarvaTo.Features.Analytics
{
    public interface IAnalyticsProperties
    {
        string SessionId { get; set; }
        void GenerateNewSessionId();
    }
}
