// Stand-in support: the property value store both hosts' DependencyObject stand on: local, styled, inherited and default values,
// change notification, and the bindings set on the object's properties.
using System;
using System.Collections.Generic;

namespace StandIn.Xaml.Core
{
    public abstract class ObjectCore
    {
        private Dictionary<PropertyCore, object> _local;
        private Dictionary<PropertyCore, object> _styled;
        private Dictionary<PropertyCore, BindingCore> _bindings;

        private protected ObjectCore()
        {
        }

        /// <summary>The UI host this object belongs to.</summary>
        internal abstract XamlPlatform Platform { get; }

        /// <summary>The object inherited values (DataContext) come from.</summary>
        internal abstract ObjectCore InheritanceParentCore { get; }

        /// <summary>The host's DataContext property.</summary>
        internal abstract PropertyCore DataContextPropertyCore { get; }

        /// <summary>The host's FrameworkElement.Name property.</summary>
        internal abstract PropertyCore NamePropertyCore { get; }

        /// <summary>The element's x:Name / Name (null for objects that are no framework elements).</summary>
        internal string NameCore => IsFrameworkElement ? (string)GetValueCore(NamePropertyCore) : null;

        /// <summary>Names registered when this element was the root of a XAML load or template.</summary>
        internal Dictionary<string, object> NameTable { get; set; }

        /// <summary>Parent in the element tree (null for objects outside it).</summary>
        internal abstract ObjectCore VisualParentCore { get; }

        /// <summary>True for elements whose Visibility is Visible.</summary>
        internal virtual bool IsVisibleElement => false;

        /// <summary>Children in the element tree.</summary>
        internal abstract IEnumerable<ObjectCore> VisualChildrenCore { get; }

        /// <summary>Joins the element to (or, with null, takes it out of) the element tree under a parent.</summary>
        internal abstract void SetVisualParentCore(ObjectCore parent);

        /// <summary>True for framework elements: they take their DataContext from themselves (not only from their inheritance parent),
        /// hold name scopes, and join what the host shows.</summary>
        internal virtual bool IsFrameworkElement => false;

        /// <summary>The control whose template created this object (RelativeSource TemplatedParent).</summary>
        internal virtual ObjectCore TemplatedParentCore => null;

        /// <summary>Finds an element by x:Name in the name scopes this object sits in (ElementName bindings).</summary>
        internal virtual object FindNameInScopesCore(string name) => null;

        /// <summary>Runs the change callback and notifies listeners (the typed layer's OnValueChanged).</summary>
        internal abstract void OnValueChangedCore(PropertyCore dp, object oldValue, object newValue);

        /// <summary>Listens to every property change of this object; returns what stops listening.</summary>
        internal abstract Action ListenToValueChanges(Action<ObjectCore, PropertyCore> handler);

        /// <summary>The element got (true) or lost the focus: raises GotFocus or LostFocus up the tree.</summary>
        internal virtual void OnFocusChanged(bool focused)
        {
        }

        /// <summary>Tells a binding on this object that its source could not take a value (validation).</summary>
        internal virtual void OnBindingSourceError(Exception exception)
        {
        }

        internal object GetValueCore(PropertyCore dp)
        {
            if (dp == null) throw new ArgumentNullException(nameof(dp));
            if (_local != null && _local.TryGetValue(dp, out var value)) return value;
            if (_styled != null && _styled.TryGetValue(dp, out value)) return value;
            if (dp.Inherits)
            {
                var parent = InheritanceParentCore;
                if (parent != null) return parent.GetValueCore(dp);
            }
            return dp.DefaultValue;
        }

        internal object ReadLocalValueCore(PropertyCore dp)
        {
            if (_bindings != null && _bindings.TryGetValue(dp, out var binding)) return binding;
            return _local != null && _local.TryGetValue(dp, out var value) ? value : PropertyCore.UnsetValue;
        }

        internal bool HasLocalValueCore(PropertyCore dp) => _local != null && _local.ContainsKey(dp);

