// Stand-in support: the items part both hosts' ItemsControl share: Items follow ItemsSource (and its collection changes, on the
// UI thread), and one container per item is made, prepared by the control and joined to it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace StandIn.Xaml.Core
{
    public sealed class ItemsHost<TElement> where TElement : ObjectCore
    {
        private readonly ObjectCore _owner;
        private readonly ElementCollection<object> _items;
        private readonly Func<object, bool> _isItemItsOwnContainer;
        private readonly Func<object> _newContainer;
        private readonly Action<TElement, object> _prepare;
        private INotifyCollectionChanged _observed;
        private IEnumerable _source;

        /// <param name="owner">The items control.</param>
        /// <param name="items">Its Items.</param>
        /// <param name="isItemItsOwnContainer">IsItemItsOwnContainerOverride.</param>
        /// <param name="newContainer">GetContainerForItemOverride.</param>
        /// <param name="prepare">PrepareContainerForItemOverride.</param>
        public ItemsHost(ObjectCore owner, ElementCollection<object> items, Func<object, bool> isItemItsOwnContainer, Func<object> newContainer, Action<TElement, object> prepare)
        {
            _owner = owner;
            _items = items;
            _isItemItsOwnContainer = isItemItsOwnContainer;
            _newContainer = newContainer;
            _prepare = prepare;
        }

        /// <summary>The elements shown for the items, in order.</summary>
        public List<TElement> Containers { get; } = new List<TElement>();

        /// <summary>ItemsSource changed: Items mirror the new source and follow its collection changes.</summary>
        public void SetSource(IEnumerable source)
        {
            if (_observed != null) _observed.CollectionChanged -= OnSourceCollectionChanged;
            _source = source;
            _observed = source as INotifyCollectionChanged;
            if (_observed != null) _observed.CollectionChanged += OnSourceCollectionChanged;
            _items.Mirror(source);
        }

        private void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var platform = _owner.Platform;
            if (!platform.HasUiAccess)
            {
                platform.Post(() => _items.Mirror(_source));
                return;
            }
            _items.Mirror(_source);
        }

        /// <summary>Makes the containers anew for the current items.</summary>
        public void Regenerate()
        {
            foreach (var container in Containers)
            {
                if (container.VisualParentCore == _owner) container.SetVisualParentCore(null);
            }
            Containers.Clear();
            foreach (var item in _items)
            {
                var container = (_isItemItsOwnContainer(item) ? item : _newContainer()) as TElement;
                if (container == null) continue;
                Containers.Add(container);
                _prepare(container, item);
                container.SetVisualParentCore(_owner);
            }
        }
    }
}
