/*
 * Converts a Bluetooth address string to a 64-bit number; unparsable or null input yields 0.
 */
using System;

namespace Nokia.DeviceHub.BackgroundBLEDevices
{
    public static class Extensions
    {
        public static UInt64 ToUlongFromBtAddress(this string str)
        {
            UInt64 nAddress = 0;

            try
            {
                // Strips colons and parentheses, then parses the rest as hex: "(0A:1B)" gives
                // 0x0A1B.
                nAddress = Convert.ToUInt64(str.Replace(":", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty), 16);
            }
            catch
            {
                
            }
            return nAddress;
        }
    }
}
