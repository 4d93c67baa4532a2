// Stand-in support: Application.LoadComponent and XamlReader.Load over the host-neutral reader with the Windows Runtime XAML host (the
// shared StandIn.Xaml.Core.XamlLoaderCore).
using System;
using StandIn.Xaml;
using StandIn.Xaml.Core;

namespace StandIn.WinRT
{
    public sealed class XamlLoader : XamlLoaderCore<XamlLoader>
    {
        protected override XamlHost CreateXamlHost() => new WinRtXamlHost();

        protected override string ReadText(Uri uri) => ResourceLocator.ReadText(uri);
    }
}
