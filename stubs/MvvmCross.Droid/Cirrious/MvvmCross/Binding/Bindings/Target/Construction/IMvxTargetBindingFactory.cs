// Stand-in for Cirrious.MvvmCross.Binding.Bindings.Target.Construction.IMvxTargetBindingFactory (MvvmCross).
using System;
using System.Collections.Generic;

namespace Cirrious.MvvmCross.Binding.Bindings.Target.Construction
{
    public interface IMvxTargetBindingFactory
    {
        IEnumerable<MvxTypeAndNamePair> SupportedTypes { get; }

        IMvxTargetBinding CreateBinding(object target, string targetName);
    }
}
