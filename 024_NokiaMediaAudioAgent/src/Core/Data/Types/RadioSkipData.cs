using Microsoft.Phone.Data.Linq.Mapping;
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Nokia.Media.AudioAgent.Core.Data.Types
{
    /// <summary>
    /// Tracks the number of radio skips performed per territory.
    /// </summary>
    [Table]
    public class RadioSkipData : DataTableBase, IRadioSkipData
    {
        /// <summary>
        /// Gets or sets the territory.
        /// </summary>
        [Column(CanBeNull = false, IsPrimaryKey = true)]
        public string Territory
        {
            // Primary key, so there is at most one skip record per territory.
            get { return _territory; }
            set { SetIfChanged(ref _territory, value, "Territory"); }
        }

        /// <summary>
        /// Gets or sets the skip period interval.
        /// </summary>
        [Column(CanBeNull = false)]
        public long SkipPeriodTicks
        {
            // Period length in TimeSpan ticks (100 ns each), e.g. one hour is 36,000,000,000
            // ticks; stored as long since ticks overflow int.
            get { return _skipPeriodTicks; }
            set { SetIfChanged(ref _skipPeriodTicks, value, "SkipPeriodTicks"); }
        }

        /// <summary>
        /// Gets or sets the maximum number of allowed skips.
        /// </summary>
        [Column(CanBeNull = false)]
        public int MaxAllowedSkips
        {
            // Limit on skips within one period for this territory.
            get { return _maxAllowedSkips; }
            set { SetIfChanged(ref _maxAllowedSkips, value, "MaxAllowedSkips"); }
        }

        /// <summary>
        /// Gets or sets the number of skips performed to date in the current skip period.
        /// </summary>
        [Column(CanBeNull = false)]
        public int SkipCount
        {
            // Counts skips since SkipPeriodStart; the comparison with MaxAllowedSkips happens
            // elsewhere.
            get { return _skipCount; }
            set { SetIfChanged(ref _skipCount, value, "SkipCount"); }
        }

        /// <summary>
        /// Gets or sets the skip period start date.  Can be null, indicating no skips have been recorded
        /// since the skip period ended.
        /// </summary>
        [Column(CanBeNull = true)]
        public DateTime? SkipPeriodStart
        {
            // Null means no period is running, so the next skip starts a new period from its own
            // time.
            get { return _skipPeriodStart; }
            set { SetIfChanged(ref _skipPeriodStart, value, "SkipPeriodStart"); }
        }

        private string _territory;
        private long _skipPeriodTicks;
        private int _maxAllowedSkips;
        private int _skipCount;
        private DateTime? _skipPeriodStart;

        /// <summary>
        /// Row version used for concurrency checks on update.
        /// </summary>
        [Column(IsVersion = true)]
        private Binary _version;
    }
}
