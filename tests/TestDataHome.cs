// Gives each test assembly its own data folders (isolated store, WinRT app data) for the run, so test projects
// running side by side don't clear or lock each other's stored files.
using System;
using System.IO;
using System.Runtime.CompilerServices;

internal static class TestDataHome
{
    [ModuleInitializer]
    internal static void Initialize()
    {
        string name = typeof(TestDataHome).Assembly.GetName().Name + "-" + Environment.ProcessId;
        string dir = Path.Combine(Path.GetTempPath(), "test-data", name);
        Directory.CreateDirectory(dir);
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", dir);
        if (Environment.GetEnvironmentVariable("WINRT_DATA_DIR") == null)
        {
            Environment.SetEnvironmentVariable("WINRT_DATA_DIR", Path.Combine(dir, "WinRT"));
        }
    }
}
