// Stand-in for Cirrious.MvvmCross.Binding.BindingContext.MvxBindingContextOwnerExtensions (MvvmCross).
using System;
using System.Linq.Expressions;
using Cirrious.MvvmCross.Binding.Bindings;

namespace Cirrious.MvvmCross.Binding.BindingContext
{
    public static class MvxBindingContextOwnerExtensions
    {
        public static MvxFluentBindingDescriptionSet<TTarget, TSource> CreateBindingSet<TTarget, TSource>(this TTarget target) where TTarget : class, IMvxBindingContextOwner
        {
            return new MvxFluentBindingDescriptionSet<TTarget, TSource>(target);
        }

        public static MvxFluentBindingDescription<TTarget, object> CreateBinding<TTarget>(this TTarget target) where TTarget : class, IMvxBindingContextOwner
        {
            return new MvxFluentBindingDescription<TTarget, object>(target, target);
        }

        public static MvxFluentBindingDescription<TTarget, object> CreateBinding<TTarget>(this IMvxBindingContextOwner owner, TTarget target) where TTarget : class
        {
            return new MvxFluentBindingDescription<TTarget, object>(owner, target);
        }

        /// <summary>An inline binding of one property of <paramref name="element"/> to a path of the owner's view model.</summary>
        public static void Bind<TTarget, TViewModel>(this TTarget element, MvxInlineBindingTarget<TViewModel> target, Expression<Func<TTarget, object>> targetPropertyPath, Expression<Func<TViewModel, object>> sourcePropertyPath, string converterName = null, object converterParameter = null, object fallbackValue = null, MvxBindingMode mode = MvxBindingMode.Default) where TTarget : class
        {
            var description = new MvxFluentBindingDescription<TTarget, TViewModel>(target.BindingContextOwner, element).For(targetPropertyPath).To(sourcePropertyPath).Mode(mode);
            if (converterName != null) description.WithConversion(converterName, converterParameter);
            if (fallbackValue != null) description.WithFallback(fallbackValue);
            description.Apply();
        }

        public static void DelayBind(this IMvxBindingContextOwner owner, Action action)
        {
            owner.BindingContext.DelayBind(action);
        }

        public static void ClearAllBindings(this IMvxBindingContextOwner owner)
        {
            owner.BindingContext.ClearAllBindings();
        }

        public static void AddBinding(this IMvxBindingContextOwner owner, object target, IMvxUpdateableBinding binding)
        {
            owner.BindingContext.RegisterBinding(target, binding);
        }

        public static void AddBindings(this IMvxBindingContextOwner owner, object target, string bindingText)
        {
            foreach (var description in MvxBindingDescriptionParser.Parse(bindingText))
            {
                owner.BindingContext.RegisterBinding(target, new MvxBinder().Bind(owner.BindingContext.DataContext, target, description));
            }
        }
    }
}
