/*
 * Stores one row per artist holding only the string Id primary key, which FromExternalType copies
 * from a library IArtist.
 */
using SQLite.Net.Attributes;

namespace GarvaTo.Features.Database
{
    internal sealed class Artist
    {
        [PrimaryKey]
        public string Id { get; set; }

        #region Mapping Methods

        internal static Artist FromExternalType(Library.Types.IArtist artist)
        {
            return new Artist
            {
                Id = artist.Id
            };
        }
        #endregion
    }
}
