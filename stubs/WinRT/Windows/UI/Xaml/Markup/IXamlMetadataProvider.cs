// Stand-in for Windows.UI.Xaml.Markup.IXamlMetadataProvider (Windows Runtime).
using System;
using Windows.UI.Xaml.Interop;

namespace Windows.UI.Xaml.Markup
{
    public interface IXamlMetadataProvider
    {
        IXamlType GetXamlType(TypeName type);
        IXamlType GetXamlType(string fullName);
        XmlnsDefinition[] GetXmlnsDefinitions();
    }
}
