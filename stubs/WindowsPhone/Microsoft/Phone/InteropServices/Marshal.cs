// Stand-in for Microsoft.Phone.InteropServices.Marshal (Windows Phone): hands on to the .NET Marshal.
using System;

namespace Microsoft.Phone.InteropServices
{
    public static class Marshal
    {
        public static void Copy(IntPtr source, byte[] destination, int startIndex, int length)
        {
            System.Runtime.InteropServices.Marshal.Copy(source, destination, startIndex, length);
        }

        public static void Copy(byte[] source, int startIndex, IntPtr destination, int length)
        {
            System.Runtime.InteropServices.Marshal.Copy(source, startIndex, destination, length);
        }
    }
}
