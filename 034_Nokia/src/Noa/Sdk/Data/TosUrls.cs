/*
 * Data contract for a service query response that holds the terms of service URL and, inside a
 * nested extensions element, the privacy policy URL.
 */
using Nokia.Noa.Sdk.Utilities;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace Nokia.Noa.Sdk.Data
{
    [DataContract(Name = "serviceQueryResponse", Namespace = "http://account.nokia.com/schemas/rest/v1_0")]
    class TosUrls
    {
        [DataMember(Name = "tosUrl", Order = 0)]
        internal string TermsOfServiceUri { set; get; }
        /// <summary>
        /// Reads through Extension, so if no extensions element was deserialized the getter throws
        /// NullReferenceException.
        /// </summary>
        internal string PrivacyPolicyUri { get { return Extension.PrivacyPolicyUri; } }
        [DataMember(Name = "extensions", Order = 1)]
        internal Extensions Extension { get; set; }
        [DataContract(Name = "extensions", Namespace = "http://account.nokia.com/schemas/rest/v1_0")]
        internal class Extensions
        {
            [DataMember(Name = "privacyPolicyUrl", Order = 1)]
            internal string PrivacyPolicyUri { get; set; }
        }

    }

}
