// Stand-in for Windows.UI.Xaml.Controls.RowDefinitionCollection. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Controls
{
    public sealed class RowDefinitionCollection : PresentationFrameworkCollection<RowDefinition>
    {
    }
}
