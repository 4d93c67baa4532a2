// Stand-in for Cirrious.MvvmCross.Binding.BindingContext.MvxFluentBindingDescriptionSet (MvvmCross): collects fluent
// binding descriptions and applies them to the owner's binding context.
using System.Collections.Generic;

namespace Cirrious.MvvmCross.Binding.BindingContext
{
    public class MvxFluentBindingDescriptionSet<TOwningTarget, TSource> where TOwningTarget : class, IMvxBindingContextOwner
    {
        private readonly TOwningTarget _owner;
        private readonly List<IMvxApplicable> _descriptions = new List<IMvxApplicable>();

        public MvxFluentBindingDescriptionSet(TOwningTarget bindingContextOwner)
        {
            _owner = bindingContextOwner;
        }

        public MvxFluentBindingDescription<TOwningTarget, TSource> Bind()
        {
            return Bind(_owner);
        }

        public MvxFluentBindingDescription<TChildTarget, TSource> Bind<TChildTarget>(TChildTarget childTarget) where TChildTarget : class
        {
            var description = new MvxFluentBindingDescription<TChildTarget, TSource>(_owner, childTarget);
            _descriptions.Add(description);
            return description;
        }

        public void Apply()
        {
            foreach (var description in _descriptions) description.Apply();
            _descriptions.Clear();
        }

        public void ApplyWithClearBindingKey(object clearBindingKey)
        {
            Apply();
        }
    }
}
