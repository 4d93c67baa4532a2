// Stand-in support: the element tree both hosts' UIElement/FrameworkElement stand on: visual parent and children, DataContext
// inheritance, name scopes, templated parent, and joining what the host shows (templates applied, Loaded/Unloaded raised).
using System;
using System.Collections.Generic;
using System.Linq;

namespace StandIn.Xaml.Core
{
    public abstract class ElementCore<TObject, TProperty, TExpression, TElement> : ObjectCore<TObject, TProperty, TExpression>
        where TObject : ElementCore<TObject, TProperty, TExpression, TElement>
        where TProperty : PropertyCore
        where TExpression : BindingCore
        where TElement : class, TObject
    {
        private bool _loadedRaised;
        private bool _templateApplied;
        private List<TObject> _inheritanceChildren;

        private protected ElementCore()
        {
        }

        /// <summary>Parent in the element tree (panel, content owner, items owner, popup).</summary>
        internal TElement VisualParent { get; private set; }

        /// <summary>Children in the element tree; each element kind says what they are.</summary>
        internal virtual IEnumerable<TElement> VisualChildren => Enumerable.Empty<TElement>();

        /// <summary>True while the element is part of what the host shows (root visual or window content, open popup).</summary>
        internal bool IsLive { get; private set; }

        internal virtual bool IsLiveForChildren => IsLive;

        /// <summary>True once Loaded has been raised (and no Unloaded since).</summary>
        internal bool IsLoadedForHost => _loadedRaised;

        /// <summary>The control whose template created this element.</summary>
        internal TObject TemplatedParentInternal { get; set; }

        internal sealed override ObjectCore VisualParentCore => VisualParent;

        internal sealed override IEnumerable<ObjectCore> VisualChildrenCore => VisualChildren;

        internal override TObject InheritanceParent => IsFrameworkElement ? (TObject)VisualParent ?? InheritanceContextObject : InheritanceContextObject;

        internal override ObjectCore TemplatedParentCore => IsFrameworkElement ? TemplatedParentInternal : null;

        internal override object FindNameInScopesCore(string name) => IsFrameworkElement ? FindNameInScopes(name) : null;

        internal sealed override void SetVisualParentCore(ObjectCore parent) => SetVisualParent((TElement)parent);

        internal void SetVisualParent(TElement parent)
        {
            if (VisualParent == parent) return;
            var oldContext = GetValueCore(DataContextPropertyCore);
            VisualParent = parent;
            OnVisualParentChanged(oldContext);
        }

        internal virtual void OnVisualParentChanged(object oldDataContext)
        {
            if (!IsFrameworkElement) return;
            var dataContext = (TProperty)DataContextPropertyCore;
            if (!HasLocalValue(dataContext)) InheritedValueChanged(dataContext, oldDataContext);
            RefreshUnresolved(this);
            var parent = VisualParent;
            SetLive(parent != null && parent.IsFrameworkElement && parent.IsLiveForChildren);
        }

        /// <summary>Makes a non-visual object (behavior, menu, inline) see this element's DataContext.</summary>
        internal void AddInheritanceChild(TObject child)
        {
            if (child == null) return;
            (_inheritanceChildren ??= new List<TObject>()).Add(child);
            child.InheritanceContextObject = (TObject)this;
            child.RefreshDataContextBindings();
        }

        internal void RemoveInheritanceChild(TObject child)
        {
            _inheritanceChildren?.Remove(child);
        }

        internal object FindNameInScopes(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            for (TElement element = this as TElement; element != null; element = element.VisualParent ?? element.InheritanceContextObject as TElement)
            {
                if (element.IsFrameworkElement && element.NameTable != null && element.NameTable.TryGetValue(name, out var found)) return found;
            }
            return null;
        }

        internal override void OnValueChanged(TProperty dp, object oldValue, object newValue)
        {
            base.OnValueChanged(dp, oldValue, newValue);
            if (IsFrameworkElement && dp == DataContextPropertyCore)
            {
                RefreshDataContextBindings();
                foreach (var child in VisualChildren.ToList()) child.InheritedValueChanged(dp, oldValue);
                if (_inheritanceChildren != null)
                {
                    foreach (var child in _inheritanceChildren.ToList())
                    {
                        if (child.IsFrameworkElement) child.InheritedValueChanged(dp, oldValue);
                        else child.RefreshDataContextBindings();
                    }
                }
                OnDataContextChangedInternal(oldValue, newValue);
            }
        }

        internal virtual void OnDataContextChangedInternal(object oldValue, object newValue)
        {
        }

        private static void RefreshUnresolved(ElementCore<TObject, TProperty, TExpression, TElement> element)
        {
            foreach (var binding in element.BindingsCore)
            {
                if (!binding.UsesDataContext && binding.DataItem == null) binding.Refresh();
            }
            foreach (var child in element.VisualChildren) RefreshUnresolved(child);
        }

        /// <summary>Joins or leaves what the host shows: templates are applied and Loaded raised (queued), or Unloaded raised.</summary>
        internal void SetLive(bool live)
        {
            if (IsLive == live) return;
            IsLive = live;
            if (live)
            {
                OnGoingLive();
                if (!_loadedRaised)
                {
                    Platform.Post(RaiseLoadedIfLive);
                }
            }
            foreach (var child in VisualChildren.ToList())
            {
                if (child.IsFrameworkElement) child.SetLive(IsLiveForChildren);
            }
            if (!live && _loadedRaised)
            {
                _loadedRaised = false;
                RaiseUnloaded();
            }
        }

        internal virtual void OnGoingLive()
        {
        }

        private void RaiseLoadedIfLive()
        {
            if (!IsLive || _loadedRaised) return;
            _loadedRaised = true;
            RefreshUnresolved(this);
            RaiseLoaded();
        }

        /// <summary>Applies a style (the host's Style, or null): the previous style's values go, the new setters' come.</summary>
        internal void ApplyStyleCore(object style)
        {
            ClearStyled();
            if (!(style is IXamlStyle xamlStyle)) return;
            foreach (var setter in xamlStyle.StyleSetters)
            {
                var dp = setter.ResolveProperty(GetType());
                if (dp == null) continue;
                try
                {
                    SetStyledCore(dp, setter.ValueFor(dp));
                }
                catch (Exception)
                {
                    // A setter whose value this stand-in can't make (an unknown resource) leaves the default.
                }
            }
        }

        /// <summary>A control's default look (implicit style by its type or DefaultStyleKey) where it has no style of its own.</summary>
        internal void ApplyDefaultStyle(object defaultStyleKey) => Platform.DefaultStyles.Apply(this, defaultStyleKey);

        /// <summary>Marks the elements a control template built (this root and its named elements) with their control, for
        /// TemplateBinding and template parts.</summary>
        internal void MarkTemplated(TObject control)
        {
            MarkTemplatedTree(this, control);
            if (IsFrameworkElement && NameTable != null)
            {
                foreach (var named in NameTable.Values)
                {
                    if (named is TElement element && element.IsFrameworkElement && element.TemplatedParentInternal == null) MarkTemplatedTree(element, control);
                }
            }
        }

        private static void MarkTemplatedTree(ElementCore<TObject, TProperty, TExpression, TElement> element, TObject control)
        {
            if (element.IsFrameworkElement)
            {
                if (element.TemplatedParentInternal != null) return;
                element.TemplatedParentInternal = control;
                element.RefreshAllBindings();
            }
            foreach (var child in element.VisualChildren) MarkTemplatedTree(child, control);
        }

        /// <summary>The element tree a control's template built (null without template).</summary>
        internal TElement TemplateRoot { get; private set; }

        /// <summary>A control's template is built once, when the control is first shown (or ApplyTemplate is called): the default
        /// style applies where neither template nor style was set, then the template's tree becomes the control's child. False when
        /// it was built already.</summary>
        internal bool BuildTemplate(TProperty templateProperty, TProperty styleProperty, object defaultStyleKey)
        {
            if (_templateApplied) return false;
            _templateApplied = true;
            if (GetValueCore(templateProperty) == null && ReadLocalValueCore(styleProperty) == PropertyCore.UnsetValue)
            {
                ApplyDefaultStyle(defaultStyleKey);
            }
            if (GetValueCore(templateProperty) is IXamlTemplate template && template.CreateContent() is TElement root)
            {
                root.MarkTemplated((TObject)this);
                TemplateRoot = root;
                root.SetVisualParent((TElement)this);
            }
            return true;
        }

        /// <summary>A control's template changed: the built tree goes; true when a new one should be built now (the control is shown).</summary>
        internal bool DropTemplate()
        {
            if (!_templateApplied) return false;
            TemplateRoot?.SetVisualParent(null);
            TemplateRoot = null;
            _templateApplied = false;
            return IsLive;
        }

        /// <summary>An element the template built, by name (GetTemplateChild).</summary>
        internal TObject TemplateChild(string childName)
        {
            var root = TemplateRoot;
            if (root != null && root.IsFrameworkElement)
            {
                if (root.NameTable != null && root.NameTable.TryGetValue(childName, out var found)) return found as TObject;
                if (root.NameCore == childName) return root;
            }
            return null;
        }

        /// <summary>Raises the host's Loaded (then LayoutUpdated, SizeChanged) events.</summary>
        internal virtual void RaiseLoaded()
        {
        }

        /// <summary>Raises the host's Unloaded event.</summary>
        internal virtual void RaiseUnloaded()
        {
        }
    }
}
