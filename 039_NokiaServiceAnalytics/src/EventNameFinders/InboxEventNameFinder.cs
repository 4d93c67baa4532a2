namespace Nokia.Service.Analytics.EventNameFinders
{
    /// <summary>
    /// The inbox page shows two pivots chosen by its "pivotIndex" query value: 0 the inbox
    /// itself, 1 the favourites. The event name says which one was opened.
    /// </summary>
    public class InboxEventNameFinder : IEventNameFinder
    {
        private readonly string _query;

        public InboxEventNameFinder(string query)
        {
            _query = query ?? string.Empty;
        }

        public string GetName()
        {
            foreach (string pair in _query.Split('&'))
            {
                string[] parts = pair.Split('=');
                if (parts.Length == 2 && parts[0] == "pivotIndex")
                {
                    switch (parts[1])
                    {
                        case "0":
                            return "Inbox";
                        case "1":
                            return "Favourites";
                    }
                }
            }

            return "Unclassified";
        }
    }
}
