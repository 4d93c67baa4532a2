// Stand-in for Silverlight's System.Windows.DependencyObject (property values, change callbacks, bindings, UI-thread access).
using System.Collections.Generic;
using System.Windows.Data;
using System.Windows.Threading;

namespace System.Windows
{
    public class DependencyObject
    {
        private Dictionary<DependencyProperty, object> _local;
        private Dictionary<DependencyProperty, object> _styled;
        private Dictionary<DependencyProperty, BindingExpression> _bindings;

        protected DependencyObject()
        {
        }

        public Dispatcher Dispatcher => Deployment.Current.Dispatcher;

        public bool CheckAccess() => Dispatcher.CheckAccess();

        /// <summary>Raised after any property value changes (used by bindings whose source is a dependency object).</summary>
        internal event Action<DependencyObject, DependencyProperty> ValueChanged;

        /// <summary>The object inherited values (DataContext) come from.</summary>
        internal virtual DependencyObject InheritanceParent => InheritanceContextObject;

        /// <summary>The element a non-visual object (behavior, menu, inline) takes its DataContext from.</summary>
        internal DependencyObject InheritanceContextObject { get; set; }

        public object GetValue(DependencyProperty dp)
        {
            if (dp == null) throw new ArgumentNullException(nameof(dp));
            if (_local != null && _local.TryGetValue(dp, out var value)) return value;
            if (_styled != null && _styled.TryGetValue(dp, out value)) return value;
            if (dp.Inherits)
            {
                var parent = InheritanceParent;
                if (parent != null) return parent.GetValue(dp);
            }
            return dp.DefaultValue;
        }

        public object ReadLocalValue(DependencyProperty dp)
        {
            if (_bindings != null && _bindings.TryGetValue(dp, out var binding)) return binding;
            return _local != null && _local.TryGetValue(dp, out var value) ? value : DependencyProperty.UnsetValue;
        }

        public object GetAnimationBaseValue(DependencyProperty dp) => GetValue(dp);

        internal bool HasLocalValue(DependencyProperty dp) => _local != null && _local.ContainsKey(dp);

        public void SetValue(DependencyProperty dp, object value)
        {
            if (dp == null) throw new ArgumentNullException(nameof(dp));
            if (value is BindingExpression expression)
            {
                SetBindingExpression(dp, expression);
                return;
            }
            if (_bindings != null && _bindings.TryGetValue(dp, out var binding) && !binding.IsUpdatingTarget)
            {
                if (binding.ParentBinding.Mode == BindingMode.TwoWay)
                {
                    SetLocal(dp, value);
                    binding.TargetChanged();
                    return;
                }
                // A local value replaces a one-way binding.
                _bindings.Remove(dp);
                binding.Detach();
            }
            SetLocal(dp, value);
        }

        internal void SetLocal(DependencyProperty dp, object value)
        {
            value = CoerceToType(dp, value);
            var old = GetValue(dp);
            (_local ??= new Dictionary<DependencyProperty, object>())[dp] = value;
            Changed(dp, old);
        }

        internal void SetStyled(DependencyProperty dp, object value)
        {
            value = CoerceToType(dp, value);
            var old = GetValue(dp);
            (_styled ??= new Dictionary<DependencyProperty, object>())[dp] = value;
            Changed(dp, old);
        }

        internal void ClearStyled()
        {
            if (_styled == null) return;
            var olds = new List<KeyValuePair<DependencyProperty, object>>();
            foreach (var dp in _styled.Keys) olds.Add(new KeyValuePair<DependencyProperty, object>(dp, GetValue(dp)));
            _styled = null;
            foreach (var pair in olds) Changed(pair.Key, pair.Value);
        }

        public void ClearValue(DependencyProperty dp)
        {
            if (_bindings != null && _bindings.TryGetValue(dp, out var binding))
            {
                _bindings.Remove(dp);
                binding.Detach();
            }
            if (_local == null || !_local.ContainsKey(dp)) return;
            var old = GetValue(dp);
            _local.Remove(dp);
            Changed(dp, old);
        }

        private static object CoerceToType(DependencyProperty dp, object value)
        {
            if (value == null)
            {
                return dp.PropertyType.IsValueType && Nullable.GetUnderlyingType(dp.PropertyType) == null ? Activator.CreateInstance(dp.PropertyType) : null;
            }
            if (dp.PropertyType.IsInstanceOfType(value) || value == DependencyProperty.UnsetValue) return value;
            return StandIn.WindowsPhone.ValueConversion.ConvertTo(value, dp.PropertyType);
        }

        private void Changed(DependencyProperty dp, object old)
        {
            var now = GetValue(dp);
            if (Equals(old, now)) return;
            OnValueChanged(dp, old, now);
        }

        /// <summary>Runs the change callback and notifies listeners; elements extend it to push inherited values down.</summary>
        internal virtual void OnValueChanged(DependencyProperty dp, object oldValue, object newValue)
        {
            dp.Metadata?.PropertyChangedCallback?.Invoke(this, new DependencyPropertyChangedEventArgs(dp, oldValue, newValue));
            ValueChanged?.Invoke(this, dp);
        }

        /// <summary>Inherited value (DataContext) seen by this object changed because a parent's did.</summary>
        internal void InheritedValueChanged(DependencyProperty dp, object oldValue)
        {
            if (HasLocalValue(dp)) return;
            Changed(dp, oldValue);
        }

        internal BindingExpression SetBindingExpression(DependencyProperty dp, BindingExpression expression)
        {
            if (_bindings != null && _bindings.TryGetValue(dp, out var previous))
            {
                previous.Detach();
            }
            (_bindings ??= new Dictionary<DependencyProperty, BindingExpression>())[dp] = expression;
            expression.Attach(this, dp);
            return expression;
        }

        internal BindingExpression GetBindingExpressionInternal(DependencyProperty dp)
        {
            return _bindings != null && _bindings.TryGetValue(dp, out var expression) ? expression : null;
        }

        internal IEnumerable<BindingExpression> Bindings => _bindings != null ? new List<BindingExpression>(_bindings.Values) : (IEnumerable<BindingExpression>)Array.Empty<BindingExpression>();

        /// <summary>Re-reads every binding whose source is the data context.</summary>
        internal void RefreshDataContextBindings()
        {
            if (_bindings == null) return;
            foreach (var binding in new List<BindingExpression>(_bindings.Values))
            {
                if (binding.UsesDataContext) binding.Refresh();
            }
        }

        /// <summary>Re-reads every binding (after a parent or name scope change).</summary>
        internal void RefreshAllBindings()
        {
            if (_bindings == null) return;
            foreach (var binding in new List<BindingExpression>(_bindings.Values)) binding.Refresh();
        }
    }
}
