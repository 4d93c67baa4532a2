/*
 * Holds the station details a pinned tile needs to start playback, and turns them into XML text
 * and back. Serialise writes the public properties through XmlSerializer. DeSerialise reverses
 * this: it returns null for blank input or any failure, and otherwise repairs the line breaks in
 * TypeData before returning the object.
 */
using System.IO;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Nokia.Entertainment.Music.Client.Models.Radio.Data;
using Nokia.Music.Features.Playlists;

namespace Nokia.Entertainment.Music.Client.Models.Tiles
{
    public sealed class StationTileArguments
    {
        public int Id { get; set; }

        public string TypeData { get; set; }

        public OfflineStationStatus OfflineStatus { get; set; }

        public RadioStationKind StationType { get; set; }

        public string Serialise()
        {
            XmlSerializer serialiser = CreateSerialiser();

            using (StringWriter sw = new StringWriter())
            {
                serialiser.Serialize(sw, this);
                return sw.ToString();
            }
        }

        /// <summary>
        /// A new serializer is built on each call, so Serialise and DeSerialise share no state.
        /// </summary>
        private static XmlSerializer CreateSerialiser()
        {
            return new XmlSerializer(typeof(StationTileArguments));
        }

        public static StationTileArguments DeSerialise(string xml)
        {
            // Whitespace-only text also counts as blank here, so it gives null rather than a parse
            // error.
            if (string.IsNullOrWhiteSpace(xml))
            {
                return null;
            }

            XmlSerializer serialiser = CreateSerialiser();
            try
            {
                using (StringReader sr = new StringReader(xml))
                {
                    StationTileArguments stationTileArguments = (StationTileArguments)serialiser.Deserialize(sr);
                    // XML parsing normalizes line ends to "\n", so this restores "\r\n" in
                    // TypeData. A missing TypeData makes Regex.Replace throw, and the catch below
                    // turns that into null.
                    string replacedText = Regex.Replace(stationTileArguments.TypeData, "\n", "\r\n");
                    stationTileArguments.TypeData = replacedText;
                    return stationTileArguments;
                }
            }
            catch
            {
                return null;
            }
        }
    }
}
