using System.Runtime.Serialization;

namespace Nokia.Noa.Sdk.Interface
{
    /// <summary>
    /// The terms of service and privacy policy addresses of the service, as answered to
    /// RetrieveNokiaUrls: the service query response (tosUrl, and extensions/privacyPolicyUrl),
    /// read by TosManager with the DataContractSerializer and filled by the XML parsers.
    /// </summary>
    [DataContract(Name = "serviceQueryResponse", Namespace = "http://account.nokia.com/schemas/rest/v1_0")]
    public class NokiaUrls
    {
        [DataMember(Name = "tosUrl", Order = 1)]
        public string TermsOfServiceUrl { get; set; }

        public string PrivacyPolicyUrl
        {
            get { return extensions == null ? null : extensions.privacyPolicyUrl; }
            set
            {
                if (extensions == null)
                {
                    extensions = new Extensions();
                }
                extensions.privacyPolicyUrl = value;
            }
        }

        [DataMember(Name = "extensions", Order = 2, EmitDefaultValue = false)]
        private Extensions extensions { get; set; }

        [DataContract(Name = "extensions", Namespace = "http://account.nokia.com/schemas/rest/v1_0")]
        private class Extensions
        {
            [DataMember(Name = "privacyPolicyUrl", Order = 1)]
            internal string privacyPolicyUrl { get; set; }
        }
    }
}
