// Stand-in for Cirrious.MvvmCross.Binding.BindingContext.IMvxBindingContext (MvvmCross).
using System;
using System.Collections.Generic;

namespace Cirrious.MvvmCross.Binding.BindingContext
{
    public interface IMvxBindingContext
    {
        object DataContext { get; set; }

        event EventHandler DataContextChanged;

        void DelayBind(Action action);

        void ClearAllBindings();

        void RegisterBinding(object target, IMvxUpdateableBinding binding);

        void RegisterBindingsWithClearKey(object clearKey, IEnumerable<KeyValuePair<object, IMvxUpdateableBinding>> bindings);

        void ClearBindings(object clearKey);

        IMvxBindingContext Init(object dataContext, object firstBindingKey, IEnumerable<Bindings.MvxBindingDescription> firstBindingValue);
    }
}
