namespace Nokia.Entertainment.Music.Client.Models.MyMusic
{
    // Simple notification event sent when the Music Queue is openned.
    // We don't need to add any more fields to this type, because the type itself indicates
    // that the Music Queue has just been openned.
    internal sealed class MusicQueueOpenedEvent
    {
    }
}
