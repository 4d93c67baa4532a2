// Stand-in support: a template of either host (FrameworkTemplate), whose XAML content the reader keeps to build anew for each use.
namespace StandIn.Xaml.Core
{
    public interface IXamlTemplate
    {
        XamlTemplateContent Content { set; }

        /// <summary>Builds a copy of the content (null for an empty template).</summary>
        object CreateContent();
    }
}
