using System;
using SQLite.Net.Attributes;

namespace GarvaTo.Features.Database.RadioData.Internal.Types
{
    /// <summary>
    /// Database model for the skip event.
    /// </summary>
    internal class SkipEvent
    {
        /// <summary>
        /// Gets or sets the database id.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the time of the skip.
        /// </summary>
        public DateTime OccurrenceTime { get; set; }
    }
}
