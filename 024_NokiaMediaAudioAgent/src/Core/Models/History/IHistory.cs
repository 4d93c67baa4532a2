namespace Nokia.Media.AudioAgent.Core.Models.History
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Nokia.Music.Types;

    /// <summary>
    /// Stores and provides track plays and metadata
    /// </summary>
    public interface IHistory
    {
        /// <summary>
        /// Retrieve the specified user history.
        /// </summary>
        /// <param name="eventType">The type of event to retrieve. None implies no filtering of returned values.</param>
        /// <returns>The set of user event records matching the requested data type.</returns>
        IEnumerable<UserEvent> Get(UserEventTarget eventType);

        /// <summary>
        /// Records a user event.
        /// </summary>
        /// <param name="userEvent">The meta data for the event to record.</param>
        /// <returns>A task which completes when the requested operation is complete.</returns>
        Task Record(UserEvent userEvent);

        /// <summary>
        /// Deletes the specific user event
        /// </summary>
        void Delete(UserEvent userEvent);
    }
}
