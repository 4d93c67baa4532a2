/*
 * Returns property values unchanged except for the Bluetooth name, which is cut to at most 24
 * bytes of UTF-8 without splitting a character.
 */
using System;
using System.Text;
using Nokia.DeviceHub.Service.Implementation;
using Nokia.DeviceHub.Common;



namespace Nokia.DeviceHub.Service.Implementation
{
    public class PropertyValidator : IPropertyValueValidator
    {
        private const int MAX_BYTES_BLUETOOTH_NAME = 24;
        public string Validate(string type, string intendedValue)
        {

            DevicePropertyType propertyType = DevicePropertyType.Unknown;           

            // The type name must match the enum member's case exactly, because TryParse is called
            // without ignoreCase.
            if (Enum.TryParse(type, out propertyType) && propertyType == DevicePropertyType.BlueToothName)
            {
                return ValidateBluetoothName(intendedValue);
            }

            return intendedValue;
        }

        private string ValidateBluetoothName(string intendedValue)
        {
            return ToUTF8(intendedValue);
        }

        private string ToUTF8 (string name)
        {
            int current = 0;
            string nameValidatedUTF8 = String.Empty;

            foreach (char c in name)
            {
                Byte[] cByte = Encoding.UTF8.GetBytes(new char[] { c });

                // Example: each "ä" takes 2 bytes, so after twelve of them the total is 24. A
                // thirteenth would reach 26, so the loop stops there.
                if( current + cByte.Length > MAX_BYTES_BLUETOOTH_NAME )
                {
                    break;  
                }

                nameValidatedUTF8 += c;
                current += cByte.Length;
            }
            return nameValidatedUTF8;
        }
    }
}
