namespace Nokia.Service.Media.Types.Store
{
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Defines a <see cref="CollaboratorItem"/>
    /// </summary>
    public class CollaboratorItem : ICollaboratorItem
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the role.
        /// </summary>
        public Role Role { get; set; }
    }

    /// <summary>
    /// Defines a <see cref="SearchDefinition"/>.
    /// </summary>
    [DebuggerDisplay("Search: {SearchString}")]
    public sealed class SearchDefinition
    {
        /// <summary>
        /// Gets the album.
        /// </summary>
        /// <value>The album.</value>
        public string Album { get; set; }

        /// <summary>
        /// Gets the artist.
        /// </summary>
        /// <value>The artist.</value>
        public string Artist { get; set; }

        /// <summary>
        /// Gets the mode.
        /// </summary>
        /// <value>The mode.</value>
        public SearchMode Mode { get; set; }

        /// <summary>
        /// Gets the search string.
        /// </summary>
        /// <value>The search string.</value>
        public string SearchString { get; set; }

        /// <summary>
        /// Converts to querystring.
        /// </summary>
        /// <returns>A querystring for search definition.</returns>
        [SuppressMessage("Design", "CA1062:Validate arguments of public methods", Justification = "Can always create the querystring with an empty or null input.")]
        internal string ToQueryString()
        {
            // The search string, Artist and Album are all escaped before they are inserted.
            var query = string.IsNullOrEmpty(SearchString) ? string.Empty : System.Uri.EscapeDataString(SearchString);

            switch (Mode)
            {
                // For example, Artist mode with "AC/DC" gives
                // "artist=AC%2FDC&searchMode=accurate".
                case SearchMode.Artist:
                    return string.Format("artist={0}&searchMode=accurate", query);

                case SearchMode.Album:
                    // In Album mode the search string is the album title, and Artist must be set
                    // by the caller.
                    return string.Format("artist={0}&albumtitle={1}&searchMode=accurate", Escape(Artist), query);

                case SearchMode.Genre:
                    return string.Format("genre={0}&searchMode=accurate", query);

                case SearchMode.Song:
                    return string.Format("artist={0}&albumtitle={1}&tracktitle={2}&searchMode=accurate", Escape(Artist), Escape(Album), query);

                // Everywhere and any unknown mode give a free-text query with no accurate mode. An
                // empty search yields "q=".
                case SearchMode.Everywhere:
                default:
                    return string.Format("q={0}", query);
            }
        }

        private static string Escape(string value)
        {
            return string.IsNullOrEmpty(value) ? string.Empty : System.Uri.EscapeDataString(value);
        }
    }

    /// <summary>
    /// Inheritable base for all store items.
    /// </summary>
    public abstract class StoreItem : IStoreItem
    {
        /// <summary>
        /// Gets the Artwork 100 X 100.
        /// </summary>
        public string Artwork100x100 { get; set; }

        /// <summary>
        /// Gets the Artwork 120 X 120.
        /// </summary>
        public string Artwork120x120 { get; set; }

        /// <summary>
        /// Gets the unique Id.
        /// </summary>
        /// <returns>The unique string Id.</returns>
        public string Id { get; set; }

        /// <summary>
        /// Gets the Load Type of the store item.
        /// </summary>
        public DataFillLevel LoadType { get; internal set; }

        /// <summary>
        /// Gets the Name.
        /// </summary>
        /// <returns>The item name.</returns>
        public string Name { get; set; }

        /// <summary>
        /// When implemented in a derived class will convert the class to a search definition to use in the search API.
        /// </summary>
        /// <returns>Search definition to use in the search API.</returns>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1024:UsePropertiesWhereAppropriate",
            Justification = "This is an operator not a property.")]
        public abstract SearchDefinition ToSearchDefinition();
    }
}
