namespace Nokia.Music.Features.Protocol
{
    /// <summary>
    /// One rule parameter. An empty Name means the value comes from a regex capture in the path;
    /// otherwise it is read from the query string under Name.
    /// </summary>
    public sealed class QueryParameter : IQueryParameter
    {
        /// <summary>
        /// Gets or sets the name of the parameter as found in an incoming uri.
        /// </summary>
        public string Name
        {
            get; 
            set;
        }

        /// <summary>
        /// Gets or sets the name of the parameter as it should appear in a launcher uri.
        /// </summary>
        public string MappedName
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets whether this parameter can be omitted whilst still matching an incoming uri.
        /// </summary>
        public bool Optional
        {
            get; 
            set;
        }

        /// <summary>
        /// Gets or sets the default value of the parameter.
        /// </summary>
        public string DefaultValue
        {
            get; 
            set;
        }
    }
}
