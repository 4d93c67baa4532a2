/*
 * Maps one row of a LINQ to SQL table that pairs a radio instance id with a Timestamp, indexed for
 * lookups and ordering, and a count of consecutive errors. Each property setter passes its own
 * column name to SetIfChanged, while the key and the row version are filled in by the database.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using Microsoft.Phone.Data.Linq.Mapping;

namespace Nokia.Media.AudioAgent.Core.Data.Types
{
    /// <summary>
    /// GarvaTo station and track data for temporary serialisation.
    /// </summary>
    [Index(Columns = "Timestamp")]
    [Table]
    public class ActiveRadioStationData : DataTableBase
    {
        /// <summary>
        /// Gets or sets the GarvaTo service id.
        /// </summary>
        [Column(CanBeNull = false)]
        public string RadioInstanceId 
        {
            get { return _radioInstanceId; }
            set { this.SetIfChanged(ref _radioInstanceId, value, "RadioInstanceId"); }
        }

        // Ensure accessible by the table context
        [Column(CanBeNull = false)]
        internal DateTime Timestamp 
        {
            get { return _timestamp; }
            set { this.SetIfChanged(ref _timestamp, value, "Timestamp"); }
        }

        /// <summary>
        /// IsDbGenerated means the database assigns this key on insert, so new rows leave it unset.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true, CanBeNull = false)]
        internal int Id 
        {
            get { return _id; }
            set { this.SetIfChanged(ref _id, value, "Id"); }
        }

        [Column(CanBeNull = false)]
        internal int ConsecutiveErrors
        {
            get { return _consecutiveErrors; }
            set { this.SetIfChanged(ref _consecutiveErrors, value, "ConsecutiveErrors"); }
        }

        private string _radioInstanceId;
        private DateTime _timestamp;
        private int _id;
        private int _consecutiveErrors;

        /// <summary>
        /// Row version column that LINQ to SQL compares on update to detect conflicting writes.
        /// </summary>
        [Column(IsVersion = true)]
        private Binary _version;
    }
}
