// Stand-in support: makes live bindings from descriptions, with the target binding the registry gives for the target
// and name (a binding whose target has no such property is reported and skipped, as MvvmCross does).
using System;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Platform;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Binding.Bindings.Target;
using Cirrious.MvvmCross.Binding.Bindings.Target.Construction;

namespace Cirrious.MvvmCross.Binding.Bindings
{
    public sealed class MvxBinder
    {
        public IMvxUpdateableBinding Bind(object dataContext, object target, MvxBindingDescription description)
        {
            IMvxTargetBindingFactory registry;
            if (!Mvx.TryResolve(out registry) || registry == null) registry = DefaultRegistry;
            var targetBinding = registry.CreateBinding(target, description.TargetName);
            if (targetBinding == null)
            {
                MvxTrace.Warning("Failed to create target binding for binding {0} for {1}", description.TargetName, target);
                return new NullBinding();
            }
            return new MvxFullBinding(dataContext, targetBinding, description);
        }

        private static readonly MvxTargetBindingFactoryRegistry DefaultRegistry = new MvxTargetBindingFactoryRegistry();

        private sealed class NullBinding : IMvxUpdateableBinding
        {
            public object DataContext { get; set; }

            public void Dispose()
            {
            }
        }
    }
}
