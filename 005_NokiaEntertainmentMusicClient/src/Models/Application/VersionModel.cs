/*
 * Reads the running app package's version from the Windows package identity each time it is
 * accessed, and converts all four parts into a System.Version.
 */
using System;

namespace Nokia.Entertainment.Music.Client.Models.Application
{
    internal sealed class VersionModel : IVersionModel
    {
        public Version PackageVersion
        {
            get
            {
                var package = Windows.ApplicationModel.Package.Current;
                var packageId = package.Id;
                var version = packageId.Version;
                return new Version(version.Major, version.Minor, version.Build, version.Revision);
            }
        }
    }
}
