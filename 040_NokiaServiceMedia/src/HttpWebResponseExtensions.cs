namespace Nokia.Service.Media
{
    using System;
    using global::Nokia.Utilities.Network;

    /// <summary>
    /// Extension methods for HttpWebResponse.
    /// </summary>
    public static class HttpWebResponseExtensions
    {
        /// <summary>
        /// Extracts the UTC date time from the server "Date" and "Age" headers.
        /// </summary>
        /// <param name="reponse">The response.</param>
        /// <returns>The server time in UTC, moved on by the response's age, or null when it cannot be read.</returns>
        public static DateTime? ExtractUtcServerTime(this IHttpWebResponse reponse)
        {
            // A missing or unparsable Date header gives null, so callers must handle having no
            // server time.
            var headers = reponse.Headers;
            if (headers != null)
            {
                string utcDateStr = headers["Date"];
                DateTime serverTime;
                if (!string.IsNullOrEmpty(utcDateStr) && DateTime.TryParse(utcDateStr, out serverTime))
                {
                    int age;
                    string ageSecondsStr = headers["Age"];
                    if (!string.IsNullOrEmpty(ageSecondsStr) && int.TryParse(ageSecondsStr, out age))
                    {
                        // The Age header counts seconds the response sat in a cache, so it is
                        // added to move the time forward. For example, Date 12:00:00 with Age 30
                        // gives 12:00:30 UTC.
                        return serverTime.ToUniversalTime().AddSeconds(age);
                    }

                    return serverTime.ToUniversalTime();
                }
            }

            return null;
        }
    }
}
