/*
 * Converts device property values to and from strings for a fixed set of types: bool, Int32,
 * Double, String and DeviceType, plus the names of DevicePropertyType values. The typed overloads
 * do the conversion, while the object and Type overloads dispatch on the exact type and throw
 * ArgumentException for anything else. A lazily built list of defined DevicePropertyType values
 * lets name parsing reject numbers that are not defined members.
 */
namespace Nokia.DeviceHub.Service.Implementation
{
    using Nokia.DeviceHub.Models;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Helper methods for serializing device property values
    /// </summary>
    public class PropertyHelper
    {
        /// <summary>
        /// Cache of every defined DevicePropertyType value, filled on first access and kept for the
        /// lifetime of the type.
        /// </summary>
        private static List<DevicePropertyType> devicePropertyTypeNames;

        private static List<DevicePropertyType> DevicePropertyTypeNames
        {
            get 
            {
                if (devicePropertyTypeNames == null) 
                {
                    devicePropertyTypeNames = new List<DevicePropertyType>();
                    // Each name from GetNames parses back to its own value, so the list holds only
                    // defined values.
                    foreach(string name in Enum.GetNames(typeof(DevicePropertyType)))
                    {
                        DevicePropertyType type;
                        Enum.TryParse(name, out type);
                        devicePropertyTypeNames.Add(type);
                    }
                }
                return PropertyHelper.devicePropertyTypeNames; 
            }
        }

        #region Serialization

        public static String Serialize(Boolean value)
        {
            // Pairs with Deserialize(out Boolean), which treats only "1" as true.
            return (value == false ? "0" : "1");
        }

        public static String Serialize(Int32 value)
        {
            return value.ToString();
        }

        public static String Serialize(Double value)
        {
            // Formatting uses the current culture, and so does Double.Parse in Deserialize. For
            // example, "1,5" written under a comma-decimal culture reads back as 15 under the
            // invariant culture, because the comma is taken as a thousands separator.
            return value.ToString();
        }

        public static String Serialize(String value)
        {
            return value;
        }

        public static String Serialize(DeviceType type) 
        {
            return type.ToString();
        }

        public static String Serialize(object value)
        {
            // Matches the exact runtime type, so a boxed DevicePropertyType or a long throws the
            // ArgumentException below, and a null value throws from GetType.
            Type thisType = value.GetType();
            if (thisType == typeof(Boolean))
            {
                return PropertyHelper.Serialize((Boolean)value);
            }

            if (thisType == typeof(Int32))
            {
                return PropertyHelper.Serialize((Int32)value);
            }

            if (thisType == typeof(Double))
            {
                return PropertyHelper.Serialize((Double)value);
            }

            if (thisType == typeof(String))
            {
                return PropertyHelper.Serialize((String)value);
            }

            if (thisType == typeof(DeviceType))
            {
                return PropertyHelper.Serialize((DeviceType)value);
            }

            throw new ArgumentException("Serialization for " + thisType.ToString() + " not implemented");
        }

        public static string Serialize(DevicePropertyType type)
        {
            return type.ToString();
        }

        #endregion Serialization

        #region Deserialization

        /// <summary>
        /// Method for deserializing a value of type <see cref="DeviceType"/>
        /// </summary>
        /// <param name="serialized">A string containing a serialized value.</param>
        /// <param name="result">Parameter in which to save the deserialized value.</param>
        public static void Deserialize(String serialized, out DeviceType result)
        {
            result = DeviceType.Unknown;
            // Name matching ignores case.
            Enum.TryParse(serialized, true, out result);
        }

        public static void Deserialize(String serialized, out Boolean result)
        {
            // Any other text, including "true", gives false, and so does null.
            result = (serialized == "1");
        }

        public static void Deserialize(String serialized, out Int32 result)
        {
            // Int32.Parse throws FormatException or OverflowException on bad input, and nothing
            // here catches them.
            result = Int32.Parse(serialized);
        }

        public static void Deserialize(String serialized, out Double result)
        {
            result = Double.Parse(serialized);
        }

        public static void Deserialize(String serialized, out String result)
        {
            result = serialized;
        }

        /// <summary>
        /// Enum.TryParse also accepts numeric strings. "999" parses to an undefined value, the
        /// Contains check rejects it, and the method returns false with result left as Unknown.
        /// Names match regardless of case.
        /// </summary>
        public static bool Deserialize(String serialized, out DevicePropertyType result)
        {
            result = DevicePropertyType.Unknown; 
            DevicePropertyType type;
            if (Enum.TryParse(serialized, true, out type))
            {
                if (DevicePropertyTypeNames.Contains(type))
                {
                    result = type;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Dispatches on the requested type, not on the content of the string. Parse errors from
        /// the Int32 and Double overloads pass up to the caller, and the DeviceType branch parses
        /// inline, ignoring case as the typed overload does.
        /// </summary>
        public static void Deserialize(Type valueType, String serialized, out object result)
        {
            if (valueType == typeof(Boolean))
            {
                Boolean deserialized;
                PropertyHelper.Deserialize(serialized, out deserialized);
                result = deserialized;
                return;
            }

            if (valueType == typeof(Int32))
            {
                Int32 deserialized;
                PropertyHelper.Deserialize(serialized, out deserialized);
                result = deserialized;
                return;
            }

            if (valueType == typeof(Double))
            {
                Double deserialized;
                PropertyHelper.Deserialize(serialized, out deserialized);
                result = deserialized;
                return;
            }

            if (valueType == typeof(String))
            {
                String deserialized;
                PropertyHelper.Deserialize(serialized, out deserialized);
                result = deserialized;
                return;
            }

            if (valueType == typeof(DeviceType))
            {
                DeviceType deserialized = DeviceType.Unknown;
                Enum.TryParse(serialized, true, out deserialized);
                result = deserialized;
                return;
            }

            throw new ArgumentException("Serialization for " + valueType.ToString() + " not implemented");

        }

        #endregion Deserialization

        private static String SerializeEnumToInt(object enumValue)
        {
            return ((Int32)enumValue).ToString();
        }
    }
}
