using System.Collections.Generic;

namespace Nokia.DeviceHub.Discovery.UPnP.Implementation
{
    /// <summary>
    /// Lets each description document (by LOCATION) be fetched once until Reset, and only for
    /// successful replies.
    /// </summary>
    public class UPnPDownloadControl : IUPnPDownloadControl
    {
        private readonly HashSet<string> requested = new HashSet<string>();

        public bool ShouldDownload(IMSearchResponse response)
        {
            if (response == null || !response.HttpStatusSuccess || string.IsNullOrWhiteSpace(response.Location))
            {
                return false;
            }
            lock (requested)
            {
                return requested.Add(response.Location);
            }
        }

        public void Reset()
        {
            lock (requested)
            {
                requested.Clear();
            }
        }
    }
}
