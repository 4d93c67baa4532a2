namespace Nokia.Media.AudioAgent.Core.Data.Types
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// The skip allowance for one territory within a rolling period.
    /// </summary>
    public interface IRadioSkipData
    {
        event PropertyChangedEventHandler PropertyChanged;

        event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// Maximum allowed skips for a period of 60 mins
        /// </summary>
        int MaxAllowedSkips { get; set; }

        /// <summary>
        /// Number of Skips used in a period of 60mins
        /// </summary>
        int SkipCount { get; set; }

        /// <summary>
        /// At the server this is a DateTime UTC value. To store this value we need to store
        /// the long tick value.
        /// </summary>
        DateTime? SkipPeriodStart { get; set; }

        /// <summary>
        /// Holds SkipPeriodStart as ticks so storage keeps the full precision; both must stay in
        /// step.
        /// </summary>
        long SkipPeriodTicks { get; set; }

        /// <summary>
        /// The key used by FetchRadioSkipData and IncrementStationSkipCount.
        /// </summary>
        string Territory { get; set; }
    }
}
