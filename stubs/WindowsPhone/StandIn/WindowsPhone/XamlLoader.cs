// Stand-in support: Application.LoadComponent and XamlReader.Load over the host-neutral reader with the phone's XAML host.
using System;
using StandIn.Xaml;

namespace StandIn.WindowsPhone
{
    public static class XamlLoader
    {
        private static readonly Lazy<XamlObjectReader> SharedReader = new Lazy<XamlObjectReader>(() => new XamlObjectReader(new PhoneXamlHost()));

        public static XamlObjectReader Reader => SharedReader.Value;

        public static void LoadComponent(object component, Uri uri)
        {
            if (component == null) throw new ArgumentNullException(nameof(component));
            string text = ResourceLocator.ReadText(uri);
            if (text == null)
            {
                throw new XamlLoadException("XAML " + uri + " for " + component.GetType().FullName + " was not found (ship the .xaml next to the build output as <Assembly>/<Path>, or embed it).");
            }
            Reader.Load(text, component, uri.OriginalString);
        }

        public static void LoadInto(System.Windows.ResourceDictionary dictionary, Uri uri)
        {
            string text = ResourceLocator.ReadText(uri) ?? throw new XamlLoadException("Resource dictionary " + uri + " was not found.");
            Reader.Load(text, dictionary, uri.OriginalString);
        }

        public static object Load(string xaml) => Reader.Load(xaml, null, "XamlReader.Load");
    }
}
