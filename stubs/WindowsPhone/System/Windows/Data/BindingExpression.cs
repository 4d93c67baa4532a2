// Stand-in for Silverlight's System.Windows.Data.BindingExpression: carries a Binding out (source look-up, path walk with change
// notification, converter, two-way updates).
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using StandIn.WindowsPhone;

namespace System.Windows.Data
{
    public class BindingExpression : BindingExpressionBase
    {
        private readonly List<Action> _unsubscribe = new List<Action>();
        private DependencyObject _target;
        private DependencyProperty _property;
        private object _leafOwner;
        private string _leafMember;
        private bool _updatingSource;

        internal BindingExpression(Binding binding)
        {
            ParentBinding = binding;
        }

        public Binding ParentBinding { get; }

        /// <summary>The object the path starts from.</summary>
        public object DataItem { get; private set; }

        internal bool IsUpdatingTarget { get; private set; }

        internal bool UsesDataContext => ParentBinding.Source == null && ParentBinding.ElementName == null && ParentBinding.RelativeSource == null;

        internal DependencyObject Target => _target;

        internal DependencyProperty TargetProperty => _property;

        internal void Attach(DependencyObject target, DependencyProperty dp)
        {
            _target = target;
            _property = dp;
            Refresh();
        }

        internal void Detach()
        {
            Unsubscribe();
            _target = null;
        }

        /// <summary>Pushes the target's value to the source (for UpdateSourceTrigger=Explicit and two-way bindings).</summary>
        public void UpdateSource()
        {
            if (_target == null) return;
            WriteSource(_target.GetValue(_property));
        }

        internal void TargetChanged()
        {
            if (_updatingSource || IsUpdatingTarget || ParentBinding.Mode != BindingMode.TwoWay) return;
            if (ParentBinding.UpdateSourceTrigger == UpdateSourceTrigger.Explicit) return;
            WriteSource(_target.GetValue(_property));
        }

        private void WriteSource(object value)
        {
            if (_leafOwner == null || _leafMember == null) return;
            _updatingSource = true;
            try
            {
                var leafType = PathWalker.GetMemberType(_leafOwner, _leafMember);
                if (ParentBinding.Converter != null)
                {
                    value = ParentBinding.Converter.ConvertBack(value, leafType ?? typeof(object), ParentBinding.ConverterParameter, Culture);
                }
                if (value == DependencyProperty.UnsetValue) return;
                PathWalker.SetMember(_leafOwner, _leafMember, leafType != null ? ValueConversion.ConvertTo(value, leafType) : value);
            }
            catch (Exception ex) when (ParentBinding.ValidatesOnExceptions)
            {
                (_target as FrameworkElement)?.RaiseBindingValidationError(ex);
            }
            finally
            {
                _updatingSource = false;
            }
        }

        private CultureInfo Culture => ParentBinding.ConverterCulture ?? CultureInfo.CurrentCulture;

        /// <summary>Finds the source again, walks the path, subscribes to changes along it and sets the target.</summary>
        internal void Refresh()
        {
            if (_target == null) return;
            Unsubscribe();
            bool resolved = TryResolveSource(out object source);
            DataItem = source;
            object value;
            bool found = false;
            _leafOwner = null;
            _leafMember = null;
            if (resolved)
            {
                found = Walk(source, out value);
            }
            else
            {
                value = null;
            }
            if (!found)
            {
                value = ParentBinding.FallbackValue ?? (_property.DefaultValue);
                if (resolved && source == null && ParentBinding.Converter != null && string.IsNullOrEmpty(ParentBinding.Path?.Path))
                {
                    value = Convert(null);
                }
            }
            else
            {
                value = Convert(value);
            }
            IsUpdatingTarget = true;
            try
            {
                _target.SetLocal(_property, value == DependencyProperty.UnsetValue ? (ParentBinding.FallbackValue ?? _property.DefaultValue) : value);
            }
            catch (Exception)
            {
                _target.SetLocal(_property, _property.DefaultValue);
            }
            finally
            {
                IsUpdatingTarget = false;
            }
            if (ParentBinding.Mode == BindingMode.OneTime) Unsubscribe();
        }

