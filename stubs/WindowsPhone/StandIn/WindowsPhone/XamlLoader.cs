// Stand-in support: Application.LoadComponent and XamlReader.Load over the host-neutral reader with the phone's XAML host (the
// shared StandIn.Xaml.Core.XamlLoaderCore).
using System;
using StandIn.Xaml;
using StandIn.Xaml.Core;

namespace StandIn.WindowsPhone
{
    public sealed class XamlLoader : XamlLoaderCore<XamlLoader>
    {
        protected override XamlHost CreateXamlHost() => new PhoneXamlHost();

        protected override string ReadText(Uri uri) => ResourceLocator.ReadText(uri);
    }
}
