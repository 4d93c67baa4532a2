using System;
using System.Xml.Serialization;

namespace Nokia.Entertainment.Music.Client.Models.Environment.Xml
{
    internal interface INokiaOpeSettings
    {
        string ServiceDomain { get; }
        string ClientServiceID { get; }
        string CreditCardClientServiceID { get; }
    }
}
