/*
 * Data contract whose single member carries the shadow account creation error, in the account REST
 * schema namespace.
 */
using System.Runtime.Serialization;
using System.Resources;
using System.Xml.Serialization;

namespace Nokia.Noa.Sdk.Data.SerializationClasses
{
    [DataContract(Namespace = "http://account.nokia.com/schemas/rest/v1_0")]
    class shadowAccountCreationResponse
    {
        [DataMember]
        internal shadowAccountCreationError shadowAccountCreationError { get; set; }
    }
    
}
