/*
 * Reads and rewrites a last-found-at string made of three parts joined by "###": "lat=<value>",
 * "long=<value>" and "time=<dd/MM/yyyy HH:mm:ss>". Each method splits the string the same way and
 * picks the parts by position, so they must stay in that order.
 */
namespace Nokia.DeviceHub.Service.Implementation
{
    using System;
    using System.Device.Location;
    using System.Globalization;

    /// <summary>
    /// Implement parsing for LastFoundAt property
    /// </summary>
    public class LastFoundAtPropParser : ILastFoundAtPropParser
    {
        private const string LATITUDE_STR = "lat=";
        private const string LONGITUDE_STR = "long=";
        private const string TIME_STR = "time=";
        private const string SEPARATOR_STR = "###";
        private const string EMPTY_COORD = "XXXX";

        private const string DATETIME_FORMAT = @"dd\/MM\/yyyy HH:mm:ss";

        #region ILastFoundAtPropParser Members

        public GeoCoordinate GetGeocoordinate(string lastFoundAtString)
        {
            string[] splittedString = SplitLastFoundAt(lastFoundAtString);

            GeoCoordinate result = null;

            // "XXXX" marks removed coordinates and yields null. For
            // "lat=60.5###long=24.25###time=..." the text after the prefixes, "60.5" and "24.25",
            // is parsed with the invariant culture. Parse errors and out-of-range values are
            // swallowed and also give null.
            if (splittedString[0].Substring(LATITUDE_STR.Length) != EMPTY_COORD)
            {
                try
                {
                    result = new GeoCoordinate(double.Parse(splittedString[0].Substring(LATITUDE_STR.Length), CultureInfo.InvariantCulture), double.Parse(splittedString[1].Substring(LONGITUDE_STR.Length), CultureInfo.InvariantCulture));
                }
                catch { } // eat it
            }

            return result;
        }

        public DateTime GetLastTime(string lastFoundAtString)
        {
            string[] splittedString = SplitLastFoundAt(lastFoundAtString);

            // The escaped slashes are literal, so the format does not follow the current culture.
            // A mismatch throws FormatException to the caller.
            return DateTime.ParseExact(splittedString[2].Substring(TIME_STR.Length), DATETIME_FORMAT, DateTimeFormatInfo.InvariantInfo);
        }

        public string RemoveGeoCoordinateFrom(string lastFoundAtString)
        {
            // Keeps the third part, including its time prefix, and drops any parts after it.
            return "lat=XXXX" + SEPARATOR_STR + "long=XXXX" + SEPARATOR_STR + SplitLastFoundAt(lastFoundAtString)[2];
        }

        #endregion

        private string[] SplitLastFoundAt(string lastFoundAtString)
        {
            return lastFoundAtString.Split(new string[] { SEPARATOR_STR }, StringSplitOptions.None);
        }
    }
}
