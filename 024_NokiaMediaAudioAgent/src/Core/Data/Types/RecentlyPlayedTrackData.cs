/*
 * Maps one recently played track to a LINQ to SQL table, keyed by a string Id that callers supply.
 * Writes go through SetIfChanged with the property name passed as text, and the Name and
 * ArtistName setters turn null into an empty string. A private version column lets LINQ to SQL
 * detect rows that changed after they were read. Three indexes cover lookups by last played date,
 * by radio instance and play index, and by entity and name.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using Microsoft.Phone.Data.Linq.Mapping;

namespace Nokia.Media.AudioAgent.Core.Data.Types
{
    /// <summary>
    /// The index column lists are plain strings that name mapped columns, so renaming
    /// LastPlayedDate, RadioInstanceId, PlayIndex, EntityId or Name means editing these strings
    /// too.
    /// </summary>
    [Index(Columns = "LastPlayedDate")]
    [Index(Columns = "RadioInstanceId, PlayIndex")]
    [Index(Columns = "EntityId, Name")]
    [Table]
    public class RecentlyPlayedTrackData : DataTableBase, IRecentlyPlayedTrackData
    {
        private string _id;
        private string _name;
        private string _artistName;
        private DateTime _lastPlayedDate;
        private string _origin;
        private string _entityId;
        /// <summary>
        /// It starts as an empty string, not null, so a row saved without setting RadioInstanceId
        /// still satisfies its non-null column.
        /// </summary>
        private string _radioInstanceId = string.Empty;

        private int _playIndex;
        private string _artwork;

        /// <summary>
        /// LINQ to SQL maintains this version value itself and compares it on update or delete to
        /// detect a conflicting change; it is mapped on the field, so no property exposes it.
        /// </summary>
        [Column(IsVersion = true)]
        private Binary _version;

        /// <summary>
        /// The database does not generate this key, so each row needs a unique Id set before
        /// insert.
        /// </summary>
        [Column(CanBeNull = false, IsPrimaryKey = true)]
        public string Id
        {
            get
            {
                return _id;
            }
            set
            {
                SetIfChanged(ref _id, value, "Id");
            }
        }

        [Column(CanBeNull = false)]
        public string RadioInstanceId
        {
            get
            {
                return _radioInstanceId;
            }
            set
            {
                SetIfChanged(ref _radioInstanceId, value, "RadioInstanceId");
            }
        }

        [Column(CanBeNull = true)]
        public int PlayIndex
        {
            get
            {
                return _playIndex;
            }
            set
            {
                SetIfChanged(ref _playIndex, value, "PlayIndex");
            }
        }

        [Column(CanBeNull = true)]
        public string Artwork
        {
            get
            {
                return _artwork;
            }
            set
            {
                SetIfChanged(ref _artwork, value, "Artwork");
            }
        }

        [Column(CanBeNull = false)]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                var valueOrDefaultIfNull = value ?? string.Empty;
                SetIfChanged(ref _name, valueOrDefaultIfNull, "Name");
            }
        }

        [Column(CanBeNull = false)]
        public string ArtistName
        {
            get
            {
                return _artistName;
            }
            set
            {
                var valueOrDefaultIfNull = value ?? string.Empty;
                SetIfChanged(ref _artistName, valueOrDefaultIfNull, "ArtistName");
            }
        }

        [Column(CanBeNull = false)]
        public DateTime LastPlayedDate
        {
            get
            {
                return _lastPlayedDate;
            }

            set
            {
                
                SetIfChanged(ref _lastPlayedDate, value, "LastPlayedDate");
            }
        }

        [Column(CanBeNull = true)]
        public string Origin
        {
            get
            {
                return _origin;
            }
            set
            {
                SetIfChanged(ref _origin, value, "Origin");
            }
        }

        [Column(CanBeNull = true)]
        public string EntityId
        {
            get
            {
                return _entityId;
            }
            set
            {
                SetIfChanged(ref _entityId, value, "EntityId");
            }
        }
      
    }
}