        internal void SetValueCore(PropertyCore dp, object value)
        {
            if (dp == null) throw new ArgumentNullException(nameof(dp));
            if (value is BindingCore expression)
            {
                SetBindingCore(dp, expression);
                return;
            }
            if (_bindings != null && _bindings.TryGetValue(dp, out var binding) && !binding.IsUpdatingTarget)
            {
                if (binding.Flow == BindingFlow.TwoWay)
                {
                    SetLocalCore(dp, value);
                    binding.TargetChanged();
                    return;
                }
                // A local value replaces a one-way binding.
                _bindings.Remove(dp);
                binding.Detach();
            }
            SetLocalCore(dp, value);
        }

        internal void SetLocalCore(PropertyCore dp, object value)
        {
            value = CoerceToType(dp, value);
            var old = GetValueCore(dp);
            (_local ??= new Dictionary<PropertyCore, object>())[dp] = value;
            Changed(dp, old);
        }

        internal void SetStyledCore(PropertyCore dp, object value)
        {
            value = CoerceToType(dp, value);
            var old = GetValueCore(dp);
            (_styled ??= new Dictionary<PropertyCore, object>())[dp] = value;
            Changed(dp, old);
        }

        internal void ClearStyled()
        {
            if (_styled == null) return;
            var olds = new List<KeyValuePair<PropertyCore, object>>();
            foreach (var dp in _styled.Keys) olds.Add(new KeyValuePair<PropertyCore, object>(dp, GetValueCore(dp)));
            _styled = null;
            foreach (var pair in olds) Changed(pair.Key, pair.Value);
        }

        internal void ClearValueCore(PropertyCore dp)
        {
            if (_bindings != null && _bindings.TryGetValue(dp, out var binding))
            {
                _bindings.Remove(dp);
                binding.Detach();
            }
            if (_local == null || !_local.ContainsKey(dp)) return;
            var old = GetValueCore(dp);
            _local.Remove(dp);
            Changed(dp, old);
        }

        private object CoerceToType(PropertyCore dp, object value)
        {
            if (value == null)
            {
                return dp.PropertyType.IsValueType && Nullable.GetUnderlyingType(dp.PropertyType) == null ? Activator.CreateInstance(dp.PropertyType) : null;
            }
            if (dp.PropertyType.IsInstanceOfType(value) || value == PropertyCore.UnsetValue) return value;
            return Platform.ConvertTo(value, dp.PropertyType);
        }

        private void Changed(PropertyCore dp, object old)
        {
            var now = GetValueCore(dp);
            if (Equals(old, now)) return;
            OnValueChangedCore(dp, old, now);
        }

        /// <summary>Inherited value (DataContext) seen by this object changed because a parent's did.</summary>
        internal void InheritedValueChangedCore(PropertyCore dp, object oldValue)
        {
            if (HasLocalValueCore(dp))
            {
                // A binding on the property itself (DataContext="{Binding X}") reads the parent's value: re-read it.
                var own = GetBindingCore(dp);
                if (own != null && own.UsesDataContext) own.Refresh();
                return;
            }
            Changed(dp, oldValue);
        }

        internal BindingCore SetBindingCore(PropertyCore dp, BindingCore expression)
        {
            if (_bindings != null && _bindings.TryGetValue(dp, out var previous))
            {
                previous.Detach();
            }
            (_bindings ??= new Dictionary<PropertyCore, BindingCore>())[dp] = expression;
            expression.Attach(this, dp);
            return expression;
        }

        internal BindingCore GetBindingCore(PropertyCore dp)
        {
            return _bindings != null && _bindings.TryGetValue(dp, out var expression) ? expression : null;
        }

        internal List<BindingCore> BindingsCore => _bindings != null ? new List<BindingCore>(_bindings.Values) : new List<BindingCore>();

        /// <summary>Re-reads every binding whose source is the data context.</summary>
        internal void RefreshDataContextBindings()
        {
            if (_bindings == null) return;
            foreach (var binding in new List<BindingCore>(_bindings.Values))
            {
                if (binding.UsesDataContext) binding.Refresh();
            }
        }

        /// <summary>Re-reads every binding (after a parent or name scope change).</summary>
        internal void RefreshAllBindings()
        {
            if (_bindings == null) return;
            foreach (var binding in new List<BindingCore>(_bindings.Values)) binding.Refresh();
        }
    }
}
