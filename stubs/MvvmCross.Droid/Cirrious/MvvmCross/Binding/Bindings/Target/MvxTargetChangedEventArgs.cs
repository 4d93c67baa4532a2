// Stand-in for Cirrious.MvvmCross.Binding.MvxTargetChangedEventArgs (MvvmCross): a target's value changed.
using System;

namespace Cirrious.MvvmCross.Binding.Bindings.Target
{
    public class MvxTargetChangedEventArgs : EventArgs
    {
        public MvxTargetChangedEventArgs(object value)
        {
            Value = value;
        }

        public object Value { get; private set; }
    }
}
