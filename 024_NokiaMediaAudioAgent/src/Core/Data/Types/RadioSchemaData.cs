/*
 * Maps a LINQ to SQL table row holding a database schema version number, keyed by a
 * database-generated id and carrying a row version column for update conflict checks.
 */
using Microsoft.Phone.Data.Linq.Mapping;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Nokia.Media.AudioAgent.Core.Data.Types
{
    [Table]
    public class RadioSchemaData : DataTableBase
    {
        /// <summary>
        /// Gets or sets the schema version of the database to check against.
        /// </summary>
        [Column(CanBeNull = false)]
        public int DatabaseSchemaVersion
        {
            get { return _databaseSchemaVersion; }
            set { SetIfChanged(ref _databaseSchemaVersion, value, "DatabaseSchemaVersion"); }
        }

        [Column(IsPrimaryKey = true, IsDbGenerated = true, CanBeNull = false)]
        public int Id
        {
            get { return _id; }
            set { SetIfChanged(ref _id, value, "Id"); }
        }

        private int _databaseSchemaVersion;
        private int _id;

        /// <summary>
        /// The database fills this on each insert and update, and LINQ to SQL checks it to detect
        /// conflicting writes.
        /// </summary>
        [Column(IsVersion = true)]
        private Binary _version;
    }
}
