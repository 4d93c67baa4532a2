using System;
using System.Runtime.Serialization;

namespace Nokia.Dormevo.Sdk.Interface
{
    public partial class ProfileInformation
    {
        /// <summary>The user's date of birth.</summary>
        [DataMember(Name = "dateOfBirth", Order = 3, EmitDefaultValue = false)]
        internal DateTime DateOfBirth { get; set; }

        /// <summary>The user's gender as the service gives it ("male", "female" or "unknown").</summary>
        [DataMember(Name = "gender", Order = 6, EmitDefaultValue = false)]
        internal string Gender { get; set; }
    }
}
