// Stand-in for Silverlight's System.Windows.Documents.BlockCollection.
namespace System.Windows.Documents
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
