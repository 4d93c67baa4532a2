/*
 * Builds a version string from this assembly's version and the platform's unique device
 * identifier, with fixed unknown placeholders between them.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Nokia.Noa.Sdk.Utilities
{
    internal static class DeviceInfo
    {
        internal static string GetDeviceVersionDetails()
        {
            StringBuilder builder = new StringBuilder();

            Assembly asm = typeof(DeviceInfo).GetTypeInfo().Assembly;
            string userAgentVersion = asm.GetName().Version.ToString(3);
            builder.Append("Windows/" + userAgentVersion + "[unknown unknown/unknown/" + PlatformServices.GetUniqueDeviceIdentifier() + "]");

            return builder.ToString();
        }
    }
}
