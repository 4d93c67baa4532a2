// Stand-in for Windows.Phone.Management.Deployment.InstallationManager (Windows Phone 8.1): the apps
// "installed" on the stand-in phone are read from the JSON file named by the WINRT_PACKAGES
// environment variable, else from InstalledPackages.json beside the program
// ([{"Name": "...", "Version": "1.0.0.0"}, ...]); the running app is always among them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Windows.ApplicationModel;

namespace Windows.Phone.Management.Deployment
{
    public static class InstallationManager
    {
        /// <summary>Environment variable naming the installed-apps file.</summary>
        public const string PackagesVariable = "WINRT_PACKAGES";

        public static IEnumerable<Package> FindPackages()
        {
            var packages = new List<Package> { Package.Current };
            string file = Environment.GetEnvironmentVariable(PackagesVariable);
            if (string.IsNullOrEmpty(file))
            {
                file = Path.Combine(AppContext.BaseDirectory, "InstalledPackages.json");
            }

            if (File.Exists(file))
            {
                var entries = JsonSerializer.Deserialize<List<Entry>>(File.ReadAllText(file)) ?? new List<Entry>();
                foreach (var entry in entries)
                {
                    if (string.IsNullOrEmpty(entry.Name) || entry.Name == Package.Current.Id.Name)
                    {
                        continue;
                    }

                    var version = Package.ToPackageVersion(Version.Parse(entry.Version ?? "1.0.0.0"));
                    string productId = string.IsNullOrEmpty(entry.ProductId) ? Package.ProductIdFor(entry.Name) : entry.ProductId;
                    packages.Add(new Package(new PackageId(entry.Name, productId, version, "CN=StandIn"), Path.GetDirectoryName(Path.GetFullPath(file))));
                }
            }

            return packages;
        }

        private sealed class Entry
        {
            public string Name { get; set; }

            public string ProductId { get; set; }

            public string Version { get; set; }
        }
    }
}
