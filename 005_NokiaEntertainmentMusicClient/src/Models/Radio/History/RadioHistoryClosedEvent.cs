/*
 * Declares an empty internal sealed class with no fields, properties or methods.
 */
namespace Nokia.Entertainment.Music.Client.Models.Radio.History
{
    internal sealed class RadioHistoryClosedEvent
    {
    }
}
