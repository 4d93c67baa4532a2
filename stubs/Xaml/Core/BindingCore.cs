// Stand-in support: the binding engine both hosts' BindingExpression stand on: finds the source (Source, RelativeSource, ElementName,
// DataContext), walks the path with change notification on every step, converts, formats, and carries two-way updates back.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace StandIn.Xaml.Core
{
    public abstract class BindingCore
    {
        private readonly List<Action> _unsubscribe = new List<Action>();
        private ObjectCore _target;
        private PropertyCore _property;
        private object _leafOwner;
        private string _leafMember;
        private bool _updatingSource;

        private protected BindingCore()
        {
        }

        /// <summary>The binding this expression carries out.</summary>
        internal BindingSpec Spec { get; set; }

        /// <summary>The object the path starts from.</summary>
        public object DataItem { get; private set; }

        internal bool IsUpdatingTarget { get; private set; }

        internal BindingFlow Flow => Spec.Flow;

        internal bool UsesDataContext => Spec.SourceObject == null && Spec.SourceElementName == null && Spec.RelativeSourceKind == BindingRelativeSource.None;

        internal ObjectCore Target => _target;

        internal PropertyCore TargetProperty => _property;

        internal void Attach(ObjectCore target, PropertyCore dp)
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
            WriteSource(_target.GetValueCore(_property));
        }

        internal void TargetChanged()
        {
            if (_updatingSource || IsUpdatingTarget || Spec.Flow != BindingFlow.TwoWay) return;
            if (Spec.UpdatesExplicitly) return;
            WriteSource(_target.GetValueCore(_property));
        }

        private void WriteSource(object value)
        {
            if (_leafOwner == null || _leafMember == null) return;
            var platform = _target.Platform;
            _updatingSource = true;
            try
            {
                var leafType = platform.Paths.GetMemberType(_leafOwner, _leafMember);
                if (Spec.HasConverter)
                {
                    value = Spec.ConvertValueBack(value, leafType ?? typeof(object));
                }
                if (value == PropertyCore.UnsetValue) return;
                platform.Paths.SetMember(_leafOwner, _leafMember, leafType != null ? platform.ConvertTo(value, leafType) : value);
            }
            catch (Exception ex) when (Spec.CatchesSourceErrors)
            {
                _target?.OnBindingSourceError(ex);
            }
            finally
            {
                _updatingSource = false;
            }
        }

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
                value = Spec.FallbackValue ?? (_property.DefaultValue);
                if (resolved && source == null && Spec.HasConverter && string.IsNullOrEmpty(Spec.PathText))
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
                _target.SetLocalCore(_property, value == PropertyCore.UnsetValue ? (Spec.FallbackValue ?? _property.DefaultValue) : value);
            }
            catch (Exception)
            {
                _target.SetLocalCore(_property, _property.DefaultValue);
            }
            finally
            {
                IsUpdatingTarget = false;
            }
            if (Spec.Flow == BindingFlow.OneTime) Unsubscribe();
        }

        private object Convert(object value)
        {
            var binding = Spec;
            if (binding.HasConverter)
            {
                value = binding.ConvertValue(value, _property.PropertyType);
            }
            if (value == null && binding.TargetNullValue != null) value = binding.TargetNullValue;
            if (value != null && value != PropertyCore.UnsetValue && !string.IsNullOrEmpty(binding.StringFormat))
            {
                string format = binding.StringFormat.Contains("{0") ? binding.StringFormat : "{0:" + binding.StringFormat + "}";
                value = string.Format(binding.FormatCulture, format, value);
            }
            if (value != null && value != PropertyCore.UnsetValue && !_property.PropertyType.IsInstanceOfType(value))
            {
                value = _target.Platform.ConvertTo(value, _property.PropertyType);
            }
            return value;
        }

        private bool TryResolveSource(out object source)
        {
            var binding = Spec;
            source = null;
            if (binding.SourceObject != null)
            {
                source = binding.SourceObject;
                return true;
            }
            if (binding.RelativeSourceKind != BindingRelativeSource.None)
            {
                if (binding.RelativeSourceKind == BindingRelativeSource.Self)
                {
                    source = _target;
                    return true;
                }
                source = _target.TemplatedParentCore;
                return source != null;
            }
            if (!string.IsNullOrEmpty(binding.SourceElementName))
            {
                source = _target.FindNameInScopesCore(binding.SourceElementName);
                return source != null;
            }
            var dataContext = _target.DataContextPropertyCore;
            if (_target.IsFrameworkElement)
            {
                // A binding on DataContext itself reads the parent's data context.
                source = _property == dataContext
                    ? _target.InheritanceParentCore?.GetValueCore(dataContext)
                    : _target.GetValueCore(dataContext);
                return true;
            }
            var inherited = _target.InheritanceParentCore;
            if (inherited != null)
            {
                source = inherited.GetValueCore(dataContext);
                return true;
            }
            return false;
        }

        private bool Walk(object source, out object value)
        {
            var paths = _target.Platform.Paths;
            value = source;
            var segments = PathWalker.Split(Spec.PathText);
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
                if (!paths.TryGet(current, segment, out current)) return false;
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
            if (segment.Contains("[") && _target.Platform.Paths.TryGet(owner, PathWalker.MemberName(segment), out var collection) && collection is INotifyCollectionChanged incc)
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
            if (owner is ObjectCore dobj)
            {
                var dp = PropertyCore.FindCore(owner.GetType(), PathWalker.MemberName(segment));
                if (dp != null)
                {
                    _unsubscribe.Add(dobj.ListenToValueChanges((d, p) =>
                    {
                        if (p == dp) target.OnSourceChanged();
                    }));
                }
            }
        }

        private void OnSourceChanged()
        {
            if (_updatingSource || _target == null) return;
            var platform = _target.Platform;
            if (platform.HasUiAccess) Refresh();
            else platform.Post(Refresh);
        }

        private void Unsubscribe()
        {
            foreach (var action in _unsubscribe) action();
            _unsubscribe.Clear();
        }
    }
}
