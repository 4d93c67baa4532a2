// The app's version, as its WMAppManifest.xml names it (VersionModel, the update check, analytics and feedback read it).
using System.Reflection;

[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
