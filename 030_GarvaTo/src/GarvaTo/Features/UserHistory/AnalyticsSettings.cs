/*
 * Music analytics always reads as enabled; setting it has no effect.
 */
namespace GarvaTo.Features.UserHistory;

public sealed class AnalyticsSettings : IAnalyticsSettings
{
    public bool MusicAnalyticsEnabled
    {
        get { return true; }
        set { }
    }
}
