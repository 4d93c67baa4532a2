namespace Nokia.Media.AudioAgent.Core.Models.History
{
    using Nokia.Music.Types;

    /// <summary>
    /// Background events raised for history.
    /// </summary>
    public interface IBackgroundHistoryEvents
    {
        /// <summary>
        /// Received when an item is recorded. Being the UserEvent recorded.
        /// </summary>
        IBackgroundEvent<UserEvent> Recorded { get; }
    }
}
