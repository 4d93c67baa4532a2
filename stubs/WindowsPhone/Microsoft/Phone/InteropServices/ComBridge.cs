// Stand-in for Microsoft.Phone.InteropServices.ComBridge (Windows Phone): registers a native COM DLL of the app
// package. This phone runs no native code: registration is recorded, and the app's COM classes are managed
// stand-ins of their own.
using System;
using System.Collections.Generic;

namespace Microsoft.Phone.InteropServices
{
    public static class ComBridge
    {
        private static readonly Dictionary<Guid, string> Registered = new Dictionary<Guid, string>();

        public static void RegisterComDll(string dllName, Guid classId)
        {
            if (string.IsNullOrEmpty(dllName))
            {
                throw new ArgumentNullException("dllName");
            }
            lock (Registered)
            {
                Registered[classId] = dllName;
            }
        }

        public static bool IsRegistered(Guid classId)
        {
            lock (Registered)
            {
                return Registered.ContainsKey(classId);
            }
        }
    }
}
