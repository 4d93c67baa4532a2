// Stand-in for Silverlight's System.Windows.Controls.UIElementCollection (a panel's children; adding one parents it).
namespace System.Windows.Controls
{
    public sealed class UIElementCollection : PresentationFrameworkCollection<UIElement>
    {
        private readonly UIElement _owner;

        internal UIElementCollection(UIElement owner)
        {
            _owner = owner;
            ItemAdded += item => item?.SetVisualParent(_owner);
            ItemRemoved += item =>
            {
                if (item != null && item.VisualParent == _owner) item.SetVisualParent(null);
            };
        }
    }
}
