namespace Nokia.Music.Private.Types.Relationships
{
    /// <summary>
    /// Response from the GetUserRelationship call
    /// </summary>
    public class RelationshipResponse
    {
        /// <summary>
        /// Gets or sets the relationship.
        /// </summary>
        /// <value>
        /// The relationship.
        /// </value>
        public Relationship Relationship { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the artist is in catalogue.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the artist is in the catalogue; otherwise, <c>false</c>.
        /// </value>
        public bool IsArtistInCatalogue { get; set; }
    }
}
