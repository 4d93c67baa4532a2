// Stand-in support: the Windows Runtime side of the shared element model (StandIn.Xaml.Core): its text forms of values, its UI
// thread (the window's CoreDispatcher), its binding path rules.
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

        public override bool HasUiAccess => Window.Current.Dispatcher.HasThreadAccess;

        public override void Post(Action action) => Window.Current.Dispatcher.BeginInvoke(action);
    }
}
