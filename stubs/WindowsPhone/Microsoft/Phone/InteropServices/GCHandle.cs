// Stand-in for Microsoft.Phone.InteropServices.GCHandle (Windows Phone): hands on to the .NET GCHandle.
using System;
using System.Runtime.InteropServices;

namespace Microsoft.Phone.InteropServices
{
    public struct GCHandle
    {
        private System.Runtime.InteropServices.GCHandle _handle;

        private GCHandle(System.Runtime.InteropServices.GCHandle handle)
        {
            _handle = handle;
        }

        public static GCHandle Alloc(object value, GCHandleType type)
        {
            return new GCHandle(System.Runtime.InteropServices.GCHandle.Alloc(value, type));
        }

        public bool IsAllocated { get { return _handle.IsAllocated; } }

        public object Target { get { return _handle.Target; } }

        public IntPtr AddrOfPinnedObject()
        {
            return _handle.AddrOfPinnedObject();
        }

        public void Free()
        {
            _handle.Free();
        }
    }
}
