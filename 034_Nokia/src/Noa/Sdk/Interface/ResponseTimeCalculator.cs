using System;
using System.Collections.Generic;
using System.Globalization;

namespace Nokia.Noa.Sdk.Interface
{
    /// <summary>
    /// Times the public API calls: SetRequestTime marks when a call of a kind was made and
    /// GetTimeDifference answers the milliseconds since then (as text for the usage log), or "-1"
    /// when no call of that kind was marked.
    /// </summary>
    internal class ResponseTimeCalculator
    {
        internal enum ApiType
        {
            SignIn,
            SignOut,
            RetrieveNokiaUrls
        }

        private readonly Dictionary<ApiType, DateTime> _requestTimes = new Dictionary<ApiType, DateTime>();

        internal void SetRequestTime(ApiType apiType)
        {
            lock (_requestTimes)
            {
                _requestTimes[apiType] = DateTime.UtcNow;
            }
        }

        internal string GetTimeDifference(ApiType apiType)
        {
            DateTime requestTime;
            lock (_requestTimes)
            {
                if (!_requestTimes.TryGetValue(apiType, out requestTime))
                {
                    return "-1";
                }
            }
            return ((long)(DateTime.UtcNow - requestTime).TotalMilliseconds).ToString(CultureInfo.InvariantCulture);
        }
    }
}
