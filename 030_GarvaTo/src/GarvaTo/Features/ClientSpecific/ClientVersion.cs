/*
 * Returns the version number of the assembly holding this class, as dotted text.
 */
using System;
using System.Reflection;

namespace GarvaTo.Features.ClientSpecific;

public class ClientVersion : IClientVersion
{
    public string GetClientVersion()
    {
        var assemblyName = new AssemblyName(GetType().GetTypeInfo().Assembly.FullName);
        return assemblyName.Version.ToString();
    }
}
