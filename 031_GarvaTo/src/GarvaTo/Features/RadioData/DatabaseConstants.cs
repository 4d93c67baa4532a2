/*
 * Declares a constant capping station history size at 50 entries.
 */
namespace GarvaTo.Features.RadioData
{
    internal class DatabaseConstants
    {
        public const int MaxStationHistorySize = 50;
    }
}
