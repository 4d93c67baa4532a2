namespace Nokia.Media.AudioAgent.Core.Models.UserHistory
{
    using System.Threading.Tasks;
    using Nokia.Music.Types;

    /// <summary>
    /// Builds user events from the current playback context.
    /// </summary>
    public interface IUserEventFactory
    {
        /// <summary>
        /// Attaches context-specific position and track information to the user event
        /// </summary>
        /// <param name="userEvent">The user event to attach the information to</param>
        Task AttachPositionInformation(UserEvent userEvent);

        /// <summary>
        /// Builds the base UserEvent object
        /// </summary>
        /// <param name="includePosition">If true, player information will be attached to the user event</param>
        /// <returns>Task representing completion of operation with result being user event</returns>
        Task<UserEvent> CreateUserEvent(bool includePosition = true);
    }
}
