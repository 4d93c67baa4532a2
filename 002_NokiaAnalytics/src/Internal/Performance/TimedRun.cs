/*
 * A disposable type serialized under the XML root TimedRun; Dispose() forwards to protected
 * Dispose(true), and no state is kept.
 */
using System;
using System.Xml.Serialization;
using Microsoft.Phone.Info;

namespace Nokia.Analytics.Internal.Performance
{
    [XmlRoot("TimedRun")]
    public class TimedRun : IDisposable
    {
        public TimedRun(string testName)
        {
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected void Dispose(bool dispose)
        {
        }
    }
}
