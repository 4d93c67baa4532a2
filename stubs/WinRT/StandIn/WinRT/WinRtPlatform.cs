// Stand-in support: the Windows Runtime side of the shared element model (StandIn.Xaml.Core): its text forms of values, its UI
// thread (the window's CoreDispatcher), its binding path rules, its application, theme and resource files.
using System;
using StandIn.Xaml.Core;
using Windows.UI.Xaml;

namespace StandIn.WinRT
{
    internal sealed class WinRtPlatform : XamlPlatform
    {
        internal static readonly WinRtPlatform Instance = new WinRtPlatform();

        private WinRtPlatform()
        {
        }

        public override bool TryConvertText(string text, Type type, out object value) => WinRtXamlHost.TryConvertText(text, type, out value);

        public override IXamlApplication CurrentApplication => Application.Current;

        public override bool TryGetThemeResource(string key, out object value) => ThemeResources.TryGet(key, out value);

        public override bool ResourceExists(Uri uri) => ResourceLocator.Exists(uri);

        public override IResourceScope LoadResourceDictionary(Uri uri)
        {
            var dictionary = new ResourceDictionary();
            XamlLoader.LoadInto(dictionary, uri);
            return dictionary;
        }

        public override bool HasUiAccess => Window.Current.Dispatcher.HasThreadAccess;

        public override void Post(Action action) => Window.Current.Dispatcher.BeginInvoke(action);
    }
}
