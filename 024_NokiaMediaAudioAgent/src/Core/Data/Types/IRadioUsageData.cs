namespace Nokia.Media.AudioAgent.Core.Data.Types
{
    using System.ComponentModel;

    /// <summary>
    /// One record of a track play, reported for analytics.
    /// </summary>
    public interface IRadioUsageData
    {
        event PropertyChangedEventHandler PropertyChanged;

        event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// The analytics action this usage row records.
        /// </summary>
        AnalyticsActionTypeEnum ActionType { get; set; }

        /// <summary>
        /// Gets or sets if the track was completed.
        /// </summary>
        bool? Completed { get; set; }

        /// <summary>
        /// The entity id of the track played.
        /// </summary>
        string EntityId { get; set; }

        /// <summary>
        /// Whether the high quality source was used for this play.
        /// </summary>
        bool HighQuality { get; set; }

        int Id { get; set; }

        /// <summary>
        /// The position reached in the track when the record was last updated.
        /// </summary>
        double PlayPosition { get; set; }
        
        RadioProviderType RadioType { get; set; }
        
        /// <summary>
        /// Seconds actually heard, which CompleteRadioUsages settles so sleep time is excluded.
        /// </summary>
        double SecondsPlayed { get; set; }
        
        string Seed { get; set; }
        
        bool Skipped { get; set; }

        string Territory { get; set; }

        string TrackArtist { get; set; }

        string TrackName { get; set; }
    }
}
