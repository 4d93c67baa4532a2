// Stand-in for Windows.ApplicationModel.Package (Windows Runtime): the running program's package
// (named after the entry assembly, with its version; installed where the program runs from) and the
// other apps InstallationManager lists.
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Windows.Storage;

namespace Windows.ApplicationModel
{
    public sealed class Package
    {
        private static readonly Lazy<Package> current = new Lazy<Package>(CreateCurrent);

        internal Package(PackageId id, string installedPath)
        {
            this.Id = id;
            this.InstalledPath = installedPath;
        }

        public static Package Current
        {
            get { return current.Value; }
        }

        public PackageId Id { get; private set; }

        public StorageFolder InstalledLocation
        {
            get { return new StorageFolder(this.InstalledPath); }
        }

        internal string InstalledPath { get; private set; }

        /// <summary>Starts the app (Windows Phone): no other apps run here, so the launch is written to standard error.</summary>
        public void Launch(string parameters)
        {
            Console.Error.WriteLine("[launcher] app " + this.Id.Name + (string.IsNullOrEmpty(parameters) ? string.Empty : " " + parameters));
        }

        /// <summary>A stable "{GUID}" product id made from an app name.</summary>
        internal static string ProductIdFor(string name)
        {
            var hash = MD5.HashData(Encoding.UTF8.GetBytes(name));
            return new Guid(hash).ToString("B").ToUpperInvariant();
        }

        internal static PackageVersion ToPackageVersion(Version version)
        {
            return new PackageVersion
            {
                Major = (ushort)Math.Max(0, version.Major),
                Minor = (ushort)Math.Max(0, version.Minor),
                Build = (ushort)Math.Max(0, version.Build),
                Revision = (ushort)Math.Max(0, version.Revision),
            };
        }

        private static Package CreateCurrent()
        {
            var entry = Assembly.GetEntryAssembly();
            var name = entry != null ? entry.GetName() : new AssemblyName("App");
            var version = name.Version == null || name.Version == new Version(0, 0, 0, 0) ? new Version(1, 0, 0, 0) : name.Version;
            var id = new PackageId(name.Name, ProductIdFor(name.Name), ToPackageVersion(version), "CN=StandIn");
            return new Package(id, AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
        }
    }
}
