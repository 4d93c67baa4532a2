using Nokia.Music.Features.Playlists.Types;
using Cirrious.MvvmCross.Plugins.Sqlite;

namespace Nokia.Music.Features.Database.RadioData.Internal.Types
{
    /// <summary>
    /// A play session.
    /// </summary>
    internal class PlaySession
    {
        /// <summary>
        /// Gets or sets the session id. This is the primary key.
        /// </summary>
        [PrimaryKey]
        public string SessionId { get; set; }

        /// <summary>
        /// Gets or sets the id of the user.
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// Gets or sets the serialized seeds.
        /// </summary>
        public string Seeds { get; set; }

        /// <summary>
        /// Gets or sets the serialized share id of the session.
        /// </summary>
        public string ShareId { get; set; }

        /// <summary>
        /// Gets or sets the name of the mix that the play session will define.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Converts the entity into a data object suitable for external use.
        /// </summary>
        /// <returns>A play session data object that represents the same data as the entity.</returns>
        public Nokia.Music.Features.Playlists.Types.PlaySession ToExternalType()
        {
            // SessionId is the primary key and has no auto-increment, so the caller supplies it;
            // Seeds and ShareId are passed on in their serialized form, unparsed.
            return new Nokia.Music.Features.Playlists.Types.PlaySession
                       {
                           Name = Name, 
                           Seeds = Seeds, 
                           SessionId = SessionId, 
                           ShareId = ShareId, 
                           UserId = UserId
                       };
        }
    }
}
