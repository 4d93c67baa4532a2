namespace Nokia.Service.Media.Types.Radio
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A radio station of any kind, with the tracks fetched for it so far.
    /// </summary>
    public interface IRadioStation
    {
        string Artwork100x100 { get; set; }

        string Artwork200x200 { get; set; }

        string Artwork50x50 { get; set; }

        string Description { get; set; }

        string Id { get; set; }

        Uri InfoUrl { get; set; }

        bool IsOffline { get; set; }

        string MessageText { get; set; }

        string Name { get; set; }

        bool ParentalAdvisory { get; set; }

        IList<RadioTrack> RadioTracks { get; set; }

        bool StreamingRestricted { get; set; }

        int TrackCount { get; set; }

        MusicSourceType Type { get; }
    }
}
