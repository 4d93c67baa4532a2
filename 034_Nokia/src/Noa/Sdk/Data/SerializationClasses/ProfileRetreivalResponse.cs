using System.Runtime.Serialization;
using Nokia.Noa.Sdk.Interface;
using Nokia.Dormevo.Sdk.Interface;

namespace Nokia.Noa.Sdk.Data.SerializationClasses
{
    /// <summary>
    /// <para>Wraps the response content of the profile call. </para>
    /// </summary>
    [DataContract(Name = "profileQueryResponse", Namespace = "http://account.example/schemas/rest/v1_0")]
    internal class ProfileRetreivalResponse
    {
        /// <summary>
        /// <para>Profile</para>
        /// </summary>
        [DataMember(Name = "profile")]
        internal ProfileInformation ProfileData { get; set; }
    }
}
