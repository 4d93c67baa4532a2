using System;
using Cirrious.MvvmCross.Plugins.Sqlite;
using Nokia.Music.Types;
using Nokia.Music.Features.Playlists.Types;

namespace Nokia.Music.Features.Database.RadioData.Internal.Types
{
    /// <summary>
    /// Entity representing a recent mix.
    /// </summary>
    internal class RecentMix
    {
        /// <summary>
        /// Gets or sets the id of the database row.
        /// </summary>
        [PrimaryKey]
        [AutoIncrement]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the name of the mix.
        /// </summary>
        public string Name { get; set; }

        ///<summary>
        /// Gets the thumbnail Url.
        /// </summary>
        [Ignore]
        public Uri Artwork
        {
            // Artwork is marked Ignore, so it has no column; it is worked out from ArtworkUri on
            // every read.
            get
            {
                Uri artwork;
                // TryCreate leaves artwork null when ArtworkUri is null or cannot be parsed, so
                // the getter never throws and returns null instead. RelativeOrAbsolute also
                // accepts a relative path.
                Uri.TryCreate(ArtworkUri, UriKind.RelativeOrAbsolute, out artwork);
                return artwork;
            }
        }

        /// <summary>
        /// Gets or sets the artwork URI.
        /// </summary>
        public string ArtworkUri { get; set; }

        /// <summary>
        /// Gets or sets the service Id of the station this mix represents.
        /// </summary>
        public string StationId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the mix is already offlined at the time it is added to the database.
        /// </summary>
        public bool IsOffline { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the mix is removed.
        /// </summary>
        public bool IsRemoved { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this mix was persisted from seeds.
        /// </summary>
        public bool IsSeeded { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this mix is a play me mix.
        /// </summary>
        public bool IsPlayMe { get; set; }

        /// <summary>
        /// Gets or sets the track index of the last played mix media.
        /// </summary>
        public int LastPlayedTrackIndex { get; set; }

        /// <summary>
        /// Converts the RecentMix to an object suitable for returning from this feature.
        /// </summary>
        /// <returns>An instance of a mix suitable for external use.</returns>
        public Mix ToMix()
        {
            // StationId is read two ways: when IsSeeded is set it holds a serialized seed
            // collection, and otherwise a single mix id. The flag and the text have to agree, or
            // the parse gets the wrong format.
            var recentMix = new Mix
            {
                Seeds = IsSeeded
                    ? SeedCollection.Parse(StationId)
                    : new SeedCollection(Seed.FromMixId(StationId)),
                Name = Name,
                Thumb200Uri = Artwork,
                IsOffline = IsOffline
            };

            return recentMix;
        }

        /// <summary>
        /// Converts the entity to a data-only type safe for exposing outside of the DB feature.
        /// </summary>
        /// <returns>A data-only (dumb) type.</returns>
        public Nokia.Music.Features.Playlists.Types.RecentMix ToExternalType()
        {
            return new Nokia.Music.Features.Playlists.Types.RecentMix
            {
                ArtworkUri = ArtworkUri,
                Id = Id,
                IsOffline = IsOffline,
                IsPlayMe = IsPlayMe,
                IsRemoved = IsRemoved,
                IsSeeded = IsSeeded,
                LastPlayedTrackIndex = LastPlayedTrackIndex,
                Name = Name,
                StationId = StationId
            };
        }

        /// <summary>
        /// Converts the RecentMix to an internal type.
        /// </summary>
        /// <param name="recentMix">The recent mix.</param>
        /// <returns>An internal RecentMix instance.</returns>
        public static RecentMix ToInternalType(Nokia.Music.Features.Playlists.Types.RecentMix recentMix)
        {
            // Id is copied across, so an incoming Id of 0 marks a row not yet stored, and a
            // nonzero Id points at an existing row.
            var internalRecentMix = new RecentMix
                                        {
                                            ArtworkUri = recentMix.ArtworkUri,
                                            Id = recentMix.Id,
                                            IsOffline = recentMix.IsOffline,
                                            IsPlayMe = recentMix.IsPlayMe,
                                            IsRemoved = recentMix.IsRemoved,
                                            IsSeeded = recentMix.IsSeeded,
                                            LastPlayedTrackIndex = recentMix.LastPlayedTrackIndex,
                                            Name = recentMix.Name,
                                            StationId = recentMix.StationId
                                        };
            return internalRecentMix;
        }
    }
}
