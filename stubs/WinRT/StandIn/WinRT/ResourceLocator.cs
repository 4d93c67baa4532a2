// Stand-in support: finds the files an app URI names ("ms-appx:///Path", "ms-appx:///Library/Path", "ms-appdata:///local/Path",
// "/Path"): files shipped next to the build output (Content/Assembly/Path, Assembly/Path or Path, any letter case, as Windows
// ignores case), embedded resources, extra search roots (the shared StandIn.Xaml.Core.ResourceLocatorCore).
using System;
using StandIn.Xaml.Core;
using Windows.UI.Xaml;

namespace StandIn.WinRT
{
    public sealed class ResourceLocator : ResourceLocatorCore<ResourceLocator>
    {
        protected override object CurrentApplication() => Application.Current;

        protected override string HostFile(Uri uri) =>
            uri.IsAbsoluteUri && uri.Scheme == "ms-appdata" ? global::Windows.Storage.StoragePaths.FromAppUri(uri) : null;
    }
}
