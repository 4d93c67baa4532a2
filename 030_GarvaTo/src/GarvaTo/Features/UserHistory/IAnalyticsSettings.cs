/*
 * Read-write flag that switches music analytics on or off.
 */
namespace GarvaTo.Features.UserHistory
{
    public interface IAnalyticsSettings
    {
        bool MusicAnalyticsEnabled { get; set; }
    }
}
