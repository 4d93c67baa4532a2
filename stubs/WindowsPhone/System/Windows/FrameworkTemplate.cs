// Stand-in for Silverlight's System.Windows.FrameworkTemplate (XAML content built anew for each use).
namespace System.Windows
{
    public abstract class FrameworkTemplate : DependencyObject, StandIn.Xaml.Core.IXamlTemplate
    {
        /// <summary>The template's XAML content, set by the XAML reader.</summary>
        internal StandIn.Xaml.XamlTemplateContent Content { get; set; }

        StandIn.Xaml.XamlTemplateContent StandIn.Xaml.Core.IXamlTemplate.Content { set => Content = value; }

        object StandIn.Xaml.Core.IXamlTemplate.CreateContent() => CreateContent();

        /// <summary>Content made in code (the stand-in's own default templates).</summary>
        internal Func<DependencyObject> Factory { get; set; }

        /// <summary>Builds a copy of the content (null for an empty template).</summary>
        internal DependencyObject CreateContent()
        {
            return Factory != null ? Factory() : Content?.Create() as DependencyObject;
        }
    }
}
