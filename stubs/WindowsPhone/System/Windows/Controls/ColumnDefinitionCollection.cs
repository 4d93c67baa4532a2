// Stand-in for Silverlight's System.Windows.Controls.ColumnDefinitionCollection.
namespace System.Windows.Controls
{
    public sealed class ColumnDefinitionCollection : PresentationFrameworkCollection<ColumnDefinition>
    {
    }
}
