// Stand-in for Microsoft.Devices.MediaHistoryItem (an entry of the phone's Music + Videos hub history).
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Devices
{
    public class MediaHistoryItem
    {
        public MediaHistoryItem()
        {
            PlayerContext = new Dictionary<string, string>();
        }

        public string Title { get; set; }

        public string Source { get; set; }

        public Stream ImageStream { get; set; }

        public IDictionary<string, string> PlayerContext { get; private set; }
    }
}