        private object Convert(object value)
        {
            var binding = ParentBinding;
            if (binding.Converter != null)
            {
                value = binding.Converter.Convert(value, _property.PropertyType, binding.ConverterParameter, Culture);
            }
            if (value == null && binding.TargetNullValue != null) value = binding.TargetNullValue;
            if (value != null && value != DependencyProperty.UnsetValue && !string.IsNullOrEmpty(binding.StringFormat))
            {
                string format = binding.StringFormat.Contains("{0") ? binding.StringFormat : "{0:" + binding.StringFormat + "}";
                value = string.Format(Culture, format, value);
            }
            if (value != null && value != DependencyProperty.UnsetValue && !_property.PropertyType.IsInstanceOfType(value))
            {
                value = ValueConversion.ConvertTo(value, _property.PropertyType);
            }
            return value;
        }

        private bool TryResolveSource(out object source)
        {
            var binding = ParentBinding;
            source = null;
            if (binding.Source != null)
            {
                source = binding.Source;
                return true;
            }
            if (binding.RelativeSource != null)
            {
                if (binding.RelativeSource.Mode == RelativeSourceMode.Self)
                {
                    source = _target;
                    return true;
                }
                source = (_target as FrameworkElement)?.TemplatedParentInternal;
                return source != null;
            }
            if (!string.IsNullOrEmpty(binding.ElementName))
            {
                source = (_target as FrameworkElement)?.FindNameInScopes(binding.ElementName);
                return source != null;
            }
            if (_target is FrameworkElement element)
            {
                // A binding on DataContext itself reads the parent's data context.
                source = _property == FrameworkElement.DataContextProperty
                    ? element.InheritanceParent?.GetValue(FrameworkElement.DataContextProperty)
                    : element.DataContext;
                return true;
            }
            var inherited = _target.InheritanceParent;
            if (inherited != null)
            {
                source = inherited.GetValue(FrameworkElement.DataContextProperty);
                return true;
            }
            return false;
        }

        private bool Walk(object source, out object value)
        {
            value = source;
            var segments = PathWalker.Split(ParentBinding.Path?.Path);
            object current = source;
            for (int i = 0; i < segments.Count; i++)
            {
                if (current == null) return false;
                var segment = segments[i];
                Subscribe(current, segment);
                if (i == segments.Count - 1)
                {
                    _leafOwner = current;
                    _leafMember = segment;
                }
                if (!PathWalker.TryGet(current, segment, out current)) return false;
            }
            value = current;
            return true;
        }

        private void Subscribe(object owner, string segment)
        {
            var target = this;
            if (owner is INotifyPropertyChanged npc)
            {
                string name = segment.StartsWith("[") ? "Item[]" : PathWalker.MemberName(segment);
                PropertyChangedEventHandler handler = (s, e) =>
                {
                    if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == name || (name == "Item[]" && e.PropertyName.StartsWith("Item")))
                    {
                        target.OnSourceChanged();
                    }
                };
                npc.PropertyChanged += handler;
                _unsubscribe.Add(() => npc.PropertyChanged -= handler);
            }
            if (segment.Contains("[") && PathWalker.TryGet(owner, PathWalker.MemberName(segment), out var collection) && collection is INotifyCollectionChanged incc)
            {
                NotifyCollectionChangedEventHandler handler = (s, e) => target.OnSourceChanged();
                incc.CollectionChanged += handler;
                _unsubscribe.Add(() => incc.CollectionChanged -= handler);
            }
            else if (segment.StartsWith("[") && owner is INotifyCollectionChanged ownerCollection)
            {
                NotifyCollectionChangedEventHandler handler = (s, e) => target.OnSourceChanged();
                ownerCollection.CollectionChanged += handler;
                _unsubscribe.Add(() => ownerCollection.CollectionChanged -= handler);
            }
            if (owner is DependencyObject dobj)
            {
                var dp = DependencyProperty.Find(owner.GetType(), PathWalker.MemberName(segment));
                if (dp != null)
                {
                    Action<DependencyObject, DependencyProperty> handler = (d, p) =>
                    {
                        if (p == dp) target.OnSourceChanged();
                    };
                    dobj.ValueChanged += handler;
                    _unsubscribe.Add(() => dobj.ValueChanged -= handler);
                }
            }
        }

        private void OnSourceChanged()
        {
            if (_updatingSource || _target == null) return;
            var dispatcher = Deployment.Current.Dispatcher;
            if (dispatcher.CheckAccess()) Refresh();
            else dispatcher.BeginInvoke(new Action(Refresh));
        }

        private void Unsubscribe()
        {
            foreach (var action in _unsubscribe) action();
            _unsubscribe.Clear();
        }
    }
}
