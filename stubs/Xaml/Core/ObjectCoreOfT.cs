// Stand-in support: the typed face of the shared value store (ObjectCore): GetValue/SetValue/ClearValue... with the host's own
// DependencyObject, DependencyProperty and BindingExpression types, so each host's DependencyObject only adds its dispatcher.
using System;
using System.Collections.Generic;

namespace StandIn.Xaml.Core
{
    public abstract class ObjectCore<TObject, TProperty, TExpression> : ObjectCore
        where TObject : ObjectCore<TObject, TProperty, TExpression>
        where TProperty : PropertyCore
        where TExpression : BindingCore
    {
        private protected ObjectCore()
        {
        }

        /// <summary>Raised after any property value changes (used by bindings whose source is a dependency object).</summary>
        internal event Action<TObject, TProperty> ValueChanged;

        /// <summary>The object inherited values (DataContext) come from.</summary>
        internal virtual TObject InheritanceParent => InheritanceContextObject;

        /// <summary>The element a non-visual object (behavior, menu, inline) takes its DataContext from.</summary>
        internal TObject InheritanceContextObject { get; set; }

        public object GetValue(TProperty dp) => GetValueCore(dp);

        public object ReadLocalValue(TProperty dp) => ReadLocalValueCore(dp);

        public object GetAnimationBaseValue(TProperty dp) => GetValueCore(dp);

        public void SetValue(TProperty dp, object value) => SetValueCore(dp, value);

        public void ClearValue(TProperty dp) => ClearValueCore(dp);

        internal bool HasLocalValue(TProperty dp) => HasLocalValueCore(dp);

        internal void SetLocal(TProperty dp, object value) => SetLocalCore(dp, value);

        internal void SetStyled(TProperty dp, object value) => SetStyledCore(dp, value);

        /// <summary>Inherited value (DataContext) seen by this object changed because a parent's did.</summary>
        internal void InheritedValueChanged(TProperty dp, object oldValue) => InheritedValueChangedCore(dp, oldValue);

        internal TExpression SetBindingExpression(TProperty dp, TExpression expression) => (TExpression)SetBindingCore(dp, expression);

        internal TExpression GetBindingExpressionInternal(TProperty dp) => (TExpression)GetBindingCore(dp);

        internal IEnumerable<TExpression> Bindings => BindingsCore.ConvertAll(binding => (TExpression)binding);

        /// <summary>Runs the change callback and notifies listeners; elements extend it to push inherited values down.</summary>
        internal virtual void OnValueChanged(TProperty dp, object oldValue, object newValue)
        {
            dp.RaiseChangedCallback(this, oldValue, newValue);
            ValueChanged?.Invoke((TObject)this, dp);
        }

        internal sealed override ObjectCore InheritanceParentCore => InheritanceParent;

        internal sealed override void OnValueChangedCore(PropertyCore dp, object oldValue, object newValue) => OnValueChanged((TProperty)dp, oldValue, newValue);

        internal sealed override Action ListenToValueChanges(Action<ObjectCore, PropertyCore> handler)
        {
            Action<TObject, TProperty> typed = (d, p) => handler(d, p);
            ValueChanged += typed;
            return () => ValueChanged -= typed;
        }
    }
}
