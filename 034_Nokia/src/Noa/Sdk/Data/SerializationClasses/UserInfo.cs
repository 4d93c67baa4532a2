using System.Runtime.Serialization;

namespace Nokia.Noa.Sdk.Data.SerializationClasses
{
    /// <summary>
    /// The userData element of a shadow account creation request: the partner profile's details of
    /// the user. Empty values are left out.
    /// </summary>
    [DataContract(Name = "userData", Namespace = "http://account.example/schemas/rest/v1_0")]
    internal class UserInfo
    {
        [DataMember(Order = 0, EmitDefaultValue = false)]
        internal string email { get; set; }

        [DataMember(Order = 1, EmitDefaultValue = false)]
        internal string firstName { get; set; }

        [DataMember(Order = 2, EmitDefaultValue = false)]
        internal string lastName { get; set; }

        [DataMember(Order = 3, EmitDefaultValue = false)]
        internal string language { get; set; }

        [DataMember(Order = 4, EmitDefaultValue = false)]
        internal string gender { get; set; }
    }
}
