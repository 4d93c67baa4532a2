/*
 * Supplies default client-specific implementations: a screen that never reports being a monitor,
 * and a client version taken from the version of the assembly that declares the runtime type.
 */
using System;
using System.Reflection;

namespace Nokia.Music.Features.ClientSpecific
{
    public class DefaultScreen : IScreen
    {
        public bool IsMonitor => false;
    }

    public class ClientVersion : IClientVersion
    {
        public string GetClientVersion()
        {
            return new AssemblyName(this.GetType().GetTypeInfo().Assembly.FullName).Version.ToString();
        }
    }
}
