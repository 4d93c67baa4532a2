namespace Nokia.Service.Analytics
{
    /// <summary>
    /// URI handler definition
    /// </summary>
    public interface IUriHandler
    {
        /// <summary>
        /// Gets the folders.
        /// </summary>
        /// <value> The folders </value>
        string[] Folders { get; }

        /// <summary>
        /// Gets the URI path.
        /// </summary>
        /// <value> The path </value>
        string Path { get; }

        /// <summary>
        /// Gets the URI query string without the 
        /// </summary>
        string Query { get; }
    }
}
