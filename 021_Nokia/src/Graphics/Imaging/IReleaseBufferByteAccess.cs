using System;
using System.Runtime.InteropServices;

namespace Nokia.Graphics.Imaging
{
    /// <summary>
    /// Low level access to buffer data.
    /// </summary>
    [ComImport]
    [Guid("4ACCE8C4-3A72-4B17-8CFB-771DA0D12AFB")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IReleaseBufferByteAccess
    {
        /// <summary>
        /// Ends one access obtained through IBufferByteAccess.Buffer.
        /// </summary>
        void ReleaseBuffer();
    }
}
