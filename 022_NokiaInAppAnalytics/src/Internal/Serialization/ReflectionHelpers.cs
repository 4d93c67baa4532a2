using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace Nokia.InAppAnalytics.Internal.Serialization
{
    /// <summary>
    /// Set of reflection helpers which are shared across different serializers
    /// </summary>
    internal static class ReflectionHelpers
    {
        /// <summary>
        /// Returns whether given type is one of primitives (.NET Primitives), DateTime or String or any type which extends primitive
        /// </summary>
        public static bool IsPrimitive(Type type){
           
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }

            // Nullable types are tested by their underlying type, so int? and DateTime? count as
            // primitives just like int and DateTime.
            Type nullableType = Nullable.GetUnderlyingType(type) ?? type;

            // Decimal is not a .NET primitive and is not matched here; string and DateTime are
            // added explicitly because IsPrimitive is false for both.
            return nullableType.IsPrimitive ||
                   typeof(string).IsAssignableFrom(nullableType) ||
                   typeof(System.DateTime).IsAssignableFrom(nullableType);
        }

        /// <summary>
        /// Returns whether given type is an Enumerator type or any type which extends Enum
        /// </summary>
        public static bool IsEnumerator(Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }
            return typeof(System.Enum).IsAssignableFrom(type);
        }

        /// <summary>
        /// Returns whether given type is a DataContract
        /// </summary>
        public static bool IsDataContract(Type objType)
        {
            if (objType == null)
            {
                throw new ArgumentNullException("objType");
            }

            // Only attributes declared on the type itself are checked, so a class whose base alone
            // carries DataContract is not treated as a data contract.
            object[] attributes = objType.GetCustomAttributes(typeof(DataContractAttribute), false);
            if (attributes != null && attributes.Length == 1)
            {
                return true;
            }
            return false;
        }

        public static IList<T> GetCustomAttributes<T>(Type objectType)
        {
            if (objectType == null)
            {
                throw new ArgumentNullException("objectType");
            }

            // Inherited attributes are ignored here as well; the result is empty, never null, when
            // the type has no attribute of type T.
            object[] attributes = objectType.GetCustomAttributes(typeof(T), false);
            List<T> res = new List<T>();
            if (attributes == null)
            {
                return res;
            }

            // The cast throws if an attribute is not a T, which cannot happen since the lookup
            // filtered by typeof(T).
            return attributes.Select(obj => ((T) obj)).ToList();
        }

        /// <summary>
        /// Returns properties list for given type
        /// </summary>
        /// <remarks>
        /// You can add additional filters in order to get desired properties
        /// </remarks>
        public static List<PropertyInfo> GetDataMemberProperties(Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }

            // Only public instance properties are listed, and inherited DataMember attributes
            // count because GetCustomAttributes is called with true.
            return type.GetProperties().Where(property => property.GetCustomAttributes(true).Where(x => x is DataMemberAttribute).Count() > 0).ToList();
        }
    }
}
