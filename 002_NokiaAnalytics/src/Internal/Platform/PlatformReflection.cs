/*
 * Answers reflection questions about types and members for the analytics serialization code. Each
 * method checks its arguments for null and then hands the work to System.Reflection.
 * IsNACPrimitive counts strings, DateTime and their nullable forms as primitive alongside the CLR
 * primitives, while IsPrimitive uses only the CLR flag. IsDataContract and the generic
 * GetCustomAttributes both go through GetCustomAttributes on the type, and GetDataMemberProperties
 * picks out properties tagged with DataMemberAttribute. No state is kept, so the methods can be
 * called in any order.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using NokiaAnalyticsNative;

namespace Nokia.Analytics.Internal.Platform
{
    internal static class PlatformReflection
    {
        public static bool IsNACPrimitive(Type type)
        {
            if (type == null)
                throw new ArgumentNullException("type");

            // Unwraps Nullable<T> so that int? is judged as int; for a non-nullable type
            // GetUnderlyingType returns null and the type itself is used.
            Type nonNullableType = Nullable.GetUnderlyingType(type) ?? type;
            // CLR primitives exclude string and DateTime, so both are added here; for example
            // DateTime? unwraps to DateTime and returns true, while decimal, which is not a CLR
            // primitive, returns false.
            return nonNullableType.IsPrimitive || (typeof(string)
                .IsAssignableFrom(nonNullableType) || typeof(DateTime).IsAssignableFrom(nonNullableType));
        }

        public static bool IsGenericType(Type type)
        {
            if (type == null)
                throw new ArgumentNullException("type");
            
            return type.IsGenericType;
        }

        public static bool IsPrimitive(Type type)
        {
            if (type == null)
                throw new ArgumentNullException("type");

            return type.IsPrimitive;
        }

        public static bool IsValueType(Type type)
        {
            if (type == null)
                throw new ArgumentNullException("type");

            return type.IsValueType;
        }

        public static MemberTypes GetMemberType(MemberInfo mInfo)
        {
            if (mInfo == null)
                throw new ArgumentNullException("mInfo");

            return mInfo.MemberType;
        }

        public static MemberInfo[] GetMembers(Type type)
        {
            if (type == null)
                throw new ArgumentNullException("type");

            return type.GetMembers();
        }

        public static MemberInfo[] GetMembers(Type type, BindingFlags flags)
        {
            if (type == null)
                throw new ArgumentNullException("type");

            return type.GetMembers(flags);
        }

        public static PropertyInfo GetProperty(Type type, string propertyName)
        {
            if (type == null)
                throw new ArgumentNullException("type");

            if (string.IsNullOrEmpty(propertyName))
                throw new ArgumentNullException("propertyName");

            return type.GetProperty(propertyName);
        }

        public static object GetPropertyValue(object parent, PropertyInfo prop)
        {
            if (parent == null)
                throw new ArgumentNullException("parent");

            if (prop == null)
                throw new ArgumentNullException("prop");

            // No index arguments are passed, so only non-indexed properties can be read this way;
            // an exception thrown by the getter reaches the caller wrapped in a
            // TargetInvocationException.
            return prop.GetValue(parent, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, null, null);
        }
        
        public static bool IsEnumerator(Type type)
        {
            if (type == null)
                throw new ArgumentNullException("type");

            // Tests whether the type derives from System.Enum, so it returns true for any enum
            // type and for System.Enum itself.
            return IsTypeAssignableFrom(typeof(Enum), type);
        }

        public static bool IsDataContract(Type objType)
        {
            if (objType == null)
                throw new ArgumentNullException("objType");

            // Only attributes declared directly on the type are checked, because inherited is
            // false.
            object[] attrs = GetCustomAttributes(objType, typeof(DataContractAttribute), false);            
            // True only when exactly one DataContractAttribute is found; zero found gives false.
            return (attrs != null && attrs.Length == 1);
        }

        public static bool IsClass(Type objType)
        {
            if (objType == null)
                throw new ArgumentNullException("objType");

            return objType.IsClass;
        }

        public static Type[] GetGenericArgumentFromType(Type objectType)
        {
            if (objectType == null)
                throw new ArgumentNullException("objectType");

            Type[] types = null;
            types = objectType.GetGenericArguments();
            return types;            
        }

        public static bool IsTypeAssignableFrom(Type baseType, Type assignableFromType)
        {
            if (baseType == null)
                throw new ArgumentNullException("baseType");

            if (assignableFromType == null)
                throw new ArgumentNullException("assignableFromType");

            return baseType.IsAssignableFrom(assignableFromType);
        }

        public static object[] GetMemberInfoCustomAttributes(MemberInfo mInfo
                                                            , Type attributeType
                                                            , bool inherited)
        {
            if (mInfo == null)
                throw new ArgumentNullException("mInfo");

            if (attributeType == null)
                throw new ArgumentNullException("attributeType");

            object[] attrs = null;
            attrs = mInfo.GetCustomAttributes(attributeType, inherited);
            return attrs;
        }

        public static object[] GetCustomAttributes(Type objectType
                                                , Type attributeType
                                                , bool inherited)
        {
            if (objectType == null)
                throw new ArgumentNullException("objectType");

            if (attributeType == null)
                throw new ArgumentNullException("attributeType");

            object[] attrs = null;
            attrs =  objectType.GetCustomAttributes(attributeType, inherited);
            return attrs;
        }

        public static IList<T> GetCustomAttributes<T>(Type objectType)
        {
            if (objectType == null)
                throw new ArgumentNullException("objectType");

            // Looks up attributes of type T declared on the type itself, not inherited ones.
            object[] attributes = GetCustomAttributes(objectType, typeof(T), false);
            List<T> resultAttributes = new List<T>();
            if (attributes == null)
                return resultAttributes;

            // Each attribute is cast to T, which succeeds because the lookup was filtered by
            // typeof(T); the result is a new list the caller may change.
            return attributes.Select(obj => (T)obj).ToList();
        }

        public static List<PropertyInfo> GetDataMemberProperties(Type type)
        {
            if (type == null)
                throw new ArgumentNullException("type");

            // GetProperties without flags returns public instance and static properties; a
            // property is kept when it carries a DataMemberAttribute, including one inherited from
            // a base declaration, since inherit is true.
            return type.GetProperties().Where(property => property.GetCustomAttributes(true).Where(x => x is DataMemberAttribute).Count() > 0).ToList();
        }
    }
}
