// Stand-in support: the phone's side of the shared element model (StandIn.Xaml.Core): its text forms of values, its UI thread
// (Deployment.Current.Dispatcher), its binding path rules, its application, theme and resource files.
using System;
using System.Windows;
using StandIn.Xaml.Core;

namespace StandIn.WindowsPhone
{
    internal sealed class PhonePlatform : XamlPlatform
    {
        internal static readonly PhonePlatform Instance = new PhonePlatform();

        private PhonePlatform()
        {
        }

        public override bool TryConvertText(string text, Type type, out object value) => PhoneXamlHost.TryConvertText(text, type, out value);

        public override bool PathsIncludeStatic => true;

        public override IXamlApplication CurrentApplication => Application.Current;

        public override bool TryGetThemeResource(string key, out object value) => ThemeResources.TryGet(key, out value);

        public override bool ResourceExists(Uri uri) => ResourceLocator.Exists(uri);

        public override IResourceScope LoadResourceDictionary(Uri uri)
        {
            var dictionary = new ResourceDictionary();
            XamlLoader.LoadInto(dictionary, uri);
            return dictionary;
        }

        public override bool HasUiAccess => Deployment.Current.Dispatcher.CheckAccess();

        public override void Post(Action action) => Deployment.Current.Dispatcher.BeginInvoke(action);
    }
}
