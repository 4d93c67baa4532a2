namespace Nokia.Service.Analytics.EventNameFinders
{
    /// <summary>
    /// Default event name finder
    /// </summary>
    public class DefaultEventNameFinder : IEventNameFinder
    {
        private readonly string[] _folders;

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultEventNameFinder" /> class.
        /// </summary>
        public DefaultEventNameFinder(string[] folders)
        {
            _folders = folders;
        }

        /// <summary>
        /// Gets the name/event name
        /// </summary>
        public string GetName()
        {
            // Index 2 needs at least 3 folders; the collector uses this only for four-segment
            // paths, where index 2 is the folder just above the page.
            return _folders[2];
        }
    }
}
