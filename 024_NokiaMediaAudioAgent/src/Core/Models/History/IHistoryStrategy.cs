namespace Nokia.Media.AudioAgent.Core.Models.History
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Nokia.Music.Types;

    /// <summary>
    /// Defines a strategy for recording user history events
    /// </summary>
    public interface IHistoryStrategy
    {
        /// <summary>
        /// Fetches the strategy's user events
        /// </summary>
        /// <returns>Any user events recorded</returns>
        IEnumerable<UserEvent> Fetch();

        /// <summary>
        /// Stores the user event
        /// </summary>
        /// <param name="userEvent">The event to record</param>
        Task Store(UserEvent userEvent);

        /// <summary>
        /// Validates the specified user event
        /// </summary>
        /// <param name="userEvent">The inputs to validate</param>
        /// <returns>Item1 = whether valid or not. Item2 = an error message explaining why it's invalid</returns>
        Tuple<bool, string> Validate(UserEvent userEvent);

        /// <summary>
        /// Deletes the specified user event
        /// </summary>
        /// <param name="userEvent">The event to delete</param>
        void Delete(UserEvent userEvent);
    }
}
