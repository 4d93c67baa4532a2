// Stand-in support: Application.LoadComponent and XamlReader.Load over the host-neutral reader; the static face both hosts'
// XamlLoader share, with the host's XAML host and resource files.
using System;

namespace StandIn.Xaml.Core
{
    public abstract class XamlLoaderCore<THost> where THost : XamlLoaderCore<THost>, new()
    {
        private static readonly THost Host = new THost();
        private static readonly Lazy<XamlObjectReader> SharedReader = new Lazy<XamlObjectReader>(() => new XamlObjectReader(Host.CreateXamlHost()));

        public static XamlObjectReader Reader => SharedReader.Value;

        /// <summary>The host's side of the reader.</summary>
        protected abstract XamlHost CreateXamlHost();

        /// <summary>The text of the .xaml file a resource URI names (null when absent).</summary>
        protected abstract string ReadText(Uri uri);

        public static void LoadComponent(object component, Uri uri)
        {
            if (component == null) throw new ArgumentNullException(nameof(component));
            string text = Host.ReadText(uri);
            if (text == null)
            {
                throw new XamlLoadException("XAML " + uri + " for " + component.GetType().FullName + " was not found (ship the .xaml next to the build output as <Assembly>/<Path>, or embed it).");
            }
            Reader.Load(text, component, uri.OriginalString);
        }

        /// <summary>Loads a resource dictionary's .xaml into the given dictionary (the host's ResourceDictionary).</summary>
        public static void LoadInto(object dictionary, Uri uri)
        {
            string text = Host.ReadText(uri) ?? throw new XamlLoadException("Resource dictionary " + uri + " was not found.");
            Reader.Load(text, dictionary, uri.OriginalString);
        }

        public static object Load(string xaml) => Reader.Load(xaml, null, "XamlReader.Load");
    }
}
