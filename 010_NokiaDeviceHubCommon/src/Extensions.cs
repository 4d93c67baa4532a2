/*
 * Turns a Bluetooth address string into a number. For example, "(11:22:33:44:55:66)" loses its
 * parentheses and colons, giving "112233445566", which is parsed as hex to 0x112233445566. Null,
 * empty, non-hex or over-long input throws inside the try and yields 0, which callers cannot tell
 * apart from a real zero address.
 */
using System;

namespace Nokia.DeviceHub.Common
{    
    public static class Extensions
    {
        private static int HEXADECIMAL_RADIX = 16;
        private static string ADDRESS_PREFIX = "(";
        private static string ADDRESS_SUFFIX = ")";
        private static string ADDRESS_DIVIDER = ":";

        // Converts standard "(11:22:33:44:55:66)" Bluetooth Device Address
        // string to 64bits unsigned integer

        public static ulong ToUlongFromBtAddress(this string str)
        {
            ulong MacAddrULong = 0;
            try
            {
                MacAddrULong = Convert.ToUInt64(RemoveExtraCharactersFromAddressStrng(str), HEXADECIMAL_RADIX);
            }
            catch { }

            return MacAddrULong;
        }

        private static string RemoveExtraCharactersFromAddressStrng(string address)
        {
            return address.Replace(ADDRESS_PREFIX, string.Empty).
                    Replace(ADDRESS_SUFFIX, string.Empty).Replace(ADDRESS_DIVIDER, string.Empty);
        }
    }
}
