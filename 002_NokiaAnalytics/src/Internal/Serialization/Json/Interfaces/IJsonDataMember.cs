using System;
using System.Collections.Generic;
using System.Reflection;

namespace Nokia.Analytics.Internal.Serialization.Json.Interfaces
{
    /// <summary>
    /// Represents an implementation of a data member within a class to provide additional information about how to serialize and deserialize data.
    /// </summary>
    internal interface IJsonDataMember
    {
        #region properties
        /// <summary>
        /// Serialization metadata for one JSON member.
        /// </summary>
        bool IsRequired { get;}
        string JsonName { get; }
        bool EmitDefault { get; }
        object DefaultValue { get; set; }
        bool IsDefaultAttributePresent { get; }
        object DefaultAttributeValue { get; }
        object CurrentValue { get; set; }
        Type MemberPropertyDataType { get; set; }
        Type ParentType { get; }
        MemberInfo MemberData { get; }

        /// <summary>
        /// For embedded DataMember instances
        /// </summary>
        IList<IJsonDataMember> Children { get; set; }
        #endregion
    }
}
