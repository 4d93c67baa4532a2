/*
 * Describes one member of a type for JSON conversion. It covers the member's JSON name, whether it
 * is required and whether defaults are emitted, its default and current values, its reflection
 * data and its child members.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Nokia.InAppAnalytics.Internal.Enums;
using Nokia.InAppAnalytics.Internal.Data.Framework;

namespace Nokia.InAppAnalytics.Internal.Serialization.Json.Interfaces
{
    internal interface IJsonDataMember
    {
        // Json converter addendum of useful fields

        bool IsRequired { get; }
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
        /// Child members, used for nested values.
        /// </summary>
        IList<IJsonDataMember> Children { get; set; }
    }
}
