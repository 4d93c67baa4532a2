// Stand-in for Windows.UI.Xaml.Controls.ItemContainerGenerator (Windows Runtime) (item <-> container look-ups).
using System;
namespace Windows.UI.Xaml.Controls
{
    public sealed class ItemContainerGenerator
    {
        private readonly ItemsControl _owner;

        internal ItemContainerGenerator(ItemsControl owner)
        {
            _owner = owner;
        }

        public DependencyObject ContainerFromIndex(int index)
        {
            var containers = _owner.Containers;
            return index >= 0 && index < containers.Count ? containers[index] : null;
        }

        public DependencyObject ContainerFromItem(object item)
        {
            int index = _owner.Items.IndexOf(item);
            return ContainerFromIndex(index);
        }

        public int IndexFromContainer(DependencyObject container) => _owner.Containers.IndexOf(container as UIElement);

        public object ItemFromContainer(DependencyObject container)
        {
            int index = IndexFromContainer(container);
            return index >= 0 && index < _owner.Items.Count ? _owner.Items[index] : DependencyProperty.UnsetValue;
        }
    }
}
