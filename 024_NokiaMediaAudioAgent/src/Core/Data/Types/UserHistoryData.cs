/*
 * Maps one user history event to a LINQ to SQL table row: an action type and timestamp, an
 * optional location fix, optional product details, mix and session identifiers, and territory.
 * Every mapped property reads its backing field and writes through SetIfChanged from DataTableBase
 * with no conversion, so a null written to a nullable column is stored as null. Only Action,
 * DateTime, Id and Target are declared as non-null columns. All the rest are nullable, so a row
 * can carry just the fields that apply to its action.
 */
using System;
using System.Data.Linq.Mapping;

namespace Nokia.Media.AudioAgent.Core.Data.Types
{
    /// <summary>
    /// With no Name given, LINQ to SQL uses the class name as the table name.
    /// </summary>
    [Table]
    public class UserHistoryData : DataTableBase
    {
        private UserHistoryActionTypes _action;
        private int? _connectionType;
        private DateTime _dateTime;
        private int _id;
        private double? _locAltitude;
        private double? _locCourse;
        private int? _locHorizontalAccuracy;
        private double? _locLatitude;
        private double? _locLongitude;
        private double? _locSpeed;
        private DateTime? _locTimestamp;
        private int? _locVerticalAccuracy;
        private string _mix;
        private string _mixArtistSeeds;
        private bool? _mixOffline;
        private double? _offset;
        private string _playSessionId;
        private string _prodCreators;
        private double? _prodDuration;
        private string _prodGenres;
        private string _prodId;
        private string _prodName;
        private string _prodTakenFrom;
        private string _seeds;
        private string _sessionId;
        private string _target;
        private string _territory;

        [Column(CanBeNull = false)]
        public UserHistoryActionTypes Action
        {
            get
            {
                return _action;
            }
            set
            {
                SetIfChanged(ref _action, value);
            }
        }

        /// <summary>
        /// This is a plain nullable int rather than an enum, so any integer is accepted and stored.
        /// </summary>
        [Column(CanBeNull = true)]
        public int? ConnectionType
        {
            get
            {
                return _connectionType;
            }
            set
            {
                SetIfChanged(ref _connectionType, value);
            }
        }

        /// <summary>
        /// The value is stored exactly as assigned, with no conversion between local time and UTC,
        /// so callers decide which kind the row holds.
        /// </summary>
        [Column(CanBeNull = false)]
        public DateTime DateTime
        {
            get
            {
                return _dateTime;
            }
            set
            {
                SetIfChanged(ref _dateTime, value);
            }
        }

        /// <summary>
        /// The database generates this key, and LINQ to SQL reads it back after insert, so new rows
        /// leave it unset.
        /// </summary>
        [Column(CanBeNull = false, IsPrimaryKey = true, IsDbGenerated = true)]
        public int Id
        {
            get
            {
                return _id;
            }
            set
            {
                SetIfChanged(ref _id, value);
            }
        }

        /// <summary>
        /// Each location column is set on its own, and nothing here checks that they are filled
        /// together, so a row may hold, say, a latitude with no longitude.
        /// </summary>
        [Column(CanBeNull = true)]
        public double? LocAltitude
        {
            get
            {
                return _locAltitude;
            }
            set
            {
                SetIfChanged(ref _locAltitude, value);
            }
        }

        [Column(CanBeNull = true)]
        public double? LocCourse
        {
            get
            {
                return _locCourse;
            }
            set
            {
                SetIfChanged(ref _locCourse, value);
            }
        }

        /// <summary>
        /// The accuracies are whole numbers, while the coordinates, altitude, course and speed are
        /// doubles.
        /// </summary>
        [Column(CanBeNull = true)]
        public int? LocHorizontalAccuracy
        {
            get
            {
                return _locHorizontalAccuracy;
            }
            set
            {
                SetIfChanged(ref _locHorizontalAccuracy, value);
            }
        }

        [Column(CanBeNull = true)]
        public double? LocLatitude
        {
            get
            {
                return _locLatitude;
            }
            set
            {
                SetIfChanged(ref _locLatitude, value);
            }
        }

        [Column(CanBeNull = true)]
        public double? LocLongitude
        {
            get
            {
                return _locLongitude;
            }
            set
            {
                SetIfChanged(ref _locLongitude, value);
            }
        }

