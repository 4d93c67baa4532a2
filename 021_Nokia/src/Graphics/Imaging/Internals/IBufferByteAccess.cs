namespace Nokia.Graphics.Imaging.Internals
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// IBufferByteAccess | https://msdn.microsoft.com/en-us/library/windows/apps/windows.storage.streams.ibufferbyteaccess.aspx 
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("905a0fef-bc53-11df-8c49-001e4fc686da")]
    internal interface IBufferByteAccess
    {
        /// <summary>
        /// Gets the pointer of managed buffer.
        /// </summary>
        System.IntPtr Buffer { get; }
    }
}
