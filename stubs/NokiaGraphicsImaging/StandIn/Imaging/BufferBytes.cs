// Part of the imaging SDK stand-in: reads and writes the bytes of a buffer, whether it is the Windows Runtime
// stand-in's own buffer or one that hands out a pointer to its memory (IBufferByteAccess, as the SDK's array buffers do;
// IReleaseBufferByteAccess then ends the access).
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Storage.Streams;

namespace StandIn.Imaging
{
    public static class BufferBytes
    {
        public static byte[] Read(IBuffer buffer)
        {
            byte[] result = null;
            if (WithPointer(buffer, pointer =>
            {
                result = new byte[buffer.Length];
                Marshal.Copy(pointer, result, 0, result.Length);
            }))
            {
                return result;
            }

            return buffer.ToArray();
        }

        public static void Write(byte[] bytes, IBuffer buffer)
        {
            int count = (int)Math.Min(bytes.Length, buffer.Capacity);
            if (WithPointer(buffer, pointer => Marshal.Copy(bytes, 0, pointer, count)))
            {
                buffer.Length = (uint)count;
                return;
            }

            bytes.CopyTo(0, buffer, 0, count);
        }

        private static bool WithPointer(IBuffer buffer, Action<IntPtr> use)
        {
            var type = buffer.GetType();
            var access = type.GetInterfaces().FirstOrDefault(i => i.Name == "IBufferByteAccess");
            if (access == null)
            {
                return false;
            }

            var map = type.GetInterfaceMap(access);
            var args = new object[] { IntPtr.Zero };
            map.TargetMethods[0].Invoke(buffer, args);
            var pointer = (IntPtr)args[0];
            try
            {
                use(pointer);
            }
            finally
            {
                var release = type.GetInterfaces().FirstOrDefault(i => i.Name == "IReleaseBufferByteAccess");
                if (release != null)
                {
                    foreach (var method in type.GetInterfaceMap(release).TargetMethods)
                    {
                        method.Invoke(buffer, new object[method.GetParameters().Length]);
                    }
                }
            }

            return true;
        }
    }
}
