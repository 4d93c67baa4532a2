namespace Nokia.Entertainment.Music.Client.Models.Radio.Data
{
    #region Using directives
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Diagnostics;
    using global::SQLite;
    using Nokia.Music;
    using global::Nokia.Music.Features.Playlists;
    using global::Nokia.Music.Private.Commands;
    using ServerTime = global::System.ServerTime;
    #endregion

    /// <summary>
    /// A radio station that can be played.
    /// </summary>
    [DebuggerDisplay("{TypeData}: '{Name}' ({Description})")]
    internal sealed class RadioStation
    {
        /// <summary>
        /// Gets or sets the id of the unique radio station.
        /// </summary>
        [PrimaryKey]
        [Indexed]
        [AutoIncrement]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the station type.
        /// </summary>
        public RadioStationKind StationType { get; set; }

        /// <summary>
        /// Gets or sets the relevant type data for a radio station.
        /// </summary>
        /// <remarks>
        /// For a <see cref="RadioStationKind.Create" /> station, this is a string serialisation of a list of artist names that the station is built from.
        /// For a <see cref="RadioStationKind.Standard"/> station, this is a serialisation of the station Id.
        /// </remarks>
        public string TypeData { get; set; }

        /// <summary>
        /// Gets the name of the radio station.
        /// </summary>
        [MaxLength(50)]
        public string Name { get; set; }

        /// <summary>
        /// Gets the description of the radio station.
        /// </summary>
        [MaxLength(50)]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the track which started the station. Only applies to Create stations.
        /// </summary>
        [Ignore]
        public RadioTrack FirstTrack { get; set; }

        /// <summary>
        /// Gets or sets the next track index for retrieving the next batch of songs.
        /// </summary>
        public int NextTrackIndexToUse { get; set; }

        /// <summary>
        /// Gets the number of tracks in the station.
        /// </summary>
        public int TrackCount { get; set; }

        /// <summary>
        /// Gets or sets the current status of the station (NonOffline, pending offline, OfflineAvailable etc.)
        /// </summary>
        public OfflineStationStatus OfflineStatus { get; set; }

        /// <summary>
        /// Gets or sets the date when this item was offlined (either succeeded or failed).
        /// This is used to prune items from this list that are too old and no longer relevant for display.
        /// NOTE: Every offline attempt will update this value.
        /// </summary>
        public DateTime OfflinedDate { get; set; }

        /// <summary>
        /// Gets or sets whether or not to disable on-demand streaming on the station. For feature partners.
        /// </summary>
        public bool StreamingRestricted { get; set; }

        /// <summary>
        /// Gets or sets whether or not the station has explicit content. For feature partners.
        /// </summary>
        public bool ParentalAdvisory { get; set; }

        /// <summary>
        /// Gets or sets the image 200x200 url.
        /// </summary>
        public string Artwork200x200 { get; set; }

        /// <summary>
        /// Gets or sets the last played timestamp, if last played locally.
        /// </summary>
        public DateTime? LastPlayed { get; set; }

        /// <summary>
        /// Gets or sets the preferred sound quality of the radio station..
        /// </summary>
        public SoundQuality Quality { get; set; }

        /// <summary>
        /// Gets the artist names which drive a Create station.
        /// </summary>
        /// <returns>The names of the artists.</returns>
        public IList<string> GetArtistNames()
        {
            // Artist names exist only for Create stations, where TypeData holds a JSON array; for
            // Standard stations TypeData is the service station id and would not parse as artists.
            if (this.StationType != RadioStationKind.Create)
            {
                throw new InvalidOperationException("Artist list cannot be derived from a non-Create station");
            }

            // Parsing fails if TypeData is not a JSON array, for example when it was never set and
            // is null.
            return SerialisationUtility.DeserialiseArtists(this.TypeData);
        }

        /// <summary>
        /// Copy's this station and returns a version that's ready to offline.
        /// </summary>
        /// <returns>An offline copy of this station.</returns>
        public RadioStation ToOfflineReadyCopy()
        {
            // MemberwiseClone copies every field, FirstTrack included, so the copy refers to the
            // same RadioTrack object rather than a duplicate.
            var copy = (RadioStation)this.MemberwiseClone();
            // Zeroing the auto-increment key makes SQLite-net assign a new row on insert, so the
            // copy becomes a separate station instead of overwriting the source row.
            copy.Id = 0;
            // Every offline attempt stamps a fresh date; the date decides when stale entries are
            // pruned from the offline list.
            copy.OfflinedDate = ServerTime.UtcNow;
            // The copy starts as Pending whatever the source status was, so offlining is driven
            // from this state.
            copy.OfflineStatus = OfflineStationStatus.Pending;
            copy.LastPlayed = null;
            // Restarting at index 0 makes the offline copy fetch its tracks from the beginning
            // rather than from where playback of the source left off.
            copy.NextTrackIndexToUse = 0;
            copy.StreamingRestricted = false;
            return copy;
        }
    }
}
