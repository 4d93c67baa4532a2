using System;
using System.Xml.Serialization;

namespace Nokia.Entertainment.Music.Client.Models.Environment.Xml
{
    internal interface INokiaAccountSettings
    {
        string Environment { get; }
        string ConsumerKey { get; }
        string ConsumerSecret { get; }
        string Realm { get; }
        string SupportUrl { get; }
        string NoaServiceId { get; }
        string NoaServer { get; }
    }
}
