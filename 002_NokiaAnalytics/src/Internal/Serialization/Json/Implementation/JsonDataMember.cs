using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Reflection;
using System.ComponentModel;
using InterfaceNamespace = Nokia.Analytics.Internal.Serialization.Json.Interfaces;
using System.Diagnostics.CodeAnalysis;

namespace Nokia.Analytics.Internal.Serialization.Json.Implementation {
    /// <summary>
    /// This class represents the Data members. Data members includes DataMemberAttribute, 
    /// DefaultValueAttribute and MemberInfo.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification="Analytics subsystem cleanup")]
    internal class JsonDataMember :
        InterfaceNamespace.IJsonDataMember {
        
        #region Private fields

        /// <summary>
        /// Json DataMemberAttribute. DataMemberAttribute is class to indicate if this property is 
        /// a required property or an optional property. It also allows to specify JSON name for the property
        /// </summary>
        private DataMemberAttribute dataMember;

        /// <summary>
        /// Json DefaultValueAttribute. DefaultValueAttribute specifies a default value for a property.
        /// </summary>
        private DefaultValueAttribute defaultValueAttribute;

        #endregion

        /// <summary>
        /// Either attribute may be null; the properties below treat a missing attribute as not
        /// required, not emitting defaults and having no default value.
        /// </summary>
        public JsonDataMember(DataMemberAttribute attribute, DefaultValueAttribute dva, Type parent, MemberInfo mInfo) {
            this.dataMember = attribute;
            this.defaultValueAttribute = dva;
            this.MemberData = mInfo;
            this.ParentType = parent;
            // Starts with an empty child list so members can be added without a null check; the
            // setter can still replace it.
            this.Children = new List<InterfaceNamespace.IJsonDataMember>();
        }

        #region IJsonDataMember Members

        /// <summary>
        /// Returns the value of IsRequired in DataMemberAttribute, or false when the current value
        /// equals the value of DefaultValueAttribute.
        /// </summary>
        public bool IsRequired {
            get {
                // Without a DataMemberAttribute the member is never required, whatever its values.
                if (this.dataMember != null && this.dataMember.IsRequired) {
                    // A required member whose current value equals its declared default is
                    // reported as not required, so it can be left out. A default of null is
                    // compared like any other value.
                    if (IsDefaultAttributePresent && object.Equals(DefaultAttributeValue, CurrentValue)) {
                        return false;
                    }
                    else {
                        return true;
                    }
                }
                else {
                    return false;
                }
            }
        }

        /// <summary>
        /// Returns true if DefaultValueAttribute is present. Returns false otherwise.
        /// </summary>
        public bool IsDefaultAttributePresent {
            get {
                return (this.defaultValueAttribute != null);
            }
        }

        /// <summary>
        /// Returns the value of DefaultAttribute.Value. If DefaultValueAttribute is not present, then null is returned.
        /// </summary>
        public object DefaultAttributeValue {
            get {
                if (IsDefaultAttributePresent) {
                    return this.defaultValueAttribute.Value;
                }
                else {
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns the value of Name property in DataMemberAttribute. If attribute value is not
        /// present, MemberInfo.Name is returned.
        /// </summary>
        public string JsonName {
            get {
                // An empty or null attribute name counts as absent, so the member name is used
                // instead.
                if (this.dataMember != null && !string.IsNullOrEmpty(this.dataMember.Name)) {
                    return this.dataMember.Name;
                }
                else if (this.MemberData != null) {
                    return this.MemberData.Name;
                }
                else {
                    // Empty rather than null, so callers can always use the name without a null
                    // check.
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Returns the value of EmitDefaultValue property in the DataMemberAttribute. If DataMemberAttribute is not
        /// present, false is returned.
        /// </summary>
        public bool EmitDefault {
            get {
                // With no DataMemberAttribute, default values are not written.
                if (this.dataMember == null) {
                    return false;
                }
                else {
                    return this.dataMember.EmitDefaultValue;
                }
            }
        }

        /// <summary>
        /// Returns MemberInfo for this property or member
        /// </summary>
        public System.Reflection.MemberInfo MemberData { get; private set; }

        /// <summary>
        /// Type that declares this member, as passed to the constructor.
        /// </summary>
        public Type ParentType { get; private set; }


        /// <summary>
        /// Returns default value for this member. For example, in Integers, this will be 0 and
        /// in strings it will be null.
        /// </summary>
        public object DefaultValue { get; set; }

        /// <summary>
        /// Gets or sets the CurrentValue of the member.
        /// </summary>
        public object CurrentValue { get; set; }

        /// <summary>
        /// Children properties.  When a data type is defined in a class, 
        /// properties related to parent class are stored as children properties.  
        /// </summary>
        public IList<InterfaceNamespace.IJsonDataMember> Children { get; set; }

        /// <summary>
        /// Not set by the constructor; stays null until assigned.
        /// </summary>
        public Type MemberPropertyDataType { get; set; }

        #endregion
    }
}
