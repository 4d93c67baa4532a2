using System;
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace Nokia.Music.Internal.Parsing
{
    /// <summary>
    /// Readers of JSON fields that need more than Value&lt;T&gt;.
    /// </summary>
    internal static class JTokenExtensions
    {
        /// <summary>
        /// Reads the named field as the local time it states ("2015-06-01T20:00:00" is eight in
        /// the evening where the event is), ignoring any offset; false when the field is missing
        /// or not a date.
        /// </summary>
        public static bool TryParseLocalDateValue(this JToken item, string name, out DateTime value)
        {
            value = DateTime.MinValue;
            var token = item == null ? null : item[name];
            if (token == null || token.Type == JTokenType.Null)
            {
                return false;
            }

            if (token.Type == JTokenType.Date)
            {
                var date = token.Value<DateTime>();
                value = DateTime.SpecifyKind(date, DateTimeKind.Unspecified);
                return true;
            }

            DateTimeOffset offsetValue;
            if (DateTimeOffset.TryParse(token.ToString(), CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out offsetValue))
            {
                value = DateTime.SpecifyKind(offsetValue.DateTime, DateTimeKind.Unspecified);
                return true;
            }

            return false;
        }
    }
}
