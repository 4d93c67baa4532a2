using GarvaTo.Features.Offline.Types;
using SQLite.Net.Attributes;

namespace GarvaTo.Features.Database.RadioData.Internal.Types
{
    /// <summary>
    /// Database model for tracking downloads using Download Manager.
    /// </summary>
    internal class DownloadManager
    {
        /// <summary>
        /// Gets or sets the database id.
        /// </summary>
        [AutoIncrement, PrimaryKey]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the Mix Id.
        /// </summary>
        public string MixId { get; set; }

        /// <summary>
        /// Gets or sets the Download Id.
        /// </summary>
        public string DownloadId { get; set; }

        /// <summary>
        /// Gets or sets the filename.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Converts to the external type.
        /// </summary>
        /// <returns>The external type.</returns>
        public GarvaTo.Features.Offline.Types.DownloadManager ToExternalType()
        {
            // Copies every stored column into the shared offline type, so a column added to this
            // table must also be mapped here or it is silently dropped on read. The Id is the
            // database key and is kept so callers can update or delete the same row.
            var downloadManager = new GarvaTo.Features.Offline.Types.DownloadManager
                            {
                                Id = Id,
                                DownloadId = DownloadId,
                                MixId = MixId,
                                FileName = FileName
                            };
            // Never null; a new object is built on each call, so changing it does not alter this
            // row.
            return downloadManager;
        }
    }
}
