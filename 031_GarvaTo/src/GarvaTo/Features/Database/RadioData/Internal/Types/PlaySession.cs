namespace GarvaTo.Features.Database.RadioData.Internal.Types
{
    using GarvaTo.Features.Playlists.Types;
    using SQLite.Net.Attributes;

    /// <summary>
    /// The database model for a play session (mix).
    /// </summary>
    internal class PlaySession
    {
        /// <summary>
        /// Gets or sets the session Id.
        /// </summary>
        [PrimaryKey]
        public string SessionId { get; set; }

        /// <summary>
        /// Gets or sets the user Id.
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// Gets or sets the seeds.
        /// 1st row seed (artist or genre)
        /// 2nd row (optional) seed1
        /// 3nd row (optional) seed2
        /// </summary>
        public string Seeds { get; set; }

        /// <summary>
        /// Gets or sets the shareId.
        /// 1500-1000 represents users saved mix
        /// 1500-1200 represents users previewed (1000 version) mix
        /// </summary>
        public string ShareId { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the param hash.
        /// </summary>
        public string ParamHash { get; set; }

        /// <summary>
        /// Converts to the external type.
        /// </summary>
        /// <returns>The external type.</returns>
        public Playlists.Types.PlaySession ToExternalType()
        {
            // SessionId is the primary key and is set by the caller rather than generated, so
            // inserting the same id twice fails instead of adding a second row. Each field is
            // copied as it is, and nulls stay null.
            var session = new Playlists.Types.PlaySession
                            {
                                Name = Name,
                                Seeds = Seeds,
                                SessionId = SessionId,
                                ShareId = ShareId,
                                UserId = UserId,
                                ParamHash = ParamHash
                            };

            // A new session object on every call; callers may change it without touching the
            // stored row.
            return session;
        }
    }
}
