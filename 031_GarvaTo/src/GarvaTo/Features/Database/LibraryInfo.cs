/*
 * Row holding one ETag per user, keyed by UserId, with mapping in both directions to the library's
 * ILibraryInfo type.
 */
using SQLite.Net.Attributes;

namespace GarvaTo.Features.Database
{
    internal sealed class LibraryInfo
    {
        [PrimaryKey]
        public string UserId { get; set; }

        public string ETag { get; set; }

        #region Mapping Methods

        internal static LibraryInfo FromExternalType(Library.Types.ILibraryInfo libraryInfo)
        {
            return new LibraryInfo
            {
                UserId = libraryInfo.UserId,
                ETag = libraryInfo.ETag
            };
        }

        /// <summary>
        /// Builds a fresh Library.Types.LibraryInfo from the stored UserId and ETag, the reverse of
        /// FromExternalType.
        /// </summary>
        internal Library.Types.ILibraryInfo ToExternalType()
        {
            return new Library.Types.LibraryInfo(UserId, ETag);
        }
        #endregion
    }
}
