/*
 * Declares a COM interface for asking whether a trace level is enabled and for sending a trace
 * message at that level, along with the levels themselves.
 */
namespace Nokia.Graphics.Imaging.Internals
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Each value is a separate bit, and it crosses to COM as a four-byte unsigned integer.
    /// </summary>
    internal enum InternalDiagnosticsTraceFlag
    {
        Critical = 1,
        Lifetime = 2,
        Operation = 4,
        Hint = 8,
        Verbose = 16
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("09A82207-D4F8-46BF-952A-AEEAC385AA49")]
    internal interface IInternalDiagnostics
    {
        bool IsTracingEnabled(
            [MarshalAs(UnmanagedType.U4)] InternalDiagnosticsTraceFlag flag);
        void TraceMessage(
            [MarshalAs(UnmanagedType.U4)] InternalDiagnosticsTraceFlag flag,
            [MarshalAs(UnmanagedType.HString)] string message);
    }
}
