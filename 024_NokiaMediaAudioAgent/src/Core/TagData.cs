/*
 * Per-track settings and identifiers that travel as a JSON string in a platform AudioTrack's Tag.
 * FromString and ToString convert between the two forms using Json.NET. SetPlayIndex, SetRepeat
 * and SetShuffle change one field each through that round trip.
 */
using System;
using Newtonsoft.Json;
using Nokia.Service.Media.Types.Radio;

namespace Nokia.Media.AudioAgent.Core
{
    public class TagData
    {
        public string ArtistId { get; set; }

        public TimeSpan Duration { get; set; }

        public string EntityId { get; set; }

        public bool HighQuality { get; set; }

        public bool ParentalAdvisory { get; set; }

        public RadioPlaybackMode PlaybackMode { get; set; }

        public RepeatMode? RepeatEnabled { get; set; }

        public string SessionId { get; set; }

        public string ShareId { get; set; }

        public bool ShuffleEnabled { get; set; }

        public string StationId { get; set; }

        public string StationName { get; set; }

        public int TrackIndex { get; set; }

        public TrackType TrackType { get; set; }

        public MusicSourceType Type { get; set; }

        public string MixString { get; set; }

        public static TagData FromString(string input)
        {
            // A null or empty tag yields a default TagData instead of calling the JSON parser.
            // This is how an untagged track reads. Otherwise the input must be valid JSON, or
            // Json.NET throws.
            if (string.IsNullOrEmpty(input))
            {
                return new TagData();
            }
            return JsonConvert.DeserializeObject<TagData>(input);
        }

        public override string ToString()
        {
            // Serializes every public property. This is the string form that FromString reads
            // back.
            return JsonConvert.SerializeObject(this);
        }
    }
}
