// Stand-in for Windows.UI.Xaml.Documents.BlockCollection. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Documents
{
    public sealed class BlockCollection : PresentationFrameworkCollection<Block>
    {
        internal BlockCollection(DependencyObject owner)
        {
            ItemAdded += block =>
            {
                if (block == null) return;
                if (owner is FrameworkElement element) element.AddInheritanceChild(block);
                else
                {
                    block.InheritanceContextObject = owner;
                    block.RefreshDataContextBindings();
                }
            };
        }
    }
}
