/*
 * Converts favourite artists between three forms: service relationships, the in-memory
 * FavouriteArtist model and the cached database row. Artists built from relationships get the
 * signed-in account id as UserId. Cached rows hold the thumbnail as a string, which is turned back
 * into a Uri when read. Both model builds hand the injected dispatcher to each new
 * FavouriteArtist, so both injected properties must be set before any conversion runs.
 */
namespace Nokia.Entertainment.Music.Client.Models.Favourites
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Database;



    using Nokia.Music.Features.Account;
    using Nokia.Music.Features.Platform;
    using Nokia.Music.Private.Types.Relationships;

    internal sealed class FavouriterConverter : IFavouriterConverter
    {
        /// <summary>
        /// AccountInfo is read without a null check, so converting a relationship before injection
        /// fails.
        /// </summary>
        [Inject]
        public IAccountInfo AccountInfo { private get; set; }

        [Inject]
        public IDispatcher Dispatcher { private get; set; }

        public FavouriteArtist ConvertToFavouriteArtist(Relationship relationship)
        {
            // A relationship with null or empty Relations, or with no Favourite-type
            // FavouriteRelation, gives IsAutoFavourite false.
            var isAutoFavourite = false;
            if (relationship.Relations != null && relationship.Relations.Count > 0)
            {
                // Only the first matching favourite relation counts, and any later ones are
                // ignored.
                var favouriteRelation = relationship.Relations.OfType<FavouriteRelation>().FirstOrDefault(x => x.Type == RelationshipTypes.Favourite);
                isAutoFavourite = favouriteRelation != null && favouriteRelation.IsAutoFavourite;
            }

            var artist = new FavouriteArtist(Dispatcher)
            {
                Id = relationship.Entity.Id,                
                Name = relationship.Entity.Name,
                IsAutoFavourite = isAutoFavourite,
                Thumbnail = relationship.Entity.Thumb320Uri,
                UserId = AccountInfo.Id
            };

            return artist;
        }

        /// <summary>
        /// The favourite artists of the user's favourite relationships (relationships that name no
        /// favourite artist are skipped).
        /// </summary>
        public IEnumerable<FavouriteArtist> ConvertToFavouriteArtist(IEnumerable<Relationship> relationships)
        {
            // Select runs lazily, so each relationship is converted, and AccountInfo.Id is read,
            // only when the result is enumerated.
            return relationships.Select(ConvertToFavouriteArtist).Where(x => x != null);
        }

        public IList<FavouriteArtist> ConvertToFavouriteArtist(List<FavouriteDatabaseArtist> faveArtistsCached)
        {
            var favouriteArtists = new List<FavouriteArtist>();

            foreach (var artist in faveArtistsCached)
            {
                // UserId is not set here, unlike in the relationship conversion.
                var favouriteArtist = new FavouriteArtist(Dispatcher)
                {
                    Id = artist.Id,
                    Name = artist.Artist,
                    IsAutoFavourite = artist.IsAutoFavourite,
                    Thumbnail = !string.IsNullOrWhiteSpace(artist.Path)? new Uri(artist.Path) : null
                };
                favouriteArtists.Add(favouriteArtist);
            }

            return favouriteArtists;
        }

        public IEnumerable<FavouriteDatabaseArtist> ConvertToFavouriteArtistCached(IEnumerable<IFavouriteItem> favouriteArtists)
        {
            var favouriteDatabaseArtists = new List<FavouriteDatabaseArtist>();
            foreach (var artist in favouriteArtists)
            {
                // Items that are not FavouriteArtist are dropped. A null thumbnail is stored as an
                // empty string, which the reverse conversion turns back into null.
                if (artist is FavouriteArtist)
                {
                    var favouriteArtist = new FavouriteDatabaseArtist
                    {
                        Id = artist.Id,
                        Artist = artist.Name,
                        IsAutoFavourite = artist.IsAutoFavourite,
                        Path = artist.Thumbnail == null ? string.Empty : artist.Thumbnail.OriginalString
                    };
                    favouriteDatabaseArtists.Add(favouriteArtist);
                }
            }

            return favouriteDatabaseArtists;
        }
    }
}
