// Stand-in for Silverlight's System.Windows.Controls.RowDefinitionCollection.
namespace System.Windows.Controls
{
    public sealed class RowDefinitionCollection : PresentationFrameworkCollection<RowDefinition>
    {
    }
}
