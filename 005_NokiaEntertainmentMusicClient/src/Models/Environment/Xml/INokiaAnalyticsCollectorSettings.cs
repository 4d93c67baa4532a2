using System;
using System.Xml.Serialization;

namespace Nokia.Entertainment.Music.Client.Models.Environment.Xml
{
    internal interface INokiaAnalyticsCollectorSettings
    {
        String Key { get; }
    }
}
