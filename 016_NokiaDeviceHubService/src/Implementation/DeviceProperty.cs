/*
 * Maps a DevicePropertyType to the CLR type of its value and converts values to and from strings.
 * The constructor picks string, int or bool from the property type and throws for any type it does
 * not list. The instance Deserialize parses by that chosen type and stores the result in Value;
 * Serialize turns Value back into text with ToString. DeviceRegistryHelper builds one before each
 * registry write so it can skip read-only properties.
 */
using System;
using Nokia.DeviceHub.Service;

namespace Nokia.DeviceHub.Service.Implementation
{
    /// <summary>
    /// Base class for all property types
    /// </summary>
    public class DeviceProperty
    {
        /// <summary>
        /// Only IsProtocolConnected is read-only; every property type the constructor accepts is
        /// otherwise ReadWrite.
        /// </summary>
        public enum RWAccess
        {
            ReadOnly = 0,
            ReadWrite = 1,
        };

        private DevicePropertyType type;

        /// <summary>
        /// Set once by the constructor and used by the instance Deserialize to choose a parser.
        /// </summary>
        public readonly Type ValueType;
        public readonly bool SetToRegistry;
        public readonly bool SetToDevice;
        public readonly bool SetToIsolatedStorage = false;

        public DeviceProperty(DevicePropertyType valueType)
        {
            this.type = valueType;

            switch (valueType)
            {
                // Names, locations, nicknames, ids and types are kept as raw text.
                case DevicePropertyType.DeviceType:
                case DevicePropertyType.DeviceName:
                case DevicePropertyType.BlueToothName:
                case DevicePropertyType.LastFoundAt:
                case DevicePropertyType.LastDisconntedAt:
                case DevicePropertyType.NickName:
                case DevicePropertyType.Guid:
                case DevicePropertyType.Type:
                    this.ValueType = typeof(string);
                    break;

                // Battery level, times, class of device and connection status parse as integers.
                case DevicePropertyType.BatteryLevel:
                case DevicePropertyType.TalkTime:
                case DevicePropertyType.PlayBackTime:
                case DevicePropertyType.ClassOfDevice:                
                case DevicePropertyType.ConnectionStatus:
                    this.ValueType = typeof(int);
                    break;

                // Flags use "1" for true; see the bool Deserialize.
                case DevicePropertyType.IsProtocolConnected:
                case DevicePropertyType.IsNokia:
                case DevicePropertyType.IsConnected:
                    this.ValueType = typeof(bool);
                    break;

                // Any type not listed, including Unknown, throws, so SetDevPropToReg also fails
                // for those types.
                default:
                    throw new Exception("Not recognized property type");
            }
        }

        /// <summary>
        /// Untyped; after the instance Deserialize it holds a boxed string, int or bool matching
        /// ValueType.
        /// </summary>
        public object Value { get; set; }

        public RWAccess PropertyAccess
        {
            get
            {
                if (type == DevicePropertyType.IsProtocolConnected)
                    return RWAccess.ReadOnly;
                return RWAccess.ReadWrite;
            }
        }
 
        #region Serialization
        /// <summary>
        /// Deserializes a string to a base type
        /// </summary>
        /// <param name="serialized">An earlier serialized value in string format</param>
        /// <param name="result">a deserialized value of type out bool</param>
        public static void Deserialize(string serialized, out bool result)
        {
            // Only exactly "1" gives true; "0", "true", an empty string and null all give false.
            result = serialized == "1" ? true : false;
        }

        /// <summary>
        /// Deserializes a string to a base type
        /// </summary>
        /// <param name="serialized">An earlier serialized value in string format</param>
        /// <param name="result">a deserialized value</param>
        public static void Deserialize(string serialized, out int result)
        {
            // int.Parse uses the current culture and throws on non-numeric or null input.
            result = int.Parse(serialized);
        }
        public static void Deserialize(string serialized, out double result)
        {
            // Parsed with the current culture, so the decimal separator depends on the thread's
            // culture.
            result = double.Parse(serialized);
        }
        public static void Deserialize(string serialized, out string result)
        {
            result = serialized;
        }
        /// <summary>
        /// Example: for BatteryLevel, "80" is parsed as int and Value becomes a boxed 80.
        /// </summary>
        public void Deserialize(string serialized)
        {
            object value;
            this.Deserialize(this.ValueType, serialized, out value);
            this.Value = value;
        }
        /// <summary>
        /// Serializes the current property type to a string representation
        /// </summary>
        public string Serialize()
        {
            // A null Value serializes as an empty string rather than throwing.
            if (this.Value == null)
                return string.Empty;
            return this.Value.ToString();
        }
        /// <summary>
        /// Dispatches to the typed overloads; a type outside bool, int, double and string throws
        /// ArgumentException.
        /// </summary>
        private void Deserialize(Type valueType, string serialized, out object result)
        {
            if (valueType == typeof(bool))
            {
                bool boolResult;
                Deserialize(serialized, out boolResult);
                result = boolResult;
            }
            else if (valueType == typeof(int))
            {
                int intResult;
                Deserialize(serialized, out intResult);
                result = intResult;
            }
            else if (valueType == typeof(double))
            {
                double doubleResult;
                Deserialize(serialized, out doubleResult);
                result = doubleResult;
            }
            else if (valueType == typeof(string))
            {
                string stringResult;
                Deserialize(serialized, out stringResult);
                result = stringResult;
            }
            else
                throw new ArgumentException("Serialization for " + valueType.ToString() + " not implemented");
        }
        #endregion

    }
}
