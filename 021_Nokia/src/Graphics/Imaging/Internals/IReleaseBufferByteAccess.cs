namespace Nokia.Graphics.Imaging.Internals
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// IReleaseBufferByteAccess | https://msdn.microsoft.com/en-us/library/windows/apps/dn913834.aspx 
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("4ACCE8C4-3A72-4B17-8CFB-771DA0D12AFB")]
    internal interface IReleaseBufferByteAccess
    {
        /// <summary>
        /// Releases the access.
        /// </summary>
        void ReleaseBuffer();
    }
}
