// Stand-in for Windows.UI.Xaml.Controls.ColumnDefinitionCollection. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Controls
{
    public sealed class ColumnDefinitionCollection : PresentationFrameworkCollection<ColumnDefinition>
    {
    }
}
