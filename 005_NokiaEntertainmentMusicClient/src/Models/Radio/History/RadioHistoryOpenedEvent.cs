namespace Nokia.Entertainment.Music.Client.Models.Radio.History
{
    // Simple notification event sent when the Radio History panel is openned.
    // We don't need to add any more fields to this type, because the type itself indicates
    // that the Radio History panel has just been openned.
    internal sealed class RadioHistoryOpenedEvent
    {
    }
}