        [Column(CanBeNull = true)]
        public double? LocSpeed
        {
            get
            {
                return _locSpeed;
            }
            set
            {
                SetIfChanged(ref _locSpeed, value);
            }
        }

        /// <summary>
        /// LocTimestamp is kept apart from DateTime, so the location's time and the event's time
        /// can differ within one row.
        /// </summary>
        [Column(CanBeNull = true)]
        public DateTime? LocTimestamp
        {
            get
            {
                return _locTimestamp;
            }
            set
            {
                SetIfChanged(ref _locTimestamp, value);
            }
        }

        [Column(CanBeNull = true)]
        public int? LocVerticalAccuracy
        {
            get
            {
                return _locVerticalAccuracy;
            }
            set
            {
                SetIfChanged(ref _locVerticalAccuracy, value);
            }
        }

        [Column(CanBeNull = true)]
        public string Mix
        {
            get
            {
                return _mix;
            }
            set
            {
                SetIfChanged(ref _mix, value);
            }
        }

        /// <summary>
        /// MixOffline has three stored states: true, false or null.
        /// </summary>
        [Column(CanBeNull = true)]
        public bool? MixOffline
        {
            get
            {
                return _mixOffline;
            }
            set
            {
                SetIfChanged(ref _mixOffline, value);
            }
        }

        /// <summary>
        /// There is no range check, so negative or very large values are stored unchanged.
        /// </summary>
        [Column(CanBeNull = true)]
        public double? Offset
        {
            get
            {
                return _offset;
            }
            set
            {
                SetIfChanged(ref _offset, value);
            }
        }

        /// <summary>
        /// PlaySessionId and SessionId are separate nullable strings, so one row can carry either,
        /// both or neither.
        /// </summary>
        [Column(CanBeNull = true)]
        public string PlaySessionId
        {
            get
            {
                return _playSessionId;
            }
            set
            {
                SetIfChanged(ref _playSessionId, value);
            }
        }

        /// <summary>
        /// Each product field is a single string or number stored as given, so any joining of
        /// several creators or genres into one string happens before the value reaches this setter.
        /// </summary>
        [Column(CanBeNull = true)]
        public string ProdCreators
        {
            get
            {
                return _prodCreators;
            }
            set
            {
                SetIfChanged(ref _prodCreators, value);
            }
        }

        /// <summary>
        /// No unit is fixed here; the value is stored as passed.
        /// </summary>
        [Column(CanBeNull = true)]
        public double? ProdDuration
        {
            get
            {
                return _prodDuration;
            }
            set
            {
                SetIfChanged(ref _prodDuration, value);
            }
        }

        [Column(CanBeNull = true)]
        public string ProdGenres
        {
            get
            {
                return _prodGenres;
            }
            set
            {
                SetIfChanged(ref _prodGenres, value);
            }
        }

        [Column(CanBeNull = true)]
        public string ProdId
        {
            get
            {
                return _prodId;
            }
            set
            {
                SetIfChanged(ref _prodId, value);
            }
        }

        [Column(CanBeNull = true)]
        public string ProdName
        {
            get
            {
                return _prodName;
            }
            set
            {
                SetIfChanged(ref _prodName, value);
            }
        }

        [Column(CanBeNull = true)]
        public string ProdTakenFrom
        {
            get
            {
                return _prodTakenFrom;
            }
            set
            {
                SetIfChanged(ref _prodTakenFrom, value);
            }
        }

        [Column(CanBeNull = true)]
        public string SessionId
        {
            get
            {
                return _sessionId;
            }
            set
            {
                SetIfChanged(ref _sessionId, value);
            }
        }

        /// <summary>
        /// Target is one of the four non-null columns, so a value must be present before the row is
        /// submitted.
        /// </summary>
        [Column(CanBeNull = false)]
        public string Target
        {
            get
            {
                return _target;
            }
            set
            {
                SetIfChanged(ref _target, value);
            }
        }

        /// <summary>
        /// Territory is nullable and stored as given; unlike RadioUsageData, this class turns no
        /// null into an empty string.
        /// </summary>
        [Column(CanBeNull = true)]
        public string Territory
        {
            get
            {
                return _territory;
            }
            set
            {
                SetIfChanged(ref _territory, value);
            }
        }
    }
}
