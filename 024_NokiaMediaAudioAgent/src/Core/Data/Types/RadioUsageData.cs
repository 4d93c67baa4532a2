/*
 * Maps one radio usage record to a LINQ to SQL table row: the action taken, the radio provider and
 * seed, the track name and artist, play position, seconds played, quality, skip and completion
 * flags, and territory. Each property returns its backing field and writes through SetIfChanged
 * from DataTableBase, except SecondsPlayed, which filters out small changes and then calls Set.
 * The setters for the non-null string columns EntityId, Seed, TrackArtist and TrackName turn null
 * into an empty string, while Territory, a nullable column, is stored as given.
 */
using System;
using System.Data.Linq.Mapping;

namespace Nokia.Media.AudioAgent.Core.Data.Types
{
    /// <summary>
    /// With no Name given, LINQ to SQL takes the table name from the class name, so renaming the
    /// class points the mapping at a different table.
    /// </summary>
    [Table]
    public class RadioUsageData : DataTableBase, IRadioUsageData
    {
        private AnalyticsActionTypeEnum actionType;
        private bool? completed;
        private string entityId;
        private bool highQuality;
        private int id;
        private double playPosition;
        private RadioProviderType radioType;
        private double secondsPlayed;
        private string seed;
        private bool skipped;
        private string territory;
        private string trackArtist;
        private string trackName;

        [Column(CanBeNull = false)]
        public AnalyticsActionTypeEnum ActionType
        {
            get
            {
                return actionType;
            }
            set
            {
                SetIfChanged(ref actionType, value);
            }
        }

        /// <summary>
        /// This is a nullable column, so Completed has three stored states: true, false and null.
        /// </summary>
        [Column(CanBeNull = true)]
        public bool? Completed
        {
            get
            {
                return completed;
            }
            set
            {
                SetIfChanged(ref completed, value);
            }
        }

        [Column(CanBeNull = false)]
        public string EntityId
        {
            get
            {
                return entityId;
            }
            set
            {
                // Null becomes an empty string so the non-null column never receives null;
                // assigning null to EntityId stores "" and reads back as "".
                var valueOrDefaultIfNull = value ?? string.Empty;
                SetIfChanged(ref entityId, valueOrDefaultIfNull);
            }
        }

        [Column(CanBeNull = false)]
        public bool HighQuality
        {
            get
            {
                return highQuality;
            }
            set
            {
                SetIfChanged(ref highQuality, value);
            }
        }

        /// <summary>
        /// The database generates this key, and LINQ to SQL fills it in from the insert, so new
        /// rows don't need an Id from the caller.
        /// </summary>
        [Column(CanBeNull = false, IsPrimaryKey = true, IsDbGenerated = true)]
        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                SetIfChanged(ref id, value);
            }
        }

        [Column(CanBeNull = false)]
        public double PlayPosition
        {
            get
            {
                return playPosition;
            }
            set
            {
                SetIfChanged(ref playPosition, value);
            }
        }

        [Column(CanBeNull = false)]
        public RadioProviderType RadioType
        {
            get
            {
                return radioType;
            }
            set
            {
                SetIfChanged(ref radioType, value);
            }
        }

        [Column]
        public double SecondsPlayed
        {
            get
            {
                return secondsPlayed;
            }
            set
            {
                // Changes of 0.01 seconds or less are ignored: starting from 12.000, writing
                // 12.005 keeps 12.000 while writing 12.02 stores it. A NaN value fails the
                // comparison and is never stored.
                if (Math.Abs(secondsPlayed - value) > 0.01)
                {
                    Set(ref secondsPlayed, value, "SecondsPlayed");
                }
            }
        }

        [Column(CanBeNull = false)]
        public string Seed
        {
            get
            {
                return seed;
            }
            set
            {
                var valueOrDefaultIfNull = value ?? string.Empty;
                SetIfChanged(ref seed, valueOrDefaultIfNull);
            }
        }

        [Column(CanBeNull = false)]
        public bool Skipped
        {
            get
            {
                return skipped;
            }
            set
            {
                SetIfChanged(ref skipped, value);
            }
        }

        [Column(CanBeNull = true)]
        public string Territory
        {
            get
            {
                return territory;
            }
            set
            {
                SetIfChanged(ref territory, value);
            }
        }

        [Column(CanBeNull = false)]
        public string TrackArtist
        {
            get
            {
                return trackArtist;
            }
            set
            {
                var valueOrDefaultIfNull = value ?? string.Empty;
                SetIfChanged(ref trackArtist, valueOrDefaultIfNull);
            }
        }

        [Column(CanBeNull = false)]
        public string TrackName
        {
            get
            {
                return trackName;
            }
            set
            {
                var valueOrDefaultIfNull = value ?? string.Empty;
                SetIfChanged(ref trackName, valueOrDefaultIfNull);
            }
        }        
    }
}
