using System;
using System.Runtime.InteropServices;

namespace Nokia.Graphics.Imaging
{
    /// <summary>
    /// Low level access to buffer data.
    /// </summary>
    [ComImport]
    [Guid("905a0fef-bc53-11df-8c49-001e4fc686da")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IBufferByteAccess
    {
        /// <summary>
        /// Returns the address of the first byte; it stays valid only until the matching release.
        /// </summary>
        void Buffer(out IntPtr value);
    }
}
