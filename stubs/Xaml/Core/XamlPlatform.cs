// Stand-in support: what the shared element model (StandIn.Xaml.Core) asks of a UI host (Windows Phone, WinRT stand-in):
// its text forms of values, its UI thread, its binding path rules, its application, theme and resource files.
using System;

namespace StandIn.Xaml.Core
{
    public abstract class XamlPlatform
    {
        private PathWalker _paths;
        private DefaultStyles _defaultStyles;

        /// <summary>The host's text forms of its value types (brushes, thickness, colors...); false when the host has none for the type.</summary>
        public abstract bool TryConvertText(string text, Type type, out object value);

        /// <summary>Whether binding paths also reach static CLR properties.</summary>
        public virtual bool PathsIncludeStatic => false;

        /// <summary>True on the host's UI thread.</summary>
        public abstract bool HasUiAccess { get; }

        /// <summary>Queues work on the host's UI thread.</summary>
        public abstract void Post(Action action);

        /// <summary>The running application (Application.Current), null before there is one.</summary>
        public abstract IXamlApplication CurrentApplication { get; }

        /// <summary>The host's built-in theme resources.</summary>
        public abstract bool TryGetThemeResource(string key, out object value);

        /// <summary>Whether a file the resource URI names ships with the build.</summary>
        public abstract bool ResourceExists(Uri uri);

        /// <summary>A new resource dictionary of the host loaded from the .xaml the URI names.</summary>
        public abstract IResourceScope LoadResourceDictionary(Uri uri);

        /// <summary>Controls' default styles (application resources, Themes/Generic.xaml).</summary>
        internal DefaultStyles DefaultStyles => _defaultStyles ??= new DefaultStyles(this);

        /// <summary>Binding and animation paths ("A.B[0].C") over this host's objects.</summary>
        public PathWalker Paths => _paths ??= new PathWalker(this);

        /// <summary>Converts a value the way bindings and XAML do on this host.</summary>
        public object ConvertTo(object value, Type type) => TypeConversion.ConvertTo(value, type, this);
    }
}
