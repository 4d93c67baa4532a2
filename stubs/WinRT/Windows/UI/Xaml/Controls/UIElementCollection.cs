// Stand-in for Windows.UI.Xaml.Controls.UIElementCollection (Windows Runtime) (a panel's children; adding one parents it).
using System;
namespace Windows.UI.Xaml.Controls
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
