using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace Nokia.Music.Internal.Parsing
{
    /// <summary>
    /// Small readers shared by the type parsers.
    /// </summary>
    public static class ParseHelper
    {
        /// <summary>
        /// Parses an enum name ignoring case; null, empty and unknown names give the default.
        /// </summary>
        public static T ParseEnumOrDefault<T>(string value, T defaultValue = default(T)) where T : struct
        {
            T result;
            if (!string.IsNullOrEmpty(value) && Enum.TryParse(value, true, out result) && Enum.IsDefined(typeof(T), result))
            {
                return result;
            }

            return defaultValue;
        }

        /// <summary>
        /// Reads an absolute URI; a missing or malformed value gives null.
        /// </summary>
        public static Uri ParseUri(string value)
        {
            Uri uri;
            return !string.IsNullOrEmpty(value) && Uri.TryCreate(value, UriKind.Absolute, out uri) ? uri : null;
        }

        /// <summary>
        /// Reads a string field of an object token; any other token gives null.
        /// </summary>
        public static string GetString(JToken token, string name)
        {
            var obj = token as JObject;
            if (obj == null)
            {
                return null;
            }

            var value = obj[name];
            return value == null || value.Type == JTokenType.Null ? null : value.ToString();
        }

        /// <summary>
        /// Reads a date in the round-trip form the service writes; anything else gives null.
        /// </summary>
        public static DateTime? ParseDate(JToken token)
        {
            if (token == null || token.Type == JTokenType.Null)
            {
                return null;
            }

            if (token.Type == JTokenType.Date)
            {
                return token.Value<DateTime>();
            }

            DateTime result;
            return DateTime.TryParse(token.ToString(), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out result)
                ? result
                : (DateTime?)null;
        }

        /// <summary>
        /// Reads an array of strings; a missing array gives an empty list.
        /// </summary>
        public static List<string> ParseStringList(JToken token)
        {
            var list = new List<string>();
            var array = token as JArray;
            if (array != null)
            {
                foreach (var item in array)
                {
                    if (item.Type != JTokenType.Null)
                    {
                        list.Add(item.ToString());
                    }
                }
            }

            return list;
        }
    }
}
