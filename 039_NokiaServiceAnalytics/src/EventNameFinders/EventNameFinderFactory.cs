namespace Nokia.Service.Analytics.EventNameFinders
{
    /// <summary>
    /// Event name finder factory factory
    /// </summary>
    public class EventNameFinderFactory
    {
        /// <summary>
        /// Creates the specified view name.
        /// </summary>
        /// <param name="viewName">Name of the view (page).</param>
        /// <param name="folders">Name of the folders.</param>
        /// <param name="query">The query string.</param>
        public static IEventNameFinder Create(string viewName, string[] folders, string query)
        {
            // Only the "Inbox" view takes its event name from the query string; all other views
            // take it from the path.
            if (viewName == "Inbox")
            {
                return new InboxEventNameFinder(query);
            }

            return new DefaultEventNameFinder(folders);
        }
    }
}
