// Stand-in for Cirrious.MvvmCross.Binding.Bindings.Target.Construction.MvxCustomBindingFactory (MvvmCross).
using System;
using System.Collections.Generic;

namespace Cirrious.MvvmCross.Binding.Bindings.Target.Construction
{
    public class MvxCustomBindingFactory<TTarget> : IMvxTargetBindingFactory where TTarget : class
    {
        private readonly string _targetFakePropertyName;
        private readonly Func<TTarget, IMvxTargetBinding> _targetBindingCreator;

        public MvxCustomBindingFactory(string key, Func<TTarget, IMvxTargetBinding> creator)
        {
            _targetFakePropertyName = key;
            _targetBindingCreator = creator;
        }

        public IEnumerable<MvxTypeAndNamePair> SupportedTypes
        {
            get { return new[] { new MvxTypeAndNamePair(typeof(TTarget), _targetFakePropertyName) }; }
        }

        public IMvxTargetBinding CreateBinding(object target, string targetName)
        {
            var typed = target as TTarget;
            return typed == null ? null : _targetBindingCreator(typed);
        }
    }
}
