// Stand-in for Cirrious.MvvmCross.Binding.Bindings.Target.MvxConvertingTargetBinding (MvvmCross): converts the value to
// the target type, then sets it (on the target, which must still exist).
using System;

namespace Cirrious.MvvmCross.Binding.Bindings.Target
{
    public abstract class MvxConvertingTargetBinding : MvxTargetBinding
    {
        protected MvxConvertingTargetBinding(object target)
            : base(target)
        {
        }

        public override void SetValue(object value)
        {
            var target = Target;
            if (target == null) return;
            SetValueImpl(target, MvxValueCoercion.Coerce(value, TargetType));
        }

        protected abstract void SetValueImpl(object target, object value);
    }
}
