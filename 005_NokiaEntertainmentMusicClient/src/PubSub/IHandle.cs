namespace Nokia.Entertainment.Music.Client.PubSub
{
    /// <summary>
    /// Marks a subscriber; it receives the messages of each IHandle&lt;TMessage&gt; it implements.
    /// </summary>
    public interface IHandle
    {
    }
}
