using System;
using Cirrious.MvvmCross.Plugins.Sqlite;

namespace Nokia.Music.Features.Database.RadioData.Internal.Types
{
    /// <summary>
    /// A skip event, used in skip smoothing.
    /// </summary>
    internal class SkipEvent
    {
        /// <summary>
        /// Gets or sets the primary key of the row.
        /// </summary>
        [PrimaryKey]
        [AutoIncrement]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the DateTime of the skip occurrence.
        /// </summary>
        public DateTime OccurrenceTime { get; set; }
    }
}
