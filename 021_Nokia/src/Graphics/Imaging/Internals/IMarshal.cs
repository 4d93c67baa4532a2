/*
 * Declares the COM standard-marshaling interface so that managed code can call it through a raw
 * COM pointer. Because it derives from IUnknown, its methods map to vtable slots in declaration
 * order.
 */
namespace Nokia.Graphics.Imaging.Internals
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// IMarshal | https://msdn.microsoft.com/en-us/library/ms687045(VS.85).aspx
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("00000003-0000-0000-c000-000000000046")]
    internal interface IMarshal
    {
        /// <summary>
        /// Keep these six methods in this order, since reordering them would call the wrong vtable
        /// slot.
        /// </summary>
        void GetUnmarshalClass(ref Guid riid, IntPtr pv, UInt32 dwDestContext, IntPtr pvDestContext, UInt32 mshlFlags, ref Guid pCid);
        void GetMarshalSizeMax(ref Guid riid, IntPtr pv, UInt32 dwDestContext, IntPtr pvDestContext, UInt32 mshlflags, [Out] out UInt32 pSize);
        void MarshalInterface(IntPtr pStm, ref Guid riid, IntPtr pv, UInt32 dwDestContext, IntPtr pvDestContext, UInt32 mshlflags);
        void UnmarshalInterface(IntPtr pStm, ref Guid riid, [Out] out IntPtr ppv);
        void ReleaseMarshalData(IntPtr pStm);
        void DisconnectObject(UInt32 dwReserved);
    }
}
